/*
 * View model for a coupon detail modal. OnNavigatedTo loads the article by id from the current
 * list or by filename when opened from a push. On success it saves; on failure it shows the error
 * and closes. It then resolves the article's service and copies the member number into the article
 * as its register barcode. When that number is non-empty it refreshes coupon usage info and starts
 * a one-second timer that updates the countdown and periodically renews the member barcode.
 * UpdateView decides whether the use-coupon button shows. Using the coupon either calls the API
 * directly or asks for confirmation first. MessagingCenter messages stop and restart the timer.
 */
using MideVo.Models;
using MideVo.Utilities;
using MideVo.Views;
using FenmeTra;
using Newtonsoft.Json;
using Prism.AppModel;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

using Xamarin.Forms.Xaml;

namespace MideVo.ViewModels
{
    public class LorlezoCouponDetailPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Set when the article was loaded by filename. IsOpenDeirect is set only when a "direct"
        /// parameter came as well. ClosePage uses the two flags to choose how to leave.
        /// </summary>
        private bool IsOpenOnPush { get; set; }
        private bool IsOpenDeirect { get; set; }
        /// <summary>
        /// Resolved from the article's ServiceId after loading; UpdateView reads its
        /// RegisterStatus.
        /// </summary>
        private CService Service { get; set; }

        private CArticle _article;
        public CArticle Article
        {
            get { return _article; }
            set { SetProperty(ref _article, value); }
        }
        /// <summary>
        /// Zero hides the use-coupon button row and Auto shows it; only UpdateView sets Auto.
        /// </summary>
        private GridLength _heightOfCouponButton;
        public GridLength HeightOfCouponButton
        {
            get { return _heightOfCouponButton; }
            set { SetProperty(ref _heightOfCouponButton, value); }
        }
        public DelegateCommand TapCouponButton { get; private set; }
        public DelegateCommand CommandCloseButton { get; set; }


        public LorlezoCouponDetailPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics, IBarcodeService barcodeService)
      : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {

            DataManager.forDebug("ViewMode [LorlezoCouponDetailPageViewModel] コンストラクタ");
            this.Title = "クーポン詳細";
            BarcodeService = barcodeService;

            this.TapCouponButton = new DelegateCommand(UseCouponAsync);
            this.CommandCloseButton = new DelegateCommand(ClosePage);

        }

        /// <summary>
        /// A one-time coupon whose use was tapped during this visit is marked used locally.
        /// Clearing IsTimerRunning makes the timer callback return false on its next tick, which
        /// ends it.
        /// </summary>
        public override void Destroy()
        {
            DataManager.forDebug("ViewMode [LorlezoCouponDetailPageViewModel] Destroy()");
            this.UnsubscribeMessage();
            if (Article.IsOnetimeCoupon && Article.IsTappedUseCoupon)
            {
                Article.IsCouponAlreadyUsed = true;
            }
            IsTimerRunning = false;
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            DataManager.forDebug("ViewMode [LorlezoCouponDetailPageViewModel] OnNavigatingTo 1");

            // The flag keeps handlers from being subscribed twice when the page is navigated to
            // again.
            if (IsLoadSubscribeMessage == false)
            {
                IsLoadSubscribeMessage = true;
                SubscribeMessage();
            }

            // Reset first, so if the id is not in the current list, the code below reads a blank
            // article rather than the previous one.
            DataManager.ArticleForDetailPage = new CArticle();
            if (parameters.ContainsKey("articleId") || parameters.ContainsKey("filename"))
            {
                // Cleared by the background task below, 500 ms after loading finishes.
                IsActivityIndicator = true;

                if (parameters.ContainsKey("articleId"))
                {
                    // Int32.Parse throws if the parameter is not numeric.
                    int articleId = Int32.Parse((string)parameters["articleId"]);
                    // Waits for the detail without blocking the UI thread. The rest of the load
                    // continues on the UI thread.
                    await GetDetailWithArticleIdAsync(articleId);
                }
                else if (parameters.ContainsKey("filename"))
                {
                    string articleFilename = (string)parameters["filename"];
                    await GetDetailWithFilenameAsync(articleFilename);
                    this.IsOpenOnPush = true;
                    if (parameters.ContainsKey("direct"))
                    {
                        this.IsOpenDeirect = true;
                    }
                }

                // Both loaders store their result in DataManager.ArticleForDetailPage, so the
                // article is read from there.
                Article = DataManager.ArticleForDetailPage;
                Service = DataManager.GetServiceFromAllServices(Article.ServiceId);
                Article.RegiBarcode = DataManager.SelectedService.MemberNumber;

                // Without a member number, no barcode or usage timer starts, but UpdateView still
                // runs.
                if (Article.RegiBarcode != "")
                {
                    IsVisibleOfAnimationBox = true;
                    await UpdateCouponUsageInfoAsync();
                }

                UpdateView();

                // Not awaited: the indicator is hidden on a background task, and navigation
                // handling continues without waiting.
                Task.Run(async () =>
                {
                    await Task.Delay(500);
                    IsActivityIndicator = false;
                });
            }

            // Tracking is sent only for the Lorlezo service configuration, and the Lorrotix app
            // reports a different screen type.
            if (DataManager.AppConfig.IsServiceLorlezo)
            {
                if (parameters.ContainsKey("frompush"))
                {
                    TrackingManager.ChangeBootType(TrackingBootType.Push);
                }
                ScreenType sType = ScreenType.LorlezoCoupon;
                if (DataManager.AppConfig.IsAppLorrotix)
                {
                    sType = ScreenType.LorrotixCoupon;
                }
                IDictionary<string, string> omitPram = new Dictionary<string, string>();
                omitPram.Add("article_id", Article.ArticleId.ToString());
                TrackingInfo trackingInfo = new TrackingInfo(sType, TrackingManager.OtherCouponDetail, TrackingEventAction.ContentView, Article.Title, omitPram);
                TrackingManager.SendTrackingInfo(trackingInfo);
            }

            DataManager.forDebug("ViewMode [LorlezoCouponDetailPageViewModel] OnNavigatingTo 3");
        }

        public override void UnsubscribeMessage()
        {
            MessagingCenter.Unsubscribe<string>(this, "ClearAllSubscribeMessage");
            MessagingCenter.Unsubscribe<string>(this, "StopTimerMessage");
            MessagingCenter.Unsubscribe<string>(this, "RestartTimerMessage");
        }

        public override void SubscribeMessage()
        {
            //画面を閉じるときに登録しておいたメッセージを一気に解除
            MessagingCenter.Subscribe<string>(this, "ClearAllSubscribeMessage", (info) =>
            {
                UnsubscribeMessage();
            });
            //詳細型のストップメッセージ
            MessagingCenter.Subscribe<string>(this, "StopTimerMessage", (info) =>
            {
                this.StopTimerForCouponDetail();
            });
            // 詳細型のリスタートタイマー
            MessagingCenter.Subscribe<string>(this, "RestartTimerMessage", async (info) =>
            {
                await RestartTimerForCouponDetail();
            });
        }

        /// <summary>
        /// The button shows only when all of these hold: the service is registered, the coupon is
        /// past its start date, sale timer B is not visible, and the coupon is not accepted, used
        /// or expired. Example: registered, available, unused, unexpired and not accepted gives
        /// Auto. If timer B is visible, IsAcceptUseCoupon is forced true and the button stays
        /// hidden.
        /// </summary>
        public void UpdateView()
        {
            this.HeightOfCouponButton = new GridLength(0);

            if (Service.RegisterStatus == RegisterStatus.Registerd)
            {
                DataManager.forDebug("Article.IsAcceptUseCoupon            : " + Article.IsAcceptUseCoupon);
                DataManager.forDebug("Article.IsCouponAlreadyUsed          : " + Article.IsCouponAlreadyUsed);
                DataManager.forDebug("Article.IsCouponAlreadyExpired       : " + Article.IsCouponAlreadyExpired);
                DataManager.forDebug("Article.IsCouponBeforeAvailabileDate : " + Article.IsCouponBeforeAvailabileDate);

                if (Article.IsCouponBeforeAvailabileDate == false)
                {
                    if (Article.IsVisibleSaleCouponTimerB)
                    {
                        Article.IsAcceptUseCoupon = true;
                    }
                    else if (Article.IsAcceptUseCoupon == false && Article.IsCouponAlreadyUsed == false && Article.IsCouponAlreadyExpired == false)
                    {
                        this.HeightOfCouponButton = GridLength.Auto;
                    }
                }
            }
            Article.UpdateImageSource();
        }

        /// <summary>
        /// Looks the article up only in DataManager.CurrentArticles; if it is absent, nothing is
        /// fetched and no error is shown.
        /// </summary>
        private async Task GetDetailWithArticleIdAsync(int articleId)
        {
            CArticle article = DataManager.CurrentArticles.GetArticleWithArticleId(articleId);
            if (article != null)
            {
                Result result = await article.GetCouponDetail();
                DataManager.ArticleForDetailPage = article;

                await DidGetDetailAsync(result);
            }
        }

        /// <summary>
        /// A push supplies only a filename, so a fresh article is built around it; an empty
        /// filename skips the fetch.
        /// </summary>
        private async Task GetDetailWithFilenameAsync(string articleFilename)
        {
            CArticle article = new CArticle();
            article.ArticleFilename = articleFilename;
            if (articleFilename != "")
            {
                Result result = await article.GetCouponDetail();
                DataManager.ArticleForDetailPage = article;
                await DidGetDetailAsync(result);
            }
        }

        /// <summary>
        /// Success persists the fetched detail; any other result shows the API error and then
        /// closes the page.
        /// </summary>
        private async Task DidGetDetailAsync(Result result)
        {
            if (result == FenmeTra.Result.Success)
            {
                await DataManager.SaveAsync();
            }
            else
            {
                await DidGetApiErrorReslutAsync(result);
                ClosePage();
            }
        }

        /// <summary>
        /// Returns early while the timer runs, so returning to the page does not reset usage info.
        /// On API failure, fallback text naming the sale hours is shown. Either way the timer is
        /// restarted. ConfigureAwait(false) means the code after the await may not run on the UI
        /// thread.
        /// </summary>
        private async Task UpdateCouponUsageInfoAsync()
        {
            if (IsTimerRunning)
            {
                return;
            }
            Result result = await Article.ResetCouponUsageInfo().ConfigureAwait(false);

            if (result != FenmeTra.Result.Success)
            {
                Article.CouponTimerDisplayText = $"クーポンは初回利用から{Article.CouponbSaleHour}時間利用できます。";
                await DidGetApiErrorReslutAsync(result);
            }
            else
            {
                Article.UpdateCouponUsageInfoForLorlezo();
            }
            RestartTimerForCouponDetail();
        }

        /// <summary>
        /// Clearing the flag stops the Device timer at its next tick; the barcode is hidden until a
        /// restart.
        /// </summary>
        public void StopTimerForCouponDetail()
        {
            IsTimerRunning = false;
            IsVisibleOfBarcode = false;
        }

        /// <summary>
        /// The barcode is kept only when fewer than 300 counts have passed since StartTime and
        /// isSameBarcode is true. Otherwise the image and text are blanked, a new code is fetched
        /// and StartTime restarts. Example: a count of 120 with MemberBarcodeCode different from
        /// the member number keeps the current barcode, and a count of 300 renews it.
        /// </summary>
        public async Task RestartTimerForCouponDetail()
        {
            bool isSameBarcode = true;
            if (MemberBarcodeCode == DataManager.SelectedService.MemberNumber)
            {
                isSameBarcode = false;
            }
            var  timerCount = CfTimer.CalcTimerCount(DateTime.Now, StartTime);
            if (!(timerCount < 300 && isSameBarcode))
            {
                MemberBarcodeImage = "NoImageEmpty.png";
                MemberBarcodeCodeForView = "";
                // -1 marks the barcode interval as reset; the timer callback checks the same
                // value.
                this.OnetimeBarcodeInterval = -1;
                await RefreshMemberBarcodeCode();
                StartTime = DateTime.Now;
            }
            IsVisibleOfBarcode = true;
            await StartTimerForCouponDetail();
        }

        /// <summary>
        /// Does nothing while a timer runs. Otherwise it waits 1.1 s before setting the flag and
        /// scheduling the timer.
        /// </summary>
        public async Task StartTimerForCouponDetail()
        {
            if (IsTimerRunning)
            {
                return;
            }

            await Task.Delay(1100).ConfigureAwait(false);
            IsTimerRunning = true;
         
            // Returning true repeats the tick and false ends the timer. A used coupon refreshes
            // the view and stops it. Otherwise the interval counts up while it is not -1 and fewer
            // than 300 counts have passed. When either fails, the counter resets, StartTime
            // restarts and a new barcode is fetched in the background.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (!IsTimerRunning)
                {
                    return false;
                }
                Article.UpdateCouponUsageInfoForLorlezo();

                if (Article.IsCouponAlreadyUsed)
                {
                    UpdateView();
                    return false;
                }

                Article.UpdateNowCountUp();
                NowTime = DateTime.Now;
                var timerCount = CfTimer.CalcTimerCount(NowTime, StartTime);
                if (this.OnetimeBarcodeInterval != -1 && timerCount < 300)
                {
                    ++this.OnetimeBarcodeInterval;
                    IsVisibleOfBarcode = true;
                }
                else
                {
                    this.OnetimeBarcodeInterval = -1;
                    StartTime = DateTime.Now;
                    Task.Run(async () =>
                    {
                        await RefreshMemberBarcodeCode();
                    });
                }
                DataManager.forDebug("ViewModel [ CouponDetailPageViewModel ] timerCount : " + timerCount);
                return true;
            });
        }

        /// <summary>
        /// If the coupon already has an accept time, it is marked used through the API and the
        /// button hides without asking. Otherwise a yes/no alert is shown on the main thread; sale
        /// coupons get a message saying the countdown will start. The answer chooses which delegate
        /// runs.
        /// </summary>
        private async void UseCouponAsync()
        {
            if (Article.AcceptTime.HasValue)
            {
                await Article.UsedCouponForLorlezo();
                HeightOfCouponButton = new GridLength(0);
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () =>
                {

                    DelegateFunc funcTapAlertYes = new DelegateFunc(this.TapUseCouponYes);
                    DelegateFunc funcTapAlertNo = new DelegateFunc(TapAlertNo);
                    string messageStr = "クーポンを今すぐ使用しますか\n\n＊「はい」を押すと使用済みとなり、ご利用できなくなります";
                    if(Article.IsSaleCoupon)
                    {
                        messageStr = "クーポンを今すぐ使用しますか\n（利用できる時間のカウントダウンが開始されます）";
                    }
                    if (await DisplayAlertAsyncYesNo("", messageStr, "はい", "いいえ", funcTapAlertYes, funcTapAlertNo))
                    {
                        funcTapAlertYes.Invoke();
                    }
                    else
                    {
                        funcTapAlertNo.Invoke();
                    }
                });
            }
        }
        
        /// <summary>
        /// On success, the coupon is flagged as tapped, which Destroy checks for one-time coupons.
        /// The button is hidden and state is saved. DisplayIsAlert is cleared whatever the result.
        /// </summary>
        public async void TapUseCouponYes()
        {
            Result result = Result.NotExecute;

            result = await Article.UseCouponForLorlezo();
            if (result == Result.Success)
            {
                Article.IsTappedUseCoupon = true;
                if (Article.IsOnetimeCoupon)
                {
                    Article.IsCouponAlreadyUsed2 = true;
                }
                HeightOfCouponButton = new GridLength(0);

                await DataManager.SaveAsync();
            }
            else
            {
                await DidGetApiErrorReslutAsync(result);
            }
            DataManager.IsDisplayAlert = false;
        }

        /// <summary>
        /// Clears the tapped flag before closing. Direct opens go to the main page. Push opens post
        /// a message and then close the modal. All others just close the modal, and only if the
        /// chosen command can execute.
        /// </summary>
        private void ClosePage()
        {
            if (Article != null)
            {
                Article.IsTappedUseCoupon = false;
            }
            var commandClose = CommandCloseModal;
            if (IsOpenDeirect)
            {
                commandClose = CommandMoveToMainPage;
            }
            else if (IsOpenOnPush)
            {
                MessagingCenter.Send<string>("isCloseDetailPage", "OpenMainPageOnActivated"); // アクティベートしてから遷移するのでMainPageへ行くのはonActivateで
            }

            if (commandClose.CanExecute())
            {
                commandClose.Execute();
            }
        }

        /// <summary>
        /// Opens member editing for the article's service, passing empty scanned barcodes and PIN.
        /// </summary>
        private void MoveToMemberEditPage()
        {
            var serviceId = DataManager.ArticleForDetailPage.ServiceId;
            var serviceIdStr = serviceId.ToString();
            var parameters = new Dictionary<string, string>();
            parameters.Add("serviceId", serviceIdStr);
            parameters.Add("scannedServiceBarcode", "");
            parameters.Add("scannedCardBarcode", "");
            parameters.Add("pin", "");

            if (CommandMoveToMemberEditPage.CanExecute(parameters))
            {
                CommandMoveToMemberEditPage.Execute(parameters);
            }
        }
    }
}
