using System;
using System.Linq;
using Newtonsoft.Json;
using Xunit;
using Xunit.Abstractions;

namespace MideVo.Tests
{
    public class SpecialMemberTests
    {
        readonly ITestOutputHelper o;
        public SpecialMemberTests(ITestOutputHelper o) { this.o = o; }

        [Fact]
        public void Scratch()
        {
            using var app = new AppRun(AppRun.SpecialApp());
            foreach (var c in System.IO.File.ReadAllLines("/tmp/w/s16/cmds.txt"))
            {
                if (c == "") continue;
                if (c == "#v1" || c == "#wipe")
                {
                    var f = System.IO.Path.Combine(app.DataDirectory, c == "#v1" ? "preferences.json" : "properties.json");
                    if (c == "#v1") { var j = Newtonsoft.Json.Linq.JObject.Parse(System.IO.File.ReadAllText(f)); j["PREFKEY_CARD_KEY"] = "1001"; j["PREFKEY_CARD_SECRET"] = "v1secret1001"; System.IO.File.WriteAllText(f, j.ToString()); }
                    else System.IO.File.Delete(f);
                    app.Start(AppRun.SpecialApp()); o.WriteLine("> " + c + "\n" + app.Screen); continue;
                }
                if (c == "#wait") { System.Threading.Thread.Sleep(3000); continue; }
                if (c == "#store") { lock (app.Server.Store) o.WriteLine(JsonConvert.SerializeObject(app.Server.Store.Members.Where(m => m.ServiceId == 1).Select(m => new { m.UserNumber, m.MemberNumber, m.Gender, m.Field, m.SpPassword, m.Withdrawn, m.LastName }))); continue; }
                app.Do(c);
                o.WriteLine("> " + c + "\n" + app.Screen);
            }
            o.WriteLine(app.Log.ToString());
            var vm = (MideVo.ViewModels.MainPageViewModel)((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).RootPage.BindingContext;
            foreach (var n in new[] { "IsTimerRunning", "MemberBarcodeCode", "IsVisibleOfBarcode", "OnetimeBarcodeInterval" })
                o.WriteLine(n + "=" + vm.GetType().GetProperty(n, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(vm));
            o.WriteLine("cur=" + vm.DataManager.CurrentScreenType + " mem=" + vm.DataManager.SelectedService.MemberNumber);
        }
    }
}
