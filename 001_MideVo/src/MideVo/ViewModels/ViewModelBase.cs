/*
 * Base view model for the Prism pages: the constructor stores the injected services, builds the
 * tracking, content and map managers from DataManager's current selection, and wires each
 * navigation, web, phone and withdrawal command to a small helper. Navigation goes through two
 * helpers: OpenNavigationView pushes onto the current stack, while OpenModalView opens modally,
 * and a "NavigationPage/" prefix wraps the target in its own navigation stack. API failures from
 * the withdrawal and migration flows go to DidGetApiErrorReslutAsync, which shows the message on
 * the UI thread and, for three logout results, clears and saves DataManager and restarts at the
 * login page. DataManager is the shared state read and written throughout: selected service,
 * member number, alert flag and saved settings.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FenmeTra;
using MideVo.Models;
using MideVo.Utilities;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace MideVo.ViewModels
{
    /// <summary>
    /// 全ビューモデルの基底クラス。サービス、共通の状態、画面遷移のコマンド、ダイアログを持つ。
    /// メイン画面系（MainPage / MainPageWithoutTab / MainPageOnlyShops）のコンテンツ処理は ViewModelBase.Main.cs。
    /// </summary>
    public partial class ViewModelBase : BindableBase, INavigationAware, IDestructible
    {
        //--------
        // サービスI/F
        //--------
        protected INavigationService NavigationService { get; }
        protected IPageDialogService PageDialogService { get; }
        /// <summary>
        /// Unlike the two protected get-only services above, these are public and settable, so
        /// bindings or subclasses can read or replace them after construction.
        /// </summary>
        public IPlatformService PlatformService { get; set; }
        public IDataManager DataManager { get; set; }
        public IGoogleAnalytics GoogleAnalytics { get; set; }
        // 必要なビューモデルだけが自分のコンストラクタで設定する
        public IPermissionService PermissionService { get; set; }
        public IBarcodeService BarcodeService { get; set; }

        /// <summary>
        /// These three managers are created fresh in each constructor from the DataManager state at
        /// that moment, so every view model instance has its own set.
        /// </summary>
        public TrackingManager TrackingManager { get; set; }
        public MainContentManager ContentManager { get; set; }
        public MapManager MapManager { get; set; }

        //--------
        // 共通の状態
        //--------
        private string _title = "";
        /// <summary>
        /// Raises PropertyChanged through SetProperty, so bound page titles update when a subclass
        /// assigns it.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }
        // Android は標準のナビゲーションバーを隠して NavigationBarNormal（48 + 線1）を描く
        public GridLength HeightOfNavigationBar { get; } = new GridLength(Device.RuntimePlatform == Device.Android ? 49 : 0);

        // 連続タップ防止
        public bool IsBusy { get; set; }
        private bool _isActivityIndicator;
        public bool IsActivityIndicator
        {
            get { return _isActivityIndicator; }
            set { SetProperty(ref _isActivityIndicator, value); }
        }
        /// <summary>
        /// Read through to DataManager on every get and never raises PropertyChanged, so a binding
        /// only sees a new value when something else forces a refresh.
        /// </summary>
        public bool IsServiceActive
        {
            get { return DataManager.IsServiceActive; }
        }
        // メッセージ登録済みか（二重登録防止）
        public bool IsLoadSubscribeMessage { get; set; }

        // フォームでの問い合わせ（LorlezoAuthenticationPage）
        public TrackingInfo TrackingInfoWebURL1
        {
            // Builds a new TrackingInfo on every read, with no screen type, the fixed event label
            // from TrackingManager and WebURL1 from the app config as the event value.
            get { return new TrackingInfo(null, TrackingManager.OtherWebSite01, TrackingEventAction.OpenOnWebView, DataManager.AppConfig.WebURL1); }
        }

        /*--------*/
        /* 画面遷移コマンド */
        /*--------*/
        public DelegateCommand CommandBackNavigation { get; private set; }
        public DelegateCommand CommandCloseModal { get; private set; }
        // 遷移先が決まる前の仮の値（呼び出し側が必ず置き換える）
        public DelegateCommand CommandUnknown { get; private set; }
        public DelegateCommand CommandMoveToMainPage { get; private set; }
        public DelegateCommand CommandMoveToGuideIdPage { get; private set; }
        public DelegateCommand CommandMoveToGuideIdFromV1Page { get; private set; }
        public DelegateCommand CommandMoveToGuidePushPage { get; private set; }
        public DelegateCommand CommandMoveToGuidePosPage { get; private set; }
        public DelegateCommand CommandMoveToServiceAddPage { get; private set; }
        public DelegateCommand CommandMoveToServiceAddBarcodePage { get; private set; }
        public DelegateCommand<string> CommandMoveToServiceAddPinPage { get; private set; }
        public DelegateCommand<Dictionary<string, string>> CommandMoveToMemberEditPage { get; private set; }
        public DelegateCommand<string> CommandMoveToReminderPage { get; private set; }
        public DelegateCommand CommandMoveToReminderResetCodePage { get; private set; }
        public DelegateCommand CommandMoveToSettingAppPage { get; private set; }
        public DelegateCommand CommandMoveToSettingServicePage { get; private set; }
        public DelegateCommand CommandMoveToFollowSelectPage { get; private set; }
        public DelegateCommand CommandMoveToPointHistoryPage { get; private set; }
        public DelegateCommand CommandTapServiceSelect { get; private set; }
        public DelegateCommand CommandTapServiceAddPage { get; private set; }
        public DelegateCommand<CScreen> CommandOpenToMainPageWithoutTabPage { get; private set; }
        public DelegateCommand<string> CommandMoveToLorlezoAuthenticationPage { get; private set; }
        public DelegateCommand<string> CommandMoveToLorlezoTermsPage { get; private set; }
        public DelegateCommand CommandMoveToLorlezoChangeoverSelectPage { get; private set; }
        public DelegateCommand CommandMoveToLorlezoMemberEditPage { get; private set; }
        public DelegateCommand CommandMoveToLorlezoPointDetailPage { get; private set; }
        public DelegateCommand CommandMoveToLorlezoPurchaseHistoryPage { get; private set; }
        public DelegateCommand CommandMoveToLorlezoWithdrawPage { get; private set; }
        public DelegateCommand CommandMoveToLorlezoKartePage { get; private set; }
        public DelegateCommand<string> CommandMoveToLorlezoBlogThemeSelectPage { get; private set; }

        /*--------*/
        /* Web・ブラウザ・電話 */
        /*--------*/
        public DelegateCommand<TrackingInfo> CommandOpenToWebpage { get; private set; }
        public DelegateCommand<string> CommandOpenToWebpageWithUri { get; private set; }
        public DelegateCommand<TrackingInfo> CommandOpenBrowser { get; private set; }
        public DelegateCommand CommandOpenToRule { get; private set; }
        public DelegateCommand CommandOpenToQA { get; private set; }
        public DelegateCommand CommandOpenToCopyright { get; private set; }
        public DelegateCommand<string> CommandTapCallTel { get; private set; }

        /*--------*/
        /* 退会 */
        /*--------*/
        public DelegateCommand CommandDeleteAppUser { get; private set; }
        public DelegateCommand CommandDeleteServiceMember { get; private set; }

        public ViewModelBase(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics)
        {
            NavigationService = navigationService;
            PageDialogService = pageDialogService;
            PlatformService = platformService;
            DataManager = dataManager;
            GoogleAnalytics = googleAnalytics;

            // The tracking flag and member number are read here, once, when the view model is
            // built.
            TrackingManager = new TrackingManager(DataManager.AppConfig.IsAppLorrotix, DataManager.SelectedService.MemberNumber);
            ContentManager = new MainContentManager();
            MapManager = new MapManager(DataManager.SelectedService.ServiceDetail.ShopGroups);
            // SelectShopOnMap はこのインスタンスに値を写すので、以後の選択もそのまま表示される
            SelectedShop = MapManager.SelectedShopOnMap;

            // 遷移（モーダルは NavigationPage ごと開き、その中で push できるようにする）
            CommandBackNavigation = new DelegateCommand(async () => await NavigationService.GoBackAsync());
            // Passing true for modal navigation pops the whole modal (and the NavigationPage
            // opened with it) rather than one page inside it, animated.
            CommandCloseModal = new DelegateCommand(async () => await NavigationService.GoBackAsync(null, true, true));
            CommandUnknown = new DelegateCommand(() => { });
            // The leading "/" makes this an absolute navigation, so the existing stack is replaced
            // by a new NavigationPage rooted at MainPage.
            CommandMoveToMainPage = new DelegateCommand(async () => await NavigationService.NavigateAsync("/NavigationPage/MainPage"));
            CommandMoveToGuideIdPage = new DelegateCommand(async () => await OpenNavigationView("GuideIdPage"));
            CommandMoveToGuideIdFromV1Page = new DelegateCommand(async () => await OpenNavigationView("GuideIdFromV1Page"));
            CommandMoveToGuidePushPage = new DelegateCommand(async () => await OpenNavigationView("GuidePushPage"));
            CommandMoveToGuidePosPage = new DelegateCommand(async () => await OpenNavigationView("GuidePosPage"));
            CommandMoveToServiceAddPage = new DelegateCommand(async () => await OpenNavigationView("ServiceAddPage"));
            CommandMoveToServiceAddBarcodePage = new DelegateCommand(async () => await OpenModalView("NavigationPage/ServiceAddBarcodePage"));
            // The scanned code is appended as a query value; for scannedCode "123" the target
            // becomes "ServiceAddPinPage?scannedCardBarcode=123", which the pin page reads as its
            // navigation parameter.
            CommandMoveToServiceAddPinPage = new DelegateCommand<string>(async (scannedCode) => await OpenNavigationView("ServiceAddPinPage?scannedCardBarcode=" + scannedCode));
            // Commands whose logic needs branching or parameter building point at the private
            // C-prefixed methods below instead of inline lambdas.
            CommandMoveToMemberEditPage = new DelegateCommand<Dictionary<string, string>>(CMoveToMemberEditPage);
            CommandMoveToReminderPage = new DelegateCommand<string>(async (from) => await OpenModalView("NavigationPage/ReminderPage?from=" + from));
            CommandMoveToReminderResetCodePage = new DelegateCommand(async () => await OpenNavigationView("ReminderResetCodePage"));
            CommandMoveToSettingAppPage = new DelegateCommand(async () => await OpenModalView("NavigationPage/SettingAppPage"));
            CommandMoveToSettingServicePage = new DelegateCommand(async () => await OpenModalView("NavigationPage/SettingServicePage"));
            CommandMoveToFollowSelectPage = new DelegateCommand(async () => await OpenModalView("NavigationPage/FollowSelectPage"));
            CommandMoveToPointHistoryPage = new DelegateCommand(async () => await OpenNavigationView("PointHistoryPage"));
            CommandTapServiceSelect = new DelegateCommand(async () => await OpenModalView("NavigationPage/ServiceSelectPage"));
            CommandTapServiceAddPage = new DelegateCommand(async () => await OpenModalView("NavigationPage/ServiceAddPage?isOpenModal=true"));
            CommandOpenToMainPageWithoutTabPage = new DelegateCommand<CScreen>(COpenToMainPageWithoutTabPage);
            CommandMoveToLorlezoAuthenticationPage = new DelegateCommand<string>(CMoveToLorlezoAuthenticationPage);
            CommandMoveToLorlezoTermsPage = new DelegateCommand<string>(async (nextPage) => await OpenModalView("NavigationPage/LorlezoTermsPage?nextPage=" + nextPage));
            CommandMoveToLorlezoChangeoverSelectPage = new DelegateCommand(async () => await OpenNavigationView("LorlezoChangeoverSelectPage"));
            CommandMoveToLorlezoMemberEditPage = new DelegateCommand(CMoveToLorlezoMemberEditPage);
            CommandMoveToLorlezoPointDetailPage = new DelegateCommand(async () => await OpenNavigationView("LorlezoPointDetailPage"));
            CommandMoveToLorlezoPurchaseHistoryPage = new DelegateCommand(async () => await OpenNavigationView("LorlezoPurchaseHistoryPage"));
            CommandMoveToLorlezoWithdrawPage = new DelegateCommand(async () => await OpenModalView("NavigationPage/LorlezoWithdrawPage"));
            CommandMoveToLorlezoKartePage = new DelegateCommand(async () => await OpenModalView("NavigationPage/LorlezoKartePage"));
            CommandMoveToLorlezoBlogThemeSelectPage = new DelegateCommand<string>(async (type) => await OpenModalView("NavigationPage/LorlezoBlogThemeSelectPage?type=" + type));

            // Web・ブラウザ・電話
            CommandOpenToWebpage = new DelegateCommand<TrackingInfo>(COpenToWebpage);
            // Wraps a bare URI into a TrackingInfo stamped with the current screen type and an
            // empty label, then reuses the same path as CommandOpenToWebpage, including the
            // tracking check.
            CommandOpenToWebpageWithUri = new DelegateCommand<string>((uri) => COpenToWebpage(new TrackingInfo(DataManager.CurrentScreenType, "", TrackingEventAction.OpenOnWebView, uri)));
            CommandOpenBrowser = new DelegateCommand<TrackingInfo>(COpenBrowser);
            // These three open fixed config URLs by pushing onto the current stack, unlike
            // CommandOpenToWebpage, which opens a modal.
            CommandOpenToRule = new DelegateCommand(async () => await OpenWebpageWithoutFunc(DataManager.AppConfig.WebURL0));
            CommandOpenToQA = new DelegateCommand(async () => await OpenWebpageWithoutFunc(DataManager.AppConfig.WebURL3));
            CommandOpenToCopyright = new DelegateCommand(async () => await OpenWebpageWithoutFunc(DataManager.AppConfig.WebURL9));
            // Dialling is delegated entirely to the platform service; the number is passed through
            // unchanged.
            CommandTapCallTel = new DelegateCommand<string>((tel) => PlatformService.Dial(tel));

            // 退会
            CommandDeleteAppUser = new DelegateCommand(CDeleteAppUser);
            CommandDeleteServiceMember = new DelegateCommand(CDeleteServiceMember);

            // Called after every command above has been assigned, so whatever it sets up can rely
            // on them.
            CreateCommandsForContents();
        }

        //---------------------------------------------------------------
        // 画面遷移のライフサイクル
        //---------------------------------------------------------------
        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Empty so that subclasses override only the lifecycle hooks they need; Prism calls these
        /// on every navigation to or from the page.
        /// </summary>
        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// 破棄時：会員証のタイマーを止める
        /// </summary>
        public virtual void Destroy()
        {
            // Subclasses that override Destroy should call this base version, or the membership
            // card timer flag stays set after the page is torn down.
            IsTimerRunning = false;
        }

        /// <summary>
        /// 共通のメッセージ登録（ブログのテーマ選択画面からの再読み込み）
        /// </summary>
        public virtual void SubscribeMessage()
        {
            // The flag is set before subscribing so callers can check it and avoid a second
            // Subscribe, which would register the handler twice and refresh twice per message.
            IsLoadSubscribeMessage = true;
            // テーマは選択画面が DataManager に保存済みなので、表示中のブログを取り直すだけ
            MessagingCenter.Subscribe<string>(this, "RefreshBlogForSelectingTheme", async (themes) =>
            {
                // The string payload is not used; the refresh reads the favourite flag and article
                // class that DataManager already holds.
                await RefreshBlogs(true, DataManager.IsCurrentBlogTypeFav, DataManager.CurrentBlogArticleClass);
            });
        }

        public virtual void UnsubscribeMessage()
        {
            // Subscriptions are keyed by this instance, so this removes only this view model's
            // handler and leaves other instances subscribed.
            MessagingCenter.Unsubscribe<string>(this, "RefreshBlogForSelectingTheme");
            IsLoadSubscribeMessage = false;
        }

        //---------------------------------------------------------------
        // ダイアログ
        //---------------------------------------------------------------
        public Task DisplayAlertAsync(string title, string message, string cancel)
        {
            // Thin pass-through so subclasses and the helpers below share one dialog path.
            return PageDialogService.DisplayAlertAsync(title, message, cancel);
        }

        /// <summary>
        /// 答え（はい = true）を返すだけ。はい／いいえの処理は呼び出し側が答えを見て実行する。
        /// </summary>
        public Task<bool> DisplayAlertAsyncYesNo(string title, string message, string accept, string cancel, DelegateFunc funcTapAlertYes, DelegateFunc funcTapAlertNo)
        {
            // Marks a dialog as open in shared state; the flag is cleared again by TapAlertNo or
            // TapDeleteServiceMemberYes, so callers must route both answers to one of them.
            DataManager.IsDisplayAlert = true;
            // The task completes with true when the accept button is tapped and false for cancel.
            return PageDialogService.DisplayAlertAsync(title, message, accept, cancel);
        }

        /// <summary>
        /// Clears the alert flag set by DisplayAlertAsyncYesNo; this is also the handler used for
        /// the "no" answer.
        /// </summary>
        public void TapAlertNo()
        {
            DataManager.IsDisplayAlert = false;
        }

        /// <summary>
        /// APIエラーのメッセージを表示する。ログアウトを伝える結果（退会済み・認証失敗・他端末ログイン）は
        /// 閉じた後に保存内容を消してログイン画面へ戻る。表示は UI スレッドに任せ、待たずに戻る。
        /// </summary>
        public Task DidGetApiErrorReslutAsync(Result result, bool isDisplayResultMessage = false)
        {
            // The message text is resolved here, before dispatching, so only the display and
            // logout run on the UI thread.
            string message = Message.MessageWithResult(result);
            // Dispatching lets this be called from a background continuation (for example after
            // ConfigureAwait(false)) without touching the UI off the main thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await DisplayAlertAsync("", message, "OK");
                // Only these three results log out; any other failure shows the message and leaves
                // the session as it is.
                if (result == Result.Withdrawal || result == Result.TokenInvalid || result == Result.OtherLogin)
                {
                    await LogoutAsync();
                }
            });
            // Returns an already completed task, so an awaiting caller resumes before the user has
            // closed the alert and before any logout has run.
            return Task.CompletedTask;
        }

        //---------------------------------------------------------------
        // 画面遷移
        //---------------------------------------------------------------
        /// <summary>
        /// 今のナビゲーションに push する
        /// </summary>
        public async Task OpenNavigationView(string uri)
        {
            // A relative URI here pushes onto the current navigation stack; a "/"-prefixed one
            // would reset it.
            await NavigationService.NavigateAsync(uri);
        }

        /// <summary>
        /// モーダルで開く（"NavigationPage/X" なら X を根にしたナビゲーションごと）
        /// </summary>
        public async Task OpenModalView(string uri)
        {
            // Both flags set to true: modal navigation and animation; no navigation parameters are
            // passed, so any values must travel in the query string.
            await NavigationService.NavigateAsync(uri, null, true, true);
        }

        private async Task OpenWebpageWithoutFunc(string uri)
        {
            // The URL is escaped so its own reserved characters do not break the outer query
            // string; for example "a b&c" is sent as "a%20b%26c" and arrives whole as the uri
            // parameter.
            await OpenNavigationView("WebPageWithoutFunc?uri=" + Uri.EscapeDataString(uri));
        }

        private async void CMoveToMemberEditPage(Dictionary<string, string> parameters)
        {
            var navigationParameters = new NavigationParameters();
            // Each dictionary entry becomes one navigation parameter; the dictionary must not be
            // null, since foreach on null throws.
            foreach (var parameter in parameters)
            {
                navigationParameters.Add(parameter.Key, parameter.Value);
            }
            // Opens MemberEditPage modally inside its own NavigationPage, so the edit flow can
            // push further pages and be closed as one unit.
            await NavigationService.NavigateAsync("NavigationPage/MemberEditPage", navigationParameters, true, true);
        }

        /// <summary>
        /// 会員証からのログイン（"justLogin"）はモーダル、移行（"fromCard" など）は規約からの流れに push する
        /// </summary>
        private async void CMoveToLorlezoAuthenticationPage(string from)
        {
            // Exact, case-sensitive match; any other value, including null, takes the push path,
            // and null yields "from=" with an empty value.
            if (from == "justLogin")
            {
                await OpenModalView("NavigationPage/LorlezoAuthenticationPage?from=" + from);
            }
            else
            {
                await OpenNavigationView("LorlezoAuthenticationPage?from=" + from);
            }
        }

        /// <summary>
        /// 会員番号があれば登録済みの情報変更（閉じるボタンのモーダル）、なければ登録の流れの続き（push）
        /// </summary>
        private async void CMoveToLorlezoMemberEditPage()
        {
            // A null or empty member number means the user is not yet registered for the selected
            // service; TapDeleteServiceMemberYes sets it to "" so the next visit after withdrawal
            // takes this branch.
            if (string.IsNullOrEmpty(DataManager.SelectedService.MemberNumber))
            {
                await OpenNavigationView("LorlezoMemberEditPage?mode=register");
            }
            else
            {
                await OpenModalView("NavigationPage/LorlezoMemberEditPage?mode=edit");
            }
        }

        /// <summary>
        /// 店舗画面は選択中の店舗（DataManager.SelectedShop）を開く
        /// </summary>
        private async void COpenToMainPageWithoutTabPage(CScreen screen)
        {
            // The enum is sent as its integer value, so the receiving page must cast it back; only
            // the ServiceShop screen adds a second parameter.
            string uri = "NavigationPage/MainPageWithoutTab?screenType=" + (int)screen.ScreenType;
            if (screen.ScreenType == ScreenType.ServiceShop)
            {
                // Assumes DataManager.SelectedShop is set before a shop screen is opened.
                uri += "&shopId=" + DataManager.SelectedShop.ShopId;
            }
            await OpenModalView(uri);
        }

        /// <summary>
        /// URL（EventValue）をアプリ内の WebPage で開く
        /// </summary>
        private async void COpenToWebpage(TrackingInfo trackingInfo)
        {
            // Tracking is sent before the page opens, and only for the Lorlezo service, per
            // SendTrackingIfLorlezo.
            SendTrackingIfLorlezo(trackingInfo);
            await OpenModalView("NavigationPage/WebPage?uri=" + Uri.EscapeDataString(trackingInfo.EventValue));
        }

        /// <summary>
        /// URL（EventValue）を外部ブラウザで開く
        /// </summary>
        private async void COpenBrowser(TrackingInfo trackingInfo)
        {
            // A string that is not an absolute URI, such as one without a scheme, stops here: the
            // user sees the invalid-URI message and no tracking is sent.
            if (!Uri.TryCreate(trackingInfo.EventValue, UriKind.Absolute, out Uri uri))
            {
                await DisplayAlertAsync("", Message.UriInvalid, "OK");
                return;
            }
            SendTrackingIfLorlezo(trackingInfo);
            // The parsed Uri, not the raw string, is handed to the platform browser.
            PlatformService.BrowserOpen(uri);
        }

        protected void SendTrackingIfLorlezo(TrackingInfo trackingInfo)
        {
            // Only the service flag gates tracking here; TapDeleteServiceMemberYes calls
            // SendTrackingInfo directly and does not pass through this check.
            if (DataManager.AppConfig.IsServiceLorlezo)
            {
                TrackingManager.SendTrackingInfo(trackingInfo);
            }
        }

        //---------------------------------------------------------------
        // ログイン・退会
        //---------------------------------------------------------------
        /// <summary>
        /// 保存内容を消してログイン画面からやり直す
        /// </summary>
        private async Task LogoutAsync()
        {
            // Clear then SaveAsync persists the empty state, so a restart also begins logged out.
            DataManager.Clear();
            await DataManager.SaveAsync();
            // Absolute navigation replaces the whole stack, so the back button cannot return to
            // pages from the old session.
            await NavigationService.NavigateAsync("/NavigationPage/LoginPage");
        }

        /// <summary>
        /// 全てのサービスから退会（アプリのユーザーを削除）
        /// </summary>
        private async void CDeleteAppUser()
        {
            // Logout happens only on success; on failure the error path decides, and the three
            // logout results log out from there after the alert closes.
            Result result = await DataManager.User.DeleteUserAsync();
            if (result != Result.Success)
            {
                await DidGetApiErrorReslutAsync(result);
                return;
            }
            await LogoutAsync();
        }

        private async void CDeleteServiceMember()
        {
            // The two delegates are passed along, but the branch below is what runs the chosen
            // handler; true means the user tapped the withdraw button.
            if (await DisplayAlertAsyncYesNo("", "退会しますか。退会するとすべてのポイントは失効します。", "退会する", "キャンセル", TapDeleteServiceMemberYes, TapAlertNo))
            {
                TapDeleteServiceMemberYes();
            }
            else
            {
                TapAlertNo();
            }
        }

        /// <summary>
        /// 退会の実行（LorlezoWithdrawPage：選択中サービスの会員を退会して未ログインに戻る）
        /// </summary>
        public virtual async void TapDeleteServiceMemberYes()
        {
            // Cleared first so the alert flag is reset even if the API call fails.
            DataManager.IsDisplayAlert = false;
            Result result = await DataManager.SelectedService.Member.DeleteMemberAsync();
            if (result != Result.Success)
            {
                await DidGetApiErrorReslutAsync(result);
                return;
            }
            // The withdrawal event is sent only after the server confirmed success.
            TrackingManager.SendTrackingInfo(new TrackingInfo(null, TrackingManager.OtherMemberWithdraw, TrackingEventAction.MemberWithdraw));
            // Emptying the member number and saving marks the service as not logged in, both in
            // memory and in storage.
            DataManager.SelectedService.MemberNumber = "";
            await DataManager.SaveAsync();
            // Closes the modal withdrawal flow the user came from.
            CommandCloseModal.Execute();
        }

        /// <summary>
        /// V1 の情報が移行済みだった場合：V1 のカードキーで V2 にログインし、一覧に戻る
        /// </summary>
        public async Task V1AuthenticateAlreadyMigratedAsync(string cardKey, string cardSecret)
        {
            // int.Parse throws on a non-numeric card key or one outside the int range; the
            // exception is not caught here and reaches the caller's await.
            Result result = await DataManager.User.AuthenticateUserV1ToV2Async(int.Parse(cardKey), cardSecret).ConfigureAwait(false);
            if (result == Result.Success)
            {
                // Runs only if the V1 login succeeded; whichever call fails first is the result
                // reported below.
                result = await DataManager.SelectedService.GetServiceWithServiceId(DataManager.SelectedServiceId, false).ConfigureAwait(false);
            }
            if (result != Result.Success)
            {
                await DidGetApiErrorReslutAsync(result);
                return;
            }
            await DataManager.SaveAsync();
            // Tells the main page to reload with the newly authenticated service; the empty string
            // is only the sender value.
            MessagingCenter.Send<string>("", "RefreshMainPage");
            // ConfigureAwait(false) above means this code may be on a background thread, so
            // closing the modal is posted back to the main thread.
            Device.BeginInvokeOnMainThread(() => CommandCloseModal.Execute());
        }
    }
}
