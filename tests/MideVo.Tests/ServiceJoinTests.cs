using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenmeTra;
using MideVo.ApiServer;
using MideVo.Models;
using Xunit;

namespace MideVo.Tests
{
    /// <summary>
    /// Jobs 5-9: add a service, join by barcode and PIN, the membership form, choosing the service, follows.
    /// </summary>
    public class ServiceJoinTests
    {
        const string Hanako = "100000000001";

        // Runs the commands in turn; none may miss its target or end in an app exception.
        static string Go(AppRun app, params string[] commands)
        {
            foreach (var command in commands)
            {
                var screen = app.Do(command);
                Assert.False(screen.StartsWith("??") || screen.Contains("error: "), command + "\n" + screen);
            }
            return app.Screen;
        }

        static string SignUp(AppRun app) => Go(app, "tap 利用規約に同意して新規会員登録", "tap はじめる", "answer はい");

        static Member MemberOf(AppRun app, string user, int serviceId)
        {
            lock (app.Server.Store)
            {
                return app.Server.Store.Members.Find(m => m.UserNumber == user && m.ServiceId == serviceId && !m.Withdrawn);
            }
        }

        static string NewUser(AppRun app)
        {
            lock (app.Server.Store)
            {
                return app.Server.Store.Users.Last().UserNumber;
            }
        }

        // Hanako signs in; the sign-in fetched her services, so the service bar (no service chosen yet) opens ServiceSelectPage.
        static string HanakoToServiceSelect(AppRun app) => Go(app, "type ユーザー番号 " + Hanako, "type PIN 1234", "tap 利用規約に同意してログイン",
            "tap ＋ サービスを追加");

        static string FillNameAndMail(AppRun app, string mail) =>
            Go(app, "type 姓 山田", "type 名 太郎", "type セイ ヤマダ", "type メイ タロウ", "type メールアドレス " + mail, "tap 確認する", "tap 登録する");

        // Job 5: the user's barcode is the user number; "今は追加しない" goes to 新着; once the shop has entered
        // the number, "登録したサービスを見る" opens the form of that service and the form registers it.
        [Fact]
        public void AddServiceShowsTheUserNumberAndJoinsTheServiceTheShopEntered()
        {
            using var app = new AppRun();
            var s = SignUp(app);
            string user = NewUser(app);
            Assert.StartsWith("page: ServiceAddPage", s);
            Assert.Contains("label: " + user + "\n", s);
            Assert.Contains("image: stream", s);

            s = Go(app, "tap 今は追加しない");
            Assert.StartsWith("page: MainPage", s);
            Assert.Contains("[button: ＋ サービスを追加]", s);
            Assert.Contains("年末の読書フェア", s);

            lock (app.Server.Store)
            {
                app.Server.Store.Members.Add(new Member { ServiceId = 2, UserNumber = user });
            }
            s = Go(app, "tap ＋ サービスを追加");
            Assert.StartsWith("page: ServiceAddPage (modal)", s);
            Assert.DoesNotContain("今は追加しない", s);
            s = Go(app, "tap 登録したサービスを見る");
            Assert.StartsWith("page: MemberEditPage", s);
            Assert.Contains("label: 会員情報の新規登録", s);
            Assert.Contains("entry(ニックネーム)", s);

            s = FillNameAndMail(app, "taro@example.com");
            Assert.StartsWith("page: MainPage", s);
            Assert.Contains("[button: カフェ]", s);
            var m = MemberOf(app, user, 2);
            Assert.Equal((int)RegisterStatus.Registerd, m.RegisterStatus);
            Assert.Equal(("山田", "タロウ", "taro@example.com"), (m.LastName, m.FirstKana, m.MailAddress));
            Assert.StartsWith("6002", m.MemberNumber);
        }

        // Job 6: a code of no known kind is refused and the scanner reads again; a card needs its PIN
        // (blank is ignored, a wrong one refused); then the form moves the card to the app.
        [Fact]
        public void ScanningACardAndItsPinMovesTheCardToTheApp()
        {
            using var app = new AppRun();
            SignUp(app);
            string user = NewUser(app);
            var s = Go(app, "tap カメラで読み取る", "scan 1234567890123");
            Assert.Contains("ALERT: 1234567890123 / 対象外のバーコードです。", s);
            Assert.Contains("scanner: reading", Go(app, "answer OK"));

            s = Go(app, "scan 6002000000009990");
            Assert.StartsWith("page: ServiceAddPinPage", s);
            Assert.Contains("label: 6002000000009990", s);
            Assert.DoesNotContain("ALERT", Go(app, "tap 次へ"));
            Assert.Contains("[40313]", Go(app, "type PIN 9999", "tap 次へ"));

            s = Go(app, "answer OK", "type PIN 4321", "tap 次へ");
            Assert.StartsWith("page: MemberEditPage", s);
            Assert.Contains("label: 会員情報の新規登録", s);
            Assert.StartsWith("page: MainPage", FillNameAndMail(app, "taro@example.com"));
            var m = MemberOf(app, user, 2);
            Assert.Equal((int)RegisterStatus.Registerd, m.RegisterStatus);
            Assert.Equal("6002000000009990", m.MemberNumber);
            lock (app.Server.Store)
            {
                Assert.Equal(user, app.Server.Store.Cards.Find(c => c.CardBarcode == "6002000000009990").UserNumber);
            }
        }

        // Job 6, the other codes: a shop code the server doesn't know, or of a registered service, is refused
        // and the page closes; a V2 service code and a V1 card (no PIN) open their service's form, the card as a move.
        [Fact]
        public void ShopServiceAndOldCardCodesLeadToTheirService()
        {
            using var app = new AppRun();
            // The bar opens ServiceAddPage only while the app knows none of the user's services: she signs in while
            // the server lists none of hers, then the shop registers her again.
            List<Member> hers;
            lock (app.Server.Store)
            {
                hers = app.Server.Store.Members.FindAll(m => m.UserNumber == Hanako);
                hers.ForEach(m => m.Withdrawn = true);
            }
            Go(app, "type ユーザー番号 " + Hanako, "type PIN 1234", "tap 利用規約に同意してログイン", "tap ＋ サービスを追加");
            lock (app.Server.Store)
            {
                hers.ForEach(m => m.Withdrawn = false);
            }
            var s = Go(app, "tap カメラで読み取る", "scan 2409999999999");
            Assert.Contains("[40304]", s);
            Assert.StartsWith("page: ServiceAddPage", Go(app, "answer OK"));
            s = Go(app, "tap カメラで読み取る", "scan 2400000000017");
            Assert.Contains("ALERT: カフェ / 登録済みのサービスです。", s);
            Assert.StartsWith("page: ServiceAddPage", Go(app, "answer OK"));

            s = Go(app, "tap カメラで読み取る", "scan 9110000000000035");
            Assert.StartsWith("page: MemberEditPage", s);
            Assert.Contains("label: 会員情報の設定\n", s);
            Assert.Contains("label: 誕生月", s);

            s = Go(app, "tap IClose", "back", "tap カメラで読み取る", "scan 2430000000015");
            Assert.Contains("label: 会員情報の設定 （カードからの移行）", s);
            Assert.StartsWith("page: MainPage", FillNameAndMail(app, "taro@example.com"));
            var m = MemberOf(app, Hanako, 3);
            Assert.Equal((int)RegisterStatus.Registerd, m.RegisterStatus);
            Assert.Equal(("2430000000015", "山田"), (m.MemberNumber, m.LastName));
        }

        // Job 7: the registered member's form comes filled; a cleared required field is named; the choice
        // pages answer single (closing by themselves) and multiple choices; confirm stores it all (PUT).
        [Fact]
        public void MemberFormEditsTheMemberWithItsChoices()
        {
            using var app = new AppRun();
            HanakoToServiceSelect(app);
            var s = Go(app, "tap サンプルカフェ", "tap その他", "tap カフェの情報と設定", "tap 変更#1");
            Assert.StartsWith("page: MemberEditPage", s);
            Assert.Contains("entry(姓): 佐藤", s);
            Assert.Contains("picker(都道府県): 東京都", s);
            Assert.Contains("[button: 性別 女性]", s);

            s = Go(app, "type メールアドレス ", "tap 確認する");
            Assert.Contains("ALERT: エラーが発生しました / メールアドレス /", s);
            s = Go(app, "answer OK", "type メールアドレス hana2@example.com", "tap 性別");
            Assert.StartsWith("page: MemberEditSelectionPage", s);
            Assert.Contains("[button: 未選択]", s);
            s = Go(app, "tap 男性");
            Assert.StartsWith("page: MemberEditPage", s);
            s = Go(app, "tap 好きなメニュー", "tap 紅茶", "tap ケーキ", "back", "tap よく利用する時間帯", "tap 夜");
            Assert.Contains("[button: 好きなメニュー 紅茶 ⏎ ケーキ]", s);
            Assert.Contains("[button: よく利用する時間帯 夜]", s);

            s = Go(app, "type 都道府県 大阪府", "type 年 1991", "tap 確認する");
            Assert.StartsWith("page: MemberEditConfirmPage", s);
            Assert.Contains("label: 大阪府", s);
            s = Go(app, "tap 登録する");
            Assert.StartsWith("page: MainPage", s);
            var m = MemberOf(app, Hanako, 2);
            Assert.Equal(("hana2@example.com", Gender.Man, Pref.Osaka, 1991, 5), (m.MailAddress, m.Gender, m.Pref, m.BirthYear, m.BirthMonth));
            Assert.Equal(2, m.SingleSel[0]);
            Assert.Equal(new[] { 1, 3 }, m.MultiSel[0]);
        }

        // Job 8: the list holds the user's services of this app; an unregistered one opens its form, a
        // registered one becomes the service of the main page, kept over a restart; "新着" leaves it, the bar goes
        // back to it, and the bar of the active service opens the list again. (Job 22: after the sign-in, an
        // article of a service the user has offers no 会員登録する.)
        [Fact]
        public void ChoosingAServiceRebuildsTheMainPageForIt()
        {
            using var app = new AppRun();
            Go(app, "type ユーザー番号 " + Hanako, "type PIN 1234", "tap 利用規約に同意してログイン");
            Assert.DoesNotContain("会員登録する", Go(app, "tap 東京駅前店"));
            var s = Go(app, "tap IClose", "tap ＋ サービスを追加");
            Assert.StartsWith("page: ServiceSelectPage", s);
            Assert.Contains("  - サンプルカフェ", s);
            Assert.Contains("  - サンプル書店", s);
            Assert.DoesNotContain("手芸店", s);

            Assert.StartsWith("page: MemberEditPage", Go(app, "tap サンプル書店"));
            s = Go(app, "tap IClose", "tap サンプルカフェ");
            Assert.StartsWith("page: MainPage", s);
            Assert.Contains("[button: カフェ]", s);
            Assert.Contains("[button: 会員証]", s);

            s = Go(app, "tap 新着");
            Assert.Contains("[button: グルメ]", s);
            Assert.DoesNotContain("[button: 会員証]", s);
            Assert.Contains("[button: 会員証]", Go(app, "tap カフェ"));
            app.Start();
            Assert.Contains("[button: 会員証]", app.Screen);
            Assert.Contains("[button: カフェ]", app.Screen);
            Assert.StartsWith("page: ServiceSelectPage", Go(app, "tap カフェ"));
            Assert.StartsWith("page: MemberEditPage", Go(app, "tap サンプル書店"));
        }

        // Job 9: shop follows are toggled and saved; the follow tabs then show only what the followed
        // shops (and their categories) publish.
        [Fact]
        public void FollowedShopsDecideTheFollowTabs()
        {
            using var app = new AppRun();
            HanakoToServiceSelect(app);
            var s = Go(app, "tap サンプルカフェ", "tap その他", "tap カフェの情報と設定", "tap 変更#2");
            Assert.StartsWith("page: FollowSelectPage", s);
            Assert.Contains("  - サンプルカフェ 銀座店", s);
            s = Go(app, "tap 銀座店", "tap 東京駅前店", "tap 大阪店", "tap 設定を変更する");
            Assert.StartsWith("page: SettingServicePage", s);
            Assert.Equal(new[] { 202, 203 }, MemberOf(app, Hanako, 2).ShopIds.OrderBy(i => i));

            s = Go(app, "back", "tap ニュース");
            Assert.Contains("[button: フォロー店舗]", s);
            Assert.Contains("ベーカリー 新商品", s);
            Assert.DoesNotContain("東京駅前店 リニューアル", s);
            s = Go(app, "tap クーポン");
            Assert.Contains("銀座店 ケーキセット100円引き", s);
            Assert.DoesNotContain("ドリンク1杯無料", s);
        }

        // Job 9 by category, and its error path: a failed save shows the message and keeps the page.
        [Fact]
        public void CategoryFollowsAreSavedAndAFailedSaveKeepsThePage()
        {
            using var app = new AppRun();
            lock (app.Server.Store)
            {
                MemberOf(app, Hanako, 3).RegisterStatus = (int)RegisterStatus.Registerd;
            }
            var s = Go(app, "type ユーザー番号 " + Hanako, "type PIN 1234", "tap 利用規約に同意してログイン",
                "tap ＋ サービスを追加", "tap サンプル書店", "tap その他", "tap 書店の情報と設定", "tap 変更#2");
            Assert.StartsWith("page: FollowSelectPage", s);
            s = Go(app, "tap 都内", "tap 多摩", "tap 設定を変更する");
            Assert.StartsWith("page: SettingServicePage", s);
            Assert.Equal(new[] { 31, 32 }, MemberOf(app, Hanako, 3).CategoryIds.OrderBy(i => i));

            Go(app, "tap 変更#2", "tap 都内");
            lock (app.Server.Store)
            {
                MemberOf(app, Hanako, 3).Withdrawn = true;
            }
            s = Go(app, "tap 設定を変更する");
            Assert.StartsWith("page: FollowSelectPage", s);
            Assert.Contains("ALERT:  / 会員の確認ができませんでした。[40312]", s);
        }

        // The form's rules: one item per FieldTarget at the index of its value (the selection page looks
        // items up so); gender's empty choices get the app's own labels; a required birth date left blank is missing;
        // the answers go into the member's fields.
        [Fact]
        public void FormItemsSitAtTheirFieldTargetAndFillTheMember()
        {
            var member = new CMember();
            var gender = new CSchema { FieldTarget = FieldTarget.Gender, FieldTitle = "性別", Choice1 = "男性" };
            member.UpdateSchemas(new ObservableCollection<CSchema>
            {
                new CSchema { FieldTarget = FieldTarget.MultipleItem1, FieldTitle = "好きなメニュー" },
                gender,
                new CSchema { FieldTarget = FieldTarget.SingleSelectionItem3, FieldTitle = "時間帯" },
            });
            Assert.Equal((int)FieldTarget.ControlItem10 + 1, member.Schemas.Count);
            Assert.All(member.Schemas, x => Assert.Equal(member.Schemas.IndexOf(x), (int)x.FieldTarget));
            var g = member.Schemas[(int)FieldTarget.Gender];
            Assert.Equal(("男性", "男性", "女性"), (g.Choice1, g.Choice2, g.Choice3));
            var birthday = new CSchema { FieldTarget = FieldTarget.Birthday, IsRequired = IsRequired.Required };
            birthday.UpdateAnswersWithDateYMD(0, 0, 0);
            Assert.False(birthday.ValidateRequired());

            g.Answers = new System.Collections.Generic.List<int> { 2 };
            member.Schemas[(int)FieldTarget.MultipleItem1].Answers = new System.Collections.Generic.List<int> { 0, 3 };
            member.Schemas[(int)FieldTarget.SingleSelectionItem3].Answers = new System.Collections.Generic.List<int> { 1 };
            member.ConvertFromSchemasToMember();
            Assert.Equal(Gender.Woman, member.Gender);
            Assert.Equal(new[] { 0, 3 }, member.MultiSel[0]);
            Assert.Equal(new[] { -1, -1, 1 }, member.SingleSel.Take(3));
        }
    }
}
