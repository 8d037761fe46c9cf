/*
 * Replaces the Android rendering of a WebViewEx element. When the element changes, it turns on
 * overview mode, a wide viewport, DOM storage and JavaScript, and installs a client that watches
 * navigation. The client sends URLs matching a fixed set of social-network and payment host
 * strings to an external activity, and lets all other URLs load inside the view. When a page
 * finishes, it copies the native back/forward state into the element and raises the Forms
 * Navigated event so shared code can react. The client keeps the renderer so it can always reach
 * whatever element is currently attached.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(MideVo.WebViewEx), typeof(MideVo.Droid.CustomWebViewRenderer))]
namespace MideVo.Droid
{
    public class CustomWebViewRenderer : WebViewRenderer
    {
        public CustomWebViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            // These settings use Control, so they run after the base call has set up the native
            // view.
            Control.Settings.LoadWithOverviewMode = true;
            Control.Settings.UseWideViewPort = true;
            Control.Settings.DomStorageEnabled = true;
            Control.Settings.JavaScriptEnabled = true;

            // A new client is installed on every element change and replaces any earlier one.
            Control.SetWebViewClient(new CustomWebViewClient(this));
        }
    }

    public class CustomWebViewClient : WebViewClient
    {
        /// <summary>
        /// Kept so OnPageFinished can read the renderer's current Element, not one captured at
        /// construction.
        /// </summary>
        public CustomWebViewRenderer webRenderer;
        public CustomWebViewClient(CustomWebViewRenderer renderer)
        {
            webRenderer = renderer;
        }

        /// <summary>
        /// Android 7.0(API 24) 以下向けの処理
        /// WebViewアプリ内リンクの外部リンクはブラウザで表示する処理
        /// </summary>
        /// <param name="view"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string url)
        {
            Android.Views.View webView = view;
            string userAgent = view.Settings.UserAgentString;
            string reloadUrl = url;
            if (reloadUrl.Contains("twitter.com") ||
                reloadUrl.Contains("www.instagram.com") ||
                reloadUrl.Contains("www.facebook.com") ||
                reloadUrl.Contains("www.youtube.com") ||
                reloadUrl.Contains("www.paypay.ne.jp") ||
                reloadUrl.Contains("stg-www.sandbox.paypay.ne.jp")
                )
            {
                // 決済・SNSアカウントの場合はブラウザ起動
                Intent intent = new Intent(Intent.ActionView,
                    Android.Net.Uri.Parse(url));
                webView.Context.StartActivity(intent);
                // Returning true tells the WebView the URL was handled, so it does not load the
                // page itself. Returning false below lets it navigate normally.
                return true;
            }
            return false;
        }

        /// <summary>
        /// API24(Android 7.0)以上向けの処理
        /// 基本的には同じだが引数に変化がある
        /// </summary>
        /// <param name="view"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, IWebResourceRequest request)
        {
            Android.Views.View webView = view;
            string userAgent = view.Settings.UserAgentString;
            // The Uri is converted to a string only for matching; the intent below is given the
            // Uri object directly.
            string reloadUrl = request.Url.ToString();
            if (reloadUrl.Contains("twitter.com") ||
                reloadUrl.Contains("www.instagram.com") ||
                reloadUrl.Contains("www.facebook.com") ||
                reloadUrl.Contains("www.youtube.com") ||
                reloadUrl.Contains("www.paypay.ne.jp") ||
                reloadUrl.Contains("stg-www.sandbox.paypay.ne.jp")
                )
            {
                Intent intent = new Intent(Intent.ActionView, request.Url);
                webView.Context.StartActivity(intent);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Webページのナビゲーション終了時の処理
        /// Canback/Can forwardを更新しナビゲーションバーを再描画する
        /// </summary>
        /// <remarks>
        /// ボタンを表示させる処理はiOSしか記述しておらずそこからコピーしている
        /// </remarks>
        /// <param name="view"></param>
        /// <param name="url"></param>
        public override void OnPageFinished(Android.Webkit.WebView view, string url)
        {
            // この処理は必要です
            var webEx = (WebViewEx)webRenderer.Element;
            // Element is null when no Forms view is attached, and then nothing is updated or
            // raised.
            if (webEx == null)
            {
                return;
            }

            // 戻れるかを設定
            webEx.CCanGoBack = view.CanGoBack();
            // 進めるかを設定
            webEx.CCanGoForward = view.CanGoForward();

            // The event always reports WebNavigationEvent.Back and Success, whatever the real
            // direction or outcome was. Only the URL reflects the actual page.
            WebNavigatedEventArgs navigatedEventArgs = new WebNavigatedEventArgs(
                WebNavigationEvent.Back,
                new UrlWebViewSource { Url = $"{url}" },
                $"{url}",
                WebNavigationResult.Success
             );

            // 他にやり方がなさそうなので
            (webEx as Xamarin.Forms.WebView).SendNavigated(navigatedEventArgs);
        }
    }
}
