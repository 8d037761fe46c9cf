/*
 * Drives the main tabbed screen: the constructor creates the commands and queues a main-thread
 * task that fetches services, builds the tab-bar screens through ContentManager and opens the
 * starting tab. Tab taps, side-menu taps and title buttons lead into TabTapped, ChangeScreenType
 * or TapEtcMenuList. For the Lorlezo service these send tracking tags, and they stop the member
 * timer, update DataManager.CurrentScreenType and run a per-screen refresh. Popups come from the
 * LoadPopupOnMainPage message: the rank-expiry alert is checked first, and the ordinary popup
 * loads only when that alert is not visible. State is shared through DataManager and
 * ContentManager, and OnNavigatedTo reacts to id flags left in DataManager by the service-select
 * and member-delete pages.
 */
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using MideVo.Utilities;
using MideVo.Models;
using FenmeTra;
using Xamarin.Forms;
using System.Diagnostics;
using System.Threading.Tasks;

namespace MideVo.ViewModels
{
    /// <summary>
    /// Holds the main page's bindable state (popup flags and contents, shop and map visibility) and
    /// the commands bound to the title bar, tab bar, side menu and popup.
    /// </summary>
    public class MainPageViewModel : ViewModelBase
    {
        //--------
        // サービスI/F
        //--------
        private IV1UserInfoService _v1UserInfoService;
        /// <summary>
        /// Read only by UpdateViewForLorlezo, for debug output, when no member number is stored for
        /// the selected service; assigned once in the constructor through SetProperty so bindings
        /// are notified.
        /// </summary>
        public IV1UserInfoService V1UserInfoService
        {
            get { return _v1UserInfoService; }
            set { SetProperty(ref _v1UserInfoService, value); }
        }
        //--------
        // 一時作成インスタンス
        //--------
        CScreen ScreenMemberOnTitle
        {
            get { return new CScreen() { ScreenType = ScreenType.ServiceMember }; }
        }
        CScreen ScreenOnlineShopOnTitle
        {
            // Built on every read, so it always carries the current AppConfig.WebURL2. The
            // online-shop title command passes it to TapEtcMenuList, which opens it in a web view
            // with this Uri unless a tab already carries the WebOnlineShop type.
            get { return new CScreen() { ScreenType = ScreenType.WebOnlineShop, Uri = DataManager.AppConfig.WebURL2 }; }
        }
        CScreen ScreenProductBarcodeRead
        {
            get
            {
                // A fresh screen each time, typed by app flavour: the Lorrotix app gets
                // LorrotixProductBarcodeRead and any other app gets LorlezoProductBarcodeRead.
                // Both types end in CChangeLorlezoGoodsList("all") once ChangeScreenType runs for
                // them.
                var screen = new CScreen();
                if (DataManager.AppConfig.IsAppLorrotix)
                {
                    screen.ScreenType = ScreenType.LorrotixProductBarcodeRead;
                }
                else
                {
                    screen.ScreenType = ScreenType.LorlezoProductBarcodeRead;
                }
                return screen;
            }
        }

        /*--------*/
        /* コマンド */
        /*--------*/
        // タイトル ＞ 会員証
        public DelegateCommand CommandTapMemberOnTitle { private set; get; }
        // タイトル ＞ オンラインショップ
        public DelegateCommand CommandTapOnlineShopOnTitle { get; private set; }
        // タイトル ＞ バーコード読み取り
        public DelegateCommand CommandTapBarcodeReadOnTitle { get; private set; }
        // タイトル ＞ カスタムボタン
        public DelegateCommand<string> CommandTapCustomButton { get; private set; }
        // 初回ログイン時に通知設定を促すアラート表示 > デバイス設定に遷移
        public DelegateCommand CommandMoveToDevSettings { get; private set; }

        /*--------*/
        /* 参照項目 */
        /*--------*/
        // 準備中か？
        private bool _isInPreparation = true;
        /// <summary>
        /// Starts true and is cleared in OnNavigatedTo only on a plain arrival, that is, when
        /// neither the service-select nor the member-delete id flag is set.
        /// </summary>
        public bool IsInPreparation
        {
            get { return _isInPreparation; }
            set { SetProperty(ref _isInPreparation, value); }
        }
        // ポップアップを表示するか？
        private bool _isVisiblePopup = false;
        /// <summary>
        /// Set true in LoadPopup when a popup with a non-negative ArticleId is found; cleared by
        /// CHidePopup and COpenPopupDetail together with the expiry alert flag.
        /// </summary>
        public bool IsVisiblePopup
        {
            get { return _isVisiblePopup; }
            set { SetProperty(ref _isVisiblePopup, value); }
        }
        // 会員ランクの有効期限切れに関するアラートを表示するか？
        private bool _isVisiblePopupForDiskExpire = false;
        /// <summary>
        /// Set true only after a successful balance fetch in LoadPopupDiscExpireAttention. While it
        /// is true, the LoadPopupOnMainPage handler skips the ordinary popup. It is forced false
        /// for non-Lorlezo services, and CHidePopup and COpenPopupDetail clear it.
        /// </summary>
        public bool IsVisiblePopupForDiskExpire
        {
            get { return _isVisiblePopupForDiskExpire; }
            set { SetProperty(ref _isVisiblePopupForDiskExpire, value); }
        }
        // 詳細ボタンを表示するか？
        private bool _isVisiblePopupDetailButton = false;
        /// <summary>
        /// Follows PopupTapUri in LoadPopup: hidden for a null or empty Uri, shown otherwise.
        /// </summary>
        public bool IsVisiblePopupDetailButton
        {
            get { return _isVisiblePopupDetailButton; }
            set { SetProperty(ref _isVisiblePopupDetailButton, value); }
        }
        // ポップアップ画像
        private ImageSource _popupImageSource = "NoImageEmpty.png";
        /// <summary>
        /// The string initializer relies on the Xamarin.Forms implicit conversion from a file name
        /// to ImageSource, so a placeholder image is bound before any popup has loaded.
        /// </summary>
        public ImageSource PopupImageSource
        {
            get { return _popupImageSource; }
            set { SetProperty(ref _popupImageSource, value); }
        }
        // ポップアップ遷移先（ポップアップ詳細に出すのに使う）
        private string _popupTapUri = "";
        /// <summary>
        /// The empty default keeps the detail button hidden until LoadPopup copies a popup's tap
        /// Uri here.
        /// </summary>
        public string PopupTapUri
        {
            get { return _popupTapUri; }
            set { SetProperty(ref _popupTapUri, value); }
        }
        // 店舗一覧を見せるか
        private bool _isShowShopList = false;
        public bool IsShowShopList
        {
            get { return _isShowShopList; }
            set { SetProperty(ref _isShowShopList, value); }
        }
        // 地図を見せるか
        private bool _isShowMap = false;
        public bool IsShowMap
        {
            get { return _isShowMap; }
            set { SetProperty(ref _isShowMap, value); }
        }

        /*--------*/
        /* タブバー*/
        /*--------*/
        // メニュー > サービス追加 OR サービス切り替え
        public DelegateCommand CommandTapMenuNewly { get; private set; }
        // メニュー > サービス名 | サービス選択 | サービスを追加 
        public DelegateCommand CommandTapMenuService { get; private set; }
        // タブタップ
        public DelegateCommand<string> CommandTapTab { get; private set; }
        // サイドメニュー 一覧内タップ
        public DelegateCommand<CScreen> CommandTapEtcMenuList { get; private set; }

        /*--------*/
        /* ポップアップ*/
        /*--------*/
        // ポップアップを非表示
        public DelegateCommand CommandHidePopup { get; private set; }
        // ポップアップの詳細ボタンをタップ
        public DelegateCommand<string> CommandOpenPopupDetail { get; private set; }

        /// <summary>
        /// Steps run in order: services are stored, commands are created, the popup size is set
        /// from the display width, at most one return-id flag is reset to -1, the modal target is
        /// cleared, and dedicated apps select their special service id. Only after all of that is
        /// the loading task queued.
        /// </summary>
        public MainPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics,
            IPermissionService permissionService, IBarcodeService barcodeService, IV1UserInfoService v1UserInfoService)
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewModel [ MainPageViewModel ] コンストラクタ");
            Title = "メイン画面";

            // サービスI/F
            PermissionService = permissionService;
            BarcodeService = barcodeService;
            V1UserInfoService = v1UserInfoService;

            // コマンド生成
            CommandTapMemberOnTitle = new DelegateCommand(CTapMemberOnTitleAsync);
            CommandTapOnlineShopOnTitle = new DelegateCommand(CTapOnlineShopOnTitleAsync);
            CommandTapBarcodeReadOnTitle = new DelegateCommand(CTapBarcodeReadOnTitleAync);
            CommandTapCustomButton = new DelegateCommand<string>(CTapCustomButton);
            CommandTapMenuNewly = new DelegateCommand(CTapMenuNewlyAsync);
            CommandTapMenuService = new DelegateCommand(CTapMenuServiceNameAsync);
            CommandTapTab = new DelegateCommand<string>(CTapTabAsync);
            CommandTapEtcMenuList = new DelegateCommand<CScreen>(CTapEtcMenuList);
            CommandHidePopup = new DelegateCommand(CHidePopup);
            CommandOpenPopupDetail = new DelegateCommand<string>(COpenPopupDetail);
            CommandMoveToDevSettings = new DelegateCommand(CMoveToDevSettingsAsync);

            // ポップアップ画像サイズ等を変更
            ContentManager.ChangePopupSize(DataManager.DisplayWidth);

            // サービス選択画面から来た時の対応
            if (DataManager.SelectedServiceIdFromServiceSelectPage != -1)
            {
                // Because of the else-if, only one flag is reset per construction; if both were
                // set, the member-delete flag stays as it is.
                DataManager.SelectedServiceIdFromServiceSelectPage = -1;
            }
            // 解除画面から戻った時の対応
            else if (DataManager.SelectedServiceIdFromMemberDeletePage != -1)
            {
                // Reached only when the service-select flag was already -1.
                DataManager.SelectedServiceIdFromMemberDeletePage = -1;
            }

            // モーダルでの表示先を初期化しておく <--- 会員証、カートなどの開ければ良いだけのモーダルの場合はUriは空になる　　WebViewPageを開く場合にはUriも指定しておく
            DataManager.SelectedScreenOnModal = new CScreen();

            // DataManager.SelectedServiceを正しく取得するため
            // （DataManager.Servicesが空でなければ大丈夫だが、サービスIDの指定はしておくべき）
            if (DataManager.AppConfig.AppType != AppTypeForService.StandardApp)
            {
                // Any app type other than StandardApp always selects its configured special
                // service id. DataManager.SelectedService then resolves to that service even when
                // the saved service list is empty.
                var specialId = DataManager.AppConfig.SpecialServiceId;
                DataManager.SelectedServiceId = (int)specialId;
            }


            // Data loading and building the tab bar are posted to the main thread and run after
            // the constructor returns. The tab bar
            // screens exist only after UpdateAll finishes, so TabTapped must stay after
            // CreateScreensOnTabBar.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // 選択中サービスの詳細(S3)を更新する。サービスを先にAPIで取得する（ログイン直後は一覧に加わる。専用アプリは初回）
                bool hasService = DataManager.SelectedService.ServiceId != -1;
                // hasService is read before this fetch, so it records whether the page was built
                // with a selected service, before the list from the API changes anything.
                await DataManager.GetServices();
                // A service resolved only now (the update succeeds and none was selected before)
                // means the current screens were built without it. The page is rebuilt through
                // CommandMoveToMainPage, and this task stops before UpdateAll and the first tab
                // load.
                if (await DataManager.UpdateSelectedService() == Result.Success && !hasService)
                {
                    // 画面はサービスなしの保存内容で作られているので、取得したサービスで作り直す
                    Device.BeginInvokeOnMainThread(() => CommandMoveToMainPage.Execute());
                    return;
                }
                DataManager.forDebug("ViewModel [ MainPageViewModel ] コンストラクタ DataManager.UpdateAll()を実行");
                // Reached when a service was already selected or the update did not succeed;
                // UpdateAll is awaited before the tab bar is built from DataManager.Screens.
                await DataManager.UpdateAll();
                ContentManager.ChangeCarouselGridSize(DataManager.DisplayWidth);
                ContentManager.CreateScreensOnTabBar(DataManager.Screens);

                // Clearing the current type to null means the forced TabTapped below starts from
                // no screen at all, so no previous screen type carries over into the first load.
                DataManager.CurrentScreenType = null;

                // 会員証が先頭になっていないプログラムもあるので開かれるべき画面を開く
                int tabIndex = 0;
                // The start tab comes from the service detail only when the service is active;
                // otherwise tab 0 opens.
                if (IsServiceActive)
                {
                    // ScreenStartNumber is one-based: a value of 3 opens tab index 2. A value of 0
                    // gives -1 and is raised to 0. There is no upper bound here, so the value must
                    // not exceed the number of tabs.
                    tabIndex = DataManager.SelectedService.ServiceDetail.ScreenStartNumber - 1;
                    if (tabIndex < 0) tabIndex = 0;
                }
                // Forced, so the start screen loads its content even when its type already equals
                // CurrentScreenType.
                await TabTapped(tabIndex, true);

                // Push registration is requested only on iOS, and only after the start tab has
                // finished loading.
                if (PlatformService.OS == "IOS")
                {
                    await PermissionService.RegisterPushNotification();
                }
            });

        }

        /// <summary>
        /// メッセージのUnsubscribe
        /// </summary>
        public override void UnsubscribeMessage()
        {
            // Removes each message subscribed in SubscribeMessage, then the base class's own
            // messages. It is called from the ClearAllSubscribeMessage handler and from Destroy.
            MessagingCenter.Unsubscribe<string>(this, "RefreshMainPage");
            MessagingCenter.Unsubscribe<string>(this, "ClearTrideMemberCheckFromOtherAppFlag");
            MessagingCenter.Unsubscribe<string>(this, "LoadPopupOnMainPage");

            // 終了メッセージ
            MessagingCenter.Unsubscribe<string>(this, "ClearAllSubscribeMessage");

            // タイマー
            MessagingCenter.Unsubscribe<string>(this, "StopTimerMessage");
            MessagingCenter.Unsubscribe<string>(this, "RestartTimerMessage");

            // 共通別
            base.UnsubscribeMessage();
        }

        /// <summary>
        /// メッセージの Subscribe
        /// </summary>
        public override void SubscribeMessage()
        {
            // ベースクラス
            base.SubscribeMessage();

            // 全解除メッセージ
            MessagingCenter.Subscribe<string>(this, "ClearAllSubscribeMessage", (info) =>
            {
                // A ClearAllSubscribeMessage broadcast makes this instance drop all of its
                // subscriptions, including this one.
                UnsubscribeMessage();
            });

            // 会員タブのタイマーを停止するメッセージ受信
            MessagingCenter.Subscribe<string>(this, "StopTimerMessage", (info) =>
            {
                // Stops the member-tab timer whatever screen is open; restarting, below, is
                // limited to the member screen.
                StopTimerForMember();
            });

            // 会員タブのタイマーを再開するメッセージ受信
            MessagingCenter.Subscribe<string>(this, "RestartTimerMessage", async (info) =>
            {
                // A restart message that arrives while another tab is open does not start the
                // member timer.
                if (DataManager.CurrentScreenType == ScreenType.ServiceMember)
                {
                    await RestartTimerForMember();
                }
            });

            // メイン画面の更新メッセージ受信
            MessagingCenter.Subscribe<string>(this, "RefreshMainPage", async (sender) =>
            {
                DataManager.forDebug("SubscribeMessage --> 受信:RefreshMainPage");
                DataManager.forDebug("SubscribeMessage --> 受信:RefreshMainPage : " + DataManager.SelectedService.MemberNumber);

                // The tracking member number is refreshed on every RefreshMainPage message; the
                // balance reload and point images below happen only while the member screen is
                // showing.
                TrackingManager.UpdateMemberNumber(DataManager.SelectedService.MemberNumber);

                // 会員証タブを表示中の場合
                if (DataManager.CurrentScreenType == ScreenType.ServiceMember)
                {
                    DataManager.forDebug("SubscribeMessage --> 受信:RefreshMainPage --> RefreshMemberBalance()");
                    await RefreshMemberBalance();
                    // 会員証タブのポイント画像を表示
                    ContentManager.LoadImagesOfLorlezoPointIfScreenTypeMember(DataManager, ScreenType.ServiceMember);
                }
            });

            #region 会員証の連携について

            // 会員証連携（他アプリからの連携チェックフラグの更新）
            MessagingCenter.Subscribe<string>(this, "ClearTrideMemberCheckFromOtherAppFlag", async (sender) =>
            {
                DataManager.forDebug("SubscribeMessage --> 受信:ClearTrideMemberCheckFromOtherAppFlag クリア前 : " + DataManager.IsTrideMemberCheckFromOtherApp.ToString());

                // The payload works as a flag: an empty string clears
                // IsTrideMemberCheckFromOtherApp, and any other value, null included, sets it
                // true. The flag is saved right away, and CTapMemberOnTitleAsync reads it to
                // decide whether to open the partner app.
                if (sender == "")
                {
                    DataManager.IsTrideMemberCheckFromOtherApp = false;
                }
                else
                {
                    DataManager.IsTrideMemberCheckFromOtherApp = true;
                }

                DataManager.forDebug("SubscribeMessage --> 受信:ClearTrideMemberCheckFromOtherAppFlag クリア後 : " + DataManager.IsTrideMemberCheckFromOtherApp.ToString());
                await DataManager.SaveAsync();
            });

            #endregion 会員証の連携について

            // メイン画面のポップアップ表示メッセージ受信
            MessagingCenter.Subscribe<string>(this, "LoadPopupOnMainPage", async (sender) =>
            {
                DataManager.forDebug("SubscribeMessage --> 受信:LoadPopupOnMainPage");

                // 会員ランク失効チェックは対象サービスのみ行う
                if (DataManager.AppConfig.IsServiceLorlezo)
                {
                    // 会員ランクの有効期限切れに関するアラートを表示するか
                    bool isLoadPopupDiscExpireAttention = IsLoadPopupDiscExpireAttention();
                    DataManager.forDebug("SubscribeMessage --> 受信:LoadPopupOnMainPage --> isLoadPopupDiscExpireAttention: " + isLoadPopupDiscExpireAttention.ToString());
                    if (isLoadPopupDiscExpireAttention == true)
                    {
                        // LoadPopupDiscExpireAttention can still return without showing anything,
                        // when there is no member number or the balance fetch fails. The expiry
                        // flag then keeps its earlier value, and that value decides whether the
                        // ordinary popup loads.
                        await LoadPopupDiscExpireAttention();
                    }
                }
                else
                {
                    // Outside the Lorlezo service the expiry alert is forced off, so the ordinary
                    // popup always gets its turn below.
                    IsVisiblePopupForDiskExpire = false;
                }

                // メインタブ画面の、会員ランク”以外”のポップアップを表示する
                if (IsVisiblePopupForDiskExpire == false)
                {
                    // Only one popup is shown per message: the ordinary popup is skipped whenever
                    // the expiry alert is visible.
                    await LoadPopup();
                }
            });
        }

        /// <summary>
        /// 破棄時の処理
        /// </summary>
        public override void Destroy()
        {
            DataManager.forDebug("ViewMode [MainPageViewModel] Destroy()");
            // Handlers are removed before the base class tears down, so messages arriving later no
            // longer reach this instance.
            UnsubscribeMessage();
            base.Destroy();
            DataManager.forDebug("ViewMode [MainPageViewModel] Destroy()");
        }

        /// <summary>
        /// 遷移元
        /// </summary>
        /// <param name="parameters"></param>
        public override void OnNavigatedFrom(INavigationParameters parameters)
        {
            DataManager.forDebug("ViewModel [ MainPageViewModel ] OnNavigatedFrom()");
            base.OnNavigatedFrom(parameters);
        }

        /// <summary>
        /// このタイミングで更新
        /// </summary>
        /// <param name="parameters"></param>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            DataManager.forDebug("ViewModel [ MainPageViewModel ] OnNavigatedTo() 遷移後の画面表示のタイミング");

            // アプリ導入直後の初回に、サービス選択を行わなかったユーザーの対応
            if (DataManager.SelectedService.ServiceId == -1)
            {
                // With no selected service (id -1), the placeholder text in the menu depends on
                // the service list: an empty list shows the add-service label, while a non-empty
                // one shows a choose prompt in both ShortName and ServiceName.
                if (DataManager.Services.Count == 0)
                {
                    DataManager.SelectedService.ShortName = "＋ サービスを追加";
                }
                else
                {
                    DataManager.SelectedService.ShortName = "選択してください。";
                    DataManager.SelectedService.ServiceName = "選択してください。";
                }
            }

            // メッセージ登録
            if (!IsLoadSubscribeMessage)
            {
                SubscribeMessage();
            }

            // サービス選択画面から来た時の対応
            if (DataManager.SelectedServiceIdFromServiceSelectPage != -1)
            {
                DataManager.forDebug("ViewModel [ MainPageViewModel ] OnNavigatedTo() サービスの切り替わりを検知");
                // A service picked on the service-select page leads to a rebuild of the main page.
                // This method leaves the id flag set; the constructor resets it to -1.
                if (CommandMoveToMainPage.CanExecute()) { CommandMoveToMainPage.Execute(); }
            }
            // 解除画面から戻った時の対応
            else if (DataManager.SelectedServiceIdFromMemberDeletePage != -1)
            {
                DataManager.forDebug("ViewModel [ MainPageViewModel ] OnNavigatedTo() サービスの解除を検知");
                // 退会したサービスは未登録に戻し、選択を外す
                DataManager.GetServiceFromAllServices(DataManager.SelectedServiceIdFromMemberDeletePage).RegisterStatus = RegisterStatus.Unregistered;
                DataManager.SelectedServiceId = -1;

                // CommandTapMenuNewly runs CTapMenuNewlyAsync, which calls
                // ChangeSelectedService(false).
                if (CommandTapMenuNewly.CanExecute()) { CommandTapMenuNewly.Execute(); }
            }
            else if (IsInPreparation == true)
            {
                // どこからも帰ってきてなければ
                IsInPreparation = false;
            }

            // 対象サービスのみの処理
            if (DataManager.AppConfig.IsServiceLorlezo)
            {
                // Runs on every arrival, so the login flags for the Lorlezo service are recomputed
                // after returns from other pages as well.
                UpdateViewForLorlezo();
            }
        }

        /// <summary>
        /// ログイン状態を更新する
        /// </summary>
        private void UpdateViewForLorlezo()
        {
            DataManager.forDebug("ViewModel [ MainPageViewModel ] UpdateViewForLorlezo()");

            // All three login flags are cleared first, so that afterwards exactly one is true:
            // IsSpecialLogin when a member number is stored, IsNotLogin otherwise. IsV1Login stays
            // false here, which affects the member-screen tracking section chosen in
            // ChangeScreenType.
            DataManager.IsSpecialLogin = false;
            DataManager.IsV1Login = false;
            DataManager.IsNotLogin = false;

            // ログイン or 新規登録
            if (!string.IsNullOrEmpty(DataManager.SelectedService.MemberNumber))
            {
                DataManager.IsSpecialLogin = true;
            }
            else
            {
                // サービス(V1情報)から情報を取得
                int cardKey = V1UserInfoService.CardKey;
                string cardSecret = V1UserInfoService.CardSecret;
                string memberNumber = V1UserInfoService.MemberNumber;
                DataManager.forDebug("ViewModel [ MainPageViewModel ] UpdateViewForLorlezo() V1CardKey      : " + cardKey.ToString());
                DataManager.forDebug("ViewModel [ MainPageViewModel ] UpdateViewForLorlezo() V1CardSecret   : " + (string.IsNullOrEmpty(cardSecret) ? "(none)" : "****"));
                DataManager.forDebug("ViewModel [ MainPageViewModel ] UpdateViewForLorlezo() V1MemberNumber : " + memberNumber);

                DataManager.IsNotLogin = true;
            }
        }
        #region ポップアップ

        /// <summary>
        /// ポップアップの表示処理
        /// </summary>
        private async Task LoadPopup()
        {
            // Shows at most one popup per call. Nothing happens for an inactive service, a
            // negative id, a popup already read today, or a failed fetch. Otherwise GetOpenPopup's
            // result is shown only when its ArticleId is zero or more.
            int serviceId = DataManager.SelectedServiceId;

            if (IsServiceActive && serviceId > -1)
            {
                // 本日読了済みの場合
                if (DataManager.Popups.IsReadPopupToday(serviceId))
                {
                    return;
                }
                else
                {
                    // 最新を取得
                    if (await DataManager.Popups.GetPopupsAsync(serviceId).ConfigureAwait(false) == Result.Success)
                    {
                        // Read without a null check, so GetOpenPopup is relied on to return an
                        // object. An ArticleId below zero means nothing is shown, counted, saved
                        // or tracked.
                        var popup = DataManager.Popups.GetOpenPopup(serviceId);
                        DataManager.forDebug("ViewModel [ MainPageViewModel ] LoadPopup() popup.PopupTapUri : " + popup.PopupTapUri);

                        // 表示可能状態であれば
                        if (popup.ArticleId > -1)
                        {
                            // ポップアップ要素セット後に表示
                            IsVisiblePopup = true;
                            // The popup's image and tap Uri are copied into bindable properties;
                            // the detail button then follows the tap Uri.
                            PopupImageSource = popup.PopupImageSource;
                            PopupTapUri = popup.PopupTapUri;
                            if (string.IsNullOrEmpty(PopupTapUri))
                            {
                                IsVisiblePopupDetailButton = false;
                            }
                            else
                            {
                                IsVisiblePopupDetailButton = true;
                            }
                            // 読み込みを行ったことをメモる      
                            popup.CountupReadCount();
                            // The read count is saved at once, before the tracking tag is sent,
                            // and IsReadPopupToday is checked against this data on later
                            // LoadPopupOnMainPage messages.
                            await DataManager.SaveAsync();

                            // ----------- タグ送信 -----------

                            if (DataManager.AppConfig.IsServiceLorlezo)
                            {
                                // The tag carries the popup's article id as the article_id
                                // parameter, so views can be told apart per article.
                                IDictionary<String, String> parameter = new Dictionary<String, String>();
                                parameter.Add("article_id", popup.ArticleId.ToString());
                                TrackingInfo trackingInfo = new TrackingInfo(
                                    null,
                                    TrackingManager.OtherPopup00,
                                    TrackingEventAction.ContentView,
                                    TrackingManager.OtherPopup00,
                                    parameter
                                );
                                TrackingManager.SendTrackingInfo(trackingInfo);
                            }
                        }
                        DataManager.forDebug("ViewModel [ MainPageViewModel ] LoadPopup() popup.PopupTapUri : " + popup.PopupTapUri);
                    }
                }
            }
        }

        /// <summary>
        /// ポップアップを表示するかどうか（会員ランクの有効期限切れ注意喚起の場合）
        /// </summary>
        private bool IsLoadPopupDiscExpireAttention()
        {
            // Works in whole calendar months, ignoring days. It returns false when there is no
            // expiry date or a check was already recorded in the current month. Otherwise it
            // returns true from two months before the expiry month through the expiry month
            // itself, and again 1, 4, 7, 10 and 12 months after it.
            bool isDiscExpirePopup = false;

            // データを取得できていないとき
            if (DataManager.BalanceInfo.DiscExpire == null)
            {
                return false;
            }

            // 今日
            DateTime now = DateTime.UtcNow;
            int nowY = now.Year;
            int nowM = now.Month;
            // 前回チェック
            DateTime lastCheck = DataManager.BalanceInfo.LatestDiscExprireCheckDate;
            DataManager.forDebug("ViewModel [ MainPageViewModel ] IsLoadPopupDiscExpireAttention() LatestDiscExprireCheckDate : " + lastCheck.ToString());
            int lastCheckY = lastCheck.Year;
            int lastCheckM = lastCheck.Month;
            // 今月既にチェック済みの場合は表示しない
            if (nowY == lastCheckY && nowM == lastCheckM)
            {
                return false;
            }
            // 有効期限月
            DateTime discExpire = (DateTime)DataManager.BalanceInfo.DiscExpire;
            int discExpireY = discExpire.Year;
            int discExpireM = discExpire.Month;
            // 有効期限月との差分（年単位差分 + 月単位差分）
            int diffY = 12 * (discExpireY - nowY);
            int diffM = discExpireM - nowM;
            // Example: current month 11, expiry month 1 of the next year gives 12 * 1 + (1 - 11) =
            // 2, which is shown. Expiry month 3 of the next year gives 12 + (3 - 11) = 4, which is
            // not shown. Expiry month 10 of the same year gives -1, the first month after expiry,
            // which is shown.
            int diff = diffY + diffM;
            // 有効期限月の2カ月前から有効期限月まで表示
            if (diff >= 0 && diff < 3)
            {
                isDiscExpirePopup = true;
            }
            // 有効期限切れ後の特定の月に表示する
            else if (diff == -1 || diff == -4 || diff == -7 || diff == -10 || diff == -12)
            {
                // Other past-expiry differences, such as -2, -5 or -13, return false.
                isDiscExpirePopup = true;
            }
            DataManager.forDebug("ViewModel [ MainPageViewModel ] IsLoadPopupDiscExpireAttention() diff（差） : " + diff.ToString());
            return isDiscExpirePopup;
        }

        /// <summary>
        /// ポップアップの表示処理（会員ランクの有効期限切れ注意喚起の場合）
        /// </summary>
        private async Task LoadPopupDiscExpireAttention()
        {
            // 会員番号が無い場合
            if (string.IsNullOrEmpty(DataManager.SelectedService.MemberNumber))
            {
                // With no member number nothing is fetched, and the expiry flag is left unchanged.
                return;
            }

            int serviceId = DataManager.SelectedServiceId;
            var discount = DataManager.SelectedService.ServiceDetail.RankType;

            // 残高情報取得
            var result = await DataManager.BalanceInfo.GetBalanceInfo(serviceId, discount).ConfigureAwait(false);
            if (result != Result.Success)
            {
                // The error alert is queued onto the main thread, because after
                // ConfigureAwait(false) this code may be running on another thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlertAsync("", Message.MessageWithResult(result), "OK");
                });
            }
            else
            {
                // 継続情報セット
                DataManager.BalanceInfo.UpdateOtherInfoForLorlezo(discount);
                // 会員ランクの有効期限切れに関するアラートを表示する
                IsVisiblePopupForDiskExpire = true;
                DataManager.BalanceInfo.LatestDiscExprireCheckDate = DateTime.UtcNow; // 表示をした場合のみチェック
                await DataManager.SaveAsync();

                // ----------- タグ送信 -----------

                if (DataManager.AppConfig.IsServiceLorlezo)
                {
                    TrackingInfo trackingInfo = new TrackingInfo(
                        null,
                        TrackingManager.OtherPopup01,
                        TrackingEventAction.ContentView,
                        TrackingManager.OtherPopup01,
                        null
                    );
                    TrackingManager.SendTrackingInfo(trackingInfo);
                }
            }
        }

        #endregion

        /*--------------*/
        /* タブバー処理 */
        /*--------------*/
        /// <summary>
        /// タブをタップして開くScreenTypeを決め、画面を切り替える
        /// </summary>
        /// <param name="tabIndex"></param>
        /// <param name="isForcedChange"></param>
        /// <returns></returns>
        public async Task TabTapped(int tabIndex, bool isForcedChange = false)
        {
            // tabIndex must be a valid index into ContentManager.ScreensOnTabBar. CTapTabAsync
            // parses it from the tab's parameter, TapEtcMenuList finds it by ScreenType, and the
            // constructor derives it from ScreenStartNumber.
            DataManager.forDebug("ViewModel [ MainPageViewModel ] TabTapped() tabIndex : " + tabIndex.ToString() + ", CurrentScreenType : " + DataManager.CurrentScreenType.ToString());

            // Stays null for the etc tab (ForTabEtc). ChangeScreenType then receives null: no tag
            // is sent, the common steps run with a null type, and no case of its final switch
            // matches.
            ScreenType? screenType = null;

            var screen = ContentManager.ScreensOnTabBar[tabIndex];
            // "・・・"でない
            if (!screen.ForTabEtc)
            {
                screenType = screen.ScreenType;
                // Records the tapped tab's Uri in the matching UriOnTab property. Only indexes 0
                // to 4 are stored, so a sixth or later tab keeps no Uri.
                switch (tabIndex)
                {
                    case 0:
                        UriOnTab00 = screen.Uri;
                        break;
                    case 1:
                        UriOnTab01 = screen.Uri;
                        break;
                    case 2:
                        UriOnTab02 = screen.Uri;
                        break;
                    case 3:
                        UriOnTab03 = screen.Uri;
                        break;
                    case 4:
                        UriOnTab04 = screen.Uri;
                        break;
                }
            }
            // A tap on the tab already open does nothing unless isForcedChange is true. While
            // CurrentScreenType is null, any non-null type counts as a change, and tapping the etc
            // tab compares null with null.
            DataManager.forDebug("ViewModel [ MainPageViewModel ] TabTapped() screenType : " + screenType.ToString());

            // 変更がある、もしくは強制変更の場合
            if (screenType != DataManager.CurrentScreenType || isForcedChange == true)
            {
                // 通信も含めた切り替え
                await ChangeScreenType(screenType);
            }
        }

        /// <summary>
        /// タブバータップ ＞ 通信を含むもの
        /// </summary>
        /// <param name="screenType"></param>
        /// <returns></returns>
        public async Task ChangeScreenType(ScreenType? screenType)
        {
            // タグ送信
            if (DataManager.AppConfig.IsServiceLorlezo && screenType != null)
            {
                // Tags are sent only for the Lorlezo service and a non-null type. The member
                // screen swaps the default tag for one whose section depends on login state:
                // OtherMember100 when not logged in, OtherMember200 for a V1 login, ServiceMember
                // otherwise. LorlezoCreate and LorlezoItem send nothing, and every other type
                // sends the default tag built from the screen type.
                bool isSend = true;
                TrackingInfo trackingInfo = new TrackingInfo(
                    screenType,
                    "",
                    TrackingEventAction.NotEvent,
                    null,
                    null
                    );
                switch (screenType)
                {
                    case ScreenType.ServiceMember:
                        var sectionNameForMember = TrackingManager.ServiceMember;
                        if (DataManager.IsNotLogin)
                        {
                            sectionNameForMember = TrackingManager.OtherMember100;
                        }
                        else if (DataManager.IsV1Login)
                        {
                            sectionNameForMember = TrackingManager.OtherMember200;
                        }
                        trackingInfo = new TrackingInfo(
                            null,
                            sectionNameForMember,
                            TrackingEventAction.NotEvent,
                            null,
                            null
                        );
                        break;
                    case ScreenType.LorlezoHome:
                    case ScreenType.LorlezoNotice:
                    case ScreenType.LorlezoCoupon:
                    case ScreenType.LorlezoFavorite:
                    case ScreenType.LorlezoProductBarcodeRead:
                    case ScreenType.LorlezoOfficialBlog:
                    case ScreenType.LorlezoNews:
                    case ScreenType.LorrotixHome:
                    case ScreenType.LorrotixCollection:
                    case ScreenType.LorrotixLab:
                    case ScreenType.LorrotixNotice:
                    case ScreenType.LorrotixCoupon:
                    case ScreenType.LorrotixFavorite:
                    case ScreenType.LorrotixOfficialBlog:
                    case ScreenType.LorrotixNews:
                        break;
                    case ScreenType.LorlezoCreate:
                    case ScreenType.LorlezoItem:
                        isSend = false;
                        break;
                    default:
                        break;
                }
                // 送信
                if (isSend)
                {
                    TrackingManager.SendTrackingInfo(trackingInfo);
                }
            }

            // ====== タブタップ後の処理の共通行 ======
            // タイマーを解除（会員証ならメソッド内で再開始）
            StopTimerForMember();
            // 現在の画面種類を更新
            DataManager.UpdateCurrentScreenType(screenType);
            // 画面種類の変更を表示に反映する
            ContentManager.UpdateAll(DataManager);

            // 「未読」表示
            RefreshTabBarForUnread();

            // 画面種類に対して、動的画像を表示する
            DataManager.SelectedService.ServiceDetail.ServiceApp.LoadImagesOnHome(screenType);
            // 会員証の場合のポイント画像を表示する
            ContentManager.LoadImagesOfLorlezoPointIfScreenTypeMember(DataManager, screenType);


            // ==================================

            switch (screenType)
            {
                // The common steps above run for every type, null included. The member timer is
                // always stopped and only ChangeScreenTypeMember restarts it.
                // ContentManager.UpdateAll renders the new CurrentScreenType, and the unread marks
                // and images are refreshed before this per-screen loading.
                case ScreenType.ServiceHome:
                    await ChangeScreenTypeHome();
                    break;
                case ScreenType.ServiceMember:
                    await ChangeScreenTypeMember();
                    break;
                case ScreenType.ServiceArticles:
                    // Article, coupon and notice screens reload through CategoryTapped with the
                    // category kept in DataManager.CurrentMenuCategoryType, not with a fixed
                    // default.
                    await CategoryTapped(DataManager.CurrentMenuCategoryType);
                    break;
                case ScreenType.ServiceCoupons:
                    await CategoryTapped(DataManager.CurrentMenuCategoryType);
                    break;
                case ScreenType.ServiceShop:
                    await ChangeScreenTypeShop();
                    break;
                case ScreenType.ServiceBlogs:
                    // Blog-like screens share RefreshBlogsIfNeed; they differ only in the second
                    // flag, which is true for the favourite screens, and in the BlogArticleClass.
                    await RefreshBlogsIfNeed(true, false, BlogArticleClass.Normal);
                    break;
                case ScreenType.LorlezoHome:
                    await ChangeScreenTypeHome();
                    break;
                case ScreenType.LorlezoNotice:
                    await CategoryTapped(DataManager.CurrentMenuCategoryType);
                    break;
                case ScreenType.LorlezoCreate:
                    // The Lorlezo create and item screens reuse CommandTapChangeLorlezoContent
                    // with fixed keys, run without awaiting.
                    CommandTapChangeLorlezoContent.Execute("handmade");
                    break;
                case ScreenType.LorlezoItem:
                    CommandTapChangeLorlezoContent.Execute("shinjuku");
                    break;
                case ScreenType.LorlezoCoupon:
                    await CategoryTapped(DataManager.CurrentMenuCategoryType);
                    break;
                case ScreenType.LorlezoFavorite:
                    await RefreshBlogsIfNeed(true, true, BlogArticleClass.Normal);
                    break;
                case ScreenType.LorlezoProductBarcodeRead:
                    // Both barcode-read screen types, Lorlezo and Lorrotix, show the Lorlezo goods
                    // list with the all key.
                    CChangeLorlezoGoodsList("all");
                    break;
                case ScreenType.LorlezoOfficialBlog:
                    await RefreshBlogsIfNeed(true, false, BlogArticleClass.Blog);
                    break;
                case ScreenType.LorlezoNews:
                    await RefreshBlogsIfNeed(true, false, BlogArticleClass.LorlezoNews);
                    break;
                case ScreenType.LorrotixHome:
                    await ChangeScreenTypeHome();
                    break;
                case ScreenType.LorrotixCollection:
                    await RefreshBlogsIfNeed(true, false, BlogArticleClass.Collection);
                    break;
                case ScreenType.LorrotixLab:
                    await RefreshBlogsIfNeed(true, false, BlogArticleClass.Labo);
                    break;
                case ScreenType.LorrotixNotice:
                    await CategoryTapped(DataManager.CurrentMenuCategoryType);
                    break;
                case ScreenType.LorrotixCoupon:
                    await CategoryTapped(DataManager.CurrentMenuCategoryType);
                    break;
                case ScreenType.LorrotixFavorite:
                    await RefreshBlogsIfNeed(true, true, BlogArticleClass.Normal);
                    break;
                case ScreenType.LorrotixOfficialBlog:
                    await RefreshBlogsIfNeed(true, false, BlogArticleClass.OfficialBlog);
                    break;
                case ScreenType.LorrotixNews:
                    await RefreshBlogsIfNeed(true, false, BlogArticleClass.LorrotixNews);
                    break;
                case ScreenType.LorrotixProductBarcodeRead:
                    CChangeLorlezoGoodsList("all");
                    break;
            }
        }

        /// <summary>
        /// Home screens need nothing beyond the common steps in ChangeScreenType, such as
        /// LoadImagesOnHome, so this only waits 10 ms.
        /// </summary>
        public async Task ChangeScreenTypeHome()
        {
            // 中身なし
            await Task.Delay(10).ConfigureAwait(false);
        }

        /// <summary>
        /// タブ切り替え後のメソッド呼び出し ＞ 会員ページ
        /// </summary>
        /// <returns></returns>
        public async Task ChangeScreenTypeMember()
        {
            // 残高・来店・問い合わせ情報をサーバーから取得
            // ※バーコード取得は別処理
            await RefreshMemberBalance();
            // Restarted only after the balance refresh has finished; ChangeScreenType stopped the
            // timer before calling this.
            await RestartTimerForMember();
        }

        /// <summary>
        /// タブ切り替え後のメソッド呼び出し ＞ 店舗ページ
        /// </summary>
        /// <returns></returns>
        public async Task ChangeScreenTypeShop()
        {
            // 店情報（更新なし）
            var shop = DataManager.SelectedService.ServiceDetail.GetFirstShop();
            // Selects the service's first shop on the map at the display width, then moves the
            // camera to it. GetFirstShop must return a shop, because ShopId is read from it
            // directly.
            MapManager.SelectShopOnMap(shop.ShopId, DataManager.DisplayWidth);
            // 地図カメラ位置
            MapManager.UpdateShopsCameraPosition();
            await Task.Delay(100).ConfigureAwait(false);
        }

        /*--------------*/
        /* サイドメニュー表示 */
        /*--------------*/
        /// <summary>
        /// サイドメニュー一覧内タップを判定させて w/ 各処理に割り振る
        /// </summary>
        /// <param name="screen"></param>
        /// <returns></returns>
        public async Task TapEtcMenuList(CScreen screen)
        {
            // Routing order: the two settings Uris open their pages, and the version-info Uri does
            // nothing. Anything else becomes a tab switch when some tab has the same ScreenType,
            // with the first match winning, and otherwise opens as its own page. Matching uses
            // ScreenType only, so two entries with the same type but different Uris lead to the
            // same tab.
            DataManager.forDebug("ViewModel [ MainPageViewModel ] TapEtcMenuList() Uri : " + screen.Uri);
            DataManager.forDebug("ViewModel [ MainPageViewModel ] TapEtcMenuList() ScreenType : " + screen.ScreenType.ToString());

            // 1. 設定関連
            if (screen.Uri == "settingApp" || screen.Uri == "settingService")
            {
                TapEtcMenuToMoveOtherPage(screen);
            }
            // 2. それ以外（バージョン情報は何もしない）
            else if (screen.Uri != "lorlezoVersionInfo")
            {
                var tabBarIndex = -1;

                // 2-1. ScreenType を基に配列比較をして番号を入手
                int totalCount = ContentManager.ScreensOnTabBar.Count();
                for (int i = 0; i < totalCount; i++)
                {
                    if (ContentManager.ScreensOnTabBar[i].ScreenType == screen.ScreenType)
                    {
                        tabBarIndex = i;
                        break;
                    }
                }
                // 見つかれば、タブを切り替えへ（見つからなければ画面を開く） 
                if (tabBarIndex > -1)
                {
                    // Not forced, so picking the entry of the tab that is already open leaves it
                    // as it is.
                    await TapEtcMenuToChangeTab(tabBarIndex);
                }
                else
                {
                    TapEtcMenuToMoveScreenPage(screen);
                }
            }
        }

        /// <summary>
        /// Side-menu tab switches always go through TabTapped unforced.
        /// </summary>
        private async Task TapEtcMenuToChangeTab(int tabIndex)
        {
            // 強制変更はしない:isForcedChange = false
            await TabTapped(tabIndex, false);
        }

        /// <summary>
        /// Maps each of the two settings Uris to its navigation command. A null command, or one
        /// whose CanExecute is false, posts an error alert with the fixed code 001 on the main
        /// thread instead.
        /// </summary>
        private void TapEtcMenuToMoveOtherPage(CScreen screen)
        {
            DelegateCommand command = null;
            if (screen.Uri == "settingApp")
            {
                command = CommandMoveToSettingAppPage;
            }
            else if (screen.Uri == "settingService")
            {
                command = CommandMoveToSettingServicePage;
            }

            if (command != null && command.CanExecute())
            {
                command.Execute();
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlertAsync(Message.Error, "TapEtcMenuList() 001", "OK");
                });
            }
        }

        /// <summary>
        /// Picks at most one of four commands by ScreenType. In-app screens open through
        /// CommandOpenToMainPageWithoutTabPage with the CScreen, and the chart screen through
        /// CommandMoveToLorlezoKartePage. Social links open in the browser and web pages in a web
        /// view, both through a TrackingInfo carrying the screen's Uri. A type in no group, or a
        /// command whose CanExecute is false, ends in the 002 error alert.
        /// </summary>
        private void TapEtcMenuToMoveScreenPage(CScreen screen)
        {
            // 遷移先のコマンドを決める
            DelegateCommand<CScreen> commandOnScreenPage = null;
            DelegateCommand<TrackingInfo> commandOnWebViewWithTraking = null;
            DelegateCommand<TrackingInfo> commandOnBrowserWithTraking = null;
            DelegateCommand commandKarte = null;
            switch (screen.ScreenType)
            {
                // A. アプリ内の画面
                case ScreenType.ServiceHome:
                case ScreenType.ServiceMember:
                case ScreenType.ServiceArticles:
                case ScreenType.ServiceCoupons:
                case ScreenType.ServiceShops:
                case ScreenType.ServiceShop:
                case ScreenType.ServiceBlogs:
                case ScreenType.LorlezoHome:
                case ScreenType.LorlezoNotice:
                case ScreenType.LorlezoCreate:
                case ScreenType.LorlezoItem:
                case ScreenType.LorlezoCoupon:
                case ScreenType.LorlezoFavorite:
                case ScreenType.LorlezoProductBarcodeRead:
                case ScreenType.LorlezoOfficialBlog:
                case ScreenType.LorlezoNews:
                case ScreenType.LorrotixHome:
                case ScreenType.LorrotixCollection:
                case ScreenType.LorrotixLab:
                case ScreenType.LorrotixNotice:
                case ScreenType.LorrotixCoupon:
                case ScreenType.LorrotixFavorite:
                case ScreenType.LorrotixOfficialBlog:
                case ScreenType.LorrotixNews:
                case ScreenType.LorrotixProductBarcodeRead:
                    commandOnScreenPage = CommandOpenToMainPageWithoutTabPage;
                    break;
                // カルテ
                case ScreenType.LorrotixPrivateChart:
                    commandKarte = CommandMoveToLorlezoKartePage;
                    break;
                // ブラウザで開くもの
                case ScreenType.LorlezoOfficialTwitter:
                case ScreenType.LorlezoCosplayTwitter:
                case ScreenType.LorlezoInstagram:
                case ScreenType.LorlezoFacebook:
                case ScreenType.LorlezoYouTube:
                case ScreenType.LorrotixInstagram:
                case ScreenType.LorrotixFacebook:
                case ScreenType.LorrotixGlamorByAnteTwitter:
                case ScreenType.LorrotixGlamorByAnteLine:
                    commandOnBrowserWithTraking = CommandOpenBrowser;
                    break;
                // B. Webページ
                case ScreenType.WebBlog:
                case ScreenType.WebEvent:
                case ScreenType.WebMenu:
                case ScreenType.WebCatalog:
                case ScreenType.WebOnlineShop:
                case ScreenType.WebResarvation:
                case ScreenType.WebRecruit:
                case ScreenType.WebHomePage:
                case ScreenType.WebSite:
                case ScreenType.WebInfomation:
                case ScreenType.WebRanking:
                case ScreenType.WebFacebook:
                case ScreenType.WebTwitter:
                case ScreenType.WebInstagram:
                case ScreenType.LorlezoShopList:
                case ScreenType.LorlezoLargeOrder:
                case ScreenType.LorlezoShoppingGuide:
                case ScreenType.LorlezoBtHandicraft:
                case ScreenType.LorlezoBtLingerie:
                case ScreenType.LorlezoCompanyProfile:
                case ScreenType.LorlezoRecruit:
                case ScreenType.LorlezoHowToUse:
                case ScreenType.LorlezoTermsOfApp:
                case ScreenType.LorlezoPrivacyPolicy:
                case ScreenType.LorlezoContactUs:
                case ScreenType.LorlezoVersionInfo:
                case ScreenType.LorrotixWeeklyRanking:
                case ScreenType.LorrotixSizeList:
                case ScreenType.LorrotixHowToAttach:
                case ScreenType.LorrotixMaintenance:
                case ScreenType.LorrotixHowToMeasure:
                case ScreenType.LorrotixItemGuide:
                case ScreenType.LorrotixShopList:
                case ScreenType.LorrotixBtHandicraft:
                case ScreenType.LorrotixBtLingerie:
                case ScreenType.LorrotixCompanyProfile:
                case ScreenType.LorrotixRecruit:
                case ScreenType.LorrotixHowToUse:
                case ScreenType.LorrotixTermsOfApp:
                case ScreenType.LorrotixPrivacyPolicy:
                case ScreenType.LorrotixContactUs:
                case ScreenType.LorrotixVersionInfo:
                    commandOnWebViewWithTraking = CommandOpenToWebpage;
                    break;
            }

            DataManager.forDebug("ViewModel [ MainPageViewModel ] TapEtcMenuToMoveScreenPage() ScreenType : " + screen.ScreenType.ToString());
            if (commandOnScreenPage != null && commandOnScreenPage.CanExecute(screen))
            {
                DataManager.forDebug("ViewModel [ MainPageViewModel ] TapEtcMenuToMoveScreenPage() ScreenType : " + screen.ScreenType.ToString());
                // 店舗の場合は先頭の店舗を選択しておく
                if (screen.ScreenType == ScreenType.ServiceShop)
                {
                    // For the single-shop screen, the service's first shop is stored as
                    // DataManager.SelectedShop before the page opens.
                    var shop = DataManager.SelectedService.ServiceDetail.GetFirstShop();
                    DataManager.SelectedShop = shop;
                }
                commandOnScreenPage.Execute(screen);
            }
            else if (commandOnWebViewWithTraking != null)
            {
                // Web and browser openings hand over the screen's Uri inside the TrackingInfo,
                // with OpenOnWebView or OpenOnBrowser as the action, and use the screen type as
                // the tracked screen.
                TrackingInfo trackingInfo = new TrackingInfo(
                   screen.ScreenType,
                   "",
                   TrackingEventAction.OpenOnWebView,
                   screen.Uri,
                   null
                );
                commandOnWebViewWithTraking.Execute(trackingInfo);
            }
            else if (commandOnBrowserWithTraking != null)
            {
                TrackingInfo trackingInfo = new TrackingInfo(
                    screen.ScreenType,
                    "",
                    TrackingEventAction.OpenOnBrowser,
                    screen.Uri,
                    null
                 );
                commandOnBrowserWithTraking.Execute(trackingInfo);
            }
            else if (commandKarte != null && commandKarte.CanExecute())
            {
                commandKarte.Execute();
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlertAsync(Message.Error, "TapEtcMenuList() 002", "OK");
                });
            }
        }

        /*--------------*/
        /* コマンド */
        /*--------------*/
        /// <summary>
        /// タイトル ＞ 会員証
        /// </summary>
        private async void CTapMemberOnTitleAsync()
        {
            // 既に会員証が開かれている場合は何もしない
            if (DataManager.CurrentScreenType == ScreenType.ServiceMember)
            {
                DataManager.forDebug("COMMAND [ MainPageViewModel ] CommandTapMemberOnTitle ---> 会員証タップ 既に会員証が開かれているので何もしない");
                return;
            }

            // IsBusy is the re-entry guard shared with the other title and menu commands. It stays
            // set for one more second after the switch, so taps during that time are ignored.
            if (IsBusy == false)
            {
                IsBusy = true;
                DataManager.forDebug("COMMAND [ MainPageViewModel ] CommandTapMemberOnTitle ---> 会員証タップ IsNotLogin: " + DataManager.IsNotLogin.ToString());
                DataManager.forDebug("COMMAND [ MainPageViewModel ] CommandTapMemberOnTitle ---> 会員証タップ IsV1Login : " + DataManager.IsV1Login.ToString());
                DataManager.forDebug("COMMAND [ MainPageViewModel ] CommandTapMemberOnTitle ---> 会員証タップ IsTrideMemberCheckFromOtherApp: " + DataManager.IsTrideMemberCheckFromOtherApp.ToString());

                // 未ログインで、他アプリからの連携チェックがまだの場合は相手アプリを開く
                if (DataManager.IsNotLogin && !DataManager.IsTrideMemberCheckFromOtherApp)
                {
                    // When not logged in and the other-app check has not been done, the partner
                    // app is opened first, with a code chosen by app flavour and the debug
                    // setting. After a successful open the flag blocks further attempts until a
                    // ClearTrideMemberCheckFromOtherAppFlag message with an empty payload clears
                    // it.
                    bool isDebug = DataManager.AppConfig.Debug;
                    var code = "inte";
                    if (DataManager.AppConfig.IsAppLorrotix)
                    {
                        code = "okd";
                    }
                    // 相手アプリを開く（相手スキームを開く）
                    if (PlatformService.OpenOtherApp(code, isDebug))
                    {
                        DataManager.forDebug("COMMAND [ MainPageViewModel ] CommandTapMemberOnTitle ---> 相手を開けた");
                        DataManager.IsTrideMemberCheckFromOtherApp = true;
                        await DataManager.SaveAsync();
                    }
                    // 相手アプリを開けない
                    else
                    {
                        // Failing to open the partner app is only logged; the member screen still
                        // opens below.
                        DataManager.forDebug("COMMAND [ MainPageViewModel ] CommandTapMemberOnTitle ---> 相手を開けない");
                    }
                }

                // 会員証タブに切り替え
                var screen = ScreenType.ServiceMember;
                // Calls ChangeScreenType directly rather than TabTapped, so the member screen
                // opens even when no tab carries it, and no UriOnTab value changes.
                await ChangeScreenType(screen);
                await Task.Delay(1000);
                IsBusy = false;
            }
        }

        /// <summary>
        /// タイトル ＞ オンラインショップ
        /// </summary>
        private async void CTapOnlineShopOnTitleAsync()
        {
            if (IsBusy == false)
            {
                IsBusy = true;
                // The fresh online-shop screen goes through the normal side-menu routing, so it
                // becomes a tab switch if a tab carries its type.
                await TapEtcMenuList(ScreenOnlineShopOnTitle);
                await Task.Delay(1000);
                IsBusy = false;
            }
        }

        /// <summary>
        /// タイトル ＞ バーコード読み込み
        /// </summary>
        private async void CTapBarcodeReadOnTitleAync()
        {
            if (IsBusy == false)
            {
                IsBusy = true;
                await TapEtcMenuList(ScreenProductBarcodeRead);
                await Task.Delay(1000);
                IsBusy = false;
            }
        }

        private async void CTapCustomButton(string p)
        {
            // Runs only while not busy. The online-shop and member keys run their commands, which
            // set IsBusy themselves. The coupon key opens LorlezoCoupon through TapEtcMenuList and
            // holds IsBusy for 500 ms. Any other key does nothing.
            if (IsBusy == false)
            {
                // オンラインショップ
                if (p == "onlineshop")
                {
                    CommandTapOnlineShopOnTitle.Execute();
                }
                // 会員証
                else if (p == "member")
                {
                    CommandTapMemberOnTitle.Execute();
                }
                // クーポン
                else if (p == "coupon")
                {
                    IsBusy = true;
                    var screen = new CScreen();
                    screen.ScreenType = ScreenType.LorlezoCoupon;
                    await TapEtcMenuList(screen);
                    await Task.Delay(500);
                    IsBusy = false;
                }
            }
        }

        /// <summary>
        /// サービス追加アクション
        /// </summary>
        private async void CTapMenuNewlyAsync()
        {
            // Passes false; CTapMenuServiceNameAsync passes true for a selected service that is
            // not active.
            await ChangeSelectedService(false);
        }

        /// <summary>
        /// サービス追加 OR サービス切り替え アクション
        /// </summary>
        private async void CTapMenuServiceNameAsync()
        {
            // Three cases in order: a selected service that is not active goes to
            // ChangeSelectedService(true). Otherwise, any registered service opens the
            // service-select page, and with no services the add page opens.
            DataManager.forDebug("COMMAND [ MainPageViewModel ] CTapMenuServiceNameAsync ServiceId : " + DataManager.SelectedServiceId.ToString(), true);
            // サービス選択中（新着から戻る。選択中のサービスを表示中ならサービス選択画面へ）
            if (DataManager.SelectedServiceId > -1 && !DataManager.IsServiceActive)
            {
                await ChangeSelectedService(true);
            }
            // サービス追加済み
            else if (DataManager.Services.Count > 0)
            {
                // サービス選択画面へ
                if (CommandTapServiceSelect.CanExecute()) { CommandTapServiceSelect.Execute(); }
            }
            // サービス追加なし
            else
            {
                if (CommandTapServiceAddPage.CanExecute()) { CommandTapServiceAddPage.Execute(); }
            }
        }

        /// <summary>
        /// タブ切り替え
        /// </summary>
        /// <param name="p"></param>
        private async void CTapTabAsync(String p)
        {
            // The command parameter is the tab index as text. int.Parse throws FormatException for
            // non-numeric input, and the index must also be in range for TabTapped.
            int tabIndex = int.Parse(p);
            // 強制切り替えはしない（既に選択されてるタブはもう一度選択しても切り替えなし）
            await TabTapped(tabIndex, false);
        }

        private async void CTapEtcMenuList(CScreen screen)
        {
            // Side-menu taps keep IsBusy set for two seconds after routing, longer than the one
            // second used by the title buttons.
            if (IsBusy == false)
            {
                IsBusy = true;
                await TapEtcMenuList(screen);
                await Task.Delay(2000);
                IsBusy = false;
            }
        }

        #region ポップアップ
        /// <summary>
        /// ポップアップを非表示
        /// </summary>
        private void CHidePopup()
        {
            // Hides the ordinary popup and the expiry alert together, since this one command
            // serves both.
            IsVisiblePopup = false;
            IsVisiblePopupForDiskExpire = false;
        }

        /// <summary>
        /// ポップアップの詳細を開く
        /// </summary>
        /// <param name="p"></param>
        private void COpenPopupDetail(String p)
        {
            DataManager.forDebug("COMMAND [ MainPageViewModel ] COpenPopupDetail : " + p);
            // Does nothing for a null or empty Uri. Otherwise both popups are hidden before the
            // web view opens, with a tag under the popup section and the Uri as the target.
            if (!string.IsNullOrEmpty(p))
            {
                TrackingInfo trackingInfo = new TrackingInfo(
                    null,
                    TrackingManager.OtherPopup00,
                    TrackingEventAction.OpenOnWebView,
                    p,
                    null
                 );
                // ポップアップをオフにして
                IsVisiblePopup = false;
                IsVisiblePopupForDiskExpire = false;
                // Webに飛ばす
                CommandOpenToWebpage.Execute(trackingInfo);
            }
        }
        #endregion

        /// <summary>
        /// 初回ログイン時に通知設定を促すアラート表示 > デバイス設定に遷移
        /// </summary>
        private async void CMoveToDevSettingsAsync()
        {
            // The path asks Prism for DevSettingsPage wrapped in a NavigationPage, which
            // OpenModalView then shows over the main page.
            await OpenModalView("NavigationPage/DevSettingsPage");
        }
    }
}
