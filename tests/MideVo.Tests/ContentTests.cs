using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FenmeTra;
using MideVo.ApiServer;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MideVo.Tests
{
    /// <summary>Jobs 26-30: shops and map, blogs and themes, the special app's sections and channel, the product reader, the karte.</summary>
    public class ContentTests
    {
        // Hanako signs in; the main screen loads the service off the UI thread, so look until its tab bar is drawn.
        static string SignIn(AppRun app)
        {
            app.Do("type ユーザー番号 100000000001");
            app.Do("type PIN（ 1234");
            app.Do("tap 利用規約に同意してログイン");
            return Until(app, "[button: その他]");
        }

        static string Until(AppRun app, string text)
        {
            for (int i = 0; i < 20 && !app.Screen.Contains(text); i++)
            {
                Thread.Sleep(200);
                app.Do("show");
            }
            return app.Screen;
        }

        // The standard app with the cafe (service 2) chosen in the service bar
        static void ChooseCafe(AppRun app)
        {
            SignIn(app);
            foreach (var c in new[] { "tap サービスを追加", "tap サンプルカフェ" })
            {
                app.Do(c);
            }
            Until(app, "[button: 店舗一覧]");
        }

        // A menu entry of the "その他" tab
        static string Menu(AppRun app, string entry)
        {
            app.Do("tap その他");
            Until(app, "[" + entry + "]");
            return app.Do("tap " + entry);
        }

        static string Rows(string screen) => string.Join("\n", screen.Split('\n').Where(l => l.StartsWith("  - ")));

        static void AddBlogs(AppRun app, int count, BlogArticleClass blogClass, string theme)
        {
            lock (app.Server.Store)
            {
                for (int i = 1; i <= count; i++)
                {
                    app.Server.Store.Blogs.Add(new Blog
                    {
                        ServiceId = 1, BlogArticleId = 700 + i, BlogArticleClass = blogClass, BlogArticleThemeName = theme, BlogArticleTitle = "追加記事" + i,
                        PostAt = new DateTime(2026, 11, 1).AddHours(i), Body = "<p>本文" + i + "</p>", BlogArticleUrl = "/web/blog" + (700 + i) + ".html",
                    });
                }
            }
        }

        // Job 26: the cafe's shops grouped by category, the map with a pin per shop, a pin's shop, its detail, call, photos and viewer.
        [Fact]
        public void ShopsListMapDetailPhotosAndCall()
        {
            using var app = new AppRun();
            lock (app.Server.Store)
            {
                app.Server.Store.Shop(202).ShopImages.Add(JObject.FromObject(new { ImageFilename = "shop202_2.png", Comment = "カウンター", Width = 600, Height = 400 }));
            }
            ChooseCafe(app);

            var s = app.Do("tap 店舗一覧");
            Assert.Contains("  group: カフェ\n  - サンプルカフェ 東京駅前店 | 10:00-20:00 | 年末年始", s);
            Assert.Contains("  - サンプルカフェ 銀座店 |", s);
            Assert.Contains("  group: ベーカリー\n  - サンプルベーカリー 大阪店 |", s);

            s = app.Do("tap マップ");
            Assert.Contains("map: 3 pins", s);
            Assert.Contains("label: サンプルカフェ 東京駅前店", s);      // no shop chosen yet: the first one
            s = app.Do("tap サンプルカフェ 銀座店");
            Assert.Contains("label: 選択した店舗", s);
            Assert.Contains("label: サンプルカフェ 銀座店", s);
            Assert.DoesNotContain("label: サンプルカフェ 東京駅前店", s);

            s = app.Do("tap サンプルカフェ 銀座店 10:00-20:00 年末年始");
            Assert.StartsWith("page: MainPageWithoutTab (modal)", s);
            foreach (var line in new[] { "label: 店名\nlabel: サンプルカフェ 銀座店", "label: 電話\nlabel: 03-0000-0202", "label: 営業時間\nlabel: 10:00-20:00",
                "label: 定休日\nlabel: 年末年始", "label: 住所\nlabel: 東京都中央区銀座4-1-1" })
            {
                Assert.Contains(line, s);
            }
            app.Do("tap 03-0000-0202");
            Assert.Contains("LAUNCH tel:03-0000-0202", app.Log.ToString());

            s = app.Do("tap 写真");
            Assert.Matches(@"  - \[[^\]]*shop202_1\.png\] \| \[[^\]]*shop202_2\.png\]", s);
            s = app.Do("tap shop202_2.png");
            Assert.Contains("label: カウンター", s);
            Assert.Contains("label: 2 / 2", s);
            Assert.Matches(@"image: \S*shop202_2\.png", s);      // the viewer shows the photo, not the blank placeholder

            Assert.Contains("map: 3 pins", app.Do("tap マップ"));
        }

        // Job 27: blog lists by class and theme, paged, an article's HTML, favourites, and the theme picker (several themes for HandMade).
        [Fact]
        public void BlogListsThemesPagingFavouritesAndArticle()
        {
            using var app = new AppRun(AppRun.SpecialApp());
            AddBlogs(app, 25, BlogArticleClass.HandMade, "編み物");
            SignIn(app);

            var s = app.Do("tap 作る");
            Assert.Contains("[button: アイテム選択 ▼]", s);
            Assert.Contains("  - [2026年12月5日 はじめての刺しゅう] | [2026年12月4日 かぎ針編みのマフラー] |", s);
            Assert.Contains("追加記事1]", s);                       // 27 articles at 20 a page: the second page came as the list's end showed

            app.Do("tap アイテム選択");
            app.Do("tap 刺しゅう");
            app.Do("tap 編み物");
            app.Do("tap 編み物");                                   // off again: several themes toggle, only 刺しゅう stays
            s = app.Do("tap IClose");
            Assert.Equal("  - [2026年12月5日 はじめての刺しゅう] | [] | 2026年12月5日 | はじめての刺しゅう", Rows(s));

            s = app.Do("tap 2026年12月5日 はじめての刺しゅう");
            Assert.StartsWith("page: Webpage (modal)", s);
            Assert.Contains("web: html: はじめての刺しゅう", s);
            s = app.Do("tap IFavoriteCircle0.png");
            Assert.Contains("IFavoriteCircle1.png", s);
            app.Do("tap IClose.png");

            s = Menu(app, "お気に入り");
            Assert.Equal("  - [2026年12月5日 はじめての刺しゅう] | [] | 2026年12月5日 | はじめての刺しゅう", Rows(s));
            app.Do("tap IClose");

            s = Menu(app, "ニュース");                              // LorlezoNews: the news layout
            Assert.Contains("  - [2026年12月6日 年末年始のお知らせ] | 2026年12月6日 | 年末年始のお知らせ", s);
        }

        // Job 27, the other brand: the Collection picker keeps one brand (or All); an empty list says so; an "openurl" article opens its URL with from=app.
        [Fact]
        public void CollectionPickerKeepsOneBrandAndOpenUrlArticleOpensItsPage()
        {
            using var app = new AppRun(AppRun.SpecialApp(3));
            SignIn(app);
            var s = app.Do("tap コレクション");
            Assert.Contains("  - [2026年12月9日 ブランドA 冬コレクション] |", s);

            app.Do("tap ブランド選択");
            s = app.Do("tap ブランドB");                            // one tap chooses and closes
            Assert.Contains("[button: ブランドB]", s);
            Assert.Contains("記事はありません。", s);

            app.Do("tap ブランドB#1");
            s = app.Do("tap All");
            Assert.Contains("[button: ブランド選択 ▼]", s);
            s = app.Do("tap 2026年12月9日 ブランドA");
            Assert.Matches(@"web: http://127\.0\.0\.1:\d+/web/collection609\.html\?from=app", s);
        }

        // The last row of an odd blog list has an empty right cell: touching it fetches no article 0.
        [Fact]
        public void EmptyCellOfAnOddBlogListDoesNothing()
        {
            using var app = new AppRun();
            ChooseCafe(app);
            var s = Menu(app, "ブログ記事一覧");
            Assert.Contains("  - [2026年12月1日 今月のコーヒー豆] | [2026年12月1日 今月のコーヒー豆] | [ IFavorite0.png] | [ IFavorite0.png] |", s);
            s = app.Do("tap IFavorite0.png");                      // the empty cell's button, named by the heart under it
            Assert.StartsWith("page: MainPageWithoutTab (modal)", s);
            Assert.DoesNotContain("ALERT", s);
            s = app.Do("tap 2026年12月1日 今月のコーヒー豆");
            Assert.Contains("web: html: 今月のコーヒー豆", s);
        }

        // Job 28: 作る switches its sections (web pages, the channel); the channel lists the playlists as tabs, pages by token; a video opens outside.
        // アイテム from the menu switches to its tab, on its first section.
        [Fact]
        public void CreateSectionsAndChannelPlaylistsPagedByToken()
        {
            using var app = new AppRun(AppRun.SpecialApp());
            SignIn(app);
            app.Do("tap 作る");
            Assert.Matches(@"web: http://127\.0\.0\.1:\d+/web/url6\.html", app.Do("tap ワークショップ"));
            Assert.Matches(@"web: http://127\.0\.0\.1:\d+/web/url7\.html", app.Do("tap 書籍"));

            var s = app.Do("tap チャンネル");
            Assert.Contains("label: 編み物レッスン\n[button: 編み物レッスン]\nlabel: ソーイング入門\n[button: ソーイング入門]", s);
            Assert.Equal(55, Rows(s).Split('\n').Count(r => r.StartsWith("  - [第")));   // 50 a page, then the next page token
            Assert.Contains("  - [第55回] | 第55回", s);
            s = app.Do("tap ソーイング入門");
            Assert.Equal("  - [入門 1] | 入門 1\n  - [入門 2] | 入門 2\n  - [入門 3] | 入門 3", Rows(s));
            app.Do("tap 入門 2");
            Assert.Contains("LAUNCH https://www.youtube.com/watch?v=sew002", app.Log.ToString());

            s = Menu(app, "アイテム");
            Assert.StartsWith("page: MainPage\n", s);
            Assert.Contains("新宿本店だより", s);
        }

        // Job 28: アイテム is a tab of the special app (ホーム, 会員証, クーポン, 作る, アイテム): its bar switches the shop blogs and the new-goods web page.
        [Fact]
        public void ItemTabSwitchesShopBlogsAndNewGoodsPage()
        {
            using var app = new AppRun(AppRun.SpecialApp());
            SignIn(app);
            var s = app.Do("tap アイテム");
            Assert.Contains("新宿本店だより", s);
            Assert.Contains("町田店だより", app.Do("tap 町田"));
            Assert.Contains("バイヤーのおすすめ", app.Do("tap バイヤー"));
            Assert.Matches(@"web: http://127\.0\.0\.1:\d+/web/url8\.html", app.Do("tap 新着商品"));
            Assert.Contains("新宿本店だより", app.Do("tap 新宿"));
        }

        // Job 29: scanned JANs come first in the history (kept after a restart), a favourite shows in ♡お気に入り,
        // one and all can be deleted, a tap opens the goods page, an unknown JAN is said so.
        [Fact]
        public void ProductReaderHistoryFavouritesDeleteAndGoodsPage()
        {
            const string Yarn = "毛糸 並太 ベージュ JAN : G0001 550円 / m", Cloth = "綿生地 ギンガム JAN : G0002 1,320円 / m", Thread3 = "刺しゅう糸セット JAN : G0003 3,300円 / m";
            using var app = new AppRun(AppRun.SpecialApp());
            SignIn(app);
            Menu(app, "商品バーコード読み取り");
            Assert.Contains("scanner: reading", app.Do("tap CameraOpen.png"));
            app.Do("scan 4900000000011");
            app.Do("scan 4900000000028");
            var s = app.Do("scan 4900000000035");
            Assert.Matches("  - \\[" + Thread3 + "\\][^\n]*\n  - \\[" + Cloth + "\\][^\n]*\n  - \\[" + Yarn + "\\]", s);
            s = app.Do("scan 4900000000099");
            Assert.Contains("ALERT:  / 該当の商品は登録がございません。[90200] / [OK]", s);
            app.Do("answer OK");
            lock (app.Server.Store)
            {
                Assert.Contains(app.Server.Store.TrackingEvents, t => (string)t["trackings"][0]["eventValue"] == "4900000000035");
            }

            app.Do("tap " + Cloth + "#3");                          // the heart
            s = app.Do("tap ♡お気に入り");
            Assert.Equal(1, Rows(s).Split('\n').Length);
            Assert.Contains(Cloth, Rows(s));
            app.Do("tap 履歴");
            s = app.Do("tap " + Yarn + "#2");                       // the bin
            Assert.DoesNotContain(Yarn, s);

            app.Start(AppRun.SpecialApp());
            Until(app, "[button: その他]");
            s = Menu(app, "商品バーコード読み取り");
            Assert.Matches("  - \\[" + Thread3 + "\\][^\n]*\n  - \\[" + Cloth + "\\]", s);
            s = app.Do("tap 全て削除");
            Assert.DoesNotContain("  - [", s);
            s = app.Do("tap ♡お気に入り");                          // the favourite outlives the history
            Assert.Contains(Cloth, Rows(s));
            s = app.Do("tap " + Cloth + "#1");
            Assert.Matches(@"web: http://127\.0\.0\.1:\d+/web/goods_G0002\.html", s);
        }

        // Job 30: the karte (from プライベートカルテ, the other brand) shows the member, keeps what is typed and picked on the phone only;
        // closing it unchanged records nothing.
        [Fact]
        public void KarteKeepsMeasurementsSizesAndMemoOnThePhone()
        {
            using var app = new AppRun(AppRun.SpecialApp(3));
            SignIn(app);
            var s = Menu(app, "プライベートカルテ");
            Assert.StartsWith("page: LorlezoKartePage (modal)", s);
            Assert.Contains("label: 佐藤花子\nlabel: （\nlabel: サトウハナコ\nlabel: ）様", s);
            app.Do("tap IClose");
            Assert.Contains("label: 未登録", Menu(app, "プライベートカルテ"));

            app.Do("type トップバスト 85.5");
            app.Do("type アンダーバスト 70");
            app.Do("type ウエスト 64");
            app.Do("type ヒップ 90");
            s = app.Do("tap 採寸サイズ");
            Assert.Contains("  - [C70 85cm 70cm] | C70 | 85cm | 70cm", s);
            app.Do("tap C70");
            Assert.Contains("  - [LL 77〜85cm 97〜105cm] |", app.Do("tap ショーツサイズ"));
            app.Do("tap LL");
            s = app.Do("tap ガードルサイズ");
            Assert.Contains("  - [64 61〜67cm 87〜95cm] |", s);
            app.Do("tap 64 61〜67cm");
            app.Do("type フリー入力 ワイヤーなしが好み");
            app.Do("tap IClose");

            app.Start(AppRun.SpecialApp(3));
            Until(app, "[button: その他]");
            s = Menu(app, "プライベートカルテ");
            foreach (var line in new[] { "label: " + DateTime.UtcNow.AddHours(9).ToString("yyyy年M月d日"), "entry(トップバスト): 85.5", "entry(アンダーバスト): 70",
                "entry(ウエスト): 64", "entry(ヒップ): 90", "[button: 採寸サイズ（A65 〜 I85） C70]", "[button: 試着サイズ（A65 〜 I85）]",
                "[button: ショーツサイズ（S / M / L / LL / 3L） LL]", "[button: ガードルサイズ（58 〜 82） 64]", "entry(フリー入力): ワイヤーなしが好み" })
            {
                Assert.Contains(line, s);
            }
        }
    }
}
