using System;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MideVo.Tests
{
    /// <summary>
    /// Jobs 14–18: the special app's member card, login, terms and migration, registration and edit, and withdrawal
    /// (with the standard app's service withdrawal and deleting the app user).
    /// </summary>
    public class SpecialMemberTests
    {
        /// <summary>A new install of the special app whose app account is made, on MainPage's member card.</summary>
        static AppRun NewSpecialApp(int appId = 2)
        {
            var app = new AppRun(AppRun.SpecialApp(appId));
            MakeAccount(app);
            return app;
        }

        static void MakeAccount(AppRun app)
        {
            Do(app, "tap 利用規約に同意して新規会員登録", "tap はじめる", "answer はい", "tap 今は追加しない", "tap 会員証");
        }

        static string Do(AppRun app, params string[] commands)
        {
            foreach (var c in commands)
            {
                app.Do(c);
            }
            return app.Screen;
        }

        static string Login(AppRun app) =>
            Do(app, "tap ログイン", "type メールアドレス hanako@example.com", "type パスワード Passw0rd1", "tap ログイン");

        /// <summary>The member card's one-time barcode comes with the card's first timer tick.</summary>
        static string WaitForBarcode(AppRun app)
        {
            for (int i = 0; i < 50 && !app.Screen.Contains("image: stream"); i++)
            {
                Thread.Sleep(100);
                app.Do("show");
            }
            return app.Screen;
        }

        static T Store<T>(AppRun app, Func<ApiServer.Store, T> read)
        {
            lock (app.Server.Store)
            {
                return read(app.Server.Store);
            }
        }

        /// <summary>A new install on the same phone (the server keeps its data), with the old app's settings if asked.</summary>
        static void Reinstall(AppRun app, bool withV1Settings = false)
        {
            File.Delete(Path.Combine(app.DataDirectory, "properties.json"));
            if (withV1Settings)
            {
                string prefs = Path.Combine(app.DataDirectory, "preferences.json");
                var j = JObject.Parse(File.ReadAllText(prefs));
                j["PREFKEY_CARD_KEY"] = "1001";
                j["PREFKEY_CARD_SECRET"] = "v1secret1001";
                File.WriteAllText(prefs, j.ToString());
            }
            app.Start(AppRun.SpecialApp());
            MakeAccount(app);
        }

        // Job 14 (the other brand, AppId 3): signed out, the card offers login, registration, migration and the old app;
        // signed in, it shows the member's number, rank, points and the server's one-time barcode, and its menu opens
        // point detail, purchase history, profile edit and withdraw.
        [Fact]
        public void MemberCardOffersTheWaysInThenShowsTheMembersCard()
        {
            using var app = NewSpecialApp(3);
            foreach (var b in new[] { "ログイン", "新規会員登録", "カード・モバイル会員からの移行", "旧アプリをご利用の方" })
            {
                Assert.Contains("[button: " + b + "]", app.Screen);
            }

            Login(app);
            string card = WaitForBarcode(app);
            Assert.StartsWith("page: MainPage", card);
            Assert.Contains("会員番号 : 6001 0000 0000 0001", card);
            Assert.Contains("label: シルバー", card);
            Assert.Contains("label: 570", card);
            string barcode = Store(app, s => s.Barcodes.Last(b => b.MemberNumber == "6001000000000001").Barcode);
            Assert.Contains(Util.ConvertBarcodeToSeparated(barcode), card);
            Assert.DoesNotContain("[button: 新規会員登録]", card);
            Assert.Contains("LAUNCH lorlezo-v2://app/fromA/", app.Log.ToString());

            Assert.StartsWith("page: LorlezoPointDetailPage", Do(app, "tap ポイント有効期限・内訳"));
            Assert.StartsWith("page: LorlezoPurchaseHistoryPage", Do(app, "back", "tap 購入履歴"));
            Assert.Contains("entry(姓): 佐藤", Do(app, "back", "tap 会員情報の変更"));
            Assert.StartsWith("page: LorlezoWithdrawPage", Do(app, "tap IClose", "tap 退会"));
        }

        // Job 15: empty fields name the missing one, a wrong password gets the mail wording, the right one signs in, hands
        // the login to the partner app and keeps the member after a restart.
        [Fact]
        public void LoginChecksTheFieldsThenSignsInAndHandsTheLoginOver()
        {
            using var app = NewSpecialApp();
            string s = Do(app, "tap ログイン", "tap ログイン");
            Assert.Contains("ALERT:  / メールアドレスを入力してください。", s);
            s = Do(app, "answer OK", "type メールアドレス hanako@example.com", "tap ログイン");
            Assert.Contains("ALERT:  / パスワードを入力してください。", s);
            s = Do(app, "answer OK", "type パスワード Passw0rd2", "tap ログイン");
            Assert.Contains("ALERT:  / ご指定いただいたメールアドレスとパスワードでは会員の確認ができませんでした。[40331]", s);

            s = Do(app, "answer OK", "type パスワード Passw0rd1", "tap ログイン");
            Assert.StartsWith("page: MainPage", s);
            Assert.Contains("会員番号 : 6001 0000 0000 0001", s);
            string token = Store(app, st => st.Users.Find(u => u.UserNumber == "100000000001").Token);
            Assert.Contains("LAUNCH lorrotix-v2://app/fromA/" + token + "/6001000000000001/", app.Log.ToString());

            app.Start(AppRun.SpecialApp());
            Assert.Contains("会員番号 : 6001 0000 0000 0001", Do(app, "tap 会員証"));
        }

        // Job 16: terms, then the card member's move: each check, the server's answer to a wrong password, and the old
        // profile on the registration page; registering takes the old account over. A second install's move by mail then
        // hears that it was moved already. Card members call, mail members get the form.
        [Fact]
        public void MigrationChecksTheOldAccountAndPrefillsTheRegistration()
        {
            using var app = NewSpecialApp();
            Assert.Contains("web: " + AppRunWebUrl(app, 0), Do(app, "tap カード・モバイル会員からの移行"));
            Do(app, "tap 同意する", "tap カード会員から移行", "tap 電話での問い合わせ");
            Assert.Contains("LAUNCH tel:", app.Log.ToString());
            Assert.DoesNotContain("フォームでの問い合わせ", app.Screen);
            Assert.Contains("ALERT:  / カード番号を入力してください。", Do(app, "tap 移行"));
            string s = Do(app, "answer OK", "type カード番号 123456789012", "type パスワード oldpass12", "tap 移行");
            Assert.Contains("ALERT:  / ご指定いただいたカード番号とパスワードでは会員の確認ができませんでした。[40331]", s);

            s = Do(app, "answer OK", "type パスワード oldpass123", "tap 移行");
            Assert.StartsWith("page: LorlezoMemberEditPage", s);
            foreach (var v in new[] { "entry(姓): 山田", "entry(名): 春子", "entry(セイ): ヤマダ", "entry(メイ): ハルコ", "entry(メールアドレス): v1member@example.com", "label: 女性" })
            {
                Assert.Contains(v, s);
            }
            s = Do(app, "type 郵便番号 1000005", "type パスワード Haruko123", "type パスワード（再入力） Haruko123", "tap 確認画面へ", "tap 登録する");
            string user = Store(app, st => st.Users.Last().UserNumber);
            var member = Store(app, st => st.Members.Single(m => m.UserNumber == user && m.ServiceId == 1));
            Assert.Equal(("山田", "1985", "1000005"), (member.LastName, member.BirthYear.ToString(), member.Field[0]));
            Assert.Equal(user, Store(app, st => st.V1Accounts[0].MigratedBy));
            Assert.Contains("会員番号 : " + Util.ConvertBarcodeToSeparated(member.MemberNumber), s);

            Reinstall(app);
            s = Do(app, "tap カード・モバイル会員からの移行", "tap 同意する", "tap モバイル会員から移行", "tap フォームでの問い合わせ");
            Assert.Contains("web: " + AppRunWebUrl(app, 1), s);
            s = Do(app, "back", "type メールアドレス v1member@example.com", "type パスワード oldpass123", "tap 移行");
            Assert.Contains("[ Code : 40341 ]", s);
        }

        static string AppRunWebUrl(AppRun app, int n) => "http://127.0.0.1:" + app.Server.Port + "/web/url" + n + ".html";

        // Job 16, old app: its saved card key opens the move's form with the terms' 同意する; once another account has
        // taken the card over, the server answers AlreadyMigrated and the app signs in as that account
        // (V1AuthenticateAlreadyMigratedAsync).
        [Fact]
        public void OldAppMoveSignsInToTheTakenOverAccountWhenItWasMovedAlready()
        {
            using var app = new AppRun(AppRun.SpecialApp());
            Reinstall(app, true);
            string s = Do(app, "tap 旧アプリをご利用の方", "tap 同意する");
            Assert.Contains("entry(姓): 山田", s);
            Store(app, st => st.V1Accounts[0].MigratedBy = "100000000001");

            Reinstall(app);
            s = Do(app, "tap 旧アプリをご利用の方", "tap 同意する");
            Assert.StartsWith("page: MainPage", s);
            Assert.Contains("会員番号 : 6001 0000 0000 0001", s);
            Assert.Equal("100000000001", JObject.Parse(JObject.Parse(File.ReadAllText(Path.Combine(app.DataDirectory, "properties.json")))["DataManager"].ToString())["User"]["UserNumber"].ToString());
        }

        // Job 17: a new member's form is checked, confirmed, stored by the server (POST) and shows on the card; the
        // profile edit loads what was stored and stores the change (PUT), keeping the password when it is left empty.
        [Fact]
        public void RegistrationIsStoredAndShownThenEditedByTheServer()
        {
            using var app = NewSpecialApp();
            Do(app, "tap 新規会員登録", "tap 同意する", "type 姓 鈴木", "type 名 一郎", "type セイ すずき", "type メイ いちろう",
                "type メールアドレス ichiro@example.com", "tap 0 年", "tap 1990", "tap 0 月", "tap 7", "tap INext0", "tap 男性",
                "type 郵便番号 1500001", "tap 受け取らない", "type パスワード Abcd1234", "type パスワード（再入力） Abcd1234");
            string s = Do(app, "tap 確認画面へ");
            Assert.StartsWith("page: LorlezoMemberEditConfirmPage", s);
            Assert.Contains("label: スズキ\nlabel: イチロウ", s);
            Assert.Contains("label: 1990 年 7 月", s);

            s = Do(app, "tap 登録する");
            string user = Store(app, st => st.Users.Last().UserNumber);
            var m = Store(app, st => st.Members.Single(x => x.UserNumber == user && x.ServiceId == 1));
            Assert.Equal(("鈴木", "スズキ", FenmeTra.Gender.Man, 7, "1500001", "Abcd1234"), (m.LastName, m.LastKana, m.Gender, m.BirthMonth, m.Field[0], m.SpPassword));
            Assert.Equal(1, m.SingleSel[0]);   // メールマガジン（手芸）: 受け取らない
            Assert.Contains("会員番号 : " + Util.ConvertBarcodeToSeparated(m.MemberNumber), s);

            s = Do(app, "tap 会員情報の変更");
            Assert.Contains("label: 会員情報の設定", s);
            Assert.Contains("entry(郵便番号（7桁）): 1500001", s);
            Assert.Contains("label: 男性", s);
            s = Do(app, "type 名 次郎", "tap 確認画面へ", "tap 変更する");
            Assert.StartsWith("page: MainPage", s);
            m = Store(app, st => st.Members.Single(x => x.UserNumber == user && x.ServiceId == 1));
            Assert.Equal(("次郎", "Abcd1234"), (m.FirstName, m.SpPassword));
        }

        // Job 17's checks: every failing field adds its line to one alert (required, kana, zip, mail, birth month), and the
        // password rules report the first that fails.
        [Fact]
        public void RegistrationFormListsEachFailingCheckInOneAlert()
        {
            using var app = NewSpecialApp();
            string s = Do(app, "tap 新規会員登録", "tap 同意する", "tap 確認画面へ");
            Assert.Contains("ALERT: エラーが発生しました / 氏名 必須エラー ⏎ メールアドレス 必須エラー ⏎ 郵便番号 必須エラー ⏎ パスワードが未入力です。 / [OK]", s);

            s = Do(app, "answer OK", "type 姓 suzuki", "type 名 ichiro", "type セイ suzuki", "type メイ ichiro", "type メールアドレス ichiro@",
                "tap 0 年", "tap 1990", "type 郵便番号 150-001", "type パスワード Abcd1234", "tap 確認画面へ");
            Assert.Contains("ALERT: エラーが発生しました / セイメイは全角カタカナで入力してください。 ⏎ 誕生月が不正です。 ⏎ メールアドレスが不正です。 ⏎ 郵便番号が不正です。 ⏎ パスワード（再入力）が未入力です。 / [OK]", s);

            Do(app, "answer OK", "type セイ スズキ", "type メイ イチロウ", "type メールアドレス ichiro@example.com", "tap 0 月", "tap 7", "type 郵便番号 1500001");
            foreach (var (pass, retype, line) in new[] { ("Abcd1234", "Abcd1235", "パスワードとパスワード（再入力）の一致していません。"),
                ("Abcd1112", "Abcd1112", "条件に合ったパスワードを入力してください。") })
            {
                s = Do(app, "type パスワード " + pass, "type パスワード（再入力） " + retype, "tap 確認画面へ");
                Assert.Contains("ALERT: エラーが発生しました / " + line + " / [OK]", s);
                app.Do("answer OK");
            }
            Assert.StartsWith("page: LorlezoMemberEditConfirmPage", Do(app, "type パスワード Abcd1234", "type パスワード（再入力） Abcd1234", "tap 確認画面へ"));
        }

        // Job 18, special app: LorlezoWithdrawPage shows the withdrawal notice (WebURL5); 退会 asks, then the server
        // withdraws the member and the card is signed out, also after a restart.
        [Fact]
        public void WithdrawEndsTheMembershipAndSignsTheCardOut()
        {
            using var app = NewSpecialApp();
            Login(app);
            Assert.Contains("web: " + AppRunWebUrl(app, 5) + "\n", Do(app, "tap 退会"));
            string s = Do(app, "tap 退会");
            Assert.Contains("ALERT:  / 退会しますか。", s);
            s = Do(app, "answer 退会する");
            Assert.StartsWith("page: MainPage", s);
            Assert.Contains("[button: 新規会員登録]", s);
            Assert.True(Store(app, st => st.Members.Single(m => m.MemberNumber == "6001000000000001").Withdrawn));

            app.Start(AppRun.SpecialApp());
            Assert.Contains("[button: 新規会員登録]", Do(app, "tap 会員証"));
        }

        // Job 18, standard app: the service's settings withdraw its member (DELETE /c/Member/ for that service), then
        // 新着, where the bar no longer re-enters it but lists it as unregistered (its form); "全てのサービスから退会"
        // deletes the app user and ends on LoginPage with the saved state gone.
        [Fact]
        public void StandardAppWithdrawsAServiceThenDeletesTheAppUser()
        {
            using var app = new AppRun();
            Do(app, "type ユーザー番号 100000000001", "type PIN 1234", "tap 利用規約に同意してログイン", "tap ＋ サービスを追加",
                "tap サンプルカフェ", "tap その他", "tap カフェの情報と設定");
            string s = Do(app, "tap 退会");
            Assert.Contains("ALERT:  / カフェを退会しますか。退会するとすべてのポイントは失効します。 / [退会する] [キャンセル]", s);
            s = Do(app, "answer 退会する");
            Assert.StartsWith("page: MainPage", s);
            Assert.Contains("[button: ALL]", s);
            Assert.True(Store(app, st => st.Members.Single(m => m.MemberNumber == "6002000000000001").Withdrawn));
            Assert.False(Store(app, st => st.Members.Single(m => m.MemberNumber == "6001000000000001").Withdrawn));
            Assert.StartsWith("page: ServiceSelectPage", Do(app, "tap ＋ サービスを追加"));
            Assert.Contains("label: 会員情報の新規登録", Do(app, "tap サンプルカフェ"));
            Do(app, "tap IClose", "tap IClose");

            s = Do(app, "tap その他", "tap アプリの情報と設定", "tap 退会");
            Assert.StartsWith("page: LoginPage", s);
            Assert.True(Store(app, st => st.Users.Single(u => u.UserNumber == "100000000001").Deleted));
            app.Start();
            Assert.StartsWith("page: LoginPage", app.Screen);
        }
    }
}
