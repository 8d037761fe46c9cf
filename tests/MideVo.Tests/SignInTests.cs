using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace MideVo.Tests
{
    /// <summary>
    /// Jobs 3, 4 and 37: signing in or creating the app account, the first-run guide, and how API errors show.
    /// </summary>
    public class SignInTests
    {
        const string Login = "tap 利用規約に同意してログイン", Register = "tap 利用規約に同意して新規会員登録";

        // Job 3: empty fields and a wrong PIN stop on LoginPage with their texts; the right PIN signs in and keeps the server's token.
        [Fact]
        public void SignInChecksEachFieldThenTheServersAnswer()
        {
            using var app = new AppRun();
            Assert.Contains("ALERT:  / 「ユーザー番号またはメールアドレス」を入力してください。", app.Do(Login));
            app.Do("answer OK");
            app.Do("type ユーザー番号 100000000001");
            Assert.Contains("ALERT:  / 「PINまたはパスワード」を入力してください。", app.Do(Login));
            app.Do("answer OK");
            app.Do("type PIN 9999");
            var screen = app.Do(Login);
            Assert.StartsWith("page: LoginPage", screen);
            Assert.Contains("ALERT:  / ご指定いただいたメールアドレスとパスワードでは会員の確認ができませんでした。[40331]", screen);
            app.Do("answer OK");
            app.Do("type PIN 1234");
            Assert.StartsWith("page: MainPage", app.Do(Login));
            string token;
            lock (app.Server.Store)
            {
                token = app.Server.Store.User("100000000001").Token;
            }
            Assert.Contains(token, File.ReadAllText(Path.Combine(app.DataDirectory, "properties.json")));
        }

        // Job 3 in the special app: registration also makes the member of its service.
        [Fact]
        public void SpecialAppRegistrationAlsoMakesTheMember()
        {
            using var app = new AppRun(AppRun.SpecialApp());
            var screen = app.Do(Register);
            Assert.StartsWith("page: GuideIdPage", screen);
            lock (app.Server.Store)
            {
                Assert.Equal((int)FenmeTra.RegMode.RegByAppKey, app.Server.Store.Member(app.Server.Store.Users.Last(), 1).RegMode);
            }
        }

        // Job 4: the guide shows the server's user number and PIN; back does not leave it; an empty mail asks first ("いいえ" stays); a given one is stored by the server on the new user, then ServiceAddPage.
        [Fact]
        public void GuideAsksBeforeSkippingTheMailAndStoresAGivenOne()
        {
            using var app = new AppRun();
            var screen = app.Do(Register);
            lock (app.Server.Store)
            {
                Assert.Contains("label: " + app.Server.Store.Users.Last().UserNumber + "\n", screen);
                Assert.Contains("label: " + app.Server.Store.Users.Last().Pin + "\n", screen);
            }
            Assert.StartsWith("page: GuideIdPage", app.Do("back"));
            Assert.Contains("ALERT:  / メールアドレスを登録しない場合", app.Do("tap はじめる"));
            Assert.StartsWith("page: GuideIdPage", app.Do("answer いいえ"));
            app.Do("type メールアドレス taro@example.com");
            Assert.Contains("ALERT:  / 確認メールを送信しました。", app.Do("tap はじめる"));
            Assert.StartsWith("page: ServiceAddPage", app.Do("answer OK"));
            lock (app.Server.Store)
            {
                Assert.Equal("taro@example.com", app.Server.Store.Users.Last().MailAddress);
            }
        }

        // Job 4, old install: LoginPage offers the V1 mail; a V1 user's sign-in opens GuideIdFromV1Page, which signs in again
        // with the V1 card key (POST /c/AccessTokenV1/) and keeps that token; V1 had a mail, so no mail form.
        [Fact]
        public void V1UserIsSignedInAgainWithTheOldCardKey()
        {
            using var app = new AppRun();
            File.WriteAllText(Path.Combine(app.DataDirectory, "preferences.json"),
                "{\"PREFKEY_CARD_KEY\":\"1001\",\"PREFKEY_CARD_SECRET\":\"v1secret1001\",\"PREFKEY_MAILADDRESS\":\"v1member@example.com\"}");
            app.Start();
            Assert.Contains("またはメールアドレス): v1member@example.com\n", app.Screen);
            app.Do("type ユーザー番号 100000000002");
            app.Do("type PIN 5678");
            var screen = app.Do(Login);
            Assert.StartsWith("page: GuideIdFromV1Page", screen);
            Assert.Contains("label: 100000000002\n", screen);
            Assert.Contains("label: 5678\n", screen);
            Assert.DoesNotContain("entry(メールアドレス)", screen);
            lock (app.Server.Store)
            {
                Assert.Equal(2, app.Server.Store.Tokens.Count(t => t.Value == "100000000002"));
                Assert.Contains(app.Server.Store.User("100000000002").Token, File.ReadAllText(Path.Combine(app.DataDirectory, "properties.json")));
            }
        }

        // Job 37: an unreachable server shows ApiNetworkUnavailableError and the page stays.
        [Fact]
        public void UnreachableServerShowsTheNetworkText()
        {
            using var app = new AppRun(new Dictionary<string, string> { ["BaseAddressApi"] = "http://127.0.0.1:9/" });
            var screen = app.Do(Register);
            Assert.StartsWith("page: LoginPage", screen);
            Assert.Contains("ALERT:  / インターネットに接続できません。接続可能な状態で再度お試しください。", screen);
        }

        // Job 37: an error result shows its text and the page stays (a mail in use: 40310); after a sign-in elsewhere replaced
        // the token, the next call gets 40337, whose text says the app signed out, and it does: LoginPage, also after a restart.
        [Fact]
        public void OnlyTheLoggedOutResultsSignTheAppOut()
        {
            using var app = new AppRun();
            app.Do(Register);
            app.Do("type メールアドレス hanako@example.com");
            Assert.Contains("ALERT:  / メールアドレスは既に使用されています。[40310]", app.Do("tap はじめる"));
            Assert.StartsWith("page: GuideIdPage", app.Do("answer OK"));
            lock (app.Server.Store)
            {
                app.Server.Store.SignIn(app.Server.Store.Users.Last());
            }
            app.Do("type メールアドレス taro@example.com");
            Assert.Contains("ALERT:  / 他の端末でログインされたためログアウトしました。[40337]", app.Do("tap はじめる"));
            Assert.StartsWith("page: LoginPage", app.Do("answer OK"));
            lock (app.Server.Store)
            {
                Assert.Equal("", app.Server.Store.Users.Last().MailAddress ?? "");
            }
            app.Start();
            Assert.StartsWith("page: LoginPage", app.Screen);
        }
    }
}
