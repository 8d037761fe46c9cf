using System.Linq;
using Xunit;

namespace MideVo.Tests
{
    public class LaunchTests
    {
        // Job 1: a new install opens LoginPage; once the account exists, a restart opens MainPage.
        [Fact]
        public void NewInstallOpensLoginAndASignedInUserOpensMainPageAfterRestart()
        {
            using var app = new AppRun();
            Assert.StartsWith("page: LoginPage", app.Screen);

            app.Do("tap 利用規約に同意して新規会員登録");
            Assert.StartsWith("page: GuideIdPage", app.Screen);
            string userNumber;
            lock (app.Server.Store)
            {
                userNumber = app.Server.Store.Users.Last().UserNumber;
            }
            Assert.Contains("label: " + userNumber, app.Screen);

            app.Start();
            Assert.StartsWith("page: MainPage", app.Screen);
        }
    }
}
