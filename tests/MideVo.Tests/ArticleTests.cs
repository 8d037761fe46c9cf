/*
 * Drives the app end to end through AppRun's text commands (type, tap, answer, push, pull, show)
 * and checks the text of the screen each command returns. Tests seed or inspect the in-process
 * server by reaching into its Store, always under a lock on that object: they publish copied
 * articles, record coupon uses as if made on another phone, and read tracking events, barcodes and
 * memberships. Most tests start with SignIn, which logs in user 100000000001 with PIN 1234;
 * special-app tests pass the SpecialApp resources through it. The last two tests call CArticles
 * and CArticle methods directly, with no app running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MideVo.ApiServer;
using MideVo.Models;
using Newtonsoft.Json;
using Xunit;

namespace MideVo.Tests
{
    /// <summary>News, news detail, coupons and coupon use (jobs 21–25).</summary>
    public class ArticleTests
    {
        // 登録済みの利用者でログインする (標準アプリは新着、特化アプリはホーム)
        static AppRun SignIn(Dictionary<string, string> resources = null)
        {
            // Each call builds a new AppRun, so every test gets its own server and an empty data
            // folder; the resources passed here override AppRun's defaults, which is how
            // SpecialApp turns this into the special app.
            var app = new AppRun(resources);
            app.Do("type ユーザー番号 100000000001");
            app.Do("type PIN 1234");
            app.Do("tap 利用規約に同意してログイン");
            // Checking for MainPage here makes a failed login stop the test at once, rather than
            // showing up later as a missing button.
            Assert.StartsWith("page: MainPage", app.Screen);
            return app;
        }

        // 標準アプリ: 新着からサンプルカフェ (サービス 2、店舗 201 をフォロー) の表示へ
        static void OpenCafe(AppRun app)
        {
            app.Do("tap ＋ サービスを追加");
            app.Do("tap サンプルカフェ");
            // The cafe button only appears once the service bar has switched to the cafe, so the
            // tests that follow can rely on it.
            Assert.Contains("[button: カフェ]", app.Screen);
        }

        // 別の端末でクーポンを使ったことにする
        static void UsedElsewhere(AppRun app, int serviceId, int articleId)
        {
            // The Store is shared with the server running in the same process, so every read and
            // write in these helpers happens under a lock on it.
            lock (app.Server.Store)
            {
                var s = app.Server.Store;
                // Records an accepted use of articleId at the current UTC time for the user's
                // membership in serviceId. The app only learns about it when it fetches again: the
                // list test pulls, and the use test shows the server refusing a second use with
                // 40320.
                s.Member(s.User("100000000001"), serviceId).CouponUses.Add(new FenmeTra.CCouponUseRes { ArticleId = articleId, AcceptTime = DateTime.UtcNow });
            }
        }

        /// <summary>
        /// ToList copies the uses while the lock is still held, so the caller can enumerate the
        /// copy after the lock is released.
        /// </summary>
        static List<FenmeTra.CCouponUseRes> Uses(AppRun app, int serviceId)
        {
            lock (app.Server.Store)
            {
                var s = app.Server.Store;
                return s.Member(s.User("100000000001"), serviceId).CouponUses.ToList();
            }
        }

        /// <summary>
        /// Matching is by substring of each event's text, so a label such as 下着:お知らせ詳細 is found
        /// anywhere in an event.
        /// </summary>
        static bool Tracked(AppRun app, string text)
        {
            lock (app.Server.Store)
            {
                return app.Server.Store.TrackingEvents.Any(e => e.ToString().Contains(text));
            }
        }

        // サーバーに記事を足す (既存の記事の写し)
        static void Publish(AppRun app, int fromId, int id, string title, DateTime releaseAt)
        {
            lock (app.Server.Store)
            {
                var s = app.Server.Store;
                // Round-tripping through JSON gives a deep copy, so the edits below leave the
                // source article alone. fromId must exist: Find gives null otherwise, and the copy
                // would be null as well.
                var a = JsonConvert.DeserializeObject<Article>(JsonConvert.SerializeObject(s.Articles.Find(x => x.ArticleId == fromId)));
                a.ArticleId = id;
                a.Title = title;
                // The filename follows the article<id>.json pattern that the push command also
                // uses, for example article102.json.
                a.ArticleFilename = "article" + id + ".json";
                a.ReleaseAt = releaseAt;
                s.Articles.Add(a);
            }
        }

        //---------------------------------------------------------------
        // 21 ニュース一覧
        //---------------------------------------------------------------
        [Fact]
        public void News21_NewlyShowsNewsNearThePhoneByTargetAndKeepsFavouritesAcrossARestart()
        {
            // The app reads this variable as the phone's location. The finally block clears it so
            // later tests, which run one at a time in the same process, do not inherit it.
            Environment.SetEnvironmentVariable("MIDEVO_LOCATION", "35.68,139.76");
            try
            {
                using var app = SignIn();
                // 東京の近く: 大阪のベーカリーの記事は出ない。未読ありのタブ
                Assert.Contains("東京駅前店 リニューアル", app.Screen);
                Assert.Contains("年末の読書フェア", app.Screen);
                Assert.DoesNotContain("ベーカリー 新商品", app.Screen);
                Assert.Contains("IconTabServiceArticles3.png", app.Screen);

                app.Do("tap グルメ");
                Assert.Contains("冬季限定メニューのご案内", app.Screen);
                Assert.DoesNotContain("年末の読書フェア", app.Screen);
                app.Do("tap サービス");
                Assert.Contains("ニュースはありません。", app.Screen);

                // 3 件なので 2 行目の右は空き枠: 触れても何も開かない
                app.Do("tap ALL");
                app.Do("tap IFavorite0.png");
                Assert.StartsWith("page: MainPage", app.Screen);

                app.Do("tap 年末の読書フェア 年末の読書フェアのお知らせです。#2");
                app.Do("tap ♡お気に入り");
                Assert.Contains("年末の読書フェア", app.Screen);
                Assert.DoesNotContain("東京駅前店 リニューアル", app.Screen);

                // Start reuses the same data folder and the same server, so the favourite
                // surviving here shows it outlives a restart of the app.
                app.Start();
                app.Do("tap ♡お気に入り");
                Assert.Contains("年末の読書フェア", app.Screen);
                Assert.DoesNotContain("東京駅前店 リニューアル", app.Screen);
            }
            finally
            {
                Environment.SetEnvironmentVariable("MIDEVO_LOCATION", null);
            }
        }

        [Fact]
        public void News21_ServiceNewsFollowsTheShopPagesByLastKeyAndPullFetchesTheNewest()
        {
            using var app = SignIn();
            // 一つめの 20 件に入らない古い記事
            for (int i = 0; i < 20; i++)
            {
                // This adds ids 900 to 919, dated from 1 Nov 2026 00:00 back one hour per step: i
                // = 0 gives 00:00 and i = 19 gives 31 Oct 05:00. The oldest one, 過去のお知らせ19, only
                // appears once paging reaches the end.
                Publish(app, 201, 900 + i, "過去のお知らせ" + i, new DateTime(2026, 11, 1).AddHours(-i));
            }
            OpenCafe(app);
            app.Do("tap ニュース");
            // フォロー店舗 (201) の記事だけ
            Assert.Contains("東京駅前店 リニューアル", app.Screen);
            Assert.DoesNotContain("冬季限定メニューのご案内", app.Screen);

            // ALL: 最後の行が見えると LastKey で次のページ
            app.Do("tap ALL");
            Assert.Contains("冬季限定メニューのご案内", app.Screen);
            Assert.Contains("過去のお知らせ19", app.Screen);

            // A ReleaseAt of now makes this the newest article, so only the pull that follows can
            // bring it in.
            Publish(app, 201, 950, "本日のおすすめ", DateTime.UtcNow);
            app.Do("pull");
            Assert.Contains("本日のおすすめ", app.Screen);
        }

        //---------------------------------------------------------------
        // 22 ニュース詳細
        //---------------------------------------------------------------
        [Fact]
        public void NewsDetail22_ANewlyArticleOfAServiceTheUserLacksLeadsToTheMembershipFormForIt()
        {
            // No sign-in: this test registers a new user, whose number the server has just created
            // and appended, so it is read back from the last entry in Users.
            using var app = new AppRun();
            app.Do("tap 利用規約に同意して新規会員登録");
            string user;
            lock (app.Server.Store)
            {
                user = app.Server.Store.Users.Last().UserNumber;
            }
            app.Do("tap はじめる");
            app.Do("answer はい");
            app.Do("tap 新着画面へ進む");

            // The new user is not yet a member of the cafe's service 2, which is why the detail
            // page offers 会員登録する.
            app.Do("tap 東京駅前店");
            Assert.StartsWith("page: NewsDetailPage", app.Screen);
            Assert.Contains("web: html: 東京駅前店 リニューアル", app.Screen);
            Assert.Contains("label: サンプルカフェ 東京駅前店", app.Screen);
            app.Do("tap 会員登録する");
            Assert.StartsWith("page: MemberEditPage", app.Screen);
            app.Do("type 姓 山田");
            app.Do("type 名 花子");
            app.Do("type セイ ヤマダ");
            app.Do("type メイ ハナコ");
            app.Do("type メールアドレス yamada@example.com");
            app.Do("tap 確認する");
            app.Do("tap 登録する");
            lock (app.Server.Store)
            {
                var s = app.Server.Store;
                // Member returns the membership record; finding one for service 2 proves the
                // form's 登録する reached the server.
                Assert.NotNull(s.Member(s.User(user), 2));
            }

            // 会員になったサービスの記事には登録ボタンがない
            app.Do("tap 東京駅前店");
            Assert.Contains("web: html: 東京駅前店 リニューアル", app.Screen);
            Assert.DoesNotContain("会員登録する", app.Screen);
        }

        [Fact]
        public void NewsDetail22_APushOpensTheArticleByFilenameAndAFailedFetchTellsAndCloses()
        {
            // 下着のアプリ (記事の計測は「下着:」)
            var special = AppRun.SpecialApp(3);
            // AppId 3 is the other brand, whose tracking labels carry the 下着: prefix.
            using var app = SignIn(special);
            // 起動中の通知: 失敗したら知らせて閉じる
            app.Do("push 999 2 article999.json");
            Assert.Contains("ALERT:  / 情報の取得に失敗しました。しばらくたってからお試しください。[40498]", app.Screen);
            app.Do("answer OK");
            Assert.StartsWith("page: MainPage", app.Screen);

            // 起動中の通知: WebUrl の記事はそのページ、閉じるとメイン画面
            app.Do("push 102 2 article102.json");
            Assert.StartsWith("page: NewsDetailPage", app.Screen);
            Assert.Contains("label: お知らせ詳細", app.Screen);
            // Article 102 carries a WebUrl, so the detail page shows that page rather than
            // rendered HTML.
            Assert.Contains("web: http://127.0.0.1:" + app.Server.Port + "/web/news102.html", app.Screen);
            Assert.True(Tracked(app, "下着:お知らせ詳細"));
            app.Do("tap IClose");
            Assert.StartsWith("page: MainPage", app.Screen);
        }

        //---------------------------------------------------------------
        // 23 クーポン一覧
        //---------------------------------------------------------------
        [Fact]
        public void Coupons23_SpecialListMarksACouponUsedOnAnotherPhoneAndOpensTheOthers()
        {
            using var app = SignIn(AppRun.SpecialApp());
            app.Do("tap クーポン");
            Assert.Contains("IconTabLorlezoCoupon3.png", app.Screen);
            Assert.Contains("  - [24時間限定 2030年12月31日 23:59 まで有効]", app.Screen);
            Assert.Contains("  - [2030年12月31日 23:59 まで有効]", app.Screen);

            // Marking article 103 used does nothing visible until the pull refetches the list,
            // which then shows the used overlay.
            UsedElsewhere(app, 1, 103);
            app.Do("pull");
            Assert.Contains("[使用済み 使用日時 : ", app.Screen);
            // 使用済みの覆いがあるので開かない
            app.Do("tap 使用済み");
            Assert.StartsWith("page: MainPage", app.Screen);
            app.Do("tap 24時間限定");
            Assert.StartsWith("page: LorlezoCouponDetailPage", app.Screen);
        }

        [Fact]
        public void Coupons23_NewlyCouponsKeepFavouritesAndAnEmptyListFillsOnPull()
        {
            using var app = SignIn();
            app.Do("tap クーポン");
            Assert.Contains("文庫本ポイント2倍", app.Screen);
            app.Do("tap ドリンク1杯無料 0円(税抜) ← 500円(税抜) 有効期限 : 2030年12月31日 23:59 まで#2");
            app.Do("tap ♡お気に入り");
            Assert.Contains("ドリンク1杯無料", app.Screen);
            Assert.DoesNotContain("文庫本ポイント2倍", app.Screen);

            app.Do("tap サービス");
            Assert.Contains("クーポンはありません。", app.Screen);
            // Publish appends the copy, so Last() in the next lock is article 960. Setting
            // ArticleTargetType to 3 puts it in the category the サービス tab lists, which is empty
            // until the pull.
            Publish(app, 311, 960, "来店スタンプ2倍", DateTime.UtcNow);
            lock (app.Server.Store)
            {
                app.Server.Store.Articles.Last().ArticleTargetType = 3;
            }
            app.Do("pull");
            Assert.Contains("来店スタンプ2倍", app.Screen);
            Assert.DoesNotContain("クーポンはありません。", app.Screen);
        }

        //---------------------------------------------------------------
        // 24 クーポン詳細と利用 (特化アプリ)
        //---------------------------------------------------------------
        [Fact]
        public void CouponUse24_SpecialAppConfirmsRecordsTheUseAndShowsTheCodesAndTheSaleCountdown()
        {
            using var app = SignIn(AppRun.SpecialApp());
            app.Do("tap クーポン");
            app.Do("tap 2030年12月31日 23:59 まで有効");
            Assert.StartsWith("page: LorlezoCouponDetailPage", app.Screen);
            Assert.Contains("label: 店舗・オンラインショップでご利用いただけます", app.Screen);
            // The POS code stays hidden until the coupon has been used.
            Assert.DoesNotContain("POS1031", app.Screen);

            app.Do("tap このクーポンを使う");
            Assert.Contains("ALERT:  / クーポンを今すぐ使用しますか", app.Screen);
            app.Do("answer いいえ");
            // Answering いいえ records no use.
            Assert.Empty(Uses(app, 1));
            app.Do("tap このクーポンを使う");
            app.Do("answer はい");
            Assert.Equal(new[] { 103 }, Uses(app, 1).Select(u => u.ArticleId));
            Assert.Contains("label: POS1031", app.Screen);
            Assert.Contains("label: EC1031", app.Screen);
            Assert.Contains("label: 使用済み", app.Screen);
            // After use, the code is shown as 29 followed by three spaced groups of four digits.
            Assert.Matches(@"label: 29\d\d( \d{4}){3}", app.Screen);
            Assert.DoesNotContain("このクーポンを使う", app.Screen);

            // セールクーポン: 使い始めると残り時間を数える
            app.Do("tap IClose");
            app.Do("tap 24時間限定");
            app.Do("tap このクーポンを使う");
            Assert.Contains("（利用できる時間のカウントダウンが開始されます）", app.Screen);
            app.Do("answer はい");
            app.Do("show");
            // The sale coupon runs for 24 hours from its first use, so right after the use the
            // label reads either 24:00:00 or 23:59:xx; the pattern accepts both.
            Assert.Matches(@"label: 残り 2[34]:\d\d:\d\d", app.Screen);
            // Two uses now exist: article 103 from above, plus the sale coupon.
            Assert.Equal(2, Uses(app, 1).Count);
            app.Do("tap IClose");
            Assert.Contains("このクーポンの利用を開始しました。", app.Screen);
        }

        [Fact]
        public void CouponUse24_AOneTimeCouponUsedOnAnotherPhoneAnswersUsedCoupon()
        {
            using var app = SignIn(AppRun.SpecialApp(3));
            app.Do("tap クーポン");
            app.Do("tap 2030年12月31日 23:59 まで有効");
            // The use is recorded after the detail page opened, so the button is still shown. The
            // server refuses with 40320, and Single confirms that no second use was added.
            UsedElsewhere(app, 1, 103);
            app.Do("tap このクーポンを使う");
            app.Do("answer はい");
            Assert.Contains("ALERT:  / このクーポンは使用済みのため、ご利用いただけません。[40320]", app.Screen);
            Assert.Single(Uses(app, 1));
            Assert.True(Tracked(app, "下着:クーポン詳細"));
        }

        //---------------------------------------------------------------
        // 25 クーポン詳細と利用 (標準アプリ)
        //---------------------------------------------------------------
        [Fact]
        public void CouponUse25_StandardAppShowsTheCouponBarcodeAndRecordsTheUse()
        {
            using var app = SignIn();
            OpenCafe(app);
            app.Do("tap クーポン");
            // フォロー店舗 (201) のクーポンはない
            Assert.Contains("クーポンはありません。", app.Screen);
            app.Do("tap ALL");
            app.Do("tap ドリンク1杯無料");
            Assert.StartsWith("page: CouponDetailPage", app.Screen);
            Assert.Contains("label: レジでこの画面をご提示ください。", app.Screen);
            string code;
            lock (app.Server.Store)
            {
                // Opening the detail page made the server issue a barcode for article 211 and the
                // member's number; the test takes the newest one.
                var barcode = app.Server.Store.Barcodes.Last();
                Assert.Equal(211, barcode.ArticleId);
                Assert.Equal("6002000000000001", barcode.MemberNumber);
                code = barcode.Barcode;
            }
            // The 16-character code is shown in four groups of four joined by spaces: substrings
            // at 0, 4, 8 and 12, so 1234567890123456 shows as 1234 5678 9012 3456.
            Assert.Contains("label: " + string.Join(" ", Enumerable.Range(0, 4).Select(i => code.Substring(i * 4, 4))), app.Screen);

            app.Do("tap このクーポンを使う");
            app.Do("answer はい");
            Assert.Equal(new[] { 211 }, Uses(app, 2).Select(u => u.ArticleId));
            Assert.Contains("label: 使用済み", app.Screen);
            Assert.Contains("label: 使用日時 : ", app.Screen);
            Assert.DoesNotContain("このクーポンを使う", app.Screen);
            // Once the coupon is used, the first group followed by a space no longer appears,
            // which shows the barcode is hidden.
            Assert.DoesNotContain(code.Substring(0, 4) + " ", app.Screen);
        }

        [Fact]
        public void CouponUse25_ACouponThatExpiredSinceTheListShowsExpiredWithoutBarcodeOrButton()
        {
            using var app = SignIn();
            OpenCafe(app);
            app.Do("tap クーポン");
            app.Do("tap ALL");
            lock (app.Server.Store)
            {
                // The coupon expires after the list has loaded, so the expired label proves the
                // detail page reads the article's state again when it opens.
                app.Server.Store.Articles.Find(a => a.ArticleId == 212).Expire = DateTime.UtcNow.AddMinutes(-1);
            }
            app.Do("tap 銀座店 ケーキセット100円引き");
            Assert.Contains("label: 有効期限切れ", app.Screen);
            Assert.DoesNotContain("このクーポンを使う", app.Screen);
            Assert.DoesNotContain("レジでこの画面をご提示ください。", app.Screen);
        }

        //---------------------------------------------------------------
        // 一覧と利用の決まり
        //---------------------------------------------------------------
        [Fact]
        public void ACategoryIsFetchedAgainOnlyAnHourAfterItsLastFetch()
        {
            // News NewlyALL was fetched 2 hours ago and coupon NewlyALL 5 minutes ago; with a
            // one-hour rule, the first is due and the second is not.
            var articles = new CArticles
            {
                LastUpdateTimeNewsNewlyALL = DateTime.UtcNow.AddHours(-2),
                LastUpdateTimeCouponNewlyALL = DateTime.UtcNow.AddMinutes(-5),
            };
            // The flag picks which timestamp is read: false reads the news time (due), true reads
            // the coupon time (not due). NewlyGourmet has no time set here, so it counts as due.
            Assert.True(articles.CheckUpdateTime(MenuCategoryType.NewlyALL, false));
            Assert.False(articles.CheckUpdateTime(MenuCategoryType.NewlyALL, true));
            Assert.True(articles.CheckUpdateTime(MenuCategoryType.NewlyGourmet, true));
        }

        [Fact]
        public void ASaleCouponCountsDownFromItsFirstUseAndIsUsedWhenItsHoursAreOver()
        {
            // Now is read after AcceptTime, so slightly more than an hour has passed; 24 sale
            // hours then leave just under 23, shown as 22:59:xx.
            var coupon = new CArticle { CouponbSaleHour = 24, CouponbPosCode = "POS", AcceptTime = DateTime.UtcNow.AddHours(-1), Now = DateTime.UtcNow };
            coupon.UpdateCouponUsageInfoForLorlezo();
            Assert.True(coupon.IsVisibleSaleCouponTimerB);
            Assert.StartsWith("残り 22:59:", coupon.CouponTimerDisplayText);
            Assert.False(coupon.IsCouponAlreadyUsed);

            // 25 hours is more than the 24 sale hours, so the timer is hidden and the coupon
            // counts as used.
            coupon.AcceptTime = DateTime.UtcNow.AddHours(-25);
            coupon.UpdateCouponUsageInfoForLorlezo();
            Assert.False(coupon.IsVisibleSaleCouponTimerB);
            Assert.True(coupon.IsCouponAlreadyUsed);
        }
    }
}
