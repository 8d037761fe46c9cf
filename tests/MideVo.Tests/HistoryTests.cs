using System;
using System.Collections.Generic;
using System.Linq;
using FenmeTra;
using MideVo.ApiServer;
using Xunit;

namespace MideVo.Tests
{
    // Jobs 19 (point history, point breakdown) and 20 (purchase history).
    public class HistoryTests
    {
        // The standard app, signed in as the seeded user, on service 2's member card.
        static AppRun CafeMemberCard()
        {
            var app = new AppRun();
            app.Do("type ユーザー番号 100000000001");
            app.Do("type PIN（ハイフン不要）またはパスワード 1234");
            app.Do("tap 利用規約に同意してログイン");
            app.Do("tap サービスを追加");
            app.Do("tap サンプルカフェ");
            app.Do("tap 会員証");
            return app;
        }

        // The special app, signed in as hanako, on the Lorlezo member card.
        static AppRun LorlezoMemberCard()
        {
            var app = new AppRun(AppRun.SpecialApp());
            app.Do("type ユーザー番号 hanako@example.com");
            app.Do("type PIN（ハイフン不要）またはパスワード Passw0rd1");
            app.Do("tap 利用規約に同意してログイン");
            app.Do("tap 会員証");
            app.Do("tap ログイン");
            app.Do("type メールアドレス hanako@example.com");
            app.Do("type パスワード Passw0rd1");
            app.Do("tap ログイン");
            return app;
        }

        static Member Hanako(AppRun app) => app.Server.Store.Members.Single(m => m.MemberNumber == "6001000000000001");

        static int Rows(string screen) => screen.Split('\n').Count(l => l.StartsWith("  - "));

        // Job 19: 履歴をみる lists the member's operations from GET /c/Histories/, newest first, with the
        // date (JST) and shop, and the detail.
        [Fact]
        public void PointHistoryListsTheMembersOperationsNewestFirst()
        {
            using var app = CafeMemberCard();
            var s = app.Do("tap 履歴をみる");
            Assert.StartsWith("page: PointHistoryPage", s);
            int ginza = s.IndexOf("- 2026年12月10日 10:00\u3000銀座店 | ご来店 ⏎ ポイント +10pt");
            int tokyo = s.IndexOf("- 2026年12月1日 9:30\u3000東京駅前店 | ご来店 ⏎ ポイント +10pt");
            Assert.True(ginza > 0 && tokyo > ginza, s);
            Assert.DoesNotContain("ポイント履歴が見つかりませんでした。", s);
        }

        // Job 19 error paths: a member without operations gets the message; a failed fetch is alerted.
        [Fact]
        public void PointHistoryWithoutOperationsSaysSoAndAFailedFetchIsAlerted()
        {
            using var app = CafeMemberCard();
            Member cafe;
            lock (app.Server.Store)
            {
                cafe = app.Server.Store.Members.Single(m => m.MemberNumber == "6002000000000001");
                cafe.Histories.Clear();
            }
            var s = app.Do("tap 履歴をみる");
            Assert.Contains("label: ポイント履歴が見つかりませんでした。", s);
            Assert.Equal(0, Rows(s));

            app.Do("back");
            lock (app.Server.Store)
            {
                cafe.Withdrawn = true;
            }
            s = app.Do("tap 履歴をみる");
            Assert.StartsWith("page: PointHistoryPage", s);
            Assert.Contains("ALERT:  / 会員の確認ができませんでした。[40312] / [OK]", s);
        }

        // Job 19, special app: ポイント有効期限・内訳 shows the balance by expiry (expired lots gone) and the
        // total; ポイント履歴 lists the operations with the amount and the points used.
        [Fact]
        public void SpecialAppShowsThePointBreakdownAndHistory()
        {
            using var app = LorlezoMemberCard();
            var s = app.Do("tap ポイント有効期限・内訳");
            Assert.StartsWith("page: LorlezoPointDetailPage", s);
            Assert.Contains("label: 合計\nlabel: 570\n", s);
            Assert.Contains("  - ポイント | （有効期限 2027年3月31日） | 320\n  - ポイント | （有効期限 2027年12月31日） | 150\n  - 期間限定ポイント | （有効期限 2027年1月31日） | 100\n", s);
            Assert.Equal(3, Rows(s));

            app.Do("back");
            s = app.Do("tap ポイント履歴");
            Assert.StartsWith("page: PointHistoryPage", s);
            Assert.Contains("  - 2026年11月20日 14:30\u3000町田店 | お買い上げ ⏎ お買上げ金額 3,300円 ⏎ ポイント +30pt ⏎ ポイント 100pt 利用 | ", s);
            Assert.Equal(3, Rows(s));
            lock (app.Server.Store)
            {
                var events = string.Join("\n", app.Server.Store.TrackingEvents);
                Assert.Contains("ポイント内訳", events);
                Assert.Contains("ポイント履歴", events);
            }
        }

        // Job 20: the shop and net tabs, a cancelled receipt, and each line's goods page (a shop line
        // through the goods API by its JAN, an EC line by its own path).
        [Fact]
        public void PurchaseHistoryShowsReceiptsAndOrdersAndOpensTheirGoods()
        {
            using var app = LorlezoMemberCard();
            var s = app.Do("tap 購入履歴");
            Assert.Contains("  - 2026年11月21日 11:00 | [2026年11月21日 11:00 3,300円 町田店]", s);
            Assert.Contains("  - 2026年11月2日 12:00 | [2026年11月2日 12:00 2,970円 新宿本店]", s);
            Assert.Equal(3, Rows(s));

            s = app.Do("tap 2026年11月21日");
            Assert.Contains("label: 店舗でのご購入（返品）\nlabel: 日時 : 2026年11月21日 11:00\nlabel: 店舗 : 町田店\nlabel: レシート番号 : 0003", s);
            app.Do("back");
            s = app.Do("tap 2026年11月2日");
            Assert.Contains("label: 店舗でのご購入\n", s);
            Assert.Contains("綿生地 ギンガム | 1,200円 | JAN | 数量 | サイズ | カラー | 4900000000028 | 1点（1.5m）", s);
            s = app.Do("tap 綿生地 ギンガム");
            Assert.Contains("web: http://127.0.0.1:" + app.Server.Port + "/web/goods_G0002.html", s);
            app.Do("back");
            app.Do("back");

            s = app.Do("tap オンラインショップで購入");
            Assert.Contains("label: 注文日と状況", s);
            Assert.Contains("  - 2026年12月1日 9:00 | [2026年12月1日 9:00 出荷準備中 6,490円]", s);
            s = app.Do("tap 出荷済み");
            Assert.Contains("label: オンラインショップでのご購入（出荷済み）\nlabel: オーダーID : EC-000101\nlabel: 注文日 : 2026年10月15日\nlabel: 出荷日 : 2026年10月17日", s);
            s = app.Do("tap 毛糸 並太 ベージュ");
            Assert.Contains("web: http://127.0.0.1:" + app.Server.Port + "/web/goods_G0001.html", s);
        }

        // Job 20: more than 50 receipts come 50 at a time, the next page when the last row appears.
        [Fact]
        public void PurchaseHistoryLoadsTheNextFiftyWhenTheLastRowAppears()
        {
            using var app = LorlezoMemberCard();
            lock (app.Server.Store)
            {
                for (int i = 1; i <= 55; i++)
                {
                    Hanako(app).Purchases.Add(new CDorrenorPurchase
                    {
                        SrcKeys = "T" + i, ShopName = "新宿本店", PurcheseAt = new DateTime(2025, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddDays(i),
                        TrnMode = 1, Receipt = i.ToString(), AmountPay = 100, PurchaseDetails = new List<CDorrenorPurchaseDetail>(),
                    });
                }
            }
            var s = app.Do("tap 購入履歴");
            Assert.Equal(58, Rows(s));
            Assert.Contains("  - 2025年1月2日 9:00 | ", s);
        }

        // Job 20 error paths: a JAN the goods API does not know gives 90200, a line without a code says the
        // product is not found, and no orders gives the message.
        [Fact]
        public void PurchaseLinesWithoutAProductSayItIsNotFound()
        {
            using var app = LorlezoMemberCard();
            lock (app.Server.Store)
            {
                var m = Hanako(app);
                m.EcOrders.Clear();
                m.Purchases.Clear();
                m.Purchases.Add(new CDorrenorPurchase
                {
                    SrcKeys = "X1", ShopName = "町田店", PurcheseAt = new DateTime(2026, 12, 12, 1, 0, 0, DateTimeKind.Utc), TrnMode = 1, Receipt = "0009",
                    PurchaseDetails = new List<CDorrenorPurchaseDetail>
                    {
                        new CDorrenorPurchaseDetail { SrcKeys = "X1", DetailNumber = 1, ItemCode = "4900000009999", ItemName = "未登録の糸", ItemCount = 1 },
                        new CDorrenorPurchaseDetail { SrcKeys = "X1", DetailNumber = 2, ItemCode = "", ItemName = "値引き", ItemCount = 1 },
                    },
                });
            }
            app.Do("tap 購入履歴");
            app.Do("tap 2026年12月12日");
            var s = app.Do("tap 未登録の糸");
            Assert.Contains("ALERT:  / 該当の商品は登録がございません。[90200] / [OK]", s);
            app.Do("answer OK");
            s = app.Do("tap 値引き");
            Assert.Contains("ALERT:  / 該当の商品が見つかりませんでした。 / [OK]", s);
            app.Do("answer OK");

            app.Do("back");
            s = app.Do("tap オンラインショップで購入");
            Assert.Contains("label: 購入履歴が見つかりませんでした。", s);
        }
    }
}
