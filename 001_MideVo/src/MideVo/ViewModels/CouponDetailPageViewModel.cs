/*
 * Detail page for one coupon article. OnNavigatedTo loads the article by id or by push file name.
 * UpdateView then decides, from the member's registration and the coupon's state, whether the
 * barcode, the empty-barcode view and the use button show. While the barcode is visible, a
 * one-second timer calls UpdateView on each tick and refreshes the barcode. IsTimerRunning is
 * shared by that timer, the stop and restart messages, Destroy and ClosePage. Using the coupon
 * asks for confirmation first, then updates the view and saves.
 */
using System;
using System.Threading.Tasks;
using MideVo.Models;
using MideVo.Utilities;
using FenmeTra;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace MideVo.ViewModels
{
    /// <summary>
    /// クーポン詳細（標準アプリ）。記事IDまたはプッシュのファイル名でクーポンを読み、使うボタンと
    /// クーポンのバーコードを表示する。1秒のタイマーで利用状況を更新し、300カウントでバーコードを取り直す。
    /// 使う（PUT /c/Coupons/{id}）と受付日時が付き、使用済みになる。
    /// </summary>
    public class CouponDetailPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Set when the page was opened from a push file name. Together with IsOpenDeirect, it
        /// picks how ClosePage leaves the page.
        /// </summary>
        private bool IsOpenOnPush { get; set; }
        private bool IsOpenDeirect { get; set; }
        private CService Service { get; set; }
        /// <summary>
        /// Raw code from the last barcode response. The barcode image stream is drawn from it each
        /// time the stream is requested.
        /// </summary>
        private string CouponBarcodeCode { get; set; }

        private CArticle _article;
        public CArticle Article
        {
            get { return _article; }
            set { SetProperty(ref _article, value); }
        }
        private GridLength _heightOfCouponButton;
        public GridLength HeightOfCouponButton
        {
            get { return _heightOfCouponButton; }
            set { SetProperty(ref _heightOfCouponButton, value); }
        }
        private bool _isVisibleCouponBarcode;
        public bool IsVisibleCouponBarcode
        {
            get { return _isVisibleCouponBarcode; }
            set { SetProperty(ref _isVisibleCouponBarcode, value); }
        }
        private bool _isVisibleCouponBarcodeEmpty;
        public bool IsVisibleCouponBarcodeEmpty
        {
            get { return _isVisibleCouponBarcodeEmpty; }
            set { SetProperty(ref _isVisibleCouponBarcodeEmpty, value); }
        }
        private string _couponBarcodeCodeForView = "";
        public string CouponBarcodeCodeForView
        {
            get { return _couponBarcodeCodeForView; }
            set { SetProperty(ref _couponBarcodeCodeForView, value); }
        }
        private ImageSource _couponBarcodeImage = "NoImageEmpty.png";
        public ImageSource CouponBarcodeImage
        {
            get { return _couponBarcodeImage; }
            set { SetProperty(ref _couponBarcodeImage, value); }
        }
        public DelegateCommand TapCouponButton { get; private set; }
        public DelegateCommand CommandCloseButton { get; set; }

        public CouponDetailPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics, IBarcodeService barcodeService)
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            this.Title = "クーポン詳細";
            BarcodeService = barcodeService;

            this.TapCouponButton = new DelegateCommand(UseCouponAsync);
            this.CommandCloseButton = new DelegateCommand(ClosePage);
        }

        public override void Destroy()
        {
            this.UnsubscribeMessage();
            IsTimerRunning = false;
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // Subscribes only once per view model, so coming back to the page does not add
            // duplicate handlers.
            if (IsLoadSubscribeMessage == false)
            {
                IsLoadSubscribeMessage = true;
                SubscribeMessage();
            }

            // Reset first, so a lookup that finds nothing leaves an empty article on the page
            // rather than one from an earlier visit.
            DataManager.ArticleForDetailPage = new CArticle();
            if (parameters.ContainsKey("articleId") || parameters.ContainsKey("filename"))
            {
                IsActivityIndicator = true;

                if (parameters.ContainsKey("articleId"))
                {
                    // Int32.Parse throws on a value that is not a whole number.
                    int articleId = Int32.Parse((string)parameters["articleId"]);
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

                Article = DataManager.ArticleForDetailPage;
                Service = DataManager.GetServiceFromAllServices(Article.ServiceId);
                Article.UpdateImageSource();
                UpdateView();
                // Not awaited here. It returns at once unless UpdateView has just made the barcode
                // visible and no timer is running yet.
                RestartTimerForCouponDetail();

                IsActivityIndicator = false;
            }
        }

        public override void UnsubscribeMessage()
        {
            MessagingCenter.Unsubscribe<string>(this, "ClearAllSubscribeMessage");
            MessagingCenter.Unsubscribe<string>(this, "StopTimerMessage");
            MessagingCenter.Unsubscribe<string>(this, "RestartTimerMessage");
        }

        public override void SubscribeMessage()
        {
            MessagingCenter.Subscribe<string>(this, "ClearAllSubscribeMessage", (info) =>
            {
                UnsubscribeMessage();
            });
            MessagingCenter.Subscribe<string>(this, "StopTimerMessage", (info) =>
            {
                IsTimerRunning = false;
            });
            MessagingCenter.Subscribe<string>(this, "RestartTimerMessage", async (info) =>
            {
                await RestartTimerForCouponDetail();
            });
        }

        /// <summary>
        /// 会員登録済みで、使える期間の使用済みでも期限切れでもないクーポンに、バーコードと使うボタン
        /// （IsUseButton）を出す。使用済み・期限切れはその表示に替える。
        /// </summary>
        public void UpdateView()
        {
            // Now is refreshed in UTC before the usage flags are recomputed, on every call
            // including each timer tick.
            Article.Now = DateTime.UtcNow;
            Article.UpdateCouponUsageInfo();

            bool isEnd = Article.IsCouponAlreadyUsed || Article.IsCouponAlreadyExpired;
            // Example: a registered member with an unused, unexpired coupon whose start date has
            // passed gets isUsable true, so the barcode shows unless BarcodeType is DoNotDisplay.
            // A coupon before its start date gets both isEnd and isUsable false, so neither the
            // barcode nor the empty view shows.
            bool isUsable = Service.RegisterStatus == RegisterStatus.Registerd && !isEnd && !Article.IsCouponBeforeAvailabileDate;
            IsVisibleCouponBarcodeEmpty = isEnd;
            IsVisibleCouponBarcode = isUsable && Article.BarcodeType != BarcodeType.DoNotDisplay;

            // The button row collapses to zero height unless the coupon is usable and the article
            // asks for the button.
            this.HeightOfCouponButton = new GridLength(0);
            if (isUsable && Article.IsUseButton == IsUseButton.Display)
            {
                this.HeightOfCouponButton = GridLength.Auto;
            }
        }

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
        /// On success the loaded article is saved through DataManager. Any other result shows the
        /// API error and then closes the page.
        /// </summary>
        private async Task DidGetDetailAsync(Result result)
        {
            if (result == Result.Success)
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
        /// クーポンのバーコード（POST /c/Barcode/ に記事IDを付けて取る）
        /// </summary>
        private async Task RefreshCouponBarcodeAsync()
        {
            var client = new CfHttpClientBarcode();
            client.Parameter.ServiceId = Article.ServiceId;
            client.Parameter.ArticleId = Article.ArticleId;
            // With ConfigureAwait(false), the rest may run on a pool thread, which is also where
            // the timer's periodic refresh calls this from. An error response shows the API error
            // and keeps the current barcode.
            var res = await client.Get().ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                await DidGetApiErrorReslutAsync(((ErrResponce)res).result);
                return;
            }
            CouponBarcodeCode = ((CBarcodeRes)res).Barcode;
            CouponBarcodeCodeForView = Util.ConvertBarcodeToSeparated(CouponBarcodeCode);
            // The stream is produced lazily by the barcode service, at 300 by 60, from the stored
            // code.
            CouponBarcodeImage = ImageSource.FromStream(() =>
            {
                return BarcodeService.ConvertToImageStream(CouponBarcodeCode, 300, 60);
            });
            IsVisibleOfAnimationBox = true;
        }

        public async Task RestartTimerForCouponDetail()
        {
            // Returns at once when there is no barcode to show or a timer is already running, so
            // restart messages do not start a second timer.
            if (!IsVisibleCouponBarcode || IsTimerRunning)
            {
                return;
            }
            IsTimerRunning = true;
            await RefreshCouponBarcodeAsync();
            StartTime = DateTime.Now;

            // A tick returns false to stop the timer in two cases. One is when IsTimerRunning was
            // cleared by Destroy, ClosePage or the stop message. The other is when UpdateView
            // hides the barcode because the coupon became used or expired or the registration no
            // longer allows it.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (!IsTimerRunning)
                {
                    return false;
                }
                UpdateView();
                if (!IsVisibleCouponBarcode)
                {
                    IsTimerRunning = false;
                    return false;
                }
                // Example: StartTime is set at the restart. The tick where CalcTimerCount first
                // reaches 300 resets StartTime and fetches a new barcode, so refreshes follow
                // every 300 counts while the timer runs.
                if (CfTimer.CalcTimerCount(DateTime.Now, StartTime) >= 300)
                {
                    StartTime = DateTime.Now;
                    // Runs apart from the timer callback, so the tick returns without waiting for
                    // the network.
                    Task.Run(async () =>
                    {
                        await RefreshCouponBarcodeAsync();
                    });
                }
                return true;
            });
        }

        private void UseCouponAsync()
        {
            // The yes/no dialog is shown on the main thread. Whichever answer comes back, the
            // matching delegate is invoked.
            Device.BeginInvokeOnMainThread(async () =>
            {
                DelegateFunc funcTapAlertYes = new DelegateFunc(this.TapUseCouponYes);
                DelegateFunc funcTapAlertNo = new DelegateFunc(TapAlertNo);
                string messageStr = "クーポンを今すぐ使用しますか\n\n＊「はい」を押すと使用済みとなり、ご利用できなくなります";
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

        public async void TapUseCouponYes()
        {
            Result result = await Article.UseCouponForLorlezo();
            // On success, UpdateView recomputes the flags. Once the coupon counts as used, the
            // barcode and button hide and the next timer tick stops the timer.
            if (result == Result.Success)
            {
                UpdateView();
                await DataManager.SaveAsync();
            }
            else
            {
                await DidGetApiErrorReslutAsync(result);
            }
            // Cleared on both paths, whether or not the call succeeded.
            DataManager.IsDisplayAlert = false;
        }

        private void ClosePage()
        {
            IsTimerRunning = false;
            // A direct opening leaves through CommandMoveToMainPage. A push opening sends
            // OpenMainPageOnActivated first and then closes the modal. Any other opening just
            // closes the modal.
            var commandClose = CommandCloseModal;
            if (IsOpenDeirect)
            {
                commandClose = CommandMoveToMainPage;
            }
            else if (IsOpenOnPush)
            {
                MessagingCenter.Send<string>("isCloseDetailPage", "OpenMainPageOnActivated");
            }

            if (commandClose.CanExecute())
            {
                commandClose.Execute();
            }
        }
    }
}
