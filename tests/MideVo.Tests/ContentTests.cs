using System;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

namespace MideVo.Tests
{
    public class ContentTests
    {
        readonly ITestOutputHelper o;
        public ContentTests(ITestOutputHelper o) { this.o = o; }

        static System.Collections.Generic.IEnumerable<Xamarin.Forms.Element> Desc(Xamarin.Forms.Element e) => new[] { e }.Concat(((Xamarin.Forms.IElementController)e).LogicalChildren.SelectMany(Desc));
        [Fact]
        public void Scratch()
        {
            using var app = new AppRun(AppRun.SpecialApp(int.Parse(Environment.GetEnvironmentVariable("APPID") ?? "2")));
            app.Do("type ユーザー番号 100000000001");
            app.Do("type PIN（ 1234");
            o.WriteLine(app.Do("tap 利用規約に同意してログイン"));
            var dm = ((Prism.Unity.PrismApplication)app.Session.Application).Container.Resolve<MideVo.Models.IDataManager>();
            var s = ((MideVo.Models.DataManager)dm).SelectedService;
            o.WriteLine("services " + dm.Services.Count + " sel " + s.ServiceId + " apps " + s.ServiceDetail.ServiceApps.Count + " screens " + dm.Screens.Count);
            app.Do("show");
            o.WriteLine(app.Screen);
            var sw = System.Diagnostics.Stopwatch.StartNew();
            var pg = app.Session.Application.MainPage is Xamarin.Forms.NavigationPage np0 ? np0.CurrentPage : app.Session.Application.MainPage;
            foreach (var lv in pg.LogicalChildren.SelectMany(Desc).OfType<Xamarin.Forms.ListView>()) { var l = lv; l.PropertyChanged += (s2, e2) => { if (e2.PropertyName == "ItemsSource") o.WriteLine(sw.ElapsedMilliseconds + " IS " + (l.ItemsSource as System.Collections.IList)?.Count + " t" + Environment.CurrentManagedThreadId); }; }
            foreach (var c in (Environment.GetEnvironmentVariable("CMDS") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries)) { o.WriteLine(sw.ElapsedMilliseconds + "> " + c); o.WriteLine(app.Do(c)); o.WriteLine(sw.ElapsedMilliseconds + " done"); }
            o.WriteLine(app.Log.ToString());
            var page = app.Session.Application.MainPage is Xamarin.Forms.NavigationPage np ? np.CurrentPage : app.Session.Application.MainPage;
            foreach (var lv in page.LogicalChildren.SelectMany(Desc).OfType<Xamarin.Forms.ListView>()) { var tl = lv.TemplatedItems; if (tl.Count > 50) for (int q = 0; q < 2; q++) { var vc = tl[q] as Xamarin.Forms.ViewCell; o.WriteLine("cell " + vc?.View?.GetType().Name + " vis " + vc?.View?.IsVisible + " hr " + vc?.View?.HeightRequest + " wr " + vc?.View?.WidthRequest + " par " + vc?.View?.Parent?.GetType().Name); } } foreach (var lv in page.LogicalChildren.SelectMany(Desc).OfType<Xamarin.Forms.ListView>()) o.WriteLine("lv " + lv.IsVisible + " " + (lv.ItemsSource as System.Collections.IList)?.Count + " " + lv.TemplatedItems.Count + " " + lv.ItemsSource?.GetType().Name + " ctx " + lv.BindingContext?.GetType().Name);
            if (dm.CurrentYouTubePlayList != null) o.WriteLine("yt " + dm.CurrentYouTubePlayList.PlaylistId + " " + dm.CurrentYouTubePlayList.Items.Count + " " + string.Join(",", dm.YouTubePlayLists.Items.Select(c => c.Title + ":" + c.PlayListItems.Items.Count)));
        }
    }
}
