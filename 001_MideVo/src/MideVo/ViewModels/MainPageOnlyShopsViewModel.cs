/*
 * Shows one service's shops, either as a list when the navigation says there are multiple stores
 * or as a single shop's detail. OnNavigatedTo reads serviceId, shopId and isMultipleStores, sets
 * the initial layout, fetches the service from the server, and rebuilds MapManager and Pins from
 * its shop groups. It then selects the given shop. CommandTapMenu switches which content panel is
 * visible by a string key. Tapping a shop selects it through MapManager and reuses the same
 * command with "shopinfo". DefaultShop remembers the shop selected on arrival so the shops map can
 * return to it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace MideVo.ViewModels
{
    /// <summary>
    /// 店舗一覧/店舗詳細 - ビューモデル
    /// </summary>
    public class MainPageOnlyShopsViewModel : ViewModelBase
    {
        #region Declaring

        /// <summary>
        /// One star when there are multiple stores, zero otherwise, so the list column collapses
        /// for a single shop.
        /// </summary>
        private Xamarin.Forms.GridLength _widthOfShopsListMenu;
        /// <summary>
        /// Set on navigation and toggled only by the "shopslist" and "shopinfo" menu keys; other
        /// keys leave both flags as they are.
        /// </summary>
        private bool isVisibleShops = false;
        private bool isVisibleShop = false;

        //コンテンツ
        private bool _isShopsListVisible = false;    // コンテンツ：店舗一覧ページ
        private bool _isShopsMapVisible = false;    // コンテンツ：店舗一覧地図ページ
        private bool _isShopInfoVisible = false;    // コンテンツ：店舗詳細ページ
        private bool _isShopPhotoListVisible = false;    // コンテンツ：店舗写真一覧ページ
        private bool _isShopMapVisible = false;    // コンテンツ：店舗地図ページ
        private bool _isShopPhotoViewerVisible = false;    // コンテンツ：店舗写真表示ページ

        #endregion

        #region Properties

        /// <summary>
        /// 画面領域：中央幅
        /// </summary>
        public GridLength WidthOfShopsListMenu
        {
            get => _widthOfShopsListMenu;
            set => SetProperty(ref _widthOfShopsListMenu, value);
        }
        public bool IsVisibleShops
        {
            get => isVisibleShops;
            set => SetProperty(ref isVisibleShops, value);
        }
        public bool IsVisibleShop
        {
            get => isVisibleShop;
            set => SetProperty(ref isVisibleShop, value);
        }

        //コンテンツ
        /// <summary>
        /// コンテンツ：店舗一覧ページ
        /// </summary>
        public bool IsShopsListVisible
        {
            get => _isShopsListVisible;
            set => SetProperty(ref _isShopsListVisible, value);
        }

        /// <summary>
        /// コンテンツ：店舗一覧地図ページ
        /// </summary>
        public bool IsShopsMapVisible
        {
            get => _isShopsMapVisible;
            set => SetProperty(ref _isShopsMapVisible, value);
        }
        /// <summary>
        /// コンテンツ：店舗詳細ページ
        /// </summary>
        public bool IsShopInfoVisible
        {
            get => _isShopInfoVisible;
            set => SetProperty(ref _isShopInfoVisible, value);
        }
        /// <summary>
        /// コンテンツ：店舗写真一覧ページ
        /// </summary>
        public bool IsShopPhotoListVisible
        {
            get => _isShopPhotoListVisible;
            set => SetProperty(ref _isShopPhotoListVisible, value);
        }
        /// <summary>
        /// コンテンツ：店舗地図ページ
        /// </summary>
        public bool IsShopMapVisible
        {
            get => _isShopMapVisible;
            set => SetProperty(ref _isShopMapVisible, value);
        }
        /// <summary>
        /// コンテンツ：店舗写真表示ページ
        /// </summary>
        public bool IsShopPhotoViewerVisible
        {
            get => _isShopPhotoViewerVisible;
            set => SetProperty(ref _isShopPhotoViewerVisible, value);
        }
        /// <summary>
        /// メニュー
        /// </summary>
        public Prism.Commands.DelegateCommand<string> CommandTapMenu { get; set; }

        /// <summary>
        /// 別のページから戻って店舗一覧ページに表示されるときの初期表示店舗
        /// </summary>
        private MideVo.Models.CShop DefaultShop = new MideVo.Models.CShop();

        #endregion

        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService"></param>
        /// <param name="pageDialogService"></param>
        /// <param name="platformService"></param>
        /// <param name="dataManager"></param>
        /// <param name="googleAnalytics"></param>
        public MainPageOnlyShopsViewModel(Prism.Navigation.INavigationService navigationService, 
                              Prism.Services.IPageDialogService pageDialogService, 
                              MideVo.Utilities.IPlatformService platformService,
                              MideVo.Models.IDataManager dataManager,
                              MideVo.Utilities.IGoogleAnalytics googleAnalytics)
                            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [MainPageOnlyShopsViewModel] コンストラクタ");

            Title = "店舗一覧 or 店舗詳細";

            DataManager.forDebug("ViewMode [MainPageOnlyShopsViewModel] コンストラクタ End");

            // The command parameter is a menu key such as "shopslist" or "shopmap"; any key not in
            // the switch hides every content panel.
            CommandTapMenu = new Prism.Commands.DelegateCommand<string>(CTTapMenuAsync);
        }
        #endregion

        #region Prism.Mvvm.INavigationAware

        /// <summary>
        /// 画面遷移 - 遷移してきた
        /// </summary>
        public override async void OnNavigatedTo(Prism.Navigation.INavigationParameters parameters)
        {
            DataManager.forDebug("ViewMode [MainPageOnlyShopsViewModel] OnNavigatedTo() parameters : " + parameters);

            // The parameters must carry serviceId and shopId as numeric strings, since int.Parse
            // is applied to them directly.
            int serviceId = int.Parse((string)parameters["serviceId"]);
            int shopId = int.Parse((string)parameters["shopId"]);

            // 複数店舗？
            if ((string)parameters["isMultipleStores"] == "true")
            {
                // Only the exact string "true" chooses this branch; a missing value or "True"
                // falls to the single-shop layout.
                WidthOfShopsListMenu = new GridLength(1, GridUnitType.Star);
                IsVisibleShops = true;
                IsShopsListVisible = true;
            }
            else
            {
                // Zero width hides the list column, and the shop detail panel is shown instead.
                WidthOfShopsListMenu = new GridLength(0);
                IsVisibleShop = true;
                IsShopInfoVisible = true;
            }

            // サーバーからデータを取得する
            var result = await DataManager.GetTemporaryServiceWithServiceId(serviceId);

            // On failure the map, pins and selection are left as they were, while the layout flags
            // set above stay in effect.
            if (result != FenmeTra.Result.Success)
            {
                DidGetApiErrorReslutAsync(result, true);
                return;
            }

            var shopGroups = DataManager.TemporaryService.ServiceDetail.ShopGroups;

            //地図の再描画
            MapManager = new Models.MapManager(shopGroups);
            // Replaces the bound Pins with the new manager's pins.
            Pins.Clear();
            // The existing collection is refilled rather than replaced, so anything bound to Pins
            // stays attached; order follows MapManager.Pins.
            foreach (var pin in MapManager.Pins)
            {
                Pins.Add(pin);
            }

            //選択の再セットアップ
            MapManager.SelectShopOnMap(shopId, DataManager.DisplayWidth);

            // Both take the same shop, and "shopsmap" later restores SelectedShop from
            // DefaultShop, discarding any shop tapped in between.
            SelectedShop = MapManager.SelectedShopOnMap;  //画面下部の店舗情報を更新する
            DefaultShop = MapManager.SelectedShopOnMap;
        }
        #endregion

        #region COMMAND

        /// <summary>
        /// CTTapMenuAsync - 右バー
        /// </summary>
        private async void CTTapMenuAsync(string param)
        {
            DataManager.forDebug("COMMAND [ MainPageOnlyShopsViewModel ] CTTapMenuAsync");

            // 店舗写真閲覧ページを非表示
            ContentManager.IsShopPhotoViewerVisible = false;

            // 表示を変える （左バー & 右バー）
            IsShopsListVisible = false;
            // All five panel flags are cleared first, so the switch below leaves at most one
            // raised, apart from the map case handled after it.
            IsShopsMapVisible = false;
            IsShopInfoVisible = false;
            IsShopPhotoListVisible = false;
            IsShopMapVisible = false;
            switch (param)
            {
                case "shopslist":
                    IsShopsListVisible = true;
                    IsVisibleShops = true;
                    IsVisibleShop = false;
                    break;
                case "shopsmap":
                    IsShopsMapVisible = true;
                    SelectedShop = DefaultShop;
                      break;
                case "shopinfo":
                    IsShopInfoVisible = true;
                    IsVisibleShops = false;
                    IsVisibleShop = true;
                    break;
                case "shopphoto":
                    IsShopPhotoListVisible = true;
                    break;
                case "shopmap":
                    IsShopMapVisible = true;
                    break;
            }

            // 左バーの店舗一覧地図をリセット
            if (param == "shopsmap" || param == "shopmap")
            {
                // For "shopmap" this also raises IsShopsMapVisible, so both map flags end up true.
                IsShopsMapVisible = true; // 店舗地図を表示
                // The camera position is recomputed from MapManager before the camera move is
                // awaited.
                MapManager.UpdateShopsCameraPosition();
                await MoveCameraRequest.MoveCamera(CameraUpdateFactory.NewCameraPosition(MapManager.ShopsCameraPosition));
            }
            // 0.1秒間遅延
            await System.Threading.Tasks.Task.Delay(100);
        }

        /// <summary>
        /// 店舗を選択する
        /// </summary>
        public override async void CTapToSelectShopAsync(Models.CShop shop)
        {
            DataManager.forDebug("COMMAND [ MainPageOnlyShopsViewModel ] CTapToSelectShopAsync");

            MapManager.SelectShopOnMap(shop.ShopId, DataManager.DisplayWidth);
            // SelectedShop is read back from MapManager, so it reflects what SelectShopOnMap chose
            // for this ShopId. The "shopinfo" key then hides the other panels and sets
            // IsVisibleShop.
            SelectedShop = MapManager.SelectedShopOnMap;

            // 画面遷移
            CommandTapMenu.Execute("shopinfo");

            // 0.1秒間遅延
            await System.Threading.Tasks.Task.Delay(100);
        }
        #endregion
    }
}
