using System.Linq;
using Xunit;

namespace MideVo.Tests
{
    public class LaunchTests
    {
        // Job 1: a new install opens LoginPage; once signed in (here by e-mail, in the special app), a restart opens
        // MainPage with what the app saved (its service and tabs), even with the server out of reach.
        [Fact]
        public void NewInstallOpensLoginAndASignedInUserOpensMainPageAfterRestart()
        {
            using var app = new AppRun(AppRun.SpecialApp());
            Assert.StartsWith("page: LoginPage", app.Screen);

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
        }

        // 見出し・ボタン・タブ (一覧の行は画像の読み込みで変わるので除く)
        static string[] Bars(string screen) => screen.Split('\n').Where(l => l.StartsWith("label:") || l.StartsWith("[button:")).ToArray();
    }
}
