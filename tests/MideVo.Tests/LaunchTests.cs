using System.IO;
using System.Linq;
using Xunit;

namespace MideVo.Tests
{
    public class LaunchTests
    {
        // Job 1: a new install opens LoginPage; once signed in (here by e-mail, in the special app), a restart opens
        // MainPage with what the app saved (its service and tabs), even with the server out of reach; the server, started
        // again from what it kept, still knows the saved account, so the member card loads.
        [Fact]
        public void NewInstallOpensLoginAndASignedInUserOpensMainPageAfterRestart()
        {
            using var app = new AppRun(AppRun.SpecialApp());
            Assert.StartsWith("page: LoginPage", app.Screen);
            string state = Path.Combine(app.DataDirectory, "server.json");
            lock (app.Server.Store)
            {
                app.Server.Store.StatePath = state;
            }

            app.Do("type ユーザー番号 hanako@example.com");
            app.Do("type PIN Passw0rd1");
            var signedIn = app.Do("tap 利用規約に同意してログイン");
            Assert.StartsWith("page: MainPage", signedIn);
            Assert.Contains("label: サンプル手芸店 公式\n", signedIn);
            Assert.Contains("[button: 会員証]\n", signedIn);

            var offline = AppRun.SpecialApp();
            offline["BaseAddressApi"] = offline["BaseAddressS3"] = "http://127.0.0.1:9/";
            app.Start(offline);
            Assert.StartsWith("page: MainPage", app.Screen);
            Assert.Equal(Bars(signedIn), Bars(app.Screen));

            app.RestartServer(state);
            app.Start(AppRun.SpecialApp());
            var card = app.Do("tap 会員証");
            Assert.StartsWith("page: MainPage", card);
            Assert.Contains("label: 会員番号 : ", card);
            Assert.DoesNotContain("40335", card);
        }

        // 見出し・ボタン・タブ (一覧の行は画像の読み込みで変わるので除く)
        static string[] Bars(string screen) => screen.Split('\n').Where(l => l.StartsWith("label:") || l.StartsWith("[button:")).ToArray();
    }
}
