using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using MideVo.ApiServer;
using MideVo.Models;
using MideVo.ViewModels;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;

namespace MideVo.Tests
{
    /// <summary>Jobs 10-13: the main screen, the home screen, the main-page pop-ups and the standard member card.</summary>
    public class MainScreenTests
    {
        static void SignIn(AppRun app)
        {
            app.Do("type ユーザー 100000000001");
            app.Do("type PIN 1234");
            app.Do("tap 利用規約に同意してログイン");
        }

        // The standard app, signed in, with the cafe (service 2) chosen in the service bar.
        static void ChooseCafe(AppRun app)
        {
            SignIn(app);
            app.Do("tap サービスを追加");
            app.Do("tap サンプルカフェ");
            Until(app, "[button: ホーム]");
        }

        // The main screen loads the service off the UI thread: look again until it is drawn.
        static string Until(AppRun app, string text)
        {
            for (int i = 0; i < 20 && !app.Screen.Contains(text); i++)
            {
                Thread.Sleep(200);
                app.Do("show");
            }
            return app.Screen;
        }

        static Member StoreMember(AppRun app, string number) => app.Server.Store.Members.First(m => m.MemberNumber == number);

        // The pop-up's buttons are named by the images under them: 1 the backdrop, 2 close, 3 詳細.
        static string PopupButton(AppRun app, string image, int n) =>
            "tap " + Regex.Match(app.Screen, @"\[button: ([^\]]*" + image + @"[^\]]*)\]").Groups[1].Value + "#" + n;

        static string LastBarcode(AppRun app, string member)
        {
            lock (app.Server.Store)
            {
                return app.Server.Store.Barcodes.Last(b => b.MemberNumber == member).Barcode;
            }
        }

        static string Spaced(string code) => Regex.Replace(code, ".{4}(?!$)", "$0 ");

        // Job 10 (standard): the service's tabs each load their content, the "…" menu opens web screens, other
        // screens in MainPageWithoutTab and the settings; without an active service only news and coupons.
        [Fact]
        public void StandardMainScreenShowsTheServiceTabsAndTheEtcMenu()
        {
            using var app = new AppRun();
            ChooseCafe(app);
            foreach (var tab in new[] { "ホーム", "会員証", "ニュース", "クーポン", "店舗一覧", "その他" })
            {
                Assert.Contains("[button: " + tab + "]", app.Screen);
            }
            Assert.Contains("s2_home1.png", app.Screen);

            Assert.Contains("東京駅前店 リニューアル", app.Do("tap ニュース"));
            app.Do("tap クーポン");
            Assert.Contains("ドリンク1杯無料", app.Do("tap ALL"));
            Assert.Contains("サンプルカフェ 銀座店", app.Do("tap 店舗一覧"));

            app.Do("tap その他");
            Assert.Contains("カフェの情報と設定", app.Screen);
            Assert.Contains("web: http://127.0.0.1:" + app.Server.Port + "/web/event.html", app.Do("tap イベント"));
            app.Do("back");
            app.Do("tap その他");
            Assert.StartsWith("page: MainPageWithoutTab", app.Do("tap ブログ記事一覧"));
            Assert.Contains("ラテアート教室", app.Screen);
            app.Do("back");
            app.Do("tap その他");
            Assert.StartsWith("page: SettingServicePage", app.Do("tap カフェの情報と設定"));
            app.Do("back");

            app.Do("tap 新着");
            Assert.DoesNotContain("[button: ホーム]", app.Screen);
            Assert.Contains("[button: ニュース]", app.Screen);
            app.Do("tap その他");
            Assert.Contains("アプリの情報と設定", app.Screen);
            Assert.DoesNotContain("カフェの情報と設定", app.Screen);
        }

        // Job 10 (special app, both brands): the service is fetched after sign-in, so its tabs, title-bar buttons and
        // "…" menu are there, and stay after a restart; SNS screens open in the browser.
        [Theory]
        [InlineData(2, "作る", "Twitter（公式）", "twitter")]
        [InlineData(3, "コレクション", "LINE@（サンプルブランド）", "brand_line")]
        public void SpecialAppMainScreenHasTheServiceScreens(int appId, string tab, string sns, string snsPage)
        {
            using var app = new AppRun(AppRun.SpecialApp(appId));
            SignIn(app);
            Assert.Contains("[button: " + tab + "]", Until(app, "[button: " + tab + "]"));
            Assert.Contains("[button: バーコード]", app.Screen);
            Assert.StartsWith("page: MainPageWithoutTab", app.Do("tap バーコード"));
            Assert.Contains("scanner: off", app.Screen);
            app.Do("back");

            app.Start(AppRun.SpecialApp(appId));
            Assert.Contains("[button: " + tab + "]", app.Screen);
            Assert.Contains(sns, app.Do("tap その他"));
            app.Do("tap " + sns);
            Assert.Contains("LAUNCH http://127.0.0.1:" + app.Server.Port + "/web/" + snsPage + ".html", app.Log.ToString());
            Assert.Contains("/web/shoplist.html", app.Do("tap 店舗一覧"));
            app.Do("back");
            Assert.Contains("/web/url2.html", app.Do("tap オンラインショップ"));
            app.Do("back");
            Assert.Contains("会員番号 : 6001 0000 0000 0001", app.Do("tap 会員証"));
        }

        // A screen the app has no page for shows the error alert instead of opening anything.
        [Fact]
        public void AnUnknownScreenInTheEtcMenuShowsTheError()
        {
            using var app = new AppRun();
            lock (app.Server.Store)
            {
                var screens = (JArray)app.Server.Store.Services.First(s => s.ServiceId == 2).Apps[0]["Screens"];
                screens.Add(JObject.FromObject(new { ScreenType = 902, Uri = "", ScreenName = "特集" }));
            }
            ChooseCafe(app);
            app.Do("tap その他");
            Assert.Contains("ALERT: エラーが発生しました / TapEtcMenuList() 002", app.Do("tap 特集"));
            Assert.StartsWith("page: MainPage", app.Do("answer OK"));
        }

        // Job 11: the home images and the carousel from the service's JSON open their pages; the special app's
        // custom buttons open the member card, the coupon tab and the online shop.
        [Fact]
        public void HomeImagesCarouselAndCustomButtonsOpenTheirPages()
        {
            using var app = new AppRun(AppRun.SpecialApp());
            SignIn(app);
            Assert.Contains("carousel: 1/1", Until(app, "carousel: 1/1"));
            string web = "web: http://127.0.0.1:" + app.Server.Port + "/web/";
            Assert.Contains(web + "lz_home2.html", app.Do("tap lz_home2.png"));
            app.Do("back");
            Assert.Contains(web + "lz_carousel1.html", app.Do("tap lz_carousel1.png"));
            app.Do("back");
            Assert.Contains("会員番号 : 6001 0000 0000 0001", app.Do("tap IconHomeLorlezoMember"));
            app.Do("tap ホーム");
            app.Do("tap IconHomeLorlezoCoupon");
            Assert.Contains("24時間限定", Until(app, "24時間限定"));
            app.Do("tap ホーム");
            Assert.Contains(web + "url2.html", app.Do("tap IconHomeLorlezoOnlineShop"));
        }

        // Job 12 (daily pop-up): shown on start for the chosen service, its 詳細 opens the page, and it comes once a day.
        [Fact]
        public void DailyPopupShowsOncePerDayAndOpensItsPage()
        {
            using var app = new AppRun();
            lock (app.Server.Store)
            {
                app.Server.Store.Popups.Add(new Popup { ServiceId = 2, ArticleId = 504, Expire = DateTime.UtcNow.AddDays(30), PopupTapUri = "/web/popup504.html", PopupCount = 2, PopupImage = "popup504.png" });
            }
            ChooseCafe(app);
            Assert.DoesNotContain("popup50", app.Screen);

            app.Start();
            Assert.Contains("popup502.png", Until(app, "popup502.png"));
            Assert.Contains("/web/popup502.html", app.Do(PopupButton(app, "popup502.png", 3)));
            Assert.DoesNotContain("popup502.png", app.Do("back"));

            app.Start();
            Assert.DoesNotContain("popup50", app.Screen);
        }

        // The choice among a service's pop-ups: not expired, not shown PopupCount times, the lowest read count, then the
        // lowest id; and "read today" is per service.
        [Fact]
        public void PopupChoiceTakesTheLeastReadThenTheLowestId()
        {
            // A pop-up reads the running app's resources (its file server's address).
            using var app = new AppRun();
            CPopup P(int service, int id, int count, int read, int days) =>
                new CPopup { ServiceId = service, ArticleId = id, PopupCount = count, ReadCount = read, Expire = DateTime.UtcNow.AddDays(days) };
            var popups = new CPopups
            {
                Data = new ObservableCollection<CPopup> { P(2, 30, 5, 1, 9), P(2, 12, 5, 2, 9), P(2, 20, 5, 1, 9), P(2, 5, 5, 0, -1), P(2, 6, 1, 1, 9), P(3, 1, 5, 0, 9) },
            };
            Assert.Equal(20, popups.GetOpenPopup(2).ArticleId);
            Assert.Equal(-1, popups.GetOpenPopup(4).ArticleId);

            Assert.False(popups.IsReadPopupToday(2));
            popups.GetOpenPopup(2).CountupReadCount();
            Assert.True(popups.IsReadPopupToday(2));
            Assert.False(popups.IsReadPopupToday(3));
            Assert.Equal(30, popups.GetOpenPopup(2).ArticleId);
        }

        // Job 12 (special app): the rank-expiry alert with the rank table comes only when the rank ends within two months
        // (or at set months after), once a month, and in place of the daily pop-up.
        [Fact]
        public void RankExpiryAlertShowsTheRankTableOnceAMonth()
        {
            using var app = new AppRun(AppRun.SpecialApp());
            SignIn(app);
            Until(app, "[button: 作る]");
            app.Do("tap 会員証");
            app.Start(AppRun.SpecialApp());
            Assert.DoesNotContain("20%還元", app.Screen);
            Assert.Contains("popup501.png", app.Screen);
            app.Do(PopupButton(app, "popup501.png", 2));
            Assert.DoesNotContain("popup501.png", app.Screen);

            var expire = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, 1, 14, 59, 59, DateTimeKind.Utc).AddDays(-1);
            lock (app.Server.Store)
            {
                StoreMember(app, "6001000000000001").Balance.DiscExpire = expire;
            }
            app.Do("tap 会員証");
            app.Start(AppRun.SpecialApp());
            Assert.Contains("20%還元", Until(app, "20%還元"));
            Assert.Contains("シルバー", app.Screen);
            Assert.DoesNotContain("popup501.png", app.Screen);
            app.Do("tap " + Regex.Match(app.Screen, @"\[button: ([^\]]*20%還元[^\]]*)\]").Groups[1].Value);

            app.Start(AppRun.SpecialApp());
            Assert.DoesNotContain("20%還元", app.Screen);
        }

        // Job 13: member number, the one-time barcode the server issued, balance and rank; sleep hides the barcode and
        // resume shows it again; the refresh button reloads the balance; 履歴をみる opens the point history.
        [Fact]
        public void MemberCardShowsTheBarcodeAndBalance()
        {
            using var app = new AppRun();
            ChooseCafe(app);
            app.Do("tap 会員証");
            string code = LastBarcode(app, "6002000000000001");
            Assert.Contains("会員番号 : 6002 0000 0000 0001", app.Screen);
            Assert.Contains("label: " + Spaced(code), app.Screen);
            Assert.Contains("label: ブロンズ", app.Screen);
            Assert.Contains("| 280", app.Screen);
            Assert.Contains("1杯ごとに10ポイント", app.Screen);

            Assert.DoesNotContain(Spaced(code), app.Do("sleep"));
            Assert.Contains("label: " + Spaced(code), app.Do("resume"));
            Assert.Equal(code, LastBarcode(app, "6002000000000001"));

            lock (app.Server.Store)
            {
                var balance = StoreMember(app, "6002000000000001").Balance;
                balance.DiscTotalPoint = 520;
                balance.Rank = 2;
            }
            app.Do("tap 320");
            Assert.Contains("label: シルバー", app.Screen);
            Assert.Contains("label: 520", app.Screen);
            Assert.StartsWith("page: PointHistoryPage", app.Do("tap 履歴をみる"));
        }

        // The barcode is issued again once 300 s have passed, by the running timer and on resume; offline, the card
        // shows the member number as a points-only barcode with the banner.
        [Fact]
        public void BarcodeIsRenewedAfterFiveMinutesAndFallsBackOffline()
        {
            using var app = new AppRun();
            ChooseCafe(app);
            app.Do("tap 会員証");
            string first = LastBarcode(app, "6002000000000001");
            var vm = (MainPageViewModel)((NavigationPage)app.Session.Application.MainPage).RootPage.BindingContext;

            vm.StartTime = DateTime.Now.AddSeconds(-301);
            Thread.Sleep(1200);
            app.Do("show");
            string second = LastBarcode(app, "6002000000000001");
            Assert.NotEqual(first, second);
            Assert.Contains("label: " + Spaced(second), app.Screen);
            Assert.DoesNotContain("インターネットに接続できなかったため", app.Screen);

            app.Do("sleep");
            vm.StartTime = DateTime.Now.AddSeconds(-301);
            app.Do("resume");
            Assert.NotEqual(second, LastBarcode(app, "6002000000000001"));

            app.Server.StopAsync().Wait();
            app.Do("sleep");
            vm.StartTime = DateTime.Now.AddSeconds(-301);
            app.Do("resume");
            Assert.Contains("インターネットに接続できなかったため", app.Screen);
            Assert.Contains("label: 6002 0000 0000 0001", app.Screen);
        }
    }
}
