/*
 * Shows a web page in WebViewOfMains with back, forward and refresh controls. After each
 * navigation the back and next icons switch between their 1 and 0 images, shown as 1 when either
 * CCanGoBack or CanGoBack (or CCanGoForward or CanGoForward) is true. The buttons test the same
 * pairs before moving.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MideVo.Views.MainPageContents
{
    public partial class ContentViewWeb : ContentView
    {
        private string UriSource { get; set; }

        public ContentViewWeb()
        {
            InitializeComponent();
        }

        public ContentViewWeb(string uri)
        {
            InitializeComponent();

            UriBuilder builder = new UriBuilder();
            if (uri != "")
            {
                builder = new UriBuilder(uri);
            }
            
            UriSource = builder.Uri.ToString();

            WebViewOfMains.Source = UriSource;
        }

        private void OnNavigated(object sender, WebNavigatedEventArgs e)
        {
            // Runs in the background so the handler returns at once. The image changes are sent
            // back to the main thread because UI elements must be updated there.
            _ = Task.Run(async () => {

                // なぜか遅れてくるのでdelayしないとおかしな結果になる
                await Task.Delay(100).ConfigureAwait(false);

                Device.BeginInvokeOnMainThread(() => {

                    if (WebViewOfMains.CCanGoBack || WebViewOfMains.CanGoBack)
                    {
                        BackImage.Source = "IBack1.png";
                    }
                    else
                    {
                        BackImage.Source = "IBack0.png";
                    }

                    if (WebViewOfMains.CCanGoForward || WebViewOfMains.CanGoForward)
                    {
                        NextImage.Source = "INext1.png";
                    }
                    else
                    {
                        NextImage.Source = "INext0.png";
                    }
                });
            });
        }

        // Webページを戻る
        private void OnGoBackClicked(object sender, EventArgs e) 
        {
            if (WebViewOfMains.CCanGoBack || WebViewOfMains.CanGoBack)
            {
                WebViewOfMains.GoBack(); 
            }
        }
        // Webページを次へ
        private void OnGoForwardClicked(object sender, EventArgs e) 
        {
            if (WebViewOfMains.CCanGoForward || WebViewOfMains.CanGoForward)
            {
                WebViewOfMains.GoForward();
            }
        }
        // Webページを再読み込み
        private void OnRefreshClicked(object sender, EventArgs e) { WebViewOfMains.Source = (WebViewOfMains.Source as UrlWebViewSource).Url; }
    }
}
