/*
 * Builds the app's main tabbed screen in code-behind. The constructor loads a DataManager, then
 * LoadViews sizes the title bar and up to six tab columns, and AddContentViews fills each tab
 * container with a view that GetContentView picks from the loaded screen list. GetContentView maps
 * each listed ScreenType to a view class and returns null for web-page types, so the caller
 * substitutes a web view numbered for that tab. On Android the member tab's view is created on
 * each appearance and removed on each disappearance, and ClickedToChangePage empties every
 * container, popups included.
 */
using MideVo.Models;
using MideVo.Utilities;
using MideVo.Views.MainPageContents;
using MideVo.Views.Controls;
using FenmeTra;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Set once in the constructor. LoadViews, AddContentViews, GetContentView and the Android
        /// member handling all read its Screens, IsServiceActive, CurrentScreenType and AppConfig,
        /// so it must be loaded before any of them runs.
        /// </summary>
        DataManager DataManager { get; set; }

        bool IsLoadedView { get; set; }

        /// <summary>
        /// MainPageOnlyShops の最初の BindingContext。何も代入しないので null のままで、
        /// その後ナビゲーションが MainPageOnlyShopsViewModel を設定する。
        /// </summary>
        public static object MasterObject { get; set; }

        public MainPage()
        {
            // InitializeComponent must run first so that the XAML-named rows, columns and
            // containers used below exist.
            InitializeComponent();
            // Hides the navigation bar this page would otherwise get when pushed inside a
            // NavigationPage; LoadViews sizes the page's own TitleBar row instead.
            NavigationPage.SetHasNavigationBar(this, false);
            DataManager = new DataManager();
            // Load has to come before the next two calls, because both read the screen list and
            // service flags from DataManager.
            DataManager.Load();

            // Column widths decide which of the containers filled by AddContentViews are visible;
            // a container in a zero-width column still receives its view but is not seen.
            LoadViews();
            AddContentViews();
        }

        protected override void OnAppearing()
        {
            // On the first appearance the constructor may already have put a member view in
            // ContentViewMember, when IsServiceLorlezo is set; the clear below keeps the container
            // at a single child.
            base.OnAppearing();

            // Androidは会員タブのWebViewのリロードをしないようにしたいので
            if (DependencyService.Get<IPlatformService>().OsName == "Android")
            {
                ContentViewMember.Children.Clear();

                // A bare CScreen with only ScreenType set is enough, because GetContentView reads
                // nothing but ScreenType. For ServiceMember it never returns null: it chooses the
                // Lorlezo member view or the plain one from AppConfig.IsServiceLorlezo.
                var screen = new CScreen();
                screen.ScreenType = ScreenType.ServiceMember;
                ContentViewMember.Children.Add(GetContentView(screen));
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Androidは会員タブのWebViewのリロードをしないようにしたいので
            if (DependencyService.Get<IPlatformService>().OsName == "Android")
            {
                // Drops the member view so that the next OnAppearing starts from a new instance.
                // On other platforms the view made in AddContentViews stays until
                // ClickedToChangePage clears it.
                ContentViewMember.Children.Clear();
            }
        }

        /// <summary>
        /// Returning true marks the hardware back press as handled, so Xamarin.Forms neither pops
        /// this page nor passes the press on, and the back button does nothing here.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }

        /// <summary>
		/// 表示上の変更処理を行います
		/// </summary>
		void LoadViews()
        {
            // Example: with the service active and 3 screens, columns 0 to 2 get one star each, 3
            // and 4 get zero width and 5 gets one star, so four tabs share the width in quarters.
            // With the service inactive, the result is always three equal tabs with columns 3 to 5
            // hidden, whatever the screen count.
            var Screens = DataManager.Screens;

            if (DataManager.IsServiceActive)
            {
                // The 44-unit title bar and 1-unit separator are set only when a service is active
                // and the current screen is neither articles nor coupons. In every other case
                // these heights are not touched here, so whatever the XAML sets stays.
                if (DataManager.CurrentScreenType != ScreenType.ServiceArticles &&
                    DataManager.CurrentScreenType != ScreenType.ServiceCoupons)
                {
                    // サービスのタイトルバーを表示する
                    this.TitleBar.Height = new GridLength(44);
                    this.TitleBarLine.Height = new GridLength(1);
                }
            }

            GridLength one = new GridLength();
            // A star width shares the leftover space equally among all star columns, so each
            // visible tab gets the same width however many are shown.
            one = new GridLength(1, GridUnitType.Star);

            GridLength zero = new GridLength();
            // A zero absolute width collapses a column, which hides its tab without removing it
            // from the grid.
            zero = new GridLength(0);

            if (!DataManager.IsServiceActive)
            {
                this.TabCell0.Width = one;
                this.TabCell1.Width = one;
                this.TabCell2.Width = one;
                this.TabCell3.Width = zero;
                this.TabCell4.Width = zero;
                this.TabCell5.Width = zero;
            }
            else
            {
                //0
                var tc0 = zero;
                //1
                var tc1 = zero;
                //2
                var tc2 = zero;
                //3
                var tc3 = zero;
                //4
                var tc4 = zero;
                // Each column opens only if the screen list has an entry at that index. A list
                // longer than five still opens just columns 0 to 4, matching AddContentViews,
                // which fills only ContentView0 to ContentView4.
                if (Screens.Count > 0)
                {
                    tc0 = one;
                }
                if (Screens.Count > 1)
                {
                    tc1 = one;
                }
                if (Screens.Count > 2)
                {
                    tc2 = one;
                }
                if (Screens.Count > 3)
                {
                    tc3 = one;
                }
                if (Screens.Count > 4)
                {
                    tc4 = one;
                }

                this.TabCell0.Width = tc0;
                this.TabCell1.Width = tc1;
                this.TabCell2.Width = tc2;
                this.TabCell3.Width = tc3;
                this.TabCell4.Width = tc4;
                // In the service layout column 5 is always shown, while columns 0 to 4 depend on
                // the screen count; with an empty list it is the only visible tab.
                this.TabCell5.Width = one;
            }
        }

        /// <summary>
        /// Event handler that empties every tab and popup container through ClearContentViews; it
        /// adds nothing back itself.
        /// </summary>
        void ClickedToChangePage(object sender, EventArgs e)
        {
            ClearContentViews();
        }

        void AddContentViews()
        {
            // Screens map to containers by position: Screens[0] goes to ContentView0 and so on up
            // to index 4, and an index past the end of the list leaves its container empty.
            var Screens = DataManager.Screens;

            if (Screens.Count > 0)
            {
                // When GetContentView returns null, as it does for web-page screen types, the tab
                // gets the web view class numbered for its position. For example, a WebBlog screen
                // at index 2 ends up as ContentViewWebOnTab02.
                this.ContentView0.Children.Add(GetContentView(Screens[0]) ?? new ContentViewWebOnTab00());
            }
            if (Screens.Count > 1)
            {
                this.ContentView1.Children.Add(GetContentView(Screens[1]) ?? new ContentViewWebOnTab01());
            }
            if (Screens.Count > 2)
            {
                this.ContentView2.Children.Add(GetContentView(Screens[2]) ?? new ContentViewWebOnTab02());
            }
            if (Screens.Count > 3)
            {
                this.ContentView3.Children.Add(GetContentView(Screens[3]) ?? new ContentViewWebOnTab03());
            }
            if (Screens.Count > 4)
            {
                this.ContentView4.Children.Add(GetContentView(Screens[4]) ?? new ContentViewWebOnTab04());
            }
            // The ContentViewEtc container always receives a ContentViewEtc view, whatever the
            // screen list holds.
            this.ContentViewEtc.Children.Add(new ContentViewEtc());

            // 会員ページを持つサービスの場合は会員ページを追加
            if (DataManager.AppConfig.IsServiceLorlezo)
            {
                var screen = new CScreen();
                screen.ScreenType = ScreenType.ServiceMember;
                // IsServiceLorlezo is true inside this branch, so GetContentView returns a
                // LorlezoContentViewMember here.
                this.ContentViewMember.Children.Add(GetContentView(screen));
            }

            // ポップアップ部分は、どのタブを押しても出てこれるように
            // MainPageに入れておく
            this.ContentPopupViewForInfo.Children.Add(new PopupViewForInfo());
            this.ContentPopupViewForExpire.Children.Add(new PopupViewForExpire());
        }

        void ClearContentViews()
        {
            // Enumerable.Reverse buffers all children before yielding them, so removing from
            // Children inside the loop does not alter the sequence being enumerated and raises no
            // collection-modified error. The same pattern repeats for every container below.
            foreach (var v in this.ContentView0.Children.Reverse())
            {
                this.ContentView0.Children.Remove(v);
            }
            foreach (var v in this.ContentView1.Children.Reverse())
            {
                this.ContentView1.Children.Remove(v);
            }
            foreach (var v in this.ContentView2.Children.Reverse())
            {
                this.ContentView2.Children.Remove(v);
            }
            foreach (var v in this.ContentView3.Children.Reverse())
            {
                this.ContentView3.Children.Remove(v);
            }
            foreach (var v in this.ContentView4.Children.Reverse())
            {
                this.ContentView4.Children.Remove(v);
            }
            foreach (var v in this.ContentViewEtc.Children.Reverse())
            {
                this.ContentViewEtc.Children.Remove(v);
            }
            foreach (var v in this.ContentViewMember.Children.Reverse())
            {
                this.ContentViewMember.Children.Remove(v);
            }
            // ポップアップ部分は、どのタブを押しても出てこれるように
            // MainPageに入れている
            foreach (var v in this.ContentPopupViewForInfo.Children.Reverse())
            {
                this.ContentPopupViewForInfo.Children.Remove(v);
            }
            // ポップアップ部分は、どのタブを押しても出てこれるように
            // MainPageに入れている
            foreach (var v in this.ContentPopupViewForExpire.Children.Reverse())
            {
                this.ContentPopupViewForExpire.Children.Remove(v);
            }
        }

        ContentView GetContentView(CScreen screen)
        {
            // This empty ContentView is what comes back for any ScreenType the switch does not
            // list. It is not null, so the callers' ?? fallback to a web tab view does not apply
            // to such types.
            ContentView contentView = new ContentView();

            switch (screen.ScreenType)
            {
                // ServiceMember is the only case that looks at configuration; every other case
                // picks its class from the type alone.
                case ScreenType.ServiceMember:
                    if (DataManager.AppConfig.IsServiceLorlezo)
                    {
                        contentView = new LorlezoContentViewMember();
                    }
                    else
                    {
                        contentView = new ContentViewMember();
                    }
                    break;
                case ScreenType.ServiceHome:
                    contentView = new ContentViewHome();
                    break;
                case ScreenType.ServiceArticles:
                    contentView = new ContentViewNews();
                    break;
                case ScreenType.ServiceCoupons:
                    contentView = new ContentViewCoupons();
                    break;
                case ScreenType.ServiceShops:
                    contentView = new ContentViewShops();
                    break;
                case ScreenType.ServiceShop:
                    contentView = new ContentViewShop();
                    break;
                case ScreenType.ServiceBlogs:
                    contentView = new ContentViewBlogs();
                    break;
                // Web-page types return null, and AddContentViews replaces null with a web view
                // numbered for the tab. The other call sites pass only ServiceMember, which never
                // yields null.
                case ScreenType.WebBlog:
                    contentView = null;
                    break;
                case ScreenType.WebEvent:
                    contentView = null;
                    break;
                case ScreenType.WebMenu:
                    contentView = null;
                    break;
                case ScreenType.WebCatalog:
                    contentView = null;
                    break;
                case ScreenType.WebOnlineShop:
                    contentView = null;
                    break;
                case ScreenType.WebResarvation:
                    contentView = null;
                    break;
                case ScreenType.WebRecruit:
                    contentView = null;
                    break;
                case ScreenType.WebHomePage:
                    contentView = null;
                    break;
                case ScreenType.WebSite:
                    contentView = null;
                    break;
                case ScreenType.WebInfomation:
                    contentView = null;
                    break;
                case ScreenType.WebRanking:
                    contentView = null;
                    break;
                case ScreenType.WebFacebook:
                    contentView = null;
                    break;
                case ScreenType.WebTwitter:
                    contentView = null;
                    break;
                case ScreenType.WebInstagram:
                    contentView = null;
                    break;
                // Several Lorlezo and Lorrotix types reuse the generic Service views. The home
                // entries, the version info screens and the Lorrotix ranking and chart screens map
                // to ContentViewHome; the favorite, blog, collection and lab entries map to
                // ContentViewBlogs.
                case ScreenType.LorlezoHome:
                    contentView = new ContentViewHome();
                    break;
                case ScreenType.LorlezoNotice:
                    contentView = new LorlezoContentViewNotices();
                    break;
                case ScreenType.LorlezoCreate:
                    contentView = new LorlezoContentViewCreate();
                    break;
                case ScreenType.LorlezoItem:
                    contentView = new LorlezoContentViewItem();
                    break;
                case ScreenType.LorlezoCoupon:
                    contentView = new LorlezoContentViewCoupons();
                    break;
                case ScreenType.LorlezoFavorite:
                    contentView = new ContentViewBlogs();
                    break;
                case ScreenType.LorlezoProductBarcodeRead:
                    contentView = new LorlezoContentViewProductReader();
                    break;
                case ScreenType.LorlezoOfficialBlog:
                    contentView = new ContentViewBlogs();
                    break;
                case ScreenType.LorlezoNews:
                    contentView = new LorlezoContentViewNews();
                    break;
                // The Lorlezo types from here through LorlezoContactUs return null, so when placed
                // in a tab they show the caller's numbered web view, like the Web types above.
                case ScreenType.LorlezoOfficialTwitter:
                    contentView = null;
                    break;
                case ScreenType.LorlezoCosplayTwitter:
                    contentView = null;
                    break;
                case ScreenType.LorlezoInstagram:
                    contentView = null;
                    break;
                case ScreenType.LorlezoFacebook:
                    contentView = null;
                    break;
                case ScreenType.LorlezoYouTube:
                    contentView = null;
                    break;
                case ScreenType.LorlezoShopList:
                    contentView = null;
                    break;
                case ScreenType.LorlezoLargeOrder:
                    contentView = null;
                    break;
                case ScreenType.LorlezoShoppingGuide:
                    contentView = null;
                    break;
                case ScreenType.LorlezoBtHandicraft:
                    contentView = null;
                    break;
                case ScreenType.LorlezoBtLingerie:
                    contentView = null;
                    break;
                case ScreenType.LorlezoCompanyProfile:
                    contentView = null;
                    break;
                case ScreenType.LorlezoRecruit:
                    contentView = null;
                    break;
                case ScreenType.LorlezoHowToUse:
                    contentView = null;
                    break;
                case ScreenType.LorlezoTermsOfApp:
                    contentView = null;
                    break;
                case ScreenType.LorlezoPrivacyPolicy:
                    contentView = null;
                    break;
                case ScreenType.LorlezoContactUs:
                    contentView = null;
                    break;
                case ScreenType.LorlezoVersionInfo:
                    contentView = new ContentViewHome();
                    break;
                case ScreenType.LorrotixHome:
                    contentView = new ContentViewHome();
                    break;
                case ScreenType.LorrotixCollection:
                    contentView = new ContentViewBlogs();
                    break;
                case ScreenType.LorrotixLab:
                    contentView = new ContentViewBlogs();
                    break;
                case ScreenType.LorrotixNotice:
                    // The Lorrotix notices, coupons, news and barcode-reading screens reuse the
                    // Lorlezo view classes rather than having their own.
                    contentView = new LorlezoContentViewNotices();
                    break;
                case ScreenType.LorrotixCoupon:
                    contentView = new LorlezoContentViewCoupons();
                    break;
                case ScreenType.LorrotixFavorite:
                    contentView = new ContentViewBlogs();
                    break;
                case ScreenType.LorrotixOfficialBlog:
                    contentView = new ContentViewBlogs();
                    break;
                case ScreenType.LorrotixNews:
                    contentView = new LorlezoContentViewNews();
                    break;
                case ScreenType.LorrotixWeeklyRanking:
                    contentView = new ContentViewHome();
                    break;
                case ScreenType.LorrotixPrivateChart:
                    contentView = new ContentViewHome();
                    break;
                case ScreenType.LorrotixInstagram:
                    contentView = null;
                    break;
                case ScreenType.LorrotixFacebook:
                    contentView = null;
                    break;
                case ScreenType.LorrotixGlamorByAnteTwitter:
                    contentView = null;
                    break;
                case ScreenType.LorrotixGlamorByAnteLine:
                    contentView = null;
                    break;
                case ScreenType.LorrotixSizeList:
                    contentView = null;
                    break;
                case ScreenType.LorrotixHowToAttach:
                    contentView = null;
                    break;
                case ScreenType.LorrotixMaintenance:
                    contentView = null;
                    break;
                case ScreenType.LorrotixHowToMeasure:
                    contentView = null;
                    break;
                case ScreenType.LorrotixItemGuide:
                    contentView = null;
                    break;
                case ScreenType.LorrotixShopList:
                    contentView = null;
                    break;
                case ScreenType.LorrotixBtHandicraft:
                    contentView = null;
                    break;
                case ScreenType.LorrotixBtLingerie:
                    contentView = null;
                    break;
                case ScreenType.LorrotixCompanyProfile:
                    contentView = null;
                    break;
                case ScreenType.LorrotixRecruit:
                    contentView = null;
                    break;
                case ScreenType.LorrotixHowToUse:
                    contentView = null;
                    break;
                case ScreenType.LorrotixTermsOfApp:
                    contentView = null;
                    break;
                case ScreenType.LorrotixPrivacyPolicy:
                    contentView = null;
                    break;
                case ScreenType.LorrotixContactUs:
                    contentView = null;
                    break;
                case ScreenType.LorrotixVersionInfo:
                    contentView = new ContentViewHome();
                    break;
                case ScreenType.LorrotixProductBarcodeRead:
                    contentView = new LorlezoContentViewProductReader();
                    break;
            }

            // Apart from the null cases, each call constructs a new view instance, so no view
            // object is shared between containers or between appearances.
            return contentView;
        }
    }
}
