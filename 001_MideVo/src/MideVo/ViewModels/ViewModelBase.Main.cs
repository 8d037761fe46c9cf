/*
 * Holds the content-area behavior shared by the main screens. It creates the commands for
 * articles, coupons, blogs, the Lorlezo create and item tabs, YouTube playlists, the product
 * barcode scanner, the membership card, and the shop list and map, and implements their handlers.
 * Most handlers read and write state on DataManager, switch visibility through ContentManager or
 * MapManager, and report failed API results through DidGetApiErrorReslutAsync.
 * CreateCommandsForContents must run before the view uses these commands. The membership card runs
 * a one-second timer that counts seconds since the barcode was fetched and fetches a new one after
 * 300 seconds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using FenmeTra;
using MideVo.Models;
using MideVo.Utilities;
using PanCardView.EventArgs;
using Prism.Commands;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.GoogleMaps.Bindings;

namespace MideVo.ViewModels
{
    /// <summary>
    /// メイン画面系（MainPage / MainPageWithoutTab / MainPageOnlyShops）が共有するコンテンツビューの処理
    /// </summary>
    public partial class ViewModelBase
    {
        /*--------*/
        /* 記事・クーポン・ブログ */
        /*--------*/
        public DelegateCommand<MenuCategoryType> CommandTapCategory { get; private set; }
        /// <summary>
        /// The three refresh commands are pull-to-refresh handlers; news and coupons also update
        /// the unread counts on the tab bar, blogs do not.
        /// </summary>
        public DelegateCommand CommandRefreshListViewInNews { get; private set; }
        public DelegateCommand CommandRefreshListViewInCoupons { get; private set; }
        public DelegateCommand CommandRefreshListViewInBlogs { get; private set; }
        public DelegateCommand<CArticleForList> CommandItemAppearingInNewsList { get; private set; }
        public DelegateCommand<CArticle> CommandItemAppearingInCoupons { get; private set; }
        public DelegateCommand<CBlogArticleForList> CommandItemAppearingInBlogList { get; private set; }
        public DelegateCommand<CArticle> CommandTapNewsArticle { get; private set; }
        public DelegateCommand<CArticle> CommandTapCouponArticle { get; private set; }
        public DelegateCommand<CArticle> CommandTapFavoriteArticle { get; private set; }
        public DelegateCommand<CArticle> CommandTapFavoriteCoupon { get; private set; }
        public DelegateCommand<CBlogArticle> CommandTapBlogArticle { get; private set; }
        public DelegateCommand<CBlogArticle> CommandTapFavoriteBlog { get; private set; }
        public DelegateCommand<string> CommandTapHomeImage { get; private set; }
        public DelegateCommand<CHomeImage> CommandItemAppearingInHomeImagesOnDisplay { get; private set; }
        public DelegateCommand<CHomeImage> CommandItemDisappearingInHomeImagesOnDisplay { get; private set; }
        public DelegateCommand<CCarouselImage> CommandCarouselItemAppearing { get; private set; }

        /*--------*/
        /* タブ内のWeb・作る／アイテム・チャンネル */
        /*--------*/
        private string _uriOnTab00;
        /// <summary>
        /// Web view addresses bound by the tabs; the create and item addresses are filled from
        /// AppConfig when their tab is chosen in CTapChangeLorlezoContent.
        /// </summary>
        public string UriOnTab00 { get { return _uriOnTab00; } set { SetProperty(ref _uriOnTab00, value); } }
        private string _uriOnTab01;
        public string UriOnTab01 { get { return _uriOnTab01; } set { SetProperty(ref _uriOnTab01, value); } }
        private string _uriOnTab02;
        public string UriOnTab02 { get { return _uriOnTab02; } set { SetProperty(ref _uriOnTab02, value); } }
        private string _uriOnTab03;
        public string UriOnTab03 { get { return _uriOnTab03; } set { SetProperty(ref _uriOnTab03, value); } }
        private string _uriOnTab04;
        public string UriOnTab04 { get { return _uriOnTab04; } set { SetProperty(ref _uriOnTab04, value); } }
        private string _uriOnCreateTab0;
        public string UriOnCreateTab0 { get { return _uriOnCreateTab0; } set { SetProperty(ref _uriOnCreateTab0, value); } }
        private string _uriOnCreateTab1;
        public string UriOnCreateTab1 { get { return _uriOnCreateTab1; } set { SetProperty(ref _uriOnCreateTab1, value); } }
        private string _uriOnItemTab;
        public string UriOnItemTab { get { return _uriOnItemTab; } set { SetProperty(ref _uriOnItemTab, value); } }

        public DelegateCommand<string> CommandTapChangeLorlezoContent { get; private set; }
        public DelegateCommand<string> CommandTapChangeYouTubePlayList { get; private set; }
        public DelegateCommand<CYouTubeVideo> CommandItemAppearingInYouTubePlayList { get; private set; }
        public DelegateCommand<CYouTubeVideo> CommandTapYouTubeVideo { get; private set; }

        /*--------*/
        /* 商品バーコード読み取り */
        /*--------*/
        private bool _isAnalyzing;
        /// <summary>
        /// IsAnalyzing gates ScanResultOfProductOnMainThread and is cleared while a scanned code is
        /// looked up; IsScanningStop starts true because the scanner starts off, and
        /// CommandLaunchScanner keeps it the inverse of IsScanning.
        /// </summary>
        public bool IsAnalyzing { get { return _isAnalyzing; } set { SetProperty(ref _isAnalyzing, value); } }
        private bool _isScanning;
        public bool IsScanning { get { return _isScanning; } set { SetProperty(ref _isScanning, value); } }
        private bool _isScanningStop = true;
        public bool IsScanningStop { get { return _isScanningStop; } set { SetProperty(ref _isScanningStop, value); } }
        private bool _isVisibleLorlezoGoodsListTypeAll;
        /// <summary>
        /// CChangeLorlezoGoodsList keeps these two opposite; both are false until it is first
        /// called, and CurrentLorlezoGoodsListType reads "all" in that state.
        /// </summary>
        public bool IsVisibleLorlezoGoodsListTypeAll { get { return _isVisibleLorlezoGoodsListTypeAll; } set { SetProperty(ref _isVisibleLorlezoGoodsListTypeAll, value); } }
        private bool _isVisibleLorlezoGoodsListTypeFavorite;
        public bool IsVisibleLorlezoGoodsListTypeFavorite { get { return _isVisibleLorlezoGoodsListTypeFavorite; } set { SetProperty(ref _isVisibleLorlezoGoodsListTypeFavorite, value); } }

        public DelegateCommand CommandLaunchScanner { get; private set; }
        public DelegateCommand<ZXing.Result> CommandScanResultOfProduct { get; private set; }
        public DelegateCommand<string> CommandChangeLorlezoGoodsList { get; private set; }
        public DelegateCommand CommandDeleteAllLorlezoGoods { get; private set; }
        public DelegateCommand<CLorlezoGoods> CommandDeleteOneLorlezoGoods { get; private set; }
        public DelegateCommand<CLorlezoGoods> CommandToggoleLorlezoGoodsFavorite { get; private set; }

        /*--------*/
        /* 会員証・バーコード */
        /*--------*/
        public string MemberBarcodeCode { get; set; }
        private string _memberBarcodeCodeForView;
        /// <summary>
        /// Display text of the barcode, produced by Util.ConvertBarcodeToSeparated from
        /// MemberBarcodeCode.
        /// </summary>
        public string MemberBarcodeCodeForView { get { return _memberBarcodeCodeForView; } set { SetProperty(ref _memberBarcodeCodeForView, value); } }
        /// <summary>
        /// The placeholder image is also what RestartTimerForMember puts back while a new barcode
        /// is being fetched.
        /// </summary>
        private ImageSource _memberBarcodeImage = "NoImageEmpty.png";
        public ImageSource MemberBarcodeImage { get { return _memberBarcodeImage; } set { SetProperty(ref _memberBarcodeImage, value); } }
        private bool _isVisibleOfBarcode;
        public bool IsVisibleOfBarcode { get { return _isVisibleOfBarcode; } set { SetProperty(ref _isVisibleOfBarcode, value); } }
        private bool _isVisibleOfAnimationBox;
        public bool IsVisibleOfAnimationBox { get { return _isVisibleOfAnimationBox; } set { SetProperty(ref _isVisibleOfAnimationBox, value); } }
        private DateTime _nowTime = DateTime.Now;
        /// <summary>
        /// Updated on every timer tick so bound clock text stays current.
        /// </summary>
        public DateTime NowTime { get { return _nowTime; } set { SetProperty(ref _nowTime, value); } }
        /// <summary>
        /// Checked by the timer callback on each tick (false ends the timer) and by
        /// StartTimerForMember to avoid starting a second timer.
        /// </summary>
        public bool IsTimerRunning { get; set; }
        /// <summary>
        /// Reset whenever a barcode refresh starts; the 300-second limit is measured from here.
        /// </summary>
        public DateTime StartTime { get; set; }
        // バーコード表示からの秒数（-1 は次の秒で取り直す）
        public int OnetimeBarcodeInterval { get; set; }

        public DelegateCommand CommandTapToRefreshBalance { get; private set; }
        public DelegateCommand CommandTapChangeBrightness { get; private set; }

        /*--------*/
        /* 店舗・地図 */
        /*--------*/
        private CShop _selectedShop;
        /// <summary>
        /// Set when a map pin is tapped; the photo commands read its ShopImages.Count, so a shop
        /// must be selected before the photo viewer opens.
        /// </summary>
        public CShop SelectedShop { get { return _selectedShop; } set { SetProperty(ref _selectedShop, value); } }
        /// <summary>
        /// Filled once from MapManager.Pins the first time the map is shown.
        /// </summary>
        public ObservableCollection<Pin> Pins { get; } = new ObservableCollection<Pin>();
        /// <summary>
        /// Bound to the map so MoveCameraToSelectedShop can move its camera.
        /// </summary>
        public MoveCameraRequest MoveCameraRequest { get; } = new MoveCameraRequest();
        public MoveToRegionRequest MoveToRegionRequest { get; } = new MoveToRegionRequest();
        private int _selectedPhotoIndex;
        public int SelectedPhotoIndex { get { return _selectedPhotoIndex; } set { SetProperty(ref _selectedPhotoIndex, value); } }

        public DelegateCommand<CShop> CommandTapToSelectShop { get; private set; }
        public DelegateCommand<PinClickedEventArgs> CommandTapMapPin { get; private set; }
        public DelegateCommand CommandTapShopsList { get; private set; }
        public DelegateCommand CommandTapShopsMap { get; private set; }
        public DelegateCommand<string> CommandTapShopInfoPhotoMap { get; private set; }
        public DelegateCommand<string> CommandTapShopThumbsnailPhoto { get; private set; }
        public DelegateCommand<ItemAppearingEventArgs> CommandChangeShopPhoto { get; private set; }

        /// <summary>
        /// Builds every content command; lambdas read DataManager at the time they run, not when
        /// they are created.
        /// </summary>
        private void CreateCommandsForContents()
        {
            CommandTapCategory = new DelegateCommand<MenuCategoryType>(async (menuCategoryType) => await CategoryTapped(menuCategoryType));
            CommandRefreshListViewInNews = new DelegateCommand(CRefreshListViewInNews);
            CommandRefreshListViewInCoupons = new DelegateCommand(CRefreshListViewInCoupons);
            CommandRefreshListViewInBlogs = new DelegateCommand(CRefreshListViewInBlogs);
            CommandItemAppearingInNewsList = new DelegateCommand<CArticleForList>(async (item) =>
            {
                // Only the appearance of the current last item triggers the next page;
                // GetNextPageAsync ignores the trigger while another page is loading.
                if (item == DataManager.CurrentArticleList.LastOrDefault())
                {
                    await GetNextPageAsync(() => DataManager.GetNews(false));
                }
            });
            CommandItemAppearingInCoupons = new DelegateCommand<CArticle>(async (item) =>
            {
                if (item == DataManager.CurrentCouponList.LastOrDefault())
                {
                    await GetNextPageAsync(() => DataManager.GetCoupons(false));
                }
            });
            CommandItemAppearingInBlogList = new DelegateCommand<CBlogArticleForList>(async (item) =>
            {
                if (item == DataManager.CurrentBlogList.LastOrDefault())
                {
                    await GetNextPageAsync(() => DataManager.GetBlogs(false));
                }
            });
            // 奇数件の一覧の最後の行の右側は記事のない空き枠（ArticleId 0）で、触れても何もしない
            CommandTapNewsArticle = new DelegateCommand<CArticle>(async (article) =>
            {
                if (article.ArticleId > 0)
                {
                    await OpenModalView("NavigationPage/NewsDetailPage?articleId=" + article.ArticleId);
                }
            });
            CommandTapCouponArticle = new DelegateCommand<CArticle>(CTapCouponArticle);
            CommandTapFavoriteArticle = new DelegateCommand<CArticle>(CTapFavoriteArticle);
            CommandTapFavoriteCoupon = new DelegateCommand<CArticle>(CTapFavoriteCoupon);
            // ブログも同じく、奇数件の一覧の最後の行の右側の空き枠（BlogArticleId 0）は何もしない
            CommandTapBlogArticle = new DelegateCommand<CBlogArticle>(async (article) =>
            {
                if (article.BlogArticleId > 0)
                {
                    await OpenModalView("NavigationPage/WebPage?blogid=" + article.BlogArticleId);
                }
            });
            CommandTapFavoriteBlog = new DelegateCommand<CBlogArticle>(CTapFavoriteBlog);
            CommandTapHomeImage = new DelegateCommand<string>((siteUri) =>
            {
                // リンクのない画像は何もしない
                if (!string.IsNullOrEmpty(siteUri))
                {
                    // The address and screen go to the base web-view command as tracking info, so
                    // the open is recorded with the current screen type.
                    CommandOpenToWebpage.Execute(new TrackingInfo(DataManager.CurrentScreenType, "", TrackingEventAction.OpenOnWebView, siteUri));
                }
            });

            // ホームのカルーセル行は表示される間だけサービスのカルーセル画像を持つ
            CommandItemAppearingInHomeImagesOnDisplay = new DelegateCommand<CHomeImage>((item) =>
            {
                // Rows that are not the carousel row are left alone; the carousel row gets the
                // image list of the selected service only while on screen.
                if (item.IsCarouselImages)
                {
                    item.CarouselImages = DataManager.SelectedService.ServiceDetail.ServiceApp.CarouselImages;
                }
            });
            CommandItemDisappearingInHomeImagesOnDisplay = new DelegateCommand<CHomeImage>((item) =>
            {
                if (item.IsCarouselImages)
                {
                    // Dropping the images when the row scrolls off means they are reloaded by
                    // CommandCarouselItemAppearing when it returns.
                    item.ClearCarouselImages();
                }
            });
            // 表示されたカルーセル画像（保存から戻した後は画像がないので読み込む）
            CommandCarouselItemAppearing = new DelegateCommand<CCarouselImage>(async (image) => await image.UpdateImageAsync());

            CommandTapChangeLorlezoContent = new DelegateCommand<string>(CTapChangeLorlezoContent);
            CommandTapChangeYouTubePlayList = new DelegateCommand<string>(CTapChangeYouTubePlayList);
            CommandItemAppearingInYouTubePlayList = new DelegateCommand<CYouTubeVideo>(async (video) =>
            {
                // Same paging rule as the article lists, using the playlist currently selected in
                // CTapChangeYouTubePlayList.
                if (video == DataManager.CurrentYouTubePlayList.Items.LastOrDefault())
                {
                    await GetNextPageAsync(() => DataManager.CurrentYouTubePlayList.GetPlaylistItemsAsync(true));
                }
            });
            CommandTapYouTubeVideo = new DelegateCommand<CYouTubeVideo>((video) =>
            {
                // Opens the video in the external browser using its VideoId, tracked under the
                // channel screen name.
                CommandOpenBrowser.Execute(new TrackingInfo(null, TrackingManager.OtherCreate02, TrackingEventAction.OpenOnBrowser, "https://www.youtube.com/watch?v=" + video.VideoId));
            });

            CommandLaunchScanner = new DelegateCommand(() =>
            {
                // 起動中なら止める、止まっていれば起動する
                IsScanning = !IsScanning;
                // Turning the scanner on also enables analysis so the first decoded code is
                // handled; turning it off stops analysis at once.
                IsAnalyzing = IsScanning;
                IsScanningStop = !IsScanning;
            });
            CommandScanResultOfProduct = new DelegateCommand<ZXing.Result>((scanResult) =>
            {
                // Each decoded result is queued to the main thread, where IsAnalyzing is tested
                // and cleared before any await, so a second result queued behind it finds analysis
                // off and is dropped.
                Device.BeginInvokeOnMainThread(async () => await ScanResultOfProductOnMainThread(scanResult));
            });
            CommandChangeLorlezoGoodsList = new DelegateCommand<string>(CChangeLorlezoGoodsList);
            CommandDeleteAllLorlezoGoods = new DelegateCommand(CDeleteAllLorlezoGoods);
            CommandDeleteOneLorlezoGoods = new DelegateCommand<CLorlezoGoods>(CDeleteOneLorlezoGoods);
            CommandToggoleLorlezoGoodsFavorite = new DelegateCommand<CLorlezoGoods>(CToggoleLorlezoGoodsFavorite);

            CommandTapToRefreshBalance = new DelegateCommand(async () => await RefreshMemberBalance());
            // Delegates to the platform service.
            CommandTapChangeBrightness = new DelegateCommand(() => PlatformService.ChangeBrightness());

            CommandTapToSelectShop = new DelegateCommand<CShop>(CTapToSelectShopAsync);
            CommandTapMapPin = new DelegateCommand<PinClickedEventArgs>((args) =>
            {
                // The pin's Tag must hold an int; it is passed as the shop id, and SelectedShop
                // then mirrors the shop MapManager picked.
                MapManager.SelectShopOnMap((int)args.Pin.Tag, DataManager.DisplayWidth);
                SelectedShop = MapManager.SelectedShopOnMap;
            });
            CommandTapShopsList = new DelegateCommand(() =>
            {
                ContentManager.IsShopsListVisible = true;
                ContentManager.IsShopsMapVisible = false;
            });
            CommandTapShopsMap = new DelegateCommand(CTapShopsMap);
            CommandTapShopInfoPhotoMap = new DelegateCommand<string>(CTapShopInfoPhotoMap);
            CommandTapShopThumbsnailPhoto = new DelegateCommand<string>((index) =>
            {
                // The parameter must be a numeric string such as "2", which selects the third
                // photo, shows the single-photo viewer and sets the paging text from that index
                // and the photo count.
                SelectedPhotoIndex = int.Parse(index);
                ContentManager.ToggleShopVisibles("photoViewer");
                ContentManager.IsPhotoOneVisible = true;
                ContentManager.ChangeShopPhotoViewerPageingText(SelectedPhotoIndex, SelectedShop.ShopImages.Count);
            });
            CommandChangeShopPhoto = new DelegateCommand<ItemAppearingEventArgs>((args) =>
            {
                // Keeps the paging text in step as the user swipes through photos.
                ContentManager.ChangeShopPhotoViewerPageingText(args.Index, SelectedShop.ShopImages.Count);
            });
        }

        //---------------------------------------------------------------
        // サービスの切り替え
        //---------------------------------------------------------------
        /// <summary>
        /// サービス表示（true）と新着表示（false）を切り替え、メイン画面を作り直す
        /// </summary>
        public async Task ChangeSelectedService(bool isServiceActive)
        {
            // Keeps the currently selected service id while changing the active mode.
            DataManager.UpdateServiceActiveAndSelectedService(isServiceActive, DataManager.SelectedServiceId);
            if (DataManager.IsServiceActive)
            {
                // Only the service view reloads the selected service; the new-arrivals view needs
                // no service data.
                await DataManager.UpdateSelectedService();
            }
            await DataManager.SaveAsync();
            // Rebuilds the main page only after the state has been saved.
            CommandMoveToMainPage.Execute();
        }

        //---------------------------------------------------------------
        // 記事・クーポン
        //---------------------------------------------------------------
        private bool IsCouponScreen
        {
            get
            {
                var screenType = DataManager.CurrentScreenType;
                // Three screen types count as coupon screens; every other screen fetches news.
                return screenType == ScreenType.ServiceCoupons || screenType == ScreenType.LorlezoCoupon || screenType == ScreenType.LorrotixCoupon;
            }
        }

        /// <summary>
        /// カテゴリを切り替えて一覧を表示する。最終取得から1時間以内は手元の記事で一覧を作る。
        /// </summary>
        public async Task CategoryTapped(MenuCategoryType menuCategoryType)
        {
            DataManager.UpdateCurrentMenuCategory(menuCategoryType);
            ContentManager.UpdateCategorySelection(DataManager.CurrentMenuCategoryType);

            bool isCoupon = IsCouponScreen;
            Result result = Result.Success;
            // True means a network fetch is due: news first updates the position, coupons may
            // fetch usage first. False builds the list from cached articles with no network call,
            // so result stays Success.
            if (DataManager.CurrentArticles.CheckUpdateTime(DataManager.CurrentMenuCategoryType, isCoupon))
            {
                await UpdatePositionIfNewlyAsync();
                result = isCoupon ? await GetCouponsAsync() : await DataManager.GetNews(true);
            }
            else if (isCoupon)
            {
                DataManager.GetCouponsWithCurrentArticles();
            }
            else
            {
                DataManager.GetNewsWithCurrentArticles();
            }

            if (result != Result.Success)
            {
                await DidGetApiErrorReslutAsync(result);
            }
            // Unread counts are refreshed even after an error, reflecting whatever articles are
            // now held.
            RefreshTabBarForUnread();
        }

        /// <summary>
        /// 最新のクーポン（サービス表示中は使用済みの情報も取ってから）
        /// </summary>
        private async Task<Result> GetCouponsAsync()
        {
            // In the service view, coupon usage is fetched before the coupons themselves.
            if (DataManager.IsServiceActive)
            {
                await DataManager.GetCouponUses();
            }
            return await DataManager.GetCoupons(true);
        }

        /// <summary>
        /// タブバーの未読数を更新
        /// </summary>
        public void RefreshTabBarForUnread()
        {
            ContentManager.UpdateTabSelection(DataManager.CurrentArticles.NewsUnreadCount, DataManager.CurrentArticles.CouponsUnreadCount);
        }

        private async void CRefreshListViewInNews()
        {
            await RefreshListViewAsync(() => DataManager.GetNews(true));
            RefreshTabBarForUnread();
        }

        private async void CRefreshListViewInCoupons()
        {
            await RefreshListViewAsync(GetCouponsAsync);
            RefreshTabBarForUnread();
        }

        private async void CRefreshListViewInBlogs()
        {
            // Uses the blog class and favorite setting already current, so the pull refreshes the
            // list the user is looking at.
            ContentManager.IsArticleListViewRefreshing = true;
            await RefreshBlogs(true, DataManager.IsCurrentBlogTypeFav, DataManager.CurrentBlogArticleClass);
            ContentManager.IsArticleListViewRefreshing = false;
        }

        /// <summary>
        /// 引っ張って更新
        /// </summary>
        private async Task RefreshListViewAsync(Func<Task<Result>> getLatest)
        {
            ContentManager.IsArticleListViewRefreshing = true;
            // Runs before the fetch so new-arrival news is requested for the latest position.
            await UpdatePositionIfNewlyAsync();
            Result result = await getLatest();
            // The spinner stops before the error dialog, so it never stays on behind the alert.
            ContentManager.IsArticleListViewRefreshing = false;
            if (result != Result.Success)
            {
                await DidGetApiErrorReslutAsync(result);
            }
        }

        /// <summary>
        /// 新着は端末の位置の近くの記事なので、取る前に位置を更新する（取れなければ前の位置のまま）
        /// </summary>
        private async Task UpdatePositionIfNewlyAsync()
        {
            // Only the new-arrivals view (service not active) uses device position; in the service
            // view the stored coordinates are left alone.
            if (!DataManager.IsServiceActive)
            {
                var position = await Util.GetCurrentPositionAsync(500);
                if (position != null)
                {
                    DataManager.Latitude = position.Latitude;
                    DataManager.Longitude = position.Longitude;
                }
            }
        }

        /// <summary>
        /// 一覧の最後が表示されたら次のページを取得（取得中は重ねない）
        /// </summary>
        private async Task GetNextPageAsync(Func<Task<Result>> getNextPage)
        {
            // One IsDownloading flag serves news, coupons, blogs and YouTube, so a next-page load
            // in any list blocks the others until it finishes.
            if (DataManager.IsDownloading)
            {
                return;
            }
            DataManager.IsDownloading = true;
            Result result = await getNextPage();
            DataManager.IsDownloading = false;
            if (result != Result.Success)
            {
                await DidGetApiErrorReslutAsync(result);
            }
        }

        private async void CTapCouponArticle(CArticle article)
        {
            // The detail page is chosen by AppConfig; unlike news taps, an ArticleId of 0 is not
            // filtered here.
            string page = DataManager.AppConfig.IsServiceLorlezo ? "LorlezoCouponDetailPage" : "CouponDetailPage";
            await OpenModalView("NavigationPage/" + page + "?articleId=" + article.ArticleId);
        }

        private async void CTapFavoriteArticle(CArticle article)
        {
            // Skips the empty cell in odd-length lists, as with taps on news.
            if (article.ArticleId == 0)
            {
                return;
            }
            DataManager.CurrentArticles.ToggleNewsFavoriteOnOff(article);
            // On the favorites category the list is rebuilt from cached articles so an item just
            // removed from favorites leaves the list.
            if (DataManager.IsCurrentCatetoryTypeFav)
            {
                DataManager.GetNewsWithCurrentArticles();
            }
            // Reads IsFavorite after the toggle, so the tracked action is the new state.
            SendTrackingForFavorite(article.IsFavorite, article.Title, article.ArticleId);
            await DataManager.SaveAsync();
        }

        private async void CTapFavoriteCoupon(CArticle article)
        {
            // Same flow as news favorites, without the ArticleId 0 check.
            DataManager.CurrentArticles.ToggleCouponsFavoriteOnOff(article);
            if (DataManager.IsCurrentCatetoryTypeFav)
            {
                DataManager.GetCouponsWithCurrentArticles();
            }
            SendTrackingForFavorite(article.IsFavorite, article.Title, article.ArticleId);
            await DataManager.SaveAsync();
        }

        private async void CTapFavoriteBlog(CBlogArticle article)
        {
            if (article.BlogArticleId == 0)
            {
                return;
            }
            DataManager.CurrentBlogArticles.ToggleBlogsFavoriteOnOff(article);
            if (DataManager.IsCurrentBlogTypeFav)
            {
                // Rebuilds the favorites list locally so the change shows at once.
                await DataManager.GetBlogsWithCurrentArticles(true);
            }
            SendTrackingForFavorite(article.IsFavorite, article.BlogArticleTitle, article.BlogArticleId);
            await DataManager.SaveAsync();
        }

        private void SendTrackingForFavorite(bool isFavorite, string title, int articleId)
        {
            // The article id travels as a string parameter, for example 123 becomes "123", with
            // the title as the tracked label.
            var eventAction = isFavorite ? TrackingEventAction.ContentFavoriteOn : TrackingEventAction.ContentFavoriteOff;
            var parameter = new Dictionary<string, string> { { "article_id", articleId.ToString() } };
            SendTrackingIfLorlezo(new TrackingInfo(DataManager.CurrentScreenType, "", eventAction, title, parameter));
        }

        //---------------------------------------------------------------
        // ブログ
        //---------------------------------------------------------------
        /// <summary>
        /// 表示するブログの種類を切り替えて取得する
        /// </summary>
        public async Task RefreshBlogs(bool isGetLatest, bool isFavorite, BlogArticleClass blogArticleClass)
        {
            // The class and favorite flag are set before fetching, so GetBlogs loads the newly
            // chosen kind.
            ChangeBlogArticleClass(isFavorite, blogArticleClass);
            Result result = await DataManager.GetBlogs(isGetLatest);
            if (result != Result.Success)
            {
                await DidGetApiErrorReslutAsync(result);
            }
        }

        /// <summary>
        /// 手元にその種類の記事があれば通信せずに一覧を作る（タブの切り替え用）
        /// </summary>
        public async Task RefreshBlogsIfNeed(bool isGetLatest, bool isFavorite, BlogArticleClass blogArticleClass)
        {
            // Network is used only for a non-favorite class with no cached articles; favorites and
            // already-loaded classes are built from local data.
            if (!isFavorite && DataManager.CurrentBlogArticles.GetBlogArticleList(blogArticleClass, false).Count == 0)
            {
                await RefreshBlogs(isGetLatest, isFavorite, blogArticleClass);
                return;
            }
            ChangeBlogArticleClass(isFavorite, blogArticleClass);
            await DataManager.GetBlogsWithCurrentArticles(isFavorite);
            // This flag is set only on the local path; the network path leaves it to GetBlogs.
            DataManager.IsCurrentBlogsZero = DataManager.CurrentBlogList.Count == 0;
        }

        private void ChangeBlogArticleClass(bool isFavorite, BlogArticleClass blogArticleClass)
        {
            DataManager.CurrentBlogArticleClass = blogArticleClass;
            DataManager.IsCurrentBlogTypeFav = isFavorite;
            // Also switches the visible Lorlezo blog theme to match the class.
            ContentManager.ToggleLorlezoBlogThemeVisibles(blogArticleClass);
        }

        //---------------------------------------------------------------
        // 作る・アイテム（Lorlezo）
        //---------------------------------------------------------------
        private async void CTapChangeLorlezoContent(string param)
        {
            // Visibility switches first; an unknown parameter matches no case, loads nothing and
            // sends no tracking.
            ContentManager.ToggleLorlezoContentVisibles(param);
            string screenName = null;
            switch (param)
            {
                case "handmade":
                    screenName = TrackingManager.OtherCreate00;
                    // Blog-based tabs call RefreshBlogsIfNeed, so they fetch from the network only
                    // the first time their class is empty.
                    await RefreshBlogsIfNeed(true, false, BlogArticleClass.HandMade);
                    break;
                case "workshop":
                    screenName = TrackingManager.OtherCreate01;
                    UriOnCreateTab0 = DataManager.AppConfig.WebURL6;
                    break;
                case "channel":
                    screenName = TrackingManager.OtherCreate02;
                    await LoadYouTubePlayListsAsync();
                    break;
                case "books":
                    screenName = TrackingManager.OtherCreate03;
                    UriOnCreateTab1 = DataManager.AppConfig.WebURL7;
                    break;
                case "shinjuku":
                    screenName = TrackingManager.OtherItem00;
                    await RefreshBlogsIfNeed(true, false, BlogArticleClass.MainStoreShinjuku);
                    break;
                case "machida":
                    screenName = TrackingManager.OtherItem01;
                    await RefreshBlogsIfNeed(true, false, BlogArticleClass.MainStoreMachida);
                    break;
                case "buyerselect":
                    screenName = TrackingManager.OtherItem02;
                    await RefreshBlogsIfNeed(true, false, BlogArticleClass.ItemBuyerSelect);
                    break;
                case "onlineshopnew":
                    screenName = TrackingManager.OtherItem03;
                    UriOnItemTab = DataManager.AppConfig.WebURL8;
                    break;
            }
            if (screenName != null)
            {
                SendTrackingIfLorlezo(new TrackingInfo(null, screenName, TrackingEventAction.NotEvent));
            }
        }

        /// <summary>
        /// 再生リスト一覧を（未取得なら）取得して先頭のリストを開く
        /// </summary>
        private async Task LoadYouTubePlayListsAsync()
        {
            // Playlists are fetched once per session; on failure no playlist is opened and the
            // error is shown.
            if (DataManager.YouTubePlayLists.Items.Count == 0)
            {
                Result result = await DataManager.YouTubePlayLists.GetPlayListsAsync();
                if (result != Result.Success)
                {
                    await DidGetApiErrorReslutAsync(result);
                    return;
                }
            }
            // Opens the first playlist through the same path a button tap uses.
            CTapChangeYouTubePlayList("0");
        }

        private async void CTapChangeYouTubePlayList(string index)
        {
            // The parameter must be a numeric string; the selected button index maps directly to
            // the playlist index.
            int selectedIndex = int.Parse(index);
            var channels = DataManager.YouTubePlayLists.Items;
            // 再生リストの数より右のボタンは何もしない
            if (selectedIndex >= channels.Count)
            {
                return;
            }
            for (int i = 0; i < channels.Count; i++)
            {
                // Marks exactly one playlist as selected so one button shows active.
                channels[i].IsSelected = (i == selectedIndex);
            }
            DataManager.CurrentYouTubePlayList = channels[selectedIndex].PlayListItems;
            // A playlist's items are fetched only the first time it is opened; later selections
            // reuse what is held.
            if (DataManager.CurrentYouTubePlayList.Items.Count == 0)
            {
                Result result = await DataManager.CurrentYouTubePlayList.GetPlaylistItemsAsync(false);
                if (result != Result.Success)
                {
                    await DidGetApiErrorReslutAsync(result);
                }
            }
        }

        //---------------------------------------------------------------
        // 商品バーコード読み取り
        //---------------------------------------------------------------
        private async Task ScanResultOfProductOnMainThread(ZXing.Result scanResult)
        {
            // 同じバーコードを続けて何度も読まないよう、処理中は解析を止める
            if (!IsAnalyzing)
            {
                return;
            }
            IsAnalyzing = false;
            // The decoded text is used as the goods code for the lookup.
            Result result = await DataManager.GetLorlezoGoods(scanResult.Text);
            if (result == Result.Success)
            {
                await DataManager.SaveAsync();
                // After a successful lookup the list switches to history so the scanned item is
                // visible.
                CChangeLorlezoGoodsList("all");
                SendTrackingIfLorlezo(new TrackingInfo(DataManager.CurrentScreenType, "", TrackingEventAction.GoodsBarcodeDidRead, scanResult.Text));
            }
            else
            {
                await DidGetApiErrorReslutAsync(result);
            }
            // The one-second pause keeps the same code from being read again right away; analysis
            // then returns to IsScanning, so it stays off if the scanner was stopped meanwhile.
            await Task.Delay(1000);
            IsAnalyzing = IsScanning;
        }

        /// <summary>
        /// 履歴（"all"）とお気に入り（"favorite"）の表示を切り替える
        /// </summary>
        public void CChangeLorlezoGoodsList(string type)
        {
            // DataManager rebuilds the goods list for the type first; the visibility flags then
            // follow.
            DataManager.ChangeLorlezoGoodsList(type);
            IsVisibleLorlezoGoodsListTypeFavorite = (type == "favorite");
            IsVisibleLorlezoGoodsListTypeAll = !IsVisibleLorlezoGoodsListTypeFavorite;
        }

        private string CurrentLorlezoGoodsListType
        {
            // Maps the visible list back to the type string CChangeLorlezoGoodsList expects.
            get { return IsVisibleLorlezoGoodsListTypeFavorite ? "favorite" : "all"; }
        }

        private async void CDeleteAllLorlezoGoods()
        {
            // Only the visible list is cleared: favorites or history.
            if (IsVisibleLorlezoGoodsListTypeFavorite)
            {
                await DataManager.DeleteAllFavoriteLorlezoGoodsAsync();
            }
            else
            {
                await DataManager.DeleteAllHistoryLorlezoGoodsAsync();
            }
            CChangeLorlezoGoodsList(CurrentLorlezoGoodsListType);
        }

        private async void CDeleteOneLorlezoGoods(CLorlezoGoods goods)
        {
            if (IsVisibleLorlezoGoodsListTypeFavorite)
            {
                // Only the flag for the visible list is cleared, so the same goods can stay on the
                // other list.
                goods.IsFavorite = false;
            }
            else
            {
                goods.IsHistory = false;
            }
            await DataManager.DeleteOneLorlezoGoodsAsync(goods);
            // Rebuilds the list currently shown rather than switching to another.
            CChangeLorlezoGoodsList(CurrentLorlezoGoodsListType);
        }

        private async void CToggoleLorlezoGoodsFavorite(CLorlezoGoods goods)
        {
            goods.IsFavorite = !goods.IsFavorite;
            if (goods.IsFavorite)
            {
                // お気に入りは新しい順（文字列の降順）に並ぶ
                goods.FavSortNum = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff");
            }
            // 履歴でもお気に入りでもなくなった商品を除き、一覧を作り直して保存する
            await DataManager.DeleteOneLorlezoGoodsAsync(goods);
            CChangeLorlezoGoodsList(CurrentLorlezoGoodsListType);
            // Reads the new favorite state, so the tracked action matches what the user just did.
            var eventAction = goods.IsFavorite ? TrackingEventAction.GoodsFavoriteOn : TrackingEventAction.GoodsFavoriteOff;
            SendTrackingIfLorlezo(new TrackingInfo(DataManager.CurrentScreenType, "", eventAction, goods.Name));
        }

        //---------------------------------------------------------------
        // 会員証
        //---------------------------------------------------------------
        /// <summary>
        /// 残高・ランク情報を取得して会員証の表示を更新する（会員番号がなければ何もしない）
        /// </summary>
        public async Task RefreshMemberBalance()
        {
            // Without a member number there is no card, so nothing is fetched.
            if (string.IsNullOrEmpty(DataManager.SelectedService.MemberNumber))
            {
                return;
            }
            var rankType = DataManager.SelectedService.ServiceDetail.RankType;
            Result result = await DataManager.BalanceInfo.GetBalanceInfo(DataManager.SelectedServiceId, rankType).ConfigureAwait(false);
            if (result != Result.Success)
            {
                await DidGetApiErrorReslutAsync(result);
                return;
            }
            var balanceInfo = DataManager.BalanceInfo;
            if (DataManager.AppConfig.IsServiceLorlezo)
            {
                // Lorlezo builds add extra rank info and card colors, chosen by the Lorrotix app
                // flag.
                balanceInfo.UpdateOtherInfoForLorlezo(rankType);
                ContentManager.ChangeColorInMemberPageForLorlezo(DataManager.AppConfig.IsAppLorrotix);
            }
            if (balanceInfo.MaxValue > 0)
            {
                // The ranking bar is sized from total and max only when max is positive; otherwise
                // its width is left as it was.
                ContentManager.ChangeWidthOfRankingBar(balanceInfo.TotalValue, balanceInfo.MaxValue);
            }
            // The point list height follows the number of detail rows.
            ContentManager.ChangeHeightOfPointListView(balanceInfo.DetailList.Count);
            await DataManager.SaveAsync();
        }

        /// <summary>
        /// ワンタイムバーコードを取得して表示する。通信できない時は会員番号（ポイント獲得専用）のバーコードを出す。
        /// </summary>
        public async Task RefreshMemberBarcodeCode()
        {
            string code = DataManager.SelectedService.MemberNumber;
            if (string.IsNullOrEmpty(code))
            {
                return;
            }
            // Requests a one-time barcode for the selected service.
            var res = await new CfHttpClientBarcode { Parameter = { ServiceId = DataManager.SelectedServiceId } }.Get().ConfigureAwait(false);
            var heightOfBarcodeAlert = new GridLength(0);
            // An error response is recognized by its runtime type name, and its result decides the
            // path.
            if (res.GetType().Name == "ErrResponce")
            {
                Result result = ((ErrResponce)res).result;
                // Other errors reset the counter so the timer resumes, show the error, and keep
                // the barcode already displayed; no-network and connect errors fall through to
                // showing the member number.
                if (result != Result.NetworkUnavailableError && result != Result.ConnectError)
                {
                    OnetimeBarcodeInterval = 0;
                    await DidGetApiErrorReslutAsync(result);
                    return;
                }
                // The offline path keeps code as the member number and shows the alert row at
                // automatic height.
                heightOfBarcodeAlert = GridLength.Auto;
            }
            else
            {
                code = ((CBarcodeRes)res).Barcode;
            }
            // A height of 0 hides the alert row after a successful fetch.
            ContentManager.HeightOfBarcodeAlert = heightOfBarcodeAlert;
            MemberBarcodeCode = code;
            MemberBarcodeCodeForView = Util.ConvertBarcodeToSeparated(code);
            // The image stream is built on request from the same code at 300 by 60.
            MemberBarcodeImage = ImageSource.FromStream(() => BarcodeService.ConvertToImageStream(code, 300, 60));
            // Resetting to 0 lets the timer count seconds since this barcode.
            OnetimeBarcodeInterval = 0;
            IsVisibleOfBarcode = true;
            IsVisibleOfAnimationBox = true;
        }

        public void StopTimerForMember()
        {
            // Only sets the flag; the running timer ends on its next tick when the callback
            // returns false.
            IsTimerRunning = false;
            IsVisibleOfBarcode = false;
        }

        public async Task RestartTimerForMember()
        {
            // 表示中が会員番号のバーコード（通信できなかった時）か、300秒を過ぎていれば取り直す
            var timerCount = CfTimer.CalcTimerCount(DateTime.Now, StartTime);
            // Refetches when 300 seconds have passed or the member number is shown. Example: a
            // one-time code fetched 120 seconds ago is kept; the offline member-number code is
            // refetched even after 10 seconds.
            if (!(timerCount < 300 && MemberBarcodeCode != DataManager.SelectedService.MemberNumber))
            {
                MemberBarcodeImage = "NoImageEmpty.png";
                MemberBarcodeCodeForView = "";
                // -1 stops the tick counter while the refresh is in progress.
                OnetimeBarcodeInterval = -1;
                await RefreshMemberBarcodeCode();
                // StartTime is set after the fetch finishes, so the 300 seconds run from when the
                // new code appeared.
                StartTime = DateTime.Now;
            }
            IsVisibleOfBarcode = true;
            // StartTimerForMember returns at once if a timer is already running.
            await StartTimerForMember();
        }

        /// <summary>
        /// 1秒ごとに時刻を更新し、300秒ごとにバーコードを取り直す（未ログインでも動かし、ログインした次の秒に取る）
        /// </summary>
        public async Task StartTimerForMember()
        {
            if (IsTimerRunning)
            {
                return;
            }
            // 止めたタイマーが次の秒で終わるのを待ってから始める
            await Task.Delay(1100).ConfigureAwait(false);
            IsTimerRunning = true;
            // Device.StartTimer repeats the callback every second for as long as it returns true.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (!IsTimerRunning)
                {
                    return false;
                }
                NowTime = DateTime.Now;
                // While the counter is not -1 and under 300 seconds it counts up; otherwise it
                // starts a refresh. With no member number, RefreshMemberBarcodeCode returns
                // leaving -1, so each tick tries again until one appears.
                if (OnetimeBarcodeInterval != -1 && CfTimer.CalcTimerCount(NowTime, StartTime) < 300)
                {
                    ++OnetimeBarcodeInterval;
                }
                else
                {
                    OnetimeBarcodeInterval = -1;
                    StartTime = DateTime.Now;
                    // The fetch runs in the background so the tick callback returns without
                    // waiting for the network.
                    Task.Run(async () =>
                    {
                        await RefreshMemberBarcodeCode();
                    });
                }
                return true;
            });
        }

        //---------------------------------------------------------------
        // 店舗・地図
        //---------------------------------------------------------------
        /// <summary>
        /// 一覧で選んだ店舗を店舗画面で開く
        /// </summary>
        public virtual void CTapToSelectShopAsync(CShop shop)
        {
            // The shop is stored on DataManager before the shop screen opens, so that page can
            // read it.
            DataManager.SelectedShop = shop;
            CommandOpenToMainPageWithoutTabPage.Execute(new CScreen { ScreenType = ScreenType.ServiceShop });
        }

        private async void CTapShopsMap()
        {
            ContentManager.IsShopsListVisible = false;
            ContentManager.IsShopsMapVisible = true;
            // 店舗を選んでいなければ先頭の店舗
            if (MapManager.SelectedShopOnMap.ShopId == 0)
            {
                // A ShopId of 0 means no shop is selected, so the service's first shop is used.
                MapManager.SelectShopOnMap(DataManager.SelectedService.ServiceDetail.GetFirstShop().ShopId, DataManager.DisplayWidth);
            }
            await MoveCameraToSelectedShop();
        }

        /// <summary>
        /// 店舗の "info" / "photo" / "map" を切り替える
        /// </summary>
        private async void CTapShopInfoPhotoMap(string param)
        {
            ContentManager.ToggleShopVisibles(param);
            if (param == "map")
            {
                await MoveCameraToSelectedShop();
            }
        }

        /// <summary>
        /// 地図にピンを載せ（まだなければ）、選択中の店舗にカメラを動かす
        /// </summary>
        private async Task MoveCameraToSelectedShop()
        {
            // Pins are copied from MapManager only when the collection is empty, so repeated map
            // opens do not add duplicates.
            if (Pins.Count == 0)
            {
                foreach (var pin in MapManager.Pins)
                {
                    Pins.Add(pin);
                }
            }
            // The camera position is recomputed for the selected shop before every move.
            MapManager.UpdateShopsCameraPosition();
            await MoveCameraRequest.MoveCamera(CameraUpdateFactory.NewCameraPosition(MapManager.ShopsCameraPosition));
        }
    }
}
