using System;
using System.Collections.Generic;
using System.Linq;
using MideVo.Models;
using MideVo.Utilities;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MideVo.Tests
{
    /// <summary>
    /// Jobs 2, 31-36 and 38: push notifications, web pages, the password reminder, app and service settings,
    /// the partner-app hand-off, tracking and the developer settings.
    /// </summary>
    public class SettingsAndWebTests
    {
        const string Hanako = "100000000001";

        static string Go(AppRun app, params string[] commands)
        {
            string screen = app.Screen;
            foreach (var command in commands)
            {
                screen = app.Do(command);
                Assert.False(screen.StartsWith("??") || screen.Contains("error: "), command + "\n" + screen);
            }
            return screen;
        }

        static string SignIn(AppRun app) => Go(app, "type ユーザー番号 " + Hanako, "type PIN 1234", "tap 利用規約に同意してログイン");

        static string SignUp(AppRun app) => Go(app, "tap 利用規約に同意して新規会員登録", "tap はじめる", "answer はい", "tap 今は追加しない");

        static T Store<T>(AppRun app, Func<ApiServer.Store, T> read)
        {
            lock (app.Server.Store)
            {
                return read(app.Server.Store);
            }
        }

        static T Resolve<T>(AppRun app) => ((Prism.Unity.PrismApplication)app.Session.Application).Container.Resolve<T>();

        static string Web(AppRun app, string path) => "web: http://127.0.0.1:" + app.Server.Port + "/web/" + path + "\n";

        /// <summary>The special app's screen list (AppId 2) or home images, changed before the app reads them.</summary>
        static void SetSpecialScreen(AppRun app, string list, int index, JObject value) =>
            Store(app, s => ((JArray)s.Service(1).Apps[0][list])[index] = value);

        static JObject Screen(int type, string uri, string name) => new JObject { ["ScreenType"] = type, ["Uri"] = uri, ["ScreenName"] = name };

        // 端末の裏の処理 (トークンの送信・トラッキングの送信) を待つ
        static bool Eventually(Func<bool> done)
        {
            for (int i = 0; i < 50 && !done(); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            return done();
        }

        static List<JObject> Trackings(AppRun app) => Store(app, s => s.TrackingEvents.SelectMany(e => e["trackings"]).Cast<JObject>().ToList());

        // Job 2: the phone's token reaches the server with the sign-in; a notification tapped at launch opens its news
        // (closing goes to MainPage), one tapped while running opens its coupon over MainPage.
        [Fact]
        public void PushTokenIsStoredAndTappedNotificationsOpenTheirArticle()
        {
            using var app = new AppRun();
            SignIn(app);
            string token = Resolve<IPlatformService>(app).DeviceToken;
            Assert.NotEqual("", token);
            Assert.Equal(token, Store(app, s => s.User(Hanako).DeviceToken));

            app.Start(null, new[] { "201", "", "", "2", "article201.json", "" });
            Assert.StartsWith("page: NewsDetailPage\n", app.Screen);
            Assert.Contains("web: html: 冬季限定メニューのご案内", app.Screen);
            Assert.StartsWith("page: MainPage\n", Go(app, "tap IClose"));

            var screen = Go(app, "push 211 7 article211.json");
            Assert.StartsWith("page: CouponDetailPage (modal)", screen);
            Assert.Contains("label: ドリンク1杯無料", screen);
            Assert.StartsWith("page: MainPage\n", Go(app, "tap IClose"));
        }

        // Job 2 rules: a token sent while signed in is put to the server; a pop-up notification opens nothing; a
        // notification does not pass the sign-in.
        [Fact]
        public void PushRoutingFollowsTheArticleTypeAndTheSignIn()
        {
            using var app = new AppRun();
            Assert.StartsWith("page: LoginPage", Go(app, "push 201 2 article201.json"));
            SignIn(app);
            Store(app, s => s.User(Hanako).DeviceToken = "");
            Go(app, "resume");
            string token = Resolve<IPlatformService>(app).DeviceToken;
            Assert.True(Eventually(() => Store(app, s => s.User(Hanako).DeviceToken) == token));

            Assert.StartsWith("page: MainPage\n", Go(app, "push 501 8 article501.json"));
        }

        // Job 31: a web tab, a menu page and a home image open in the app with their URLs (a query's "&" kept), a blog
        // article shows its HTML, SNS goes to the browser, and a bad URI says so.
        [Fact]
        public void WebPagesShowTheirAddressesAndSnsGoesToTheBrowser()
        {
            using var app = new AppRun(AppRun.SpecialApp());
            SetSpecialScreen(app, "Screens", 2, Screen(114, "/web/shoplist.html?area=13&page=2", "店舗一覧"));
            SetSpecialScreen(app, "Screens", 16, Screen(115, "http://[bad", "大口注文"));
            Store(app, s => s.Service(1).Apps[0]["HomeImages"][0]["SiteUri"] = "/web/lz_home1.html?a=1&b=2");
            SignIn(app);

            var screen = Go(app, "tap 店舗一覧");
            Assert.Contains(Web(app, "shoplist.html?area=13&page=2"), screen);
            Assert.Contains("[button: IBack0.png] (disabled)", screen);
            Assert.Contains(Web(app, "shoplist.html?area=13&page=2"), Go(app, "tap IRefresh"));

            Go(app, "tap ホーム");
            Assert.Contains(Web(app, "lz_home1.html?a=1&b=2"), Go(app, "tap lz_home1"));
            Go(app, "tap IClose");
            Go(app, "tap その他", "tap Instagram");
            Assert.Contains("LAUNCH " + Web(app, "instagram.html").Substring(5), app.Log.ToString());
            Assert.Contains("ALERT:  / 指定されたURLが有効ではありません。 / [OK]", Go(app, "tap 大口注文"));
            Go(app, "answer OK", "tap IClose", "tap その他", "tap オフィシャルブログ");
            screen = Go(app, "tap 2026年12月1日 スタッフブログ 冬の作品");
            Assert.StartsWith("page: Webpage (modal)", screen);
            Assert.Contains("web: html: スタッフブログ 冬の作品", screen);
        }

        // Job 32: an empty mail is refused, an unknown one gets the server's message, hanako's gets a reset code and the
        // page closes.
        [Fact]
        public void ReminderSendsTheMailAddressAndShowsTheServersAnswer()
        {
            using var app = new AppRun();
            Go(app, "tap PIN/パスワードを忘れた方はこちら");
            Assert.Contains("ALERT:  / メールアドレスを入力してください。", Go(app, "tap 送信"));
            Go(app, "answer OK", "type メールアドレス nobody@example.com");
            Assert.Contains("ALERT:  / メールアドレスが登録されていません。 [40305]", Go(app, "tap 送信"));
            Go(app, "answer OK", "type メールアドレス hanako@example.com");
            Assert.Contains("ALERT:  / ログイン情報をメールで送信しました。", Go(app, "tap 送信"));
            Assert.StartsWith("page: LoginPage", Go(app, "answer OK"));
            Assert.NotEqual("", Store(app, s => s.User(Hanako).ResetCode));
        }

        // Job 32 with UserAuthType=1: the reset code page shows the server's code; from the old mobile membership the
        // old account's reset is asked for.
        [Fact]
        public void ReminderShowsTheResetCodeAndResetsOldAccounts()
        {
            var res = AppRun.SpecialApp();
            res["UserAuthType"] = "1";
            using var app = new AppRun(res);
            Go(app, "tap PIN/パスワードを忘れた方はこちら", "type メールアドレス hanako@example.com");
            var screen = Go(app, "tap 送信");
            Assert.StartsWith("page: ReminderResetCodePage (modal)", screen);
            Assert.Contains("label: " + Store(app, s => s.User(Hanako).ResetCode) + "\n", screen);

            app.Start(res);
            SignUp(app);
            Go(app, "tap 会員証", "tap カード・モバイル会員からの移行", "tap 同意する", "tap モバイル会員から移行",
                "tap パスワードを忘れた方はこちら", "type メールアドレス v1member@example.com");
            screen = Go(app, "tap 送信");
            Assert.StartsWith("page: ReminderResetCodePage (modal)", screen);
            Assert.Contains("label: " + Store(app, s => s.V1Accounts[0].ResetCode) + "\n", screen);
        }

        // Job 33: the app settings show the account; a new mail is stored by the server, a taken one is refused and the
        // settings keep the stored one, an empty one asks first and shows 未登録; the links open the terms, FAQ and copyright pages.
        [Fact]
        public void AppSettingsShowTheAccountAndChangeTheMail()
        {
            using var app = new AppRun();
            Store(app, s => { s.Users.Add(new ApiServer.User { UserNumber = "100000000099", Pin = "0000", MailAddress = "taken@example.com" }); return 0; });
            SignIn(app);
            var screen = Go(app, "tap その他", "tap アプリの情報と設定");
            Assert.Contains("label: ユーザー番号\nlabel: 100000000001\nlabel: PIN\nlabel: 1234\nlabel: 登録メールアドレス\nlabel: hanako@example.com\n", screen);
            Assert.Contains("label: バージョン情報\nlabel: 2.0.0\n", screen);

            Go(app, "tap 変更", "type メールアドレス hana2@example.com");
            Assert.Contains("ALERT:  / 確認メールを送信しました。", Go(app, "tap 変更"));
            Assert.Contains("label: hana2@example.com\n", Go(app, "answer OK"));
            Assert.Equal("hana2@example.com", Store(app, s => s.User(Hanako).MailAddress));

            Go(app, "tap 変更", "type メールアドレス taken@example.com");
            Assert.Contains("ALERT:  / メールアドレスは既に使用されています。[40310]", Go(app, "tap 変更"));
            Assert.Contains("label: hana2@example.com\n", Go(app, "answer OK", "back"));
            Go(app, "tap 変更", "type メールアドレス");
            Assert.Contains("よろしいですか。 / [はい] [いいえ]", Go(app, "tap 変更"));
            Go(app, "answer はい");
            Assert.Contains("label: 登録メールアドレス\nlabel: 未登録\n", Go(app, "answer OK"));
            Assert.Equal("", Store(app, s => s.User(Hanako).MailAddress));

            Assert.Contains(Web(app, "url0.html"), Go(app, "tap アプリの利用規約・プライバシーポリシー"));
            Assert.Contains(Web(app, "url3.html"), Go(app, "back", "tap よくあるご質問"));
            Assert.Contains(Web(app, "url9.html"), Go(app, "back", "tap 著作権情報"));
        }

        // Job 34 (one-service app of service 2): the account and version rows, the membership form, the follows, the
        // terms and the copyright.
        [Fact]
        public void ServiceSettingsLeadToTheFormFollowsAndPages()
        {
            var res = new Dictionary<string, string> { ["AppType"] = "2", ["SpecialServiceId"] = "2", ["AppId"] = "1" };
            using var app = new AppRun(res);
            SignIn(app);
            var screen = Go(app, "tap その他", "tap カフェの情報と設定");
            Assert.StartsWith("page: SettingServicePage (modal)", screen);
            Assert.Contains("label: ユーザー番号\nlabel: 100000000001\nlabel: PIN\nlabel: 1234\n", screen);
            Assert.Contains("label: バージョン情報\nlabel: 2.0.0\n", screen);
            Assert.DoesNotContain("退会", screen);

            Assert.Contains(Web(app, "url0.html"), Go(app, "tap 利用規約"));
            Assert.Contains(Web(app, "url9.html"), Go(app, "back", "tap 著作権情報"));
            Assert.StartsWith("page: MemberEditPage", Go(app, "back", "tap 変更"));
            Go(app, "back");
            Assert.StartsWith("page: FollowSelectPage", Go(app, "tap 変更#2"));
        }

        // Job 35, giving: started by the partner's URL, the app replies with its signed-in member (AppId 2) or with
        // "empty" when no one is signed in (AppId 3), and closes.
        [Fact]
        public void PartnerUrlIsAnsweredWithTheSignedInMember()
        {
            var url = "fromA/tok/empty/empty/empty".Split('/').ToList();
            using var app = new AppRun(AppRun.SpecialApp(3), null, url);
            Assert.True(app.Session.Finished);
            Assert.Contains("LAUNCH result to the calling app: fromB/empty/empty/empty/empty", app.Log.ToString());

            app.Start(AppRun.SpecialApp());
            SignIn(app);
            app.Start(AppRun.SpecialApp(), null, url);
            Assert.StartsWith("page: ForOtherAppPage", app.Screen);
            Assert.True(app.Session.Finished);
            string token = Store(app, s => s.User(Hanako).Token);
            Assert.Contains("LAUNCH result to the calling app: fromB/" + token + "/6001000000000001/佐藤/花子", app.Log.ToString());
        }

        // Job 35, getting: the member tab opens the partner app once; its answer with a bad token is refused (and it
        // is asked again), with hanako's token the member is signed in and the server ties it to this user.
        [Fact]
        public void PartnerAnswerSignsTheMemberIn()
        {
            using var app = new AppRun(AppRun.SpecialApp(3));
            SignUp(app);
            string token = Store(app, s => s.SignIn(s.User(Hanako)));
            Go(app, "tap 会員証");
            Assert.Contains("LAUNCH lorlezo-v2://app/fromA/empty/empty/empty/empty", app.Log.ToString());
            Assert.Contains("ALERT:  / 認証に失敗しました。ログインし直してください。[40335]", Go(app, "result fromB/bad/6001000000000001/佐藤/花子"));
            Go(app, "answer OK", "tap ホーム", "tap 会員証");
            Assert.Equal(2, app.Log.ToString().Split("LAUNCH lorlezo-v2").Length - 1);

            var screen = Go(app, "result fromB/" + token + "/6001000000000001/佐藤/花子");
            Assert.Contains("label: 会員番号 : 6001 0000 0000 0001\n", screen);
            Assert.Equal(Store(app, s => s.Users.Last().UserNumber), Store(app, s => s.Members.Single(m => m.MemberNumber == "6001000000000001").UserNumber));
        }

        // Job 36: the special app's screen views and events reach the tracking API with the account, app, member, boot
        // type and the AppId's prefix; the standard app sends none.
        [Fact]
        public void TrackingReachesTheServerWithBootTypeAndPrefix()
        {
            using var app = new AppRun(AppRun.SpecialApp());
            SignIn(app);
            Go(app, "tap その他", "tap 店舗一覧");
            var first = Store(app, s => s.TrackingEvents[0]);
            Assert.Equal("midevo-account", (string)first["accountId"]);
            Assert.Equal("midevo-app", (string)first["appId"]);
            var t = Trackings(app);
            Assert.Equal(new[] { "screenview", "手芸:ホーム", "6001000000000001", "boot" }, new[] { "internalType", "screenName", "loginUserId", "bootType" }.Select(k => (string)t[0][k]));
            var web = t.Single(x => (string)x["eventActionName"] == "アプリ内ブラウザ表示");
            Assert.Equal(new[] { "event", "手芸:店舗一覧", "other" }, new[] { "internalType", "screenName", "bootType" }.Select(k => (string)web[k]));
            Assert.Equal("http://127.0.0.1:" + app.Server.Port + "/web/shoplist.html", (string)web["eventValue"]);

            app.Start(AppRun.SpecialApp(3), new[] { "102", "", "", "2", "article102.json", "" });
            Assert.True(Eventually(() => Trackings(app).Any(x => (string)x["bootType"] == "push")));
            var push = Trackings(app).Single(x => (string)x["bootType"] == "push");
            Assert.Equal(new[] { "下着:お知らせ詳細", "push", "コンテンツ表示" }, new[] { "screenName", "bootType", "eventActionName" }.Select(k => (string)push[k]));

            using var standard = new AppRun();
            SignIn(standard);
            Go(standard, "tap その他", "tap アプリの情報と設定");
            Assert.Empty(Store(standard, s => s.TrackingEvents));
        }

        // Job 38: DEV shows only with Debug=1; the page shows the current values and each command changes the saved
        // state as its label says (checked after a restart).
        [Fact]
        public void DeveloperSettingsChangeTheSavedState()
        {
            using var plain = new AppRun();
            Assert.DoesNotContain("[button: DEV]", SignIn(plain));

            var res = new Dictionary<string, string> { ["Debug"] = "1" };
            using var app = new AppRun(res);
            SignIn(app);
            var screen = Go(app, "tap DEV");
            Assert.Contains("label: AccessToken :\nlabel: " + Store(app, s => s.User(Hanako).Token) + "\n", screen);
            Assert.Contains("label: DeviceToken :\nlabel: " + Store(app, s => s.User(Hanako).DeviceToken) + "\n", screen);
            Assert.Contains("label: 1970-01-01 12:00\n", Go(app, "tap 1970-01-01 12:00"));
            Go(app, "type カードキーを指定（数値 1001", "type カードキーを指定 v1secret1001");
            screen = Go(app, "tap 会員番号あり）");
            Assert.Contains("label: V1 CardKey     :\nlabel: 1001\nlabel: V1 CardSecret   :\nlabel: v1secret1001\n", screen);
            Assert.Contains("label: V1 CardKey     :\nlabel: 0\nlabel: V1 CardSecret   :\nlabel: V1 MemberNumber", Go(app, "tap 強制的にV1ログアウト"));
            Go(app, "tap 会員番号あり）");
            var dm = Resolve<IDataManager>(app);
            Go(app, "tap ログイン情報の連携済みフラグ オン");
            Assert.True(dm.IsTrideMemberCheckFromOtherApp);
            Go(app, "tap ログイン情報の連携済みフラグ オフ");
            Assert.False(dm.IsTrideMemberCheckFromOtherApp);
            Assert.Equal(new DateTime(1970, 1, 1, 12, 0, 0), dm.BalanceInfo.LatestDiscExprireCheckDate);

            Go(app, "tap アプリ内データの全クリ");
            app.Start(res);
            Assert.StartsWith("page: LoginPage", app.Screen);
            Assert.Contains("entry(■ ユーザー番号（ハイフン不要）またはメールアドレス): tester_v1@mail.example\n", app.Screen);
        }

        // Job 38 rules: the pop-up commands decide whether the daily pop-up shows again after a restart.
        [Fact]
        public void DeveloperPopupCommandsDecideWhetherThePopupShowsAgain()
        {
            var res = AppRun.SpecialApp();
            res["Debug"] = "1";
            using var app = new AppRun(res);
            SignIn(app);
            // 1 日 1 回: 2 回目の起動では出ない。前日に戻すと出る。回数を Max にすると出ず、0 に戻すと出る
            foreach (var (commands, shows) in new[] { (new string[0], true), (new string[0], false), (new[] { "前日" }, true),
                (new[] { "Max", "前日" }, false), (new[] { "0に", "前日" }, true) })
            {
                if (commands.Length > 0)
                {
                    Go(app, new[] { "tap DEV" }.Concat(commands.Select(c => "tap " + c)).Concat(new[] { "tap IClose" }).ToArray());
                }
                app.Start(res);
                Assert.True(app.Screen.Contains("popup501.png") == shows, string.Join(",", commands) + "\n" + app.Screen);
            }
        }
    }
}
