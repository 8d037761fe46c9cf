/*
 * Shows a single news or notice article, loaded either by articleId from
 * DataManager.CurrentArticles or by filename when the page was opened from a push. OnNavigatedTo
 * fetches the detail, which ends up in DataManager.ArticleForDetailPage, looks up its service and
 * calls UpdateView. UpdateView shows either the article's HTML body or its web URL and sizes the
 * register-button and shop-info rows. When the fetch fails, an API error is reported and ClosePage
 * picks a close route based on how the page was opened. Lorlezo builds also send a content-view
 * tracking event.
 */
using System.Threading.Tasks;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;
using Newtonsoft.Json.Linq;
using MideVo.Models;
using MideVo.Utilities;
using FenmeTra;

namespace MideVo.ViewModels
{
    public class NewsDetailPageViewModel : ViewModelBase
    {
        /// <summary>
        /// UpdateView sets exactly one of IsVisibleUri and IsVisibleHtml to true; nothing here sets
        /// either back to false.
        /// </summary>
        public bool IsVisibleUri
        {
            get { return _isVisibleUri; }
            set { SetProperty(ref _isVisibleUri, value); }
        }
        private bool _isVisibleUri;

        public bool IsVisibleHtml
        {
            get { return _isVisibleHtml; }
            set { SetProperty(ref _isVisibleHtml, value); }
        }
        private bool _isVisibleHtml;

        /// <summary>
        /// プッシュから起動
        /// </summary>
        bool IsOpenOnPush { get; set; }

        /// <summary>
        /// 詳細ページから起動
        /// </summary>
        bool IsOpenDeirect { get; set; }

        CService Service { get; set; }
        CArticle Article { get; set; }

        public HtmlWebViewSource Html
        {
            get { return _html; }
            set { SetProperty(ref _html, value); }
        }
        HtmlWebViewSource _html;

        public string Uri
        {
            get { return _uri; }
            set { SetProperty(ref _uri, value); }
        }
        string _uri;

        /// <summary>
        /// A height of 0 hides the register button and 50 shows it.
        /// </summary>
        public GridLength HeightOfRegisterButton
        {
            get { return _heightOfRegisterButton; }
            set { SetProperty(ref _heightOfRegisterButton, value); }
        }
        GridLength _heightOfRegisterButton;

        public GridLength HeightOfShopInfo
        {
            get { return _heightOfShopInfo; }
            set { SetProperty(ref _heightOfShopInfo, value); }
        }
        GridLength _heightOfShopInfo;

        public DelegateCommand CommandCloseButton { get; set; }
        public DelegateCommand CommandRegisterMemberButton { get; set; }

        public NewsDetailPageViewModel(INavigationService navigationService,
            IPageDialogService pageDialogService,
            IPlatformService platformService,
            IDataManager dataManager,
            IGoogleAnalytics googleAnalytics)
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [NewsDetailPageViewModel] コンストラクタ");

            // The page title depends on which service the app is built for.
            if (DataManager.AppConfig.IsServiceLorlezo)
            {
                Title = "お知らせ詳細";
            }
            else
            {
                Title = "ニュース記事詳細";
            }

            CommandCloseButton = new DelegateCommand(ClosePage);
            CommandRegisterMemberButton = new DelegateCommand(MoveToMemberEditPage);
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            DataManager.forDebug("ViewMode [NewsDetailPageViewModel] OnNavigatingTo 1");
            // Cleared first, so if no article can be found, the page works on an empty CArticle
            // rather than the previous one.
            DataManager.ArticleForDetailPage = new CArticle();

            if (parameters.ContainsKey("articleId") || parameters.ContainsKey("filename"))
            {
                DataManager.forDebug("ViewMode [NewsDetailPageViewModel] OnNavigatingTo 2");
                if (parameters.ContainsKey("articleId"))
                {
                    // Parsed with int.Parse, so a non-numeric id throws.
                    int articleId = int.Parse((string)parameters["articleId"]);
                    // Waits for the detail without blocking the UI thread. The rest of the load
                    // continues on the UI thread.
                    await GetDetailWithArticleIdAsync(articleId);
                }
                else if (parameters.ContainsKey("filename"))
                {
                    string articleFilename = (string)parameters["filename"];
                    await GetDetailWithFilenameAsync(articleFilename);

                    // These flags are set only after the fetch. If that fetch fails, ClosePage
                    // runs inside DidGetDetailAsync while both flags are still unset, so it takes
                    // the CommandCloseModal route.
                    IsOpenOnPush = true;
                    if (parameters.ContainsKey("direct"))
                    {
                        IsOpenDeirect = true;
                    }
                }

                Article = DataManager.ArticleForDetailPage;
                // The service is looked up from the article's ServiceId, which is why Article has
                // to be assigned first.
                Service = DataManager.GetServiceFromAllServices(Article.ServiceId);

                UpdateView();
            }

            // Tracking
            if (DataManager.AppConfig.IsServiceLorlezo)
            {
                if (parameters.ContainsKey("frompush"))
                {
                    // Opening from a push switches the tracking boot type before the view event is
                    // sent.
                    TrackingManager.ChangeBootType(TrackingBootType.Push);
                }
                var screenType = ScreenType.LorlezoNotice;
                if (DataManager.AppConfig.IsAppLorrotix)
                {
                    screenType = ScreenType.LorrotixNotice;
                }
                // The event carries the article id as "article_id" and the article title as its
                // label.
                var params02 = new System.Collections.Generic.Dictionary<string, string>();
                params02.Add("article_id", Article.ArticleId.ToString());
                TrackingInfo tracking = new TrackingInfo(screenType, TrackingManager.OtherNoticeDetail, TrackingEventAction.ContentView, Article.Title, params02);
                TrackingManager.SendTrackingInfo(tracking);
            }

            DataManager.forDebug("ViewMode [NewsDetailPageViewModel] OnNavigatingTo 3");
        }

        /// <summary>
        /// An empty WebUrl selects HTML mode. The Body is wrapped in a page with a device-width
        /// viewport and a style that scales images to full width, up to 480 px.
        /// </summary>
        private void UpdateView()
        {
            if (string.IsNullOrEmpty(DataManager.ArticleForDetailPage.WebUrl))
            {
                IsVisibleHtml = true;

                string html = "";
                html = @"<html><head><meta name=""viewport"" content=""width=device-width,initial-scale=1""><style type=""text/css""><!-- img {width:100%; max-width:480px;} --></style></head><body>";
                html += DataManager.ArticleForDetailPage.Body;
                html += "</body></html>";

                Html = new HtmlWebViewSource()
                {
                    Html = html
                };
            }
            else
            {
                IsVisibleUri = true;

                // UriBuilder adds the http scheme when WebUrl has none.
                System.UriBuilder uriBuilder = new System.UriBuilder(DataManager.ArticleForDetailPage.WebUrl);
                Uri = uriBuilder.Uri.ToString();
            }

            // 会員登録ボタンの表示制御
            HeightOfRegisterButton = new GridLength(0);
            // The register button appears only for a ServiceId of -1 or lower while no service is
            // active. For example, a ServiceId of -1 with IsServiceActive false gives a 50-high
            // row.
            if (Service.ServiceId <= -1 && !DataManager.IsServiceActive)
            {
                HeightOfRegisterButton = new GridLength(50);
            }

            // 店舗情報の表示制御
            HeightOfShopInfo = new GridLength(0);
            // Shop info gets an automatic height only while no service is active; otherwise its
            // row is 0.
            if (!DataManager.IsServiceActive)
            {
                HeightOfShopInfo = GridLength.Auto;
            }
        }

        private async Task GetDetailWithArticleIdAsync(int articleId)
        {
            // If the id is not found among CurrentArticles, nothing is fetched and the empty
            // CArticle set in OnNavigatedTo stays in place.
            CArticle selectedArticle = DataManager.CurrentArticles.GetArticleWithArticleId(articleId);

            if (selectedArticle != null)
            {
                Result result = await selectedArticle.GetNewsDetail();

                DataManager.ArticleForDetailPage = selectedArticle;
                await DidGetDetailAsync(result);
            }
        }

        private async Task GetDetailWithFilenameAsync(string articleFilename)
        {
            CArticle selectedArticle = new CArticle();
            selectedArticle.ArticleFilename = articleFilename;

            // An empty filename skips the fetch, leaving the empty detail article in place.
            if (articleFilename != "")
            {
                Result result = await selectedArticle.GetNewsDetail();

                DataManager.ArticleForDetailPage = selectedArticle;
                await DidGetDetailAsync(result);
            }
        }

        /// <summary>
        /// On success the data is saved. On failure the error is reported with the flag set to
        /// true, and then the page closes.
        /// </summary>
        private async Task DidGetDetailAsync(Result result)
        {
            if (result == Result.Success)
            {
                await DataManager.SaveAsync();
            }
            else
            {
                await DidGetApiErrorReslutAsync(result, true);
                ClosePage();
            }
        }

        private void ClosePage()
        {
            var command = CommandCloseModal;

            // A direct open goes to the main page instead of just closing the modal.
            if (IsOpenDeirect)
            {
                // 詳細ページ > 一覧ページ > ワークスペース をスペースNOに依存なく確実に開く
                command = CommandMoveToMainPage;
            }
            else if (IsOpenOnPush)
            {
                // プッシュメッセージ開封 > 一覧ページ > ワークスペース > 全てのServiceから先頭のServiceを開く > 先頭のニュース詳細
                MessagingCenter.Send<string>("isCloseDetailPage", "OpenMainPageOnActivated");
            }

            if (command.CanExecute())
            {
                command.Execute();
            }
        }

        private void MoveToMemberEditPage()
        {
            // Sends the article's service and article ids, with empty barcode and pin values.
            var serviceId = Article.ServiceId.ToString();
            var articleId = Article.ArticleId.ToString();
            var scannedServiceBarcode = "";
            var scannedCardBarcode = "";
            var pin = "";

            var param = new System.Collections.Generic.Dictionary<string, string>() {
                { "serviceId" , serviceId },
                { "articleId", articleId },
                { "scannedServiceBarcode", scannedServiceBarcode },
                { "scannedCardBarcode", scannedCardBarcode },
                { "pin", pin }
            };

            // The same parameter dictionary is passed both to CanExecute and to Execute.
            if (CommandMoveToMemberEditPage.CanExecute(param))
            {
                CommandMoveToMemberEditPage.Execute(param);
            }
        }
    }
}
