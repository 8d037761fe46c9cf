/*
 * Drives a web page screen that shows either a URL in a web view or a blog article as locally
 * built HTML, depending on the navigation parameters. OnNavigatedTo decodes a passed uri and hands
 * it to UpdateViewFromUri, or loads an article by blogid through UpdateViewFromBolgId. That method
 * either opens the article's URL or renders its body, and it also feeds tracking events. Bound
 * flags tell the view which of the URL view, HTML view, title and close buttons to show. The
 * fetched article is left in DataManager.BlogArticleForDetailPage.
 */
using Newtonsoft.Json;
using Prism.Navigation;
using Prism.Services;
using MideVo.Models;
using MideVo.Utilities;
using Xamarin.Forms;
using FenmeTra;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MideVo.ViewModels
{
    public class WebpageViewModel : ViewModelBase
    {
        /// <summary>ニュースの対象URL⇒ true</summary>
        private bool _isVisibleUri;
        /// <summary>ニュースの本文HTML⇒ true</summary>
        private bool _isVisibleHtml;
        /// <summary>
        /// IsVisibleTitle is set only together with the HTML view. IsLorlezoBlog marks collection
        /// links and, under the Lorlezo service, non-news articles.
        /// </summary>
        private bool _isVisibleTitle;
        private bool _isLorlezoBlog;
        private string _uri;
        private Xamarin.Forms.HtmlWebViewSource _htmlSource;
        /// <summary>
        /// One of the two close flags is set per navigation, depending on whether isOpenApp was
        /// passed; this class never clears either one.
        /// </summary>
        private bool _isActiveCloseNormal;
        private bool _isActiveCloseNotif;

        /// <summary>
        /// ニュースの対象URL⇒ true
        /// </summary>
        public bool IsVisibleUri
        { 
           get { return _isVisibleUri; }
            set { SetProperty(ref _isVisibleUri, value); }
        }
        /// <summary>
        /// ニュースの本文HTML⇒ true
        /// </summary>
        public bool IsVisibleHtml
        { 
           get { return _isVisibleHtml; }
            set { SetProperty(ref _isVisibleHtml, value); }
        }
        public bool IsVisibleTitle
        {
            get { return _isVisibleTitle; }
            set { SetProperty(ref _isVisibleTitle, value); }
        }
        public bool IsLorlezoBlog
        {
            get { return _isLorlezoBlog; }
            set { SetProperty(ref _isLorlezoBlog, value); }
        }
        public string Uri
        {
            get { return _uri; }
            set { SetProperty(ref _uri, value); }
        }
        public Xamarin.Forms.HtmlWebViewSource HtmlSource
        {
            get { return _htmlSource; }
            set { SetProperty(ref _htmlSource, value); }
        }
        public bool IsActiveCloseNormal
        {
            get { return _isActiveCloseNormal; }
            set { SetProperty(ref _isActiveCloseNormal, value); }
        }
        public bool IsActiveCloseNotif
        {
            get { return _isActiveCloseNotif; }
            set { SetProperty(ref _isActiveCloseNotif, value); }
        }

        public WebpageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics) : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            dataManager.forDebug("ViewMode [WebpageViewModel] コンストラクタ");
            Title = "";
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Cleared to an empty article first, so the slot does not keep an earlier article when
            // this navigation carries a uri or while the blog fetch is still running.
            DataManager.BlogArticleForDetailPage = new CBlogArticle();
            // uri takes precedence over blogid when both are present.
            if (parameters.ContainsKey("uri"))
            {
                // UriDecode形式なので戻す
                string tmpUri = System.Web.HttpUtility.UrlDecode((string)parameters["uri"]);
                // &は＆となるので戻す
                tmpUri = tmpUri.Replace("＆", "&");
                // Example: "a%3Fx%3D1＆y%3D2" decodes to "a?x=1＆y=2", and the replacement then
                // gives "a?x=1&y=2".
                UpdateViewFromUri(tmpUri);
            }
            else if(parameters.ContainsKey("blogid"))
            {
                // The returned Task is not awaited, so OnNavigatedTo finishes first and the view
                // updates when the fetch completes.
                UpdateViewFromBolgId((string)parameters["blogid"]);
            }
            if (parameters.ContainsKey("isOpenApp"))
            {
                IsActiveCloseNotif = true;
            }
            else
            {
                IsActiveCloseNormal = true;
            }
        }

        void UpdateViewFromUri(string pUri)
        {
            // The URL view is made visible before parsing, so it stays visible even when the
            // string is rejected.
            IsVisibleUri = true;
            try
            {
                // UriBuilder adds an http scheme to a string that has none and throws on text it
                // cannot parse; the catch turns that into an alert.
                var uriBuilder = new UriBuilder(pUri);
                Uri = uriBuilder.Uri.ToString();
                DataManager.forDebug("ViewMode [WebpageViewModel] Uri : " + Uri);
            }
            catch (Exception ex)
            {
                DataManager.forDebug("ViewMode [WebpageViewModel] 例外エラー : " + ex.Message);
                DataManager.forDebug("ViewMode [WebpageViewModel] Uri : " + pUri);
                // The alert is marshalled to the main thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The alert has an empty title and shows the UriInvalid message.
                    await DisplayAlertAsync("", Message.UriInvalid, "OK");
                });
            }
        }

        async Task UpdateViewFromBolgId(string pBlogArticleId)
        {
            // Uses the currently selected service and the cached article with this id. blogid must
            // be decimal integer text, or int.Parse throws.
            int nServiceId = DataManager.SelectedServiceId;
            int nBlogArticleId = int.Parse(pBlogArticleId);
            CBlogArticle tmpBlogArticle = DataManager.CurrentBlogArticles.GetBlogArticleWithBlogArticleId(nBlogArticleId);
            // The await resumes on the calling (UI) context, so the property setters below run
            // on the UI thread.
            var result = await tmpBlogArticle.GetBlogArticle(nServiceId, nBlogArticleId);
            // The article is stored even when the fetch failed.
            DataManager.BlogArticleForDetailPage = tmpBlogArticle;
            if (result != Result.Success)
            {
                // Failures are shown to the user through the base class, and no content view is
                // made visible.
                await DidGetApiErrorReslutAsync(result, isDisplayResultMessage: true);
            }
            else
            {
                // A body of "openurl" marks an article whose content is an outside page rather
                // than HTML.
                if (tmpBlogArticle.Body == "openurl")
                {
                    string tmpUri = tmpBlogArticle.BlogArticleUrl;
                    IDictionary<string, string> dimensions = null;
                    // Collection articles are flagged and tracked as an OpenOnWebView event with
                    // shop and brand dimensions, and get from=app added to their URL: ".../item"
                    // becomes ".../item?from=app" and ".../item?id=3" becomes
                    // ".../item?id=3&from=app". Other classes open the URL unchanged.
                    if (tmpBlogArticle.BlogArticleClass == BlogArticleClass.Collection)
                    {
                        IsLorlezoBlog = true;
                        dimensions = new Dictionary<string, string>();
                        dimensions.Add("shops", tmpBlogArticle.ShopName);
                        dimensions.Add("brands", tmpBlogArticle.BlogArticleThemeName);
                        ScreenType? screen = (ScreenType?)ScreenType.OtherDetail;
                        string screenName = TrackingManager.OtherCollectionDetail;
                        if (0 < tmpUri.IndexOf("?"))
                        {
                            tmpUri += "&from=app";
                        }else{
                            tmpUri += "?from=app";
                        }
                        var trackingInfo = new MideVo.Utilities.TrackingInfo(
                            screen,
                            screenName,
                            TrackingEventAction.OpenOnWebView,
                            tmpUri,
                            dimensions);
                        TrackingManager.SendTrackingInfo(trackingInfo);
                    }

                    UpdateViewFromUri(tmpUri);
                }
                else
                {
                    // The HTML branch shows both the HTML view and the title.
                    IsVisibleHtml = true;
                    IsVisibleTitle = true;

                    // The title block (title paragraph, then shop name and a rule) is added only
                    // when the article has a title.
                    string ArticleTitle = "";
                    if(!string.IsNullOrEmpty(tmpBlogArticle.BlogArticleTitle))
                    {
                        // Title
                        ArticleTitle = "<p style=\"font-size:large;" +
                            "padding:10px 0 0;margin:0\">" + 
                            tmpBlogArticle.BlogArticleTitle +"</p>";
                        // ShopName
                        ArticleTitle += "<div style=\"font-size:small;padding:0 5px 0;\">" +
                            tmpBlogArticle.ShopName +" </div>"+
                            "<hr color=\"#eee\">";
                    }
                    string html = "";
                    // The viewport meta fits the page to the device width, and the style scales
                    // images to full width up to 480 pixels. The title, shop name and body are
                    // inserted as raw HTML.
                    html="<html><head><meta name=\"viewport\" content=\"width=device-width,initial-scale=1\"><style type=\"text/css\"><!-- img {width:100%; max-width:480px;} --></style></head><body>";
                    html += ArticleTitle + tmpBlogArticle.Body;
                    html += "</body></html>" ;
                    HtmlSource = new HtmlWebViewSource
                    {
                        Html = html,
                    };
                    // The LorlezoBlog flag and the content-view tracking apply only when the app
                    // runs as the Lorlezo service. Otherwise IsLorlezoBlog keeps its previous
                    // value.
                    if (DataManager.AppConfig.IsServiceLorlezo)
                    {
                        // Both news classes clear the flag; any other class sets it.
                        if(tmpBlogArticle.BlogArticleClass == BlogArticleClass.LorlezoNews)
                        {
                            IsLorlezoBlog = false;
                        }
                        else if(tmpBlogArticle.BlogArticleClass == BlogArticleClass.LorrotixNews)
                        {
                            IsLorlezoBlog = false;
                        }
                        else
                        {
                            IsLorlezoBlog = true;
                        }
                        // The screen type and name for tracking both come from the article class.
                        ScreenType? screen = TrackingManager.GetScreenTypeWithBlogArticleClass(tmpBlogArticle.BlogArticleClass);
                        string screenName = TrackingManager.GetScreenNameWithBlogArticleClass(tmpBlogArticle.BlogArticleClass);
                        IDictionary<string, string> dimensions = new Dictionary<string, string>();
                        dimensions.Add("shops", tmpBlogArticle.ShopName);
                        // Only HandMade and Labo add a categories dimension and only Collection
                        // adds a brands dimension. The other listed classes, and any class not
                        // listed, send the shop dimension alone.
                        switch (tmpBlogArticle.BlogArticleClass)
                        {
                            case BlogArticleClass.HandMade:
                                dimensions.Add("categories", tmpBlogArticle.BlogArticleThemeName);
                                break;
                            case BlogArticleClass.Labo:
                                dimensions.Add("categories", tmpBlogArticle.BlogArticleThemeName);
                                break;
                            case BlogArticleClass.Collection:
                                dimensions.Add("brands", tmpBlogArticle.BlogArticleThemeName);
                                break;
                            case BlogArticleClass.Blog:
                                break;
                            case BlogArticleClass.MainStoreShinjuku:
                                break;
                            case BlogArticleClass.ItemBuyerSelect:
                                break;
                            case BlogArticleClass.LorlezoNews:
                                break;
                            case BlogArticleClass.MainStoreMachida:
                                break;
                            case BlogArticleClass.OfficialBlog:
                                break;
                            case BlogArticleClass.LorrotixNews:
                                break;
                        }
                        var trackingInfo = new MideVo.Utilities.TrackingInfo(
                            screen,
                            screenName,
                            TrackingEventAction.ContentView,
                            tmpBlogArticle.BlogArticleTitle,
                            dimensions);
                        // The article class is set on the tracking info after construction; the
                        // article title is its label.
                        trackingInfo.BlogArticleClass = tmpBlogArticle.BlogArticleClass;
                        TrackingManager.SendTrackingInfo(trackingInfo);
                    }
                }
            }
        }
    }
}
