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
            foreach (var c in (Environment.GetEnvironmentVariable("CMDS") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries)) { o.WriteLine("> " + c); if (c == "RESTART") { app.Start(AppRun.SpecialApp(int.Parse(Environment.GetEnvironmentVariable("APPID") ?? "2"))); o.WriteLine(app.Screen); continue; } o.WriteLine(app.Do(c)); var scr = typeof(MideVo.Host.HostSession).GetField("screen", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(app.Session); var args = new object[] { false, false }; var its = (System.Collections.IEnumerable)scr.GetType().GetMethod("Walk").Invoke(scr, args); o.WriteLine("WALK " + string.Join(" ## ", its.Cast<object>().Select(x => (string)x.GetType().GetField("Line").GetValue(x)).Where(x => x != null && x.StartsWith("  -")))); }
            o.WriteLine(app.Log.ToString());
            var mp = app.Session.Application.MainPage; var top = mp.Navigation.ModalStack.LastOrDefault() ?? mp; if (top is Xamarin.Forms.NavigationPage tnp) top = tnp.CurrentPage;
            o.WriteLine("top " + top.GetType().Name + " " + string.Join(",", top.LogicalChildren.SelectMany(Desc).Where(e => e.GetType().Namespace.StartsWith("MideVo")).Select(e => e.GetType().Name)) + " modal " + dm.SelectedScreenOnModal?.ScreenType);
            foreach (var lv in top.LogicalChildren.SelectMany(Desc).OfType<Xamarin.Forms.ListView>()) foreach (var cell in lv.TemplatedItems.OfType<Xamarin.Forms.ViewCell>()) foreach (var b in Desc(cell.View).OfType<Xamarin.Forms.Button>()) o.WriteLine("btn cmd " + (b.Command != null) + " p " + b.CommandParameter?.GetType().Name + " en " + b.IsEnabled + " vis " + b.IsVisible + " ctx " + b.BindingContext?.GetType().Name);
            if (Environment.GetEnvironmentVariable("NAV") != null) { var vm = (MideVo.ViewModels.ViewModelBase)top.BindingContext; Xamarin.Forms.Device.BeginInvokeOnMainThread(async () => { var ns = (Prism.Navigation.INavigationService)typeof(MideVo.ViewModels.ViewModelBase).GetProperty("NavigationService", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(vm); var r = await ns.NavigateAsync(Environment.GetEnvironmentVariable("NAV"), null, true, true); o.WriteLine("nav " + r.Success + " " + r.Exception); }); o.WriteLine(app.Do("show")); }
            o.WriteLine("fav " + dm.CurrentBlogArticles.BlogsFavorite.Articles.Count + " list " + dm.CurrentBlogList.Count + " isfav " + dm.IsCurrentBlogTypeFav + " cls " + dm.CurrentBlogArticleClass + " svc " + dm.CurrentBlogArticles.ServiceId + " all " + dm.AllBlogArticles.Count);
            if (dm.CurrentYouTubePlayList != null) o.WriteLine("yt " + dm.CurrentYouTubePlayList.PlaylistId + " " + dm.CurrentYouTubePlayList.Items.Count + " " + string.Join(",", dm.YouTubePlayLists.Items.Select(c => c.Title + ":" + c.PlayListItems.Items.Count)));
        }
    }
}
