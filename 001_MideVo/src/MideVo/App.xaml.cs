/*
 * Start the Prism application. RegisterTypes adds one shared IDataManager and every navigable page
 * to the container, while OnInitialized only loads the XAML and subscribes to platform messages.
 * The first screen therefore comes from OpenFirstPage for a normal or push launch, or from
 * OpenForOtherAppPage for a URL-scheme launch. DataManager and PlatformService are resolved on
 * each use, so every method and handler shares the same data. Push data from a launch and from a
 * tap while running both pass through ArticleDetailPage, which turns it into a detail page URI or
 * null.
 */
using System;
using System.Collections.Generic;
using Prism;
using Prism.Ioc;
using Prism.Services;
using Prism.Unity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FenmeTra;
using MideVo.Models;
using MideVo.Utilities;
using MideVo.ViewModels;
using MideVo.Views;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace MideVo
{
    public partial class App : PrismApplication
    {
        public App(IPlatformInitializer initializer) : base(initializer)
        {
        }

        /// <summary>
        /// 初期化 (最初の画面は OpenFirstPage / OpenForOtherAppPage で開く)
        /// </summary>
        protected override void OnInitialized()
        {
            InitializeComponent();
            SubscribeMessage();
        }

        /// <summary>
        /// コンテナ・画面の登録
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // 画面間で受け渡す値を持つため、アプリで1つ
            containerRegistry.RegisterSingleton<IDataManager, DataManager>();

            // Each page is registered under its class name, which is the key used in navigation
            // URIs such as those built in OpenFirstPage and ArticleDetailPage; renaming a class
            // changes its key.
            containerRegistry.RegisterForNavigation<NavigationPage>();
            containerRegistry.RegisterForNavigation<MainPage>();
            containerRegistry.RegisterForNavigation<MainPageWithoutTab>();
            containerRegistry.RegisterForNavigation<MainPageOnlyShops>();
            containerRegistry.RegisterForNavigation<LoginPage>();
            containerRegistry.RegisterForNavigation<GuideIdPage>();
            containerRegistry.RegisterForNavigation<GuideIdFromV1Page>();
            containerRegistry.RegisterForNavigation<GuidePushPage>();
            containerRegistry.RegisterForNavigation<GuidePosPage>();
            containerRegistry.RegisterForNavigation<ServiceAddPage>();
            containerRegistry.RegisterForNavigation<ServiceAddBarcodePage>();
            containerRegistry.RegisterForNavigation<ServiceAddPinPage>();
            containerRegistry.RegisterForNavigation<ServiceSelectPage>();
            containerRegistry.RegisterForNavigation<ServiceMemberDeletePage>();
            containerRegistry.RegisterForNavigation<MemberEditPage>();
            containerRegistry.RegisterForNavigation<MemberEditSelectionPage>();
            containerRegistry.RegisterForNavigation<MemberEditConfirmPage>();
            containerRegistry.RegisterForNavigation<ReminderPage>();
            containerRegistry.RegisterForNavigation<ReminderResetCodePage>();
            containerRegistry.RegisterForNavigation<SettingAppPage>();
            containerRegistry.RegisterForNavigation<SettingAppEmailPage>();
            containerRegistry.RegisterForNavigation<SettingServicePage>();
            containerRegistry.RegisterForNavigation<FollowSelectPage>();
            containerRegistry.RegisterForNavigation<PointHistoryPage>();
            containerRegistry.RegisterForNavigation<NewsDetailPage>();
            containerRegistry.RegisterForNavigation<CouponDetailPage>();
            // These two use explicit keys whose case differs from the class names, so URIs must
            // say WebPage and WebPageWithoutFunc.
            containerRegistry.RegisterForNavigation<Webpage>("WebPage");
            containerRegistry.RegisterForNavigation<WebpageWithoutFunc>("WebPageWithoutFunc");
            containerRegistry.RegisterForNavigation<ForOtherAppPage>();
            containerRegistry.RegisterForNavigation<DevSettingsPage>();
            containerRegistry.RegisterForNavigation<LorlezoAuthenticationPage>();
            containerRegistry.RegisterForNavigation<LorlezoTermsPage>();
            containerRegistry.RegisterForNavigation<LorlezoChangeoverSelectPage>();
            containerRegistry.RegisterForNavigation<LorlezoMemberEditPage>();
            containerRegistry.RegisterForNavigation<LorlezoMemberEditConfirmPage>();
            containerRegistry.RegisterForNavigation<LorlezoWithdrawPage>();
            containerRegistry.RegisterForNavigation<LorlezoCouponDetailPage>();
            containerRegistry.RegisterForNavigation<LorlezoBlogThemeSelectPage>();
            containerRegistry.RegisterForNavigation<LorlezoPurchaseHistoryPage>();
            containerRegistry.RegisterForNavigation<LorlezoPurchaseHistoryDetailPage>();
            containerRegistry.RegisterForNavigation<LorlezoPointDetailPage>();
            containerRegistry.RegisterForNavigation<LorlezoKartePage>();
            containerRegistry.RegisterForNavigation<LorlezoKarteSelectPage>();
        }

        private IDataManager DataManager => Container.Resolve<IDataManager>();

        private IPlatformService PlatformService => Container.Resolve<IPlatformService>();

        /// <summary>
        /// 最初の画面を開く
        /// </summary>
        /// <param name="pushInfo">通知の情報 {articleId, cmd, url, articleType, filename, expire} (通知からでなければすべて "")</param>
        public async void OpenFirstPage(string[] pushInfo)
        {
            // Load runs before any read of User, so the checks below see what it restored.
            DataManager.Load();
            DataManager.DisplayWidth = PlatformService.DisplayWidth;
            // 起動後最初のトラッキングを Boot にする
            PlatformService.ClearIsAppBootTrue();

            // アプリのユーザーがまだいなければログイン(新規登録)
            if (string.IsNullOrEmpty(DataManager.User.AccessToken))
            {
                // The leading slash makes this navigation absolute, so it replaces the whole
                // stack. Push data is not used until a user exists.
                await NavigationService.NavigateAsync("/NavigationPage/LoginPage");
                return;
            }

            // 通知をタップして起動したときは記事の詳細
            string detailPage = ArticleDetailPage(pushInfo);
            if (detailPage != null)
            {
                // detailPage already holds a query string, so direct is appended with &. For
                // example, NewsDetailPage?filename=n1.json&frompush=1 becomes
                // NewsDetailPage?filename=n1.json&frompush=1&direct=1, opened as the root inside a
                // new NavigationPage.
                await NavigationService.NavigateAsync("/NavigationPage/" + detailPage + "&direct=1");
                return;
            }

            await NavigationService.NavigateAsync("/NavigationPage/MainPage");
        }

        /// <summary>
        /// 他アプリ(URLスキーム)から起動されたときの画面
        /// </summary>
        public async void OpenForOtherAppPage()
        {
            await NavigationService.NavigateAsync("/ForOtherAppPage");
        }

        /// <summary>
        /// 他アプリへログイン情報を返す
        /// </summary>
        /// <param name="linkInfoList">URLのパス {fromA, accessToken, memberNumber, lastName, firstName}</param>
        public void ReturnLoginInfoToOtherApp(List<string> linkInfoList)
        {
            DataManager.Load();
            // One of two flags, chosen by AppConfig.IsAppLorrotix, is passed to the platform
            // together with the debug setting.
            string appFlag = DataManager.AppConfig.IsAppLorrotix ? "okd" : "inte";
            bool isDebug = DataManager.AppConfig.Debug;
            var service = DataManager.SelectedService;
            // Login data goes back only when there is both an app access token and a member number
            // for the selected service. Otherwise the other app is reopened with just the flag and
            // the debug setting.
            if (!string.IsNullOrEmpty(DataManager.User.AccessToken) && !string.IsNullOrEmpty(service.MemberNumber))
            {
                PlatformService.ReOpenOtherApp(appFlag, isDebug, DataManager.User.AccessToken, service.MemberNumber, service.LastName, service.FirstName);
            }
            else
            {
                PlatformService.ReOpenOtherApp(appFlag, isDebug);
            }
        }

        protected override void OnSleep()
        {
            // The sender string is empty, so subscribers act on the message name alone. OnResume
            // sends the matching restart message.
            MessagingCenter.Send<string>("", "StopTimerMessage");
        }

        protected override void OnResume()
        {
            MessagingCenter.Send<string>("", "RestartTimerMessage");
        }

        /// <summary>
        /// 通知の記事の詳細画面 (記事の種類で決める)。通知からでなければ null
        /// </summary>
        private string ArticleDetailPage(string[] pushInfo)
        {
            // Any of three things makes the payload unusable: fewer than five entries, an empty
            // filename at index 4, or an article type at index 3 that is not an integer. A launch
            // that did not come from a push passes all empty strings, so index 4 is empty and null
            // comes back.
            if (pushInfo == null || pushInfo.Length < 5 || string.IsNullOrEmpty(pushInfo[4]) || !int.TryParse(pushInfo[3], out int articleType))
            {
                return null;
            }
            string page;
            // Any integer is cast; a value that matches none of the named cases opens the news
            // page.
            switch ((ArticleType)articleType)
            {
                case ArticleType.V1Coupon:
                case ArticleType.BothCoupon:
                case ArticleType.V2Coupon:
                case ArticleType.V2CouponB:
                    page = DataManager.AppConfig.IsServiceLorlezo ? "LorlezoCouponDetailPage" : "CouponDetailPage";
                    break;
                case ArticleType.PopUp:
                    // A PopUp gets no detail page, so a launch goes on to MainPage and a running
                    // app stays where it is.
                    return null;
                default:
                    page = "NewsDetailPage";
                    break;
            }
            // Uri.EscapeDataString keeps the filename from breaking the query; for example,
            // a/b.json becomes a%2Fb.json.
            return page + "?filename=" + Uri.EscapeDataString(pushInfo[4]) + "&frompush=1";
        }

        /// <summary>
        /// プラットフォームから送られるメッセージの受信
        /// </summary>
        private void SubscribeMessage()
        {
            // デバイストークンを保存してサーバーへ送る
            MessagingCenter.Subscribe<string>(this, "RefreshedToken", async (token) =>
            {
                // The token is kept on both the platform service and the user, then saved. The
                // server is told only when the user already has an access token, so a token that
                // arrives before login is only stored.
                PlatformService.DeviceToken = token;
                DataManager.User.DeviceToken = token;
                await DataManager.SaveAsync();
                if (!string.IsNullOrEmpty(DataManager.User.AccessToken))
                {
                    await DataManager.User.EditUserAsync();
                }
            });

            // 起動中に通知をタップしたときは記事の詳細をモーダルで開く
            MessagingCenter.Subscribe<string[]>(this, "OpenArticleDetailOnPush", async (pushInfo) =>
            {
                string detailPage = ArticleDetailPage(pushInfo);
                if (detailPage != null && !string.IsNullOrEmpty(DataManager.User.AccessToken))
                {
                    // Relative, modal and animated, so the detail page opens over the current
                    // screen. Nothing opens for a user who has not logged in.
                    await NavigationService.NavigateAsync(detailPage, null, true, true);
                }
            });

            // アプリがアクティブになったとき、メイン画面ならポップアップを確認する
            MessagingCenter.Subscribe<string>(this, "OpenMainPageOnActivated", (sender) =>
            {
                // The popup check runs only when the app's root is a NavigationPage whose root
                // page is MainPage and no modal page is open. It therefore does not run while a
                // push-opened detail page is shown.
                if (MainPage is NavigationPage navigationPage && navigationPage.RootPage is MainPage && MainPage.Navigation.ModalStack.Count == 0)
                {
                    MessagingCenter.Send<string>("", "LoadPopupOnMainPage");
                }
            });

            // 他アプリから受け取ったアクセストークンで会員証を連携する
            MessagingCenter.Subscribe<string[]>(this, "LoginByOtherAccessToken", async (info) =>
            {
                var client = new CfHttpClientOtherApp();
                // info[1] is taken as the other app's access token, so info needs at least two
                // entries.
                client.Parameter.OtherAccessToken = info[1];
                var res = await client.Authenticate();
                Result result = Result.Success;
                // Failure is recognised by the response's runtime type name, and the ErrResponce
                // carries the Result to report.
                if (res.GetType().Name == "ErrResponce")
                {
                    result = ((ErrResponce)res).result;
                }
                else
                {
                    // Once the token is accepted, the selected service is fetched again, and that
                    // result decides success.
                    result = await DataManager.SelectedService.GetServiceWithServiceId(DataManager.SelectedServiceId, false);
                }

                if (result == Result.Success)
                {
                    DataManager.IsNotLogin = false;
                    DataManager.IsSpecialLogin = true;
                    await DataManager.SaveAsync();
                    MessagingCenter.Send<string>("", "RefreshMainPage");
                }
                else
                {
                    // 連携できなかったので、次回また相手アプリに確認する
                    MessagingCenter.Send<string>("", "ClearTrideMemberCheckFromOtherAppFlag");
                    await Container.Resolve<IPageDialogService>().DisplayAlertAsync("", Message.MessageWithResult(result), "OK");
                }
            });
        }
    }
}
