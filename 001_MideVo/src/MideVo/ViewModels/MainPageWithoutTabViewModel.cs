/*
 * Decides which screen a modal page shows and which of six top bars are visible. On navigation it
 * reads optional "shopId" and "screenType" string parameters and adds shop and barcode screens to
 * DataManager.Screens. It then stores the first screen of the requested type as
 * DataManager.SelectedScreenOnModal and runs UpdateViews. UpdateViews builds a fresh set of six
 * bar heights from the screen type and the service's follow mode, then loads that screen's content
 * through base-class helpers. Only after that does it replace HeightOfTopBars, and Destroy clears
 * the shared modal selection.
 */
using System;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using MideVo.Utilities;
using FenmeTra;
using MideVo.Models;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using System.Threading.Tasks;
using Xamarin.Essentials;
using System.Collections.ObjectModel;
using System.Net.Http;
using ZXing.Net.Mobile.Forms;

namespace MideVo.ViewModels
{
    public class MainPageWithoutTabViewModel : ViewModelBase
    {
        /// <summary>
        /// Shop to focus on the map for the shop screen; set from the "shopId" parameter, and if
        /// still 0 when UpdateViews runs it is replaced by the service's first shop id.
        /// </summary>
        public int SelectedShopIdOnModal { get; set; }

        /// <summary>
        /// One row height per top bar: indices 0 to 2 are the articles and coupons bars for shop
        /// follow, category follow and no follow, 3 is the shops list bar, 4 the single-shop bar,
        /// and 5 a 1-unit separator shown together with any of them.
        /// </summary>
        private ObservableCollection<GridLength> _heightOfTopBars;
        public ObservableCollection<GridLength> HeightOfTopBars
        {
            get
            {
                return _heightOfTopBars;
            }
            set
            {
                SetProperty(ref _heightOfTopBars, value);
            }
        }

        /// <summary>
        /// Height values used to fill the six rows: hidden (0), a visible bar (44) and the
        /// separator (1).
        /// </summary>
        private GridLength HeightZero = new GridLength(0);
        private GridLength Height44 = new GridLength(44);
        private GridLength Height01 = new GridLength(1);

        public MainPageWithoutTabViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics, IBarcodeService barcodeService, IPermissionService permissionService) : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [MainPageWithoutTabViewModel] コンストラクタ");
            Title = "店舗一覧";
            PermissionService = permissionService;
            BarcodeService = barcodeService;

            // All six bars start hidden and stay hidden until a screen type is chosen in
            // OnNavigatedTo.
            HeightOfTopBars = new ObservableCollection<GridLength>();
            for (int cnt = 0; cnt < 6; ++cnt)
            {
                HeightOfTopBars.Add(HeightZero);
            }

            DataManager.forDebug("ViewMode [MainPageWithoutTabViewModel] コンストラクタ End");
        }

        public override void Destroy()
        {
            DataManager.forDebug("ViewMode [MainPageWithoutTabViewModel] Destroy()");
            // The selection lives in DataManager rather than in this view model, so it is reset
            // here instead of being left on the screen this page showed.
            DataManager.SelectedScreenOnModal = new CScreen();
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            DataManager.forDebug("ViewMode [MainPageWithoutTabViewModel] OnNavigatedTo() parameters : " + parameters);

            // The shop and barcode screens added below must be in this collection for the
            // screenType lookup further down to match them.
            var AddingScreens = DataManager.Screens;

            ScreenType selectedScreenType = ScreenType.ServiceHome;

            if (parameters.ContainsKey("shopId"))
            {
                // Parameters arrive as strings, so "12" selects shop 12; int.Parse throws on a
                // non-numeric value.
                SelectedShopIdOnModal = int.Parse((string)parameters["shopId"]);
                // Adds a ServiceShop entry so that a request for the shop screen finds a match in
                // the loop below.
                var IsShopScreen = new CScreen { ScreenType = ScreenType.ServiceShop };
                AddingScreens.Add(IsShopScreen);
            }

            if (DataManager.AppConfig.IsServiceLorlezo)
            {
                // One entry for each of the two barcode-read screen types, with the same display
                // name and an empty Uri, so either type can be selected.
                var featureBarcodeScreen = new CScreen
                {
                    ScreenType = ScreenType.LorlezoProductBarcodeRead,
                    ScreenName = "バーコード検索",
                    Uri = ""
                };
                var featureBarcodeScreenLorrotix = new CScreen
                {
                    ScreenType = ScreenType.LorrotixProductBarcodeRead,
                    ScreenName = "バーコード検索",
                    Uri = ""
                };
                AddingScreens.Add(featureBarcodeScreen);
                AddingScreens.Add(featureBarcodeScreenLorrotix);
            }

            if (parameters.ContainsKey("screenType"))
            {
                // The parameter is the enum's numeric value as text; a number that names no
                // ScreenType member still casts, but then matches no screen.
                int ScreenType = int.Parse((string)parameters["screenType"]);
                selectedScreenType = (ScreenType)ScreenType;
                DataManager.forDebug("ViewMode [MainPageWithoutTabViewModel] OnNavigatedTo() parameters value: " + ScreenType);

                if (DataManager.AppConfig.IsServiceLorlezo)
                {
                    // Screen-view tracking is sent only under this configuration, with an empty
                    // label and the NotEvent action.
                    TrackingInfo trackingInfo = new TrackingInfo(
                        selectedScreenType,
                        "",
                        TrackingEventAction.NotEvent
                        );
                    TrackingManager.SendTrackingInfo(trackingInfo);
                }

                //表示が押されたスクリーンを検索
                foreach (var screen in AddingScreens)
                {
                    DataManager.forDebug("ViewMode [MainPageWithoutTabViewModel] OnNavigatedTo() screens : " + screen.ScreenType);
                    if (screen.ScreenType == selectedScreenType)
                    {
                        DataManager.forDebug("ViewMode [MainPageWithoutTabViewModel] OnNavigatedTo() screen Hit !!! : " + selectedScreenType);
                        DataManager.SelectedScreenOnModal = screen;
                        DataManager.SaveAsync();
                        break;
                    }
                }
                // The returned task is not awaited, so OnNavigatedTo returns while the content
                // loads are still running.
                UpdateViews();
            }

        }

        /// <summary>
        /// Works in two passes: the first switch picks bar heights, the second loads the screen's
        /// content, and the heights are applied only at the end.
        /// </summary>
        private async Task UpdateViews()
        {
            var followMode = DataManager.SelectedService.ServiceDetail.FollowMode;
            var screenType = DataManager.SelectedScreenOnModal.ScreenType;

            DataManager.UpdateCurrentScreenType(screenType);

            // Building a new collection and assigning it once at the end raises a single
            // HeightOfTopBars change instead of one change per row.
            ObservableCollection<GridLength> tmpBarHeights = new ObservableCollection<GridLength>();
            for (int cnt = 0; cnt < 6; ++cnt)
            {
                tmpBarHeights.Add(HeightZero);
            }

            switch (screenType)
            {
                case ScreenType.ServiceArticles:
                case ScreenType.ServiceCoupons:

                    // Example: the articles screen with CategolyFollow sets row 1 to 44 and row 5
                    // to 1, leaving the other rows at 0; a follow mode outside these three leaves
                    // every row at 0.
                    if (followMode == FollowMode.ShopFollow)
                    {
                        tmpBarHeights[0] = Height44;
                        tmpBarHeights[5] = Height01;
                    }
                    else if (followMode == FollowMode.CategolyFollow)
                    {
                        tmpBarHeights[1] = Height44;
                        tmpBarHeights[5] = Height01;
                    }
                    else if (followMode == FollowMode.None)
                    {
                        tmpBarHeights[2] = Height44;
                        tmpBarHeights[5] = Height01;
                    }
                    break;

                case ScreenType.ServiceShops:
                    tmpBarHeights[3] = Height44;
                    tmpBarHeights[5] = Height01;
                    break;

                case ScreenType.ServiceShop:
                    tmpBarHeights[4] = Height44;
                    tmpBarHeights[5] = Height01;
                    break;
            }
            DataManager.forDebug("ViewMode [MainPageWithoutTabViewModel] OnNavigatingTo() screen Hiiiiiiiiiiiiiiiiiiiiiit !!! D : " + screenType);

            // Screen types not listed here load nothing, but their bar heights are still applied
            // below.
            switch (screenType)
            {
                case ScreenType.ServiceMember:
                    // Each of the three member steps is awaited before the next one starts.
                    await StartTimerForMember();
                    await RefreshMemberBalance();
                    await RefreshMemberBarcodeCode();
                    break;

                case ScreenType.ServiceArticles:
                    await CategoryTapped(DataManager.CurrentMenuCategoryType);
                    break;

                case ScreenType.ServiceCoupons:
                    await CategoryTapped(DataManager.CurrentMenuCategoryType);
                    break;

                case ScreenType.ServiceShop:
                    // A 0 id means no shop was passed in, so the service's first shop is used and
                    // its id is kept for later calls.
                    if (SelectedShopIdOnModal == 0)
                    {
                        var firstShop = DataManager.SelectedService.ServiceDetail.GetFirstShop();
                        SelectedShopIdOnModal = firstShop.ShopId;
                    }
                    // The shop is selected first, sized by the display width, and the camera is
                    // moved afterwards.
                    MapManager.SelectShopOnMap(SelectedShopIdOnModal, DataManager.DisplayWidth);
                    MapManager.UpdateShopsCameraPosition();
                    break;

                case ScreenType.ServiceBlogs:
                    await RefreshBlogs(true, false, BlogArticleClass.Normal);
                    break;

                case ScreenType.LorlezoNotice:
                    await CategoryTapped(DataManager.CurrentMenuCategoryType);
                    break;

                // 作る・アイテムは先頭のコンテンツを表示する（タブで開いた時と同じ）
                case ScreenType.LorlezoCreate:
                    // The string key picks which content is shown first.
                    CommandTapChangeLorlezoContent.Execute("handmade");
                    break;

                case ScreenType.LorlezoItem:
                    CommandTapChangeLorlezoContent.Execute("shinjuku");
                    break;

                case ScreenType.LorlezoCoupon:
                    await CategoryTapped(DataManager.CurrentMenuCategoryType);
                    break;

                case ScreenType.LorlezoFavorite:
                    await RefreshBlogs(true, true, BlogArticleClass.Normal);
                    break;

                case ScreenType.LorlezoProductBarcodeRead:
                    // Both barcode-read screen types open the goods list with the "all" key.
                    CChangeLorlezoGoodsList("all");
                    break;

                case ScreenType.LorlezoOfficialBlog:
                    await RefreshBlogs(true, false, BlogArticleClass.Blog);
                    break;

                case ScreenType.LorlezoNews:
                    await RefreshBlogs(true, false, BlogArticleClass.LorlezoNews);
                    break;

                case ScreenType.LorrotixCollection:
                    await RefreshBlogs(true, false, BlogArticleClass.Collection);
                    break;

                case ScreenType.LorrotixLab:
                    await RefreshBlogs(true, false, BlogArticleClass.Labo);
                    break;

                case ScreenType.LorrotixNotice:
                    await CategoryTapped(DataManager.CurrentMenuCategoryType);
                    break;

                case ScreenType.LorrotixCoupon:
                    await CategoryTapped(DataManager.CurrentMenuCategoryType);
                    break;

                case ScreenType.LorrotixFavorite:
                    await RefreshBlogs(true, true, BlogArticleClass.Normal);
                    break;

                case ScreenType.LorrotixOfficialBlog:
                    await RefreshBlogs(true, false, BlogArticleClass.OfficialBlog);
                    break;

                case ScreenType.LorrotixNews:
                    await RefreshBlogs(true, false, BlogArticleClass.LorrotixNews);
                    break;

                case ScreenType.LorrotixProductBarcodeRead:
                    CChangeLorlezoGoodsList("all");
                    break;

            }
            // Because this runs after every await, the bars change only once content loading is
            // done; if a load throws, the previous heights remain.
            HeightOfTopBars = tmpBarHeights;
        }
    }
}
