/*
 * Keeps a web view's back and forward button images in step with its navigation history, and
 * handles the back, forward and refresh buttons on WebViewOfMains. Each history check passes if
 * either CCanGoBack or CanGoBack (or CCanGoForward or CanGoForward) is true.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views.MainPageContents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContentViewWebOnTab03 : ContentView
    {
        private string UriSource { get; set; }

        public ContentViewWebOnTab03()
        {
            InitializeComponent();
        }

        void OnNavigated(object sender, WebNavigatedEventArgs e)
        {
            Task.Run(async() => {
                // The 100 ms wait runs on a pool thread, so the Navigated handler returns at once.
                // The image swap is then posted to the main thread.
                await Task.Delay(100).ConfigureAwait(false);
                // Device.BeginInvokeOnMainThread(..) : UI 조작 코드(UI 쓰레드에서 처리)
                Device.BeginInvokeOnMainThread(() => {
                    // 주소 이력의 앞으로 가기, 뒤로 가기
                    if (WebViewOfMains.CCanGoBack || WebViewOfMains.CanGoBack)
                    {
                        // Images ending in "1" mean the direction is available and "0" means it is
                        // not. Forward uses the same scheme.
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

        void OnGoBackClicked(object sender, EventArgs e)
        {
            if (WebViewOfMains.CCanGoBack || WebViewOfMains.CanGoBack)
            {
                WebViewOfMains.GoBack();
            }
        }

        void OnGoForwardClicked(object sender, EventArgs e)
        {
            if (WebViewOfMains.CCanGoForward || WebViewOfMains.CanGoForward)
            {
                WebViewOfMains.GoForward();
            }
        }

        void OnRefreshClicked(object sender, EventArgs e)
        {
            // A string converts implicitly to a UrlWebViewSource, so assigning the current Url
            // string reloads the same page.
            WebViewOfMains.Source = (WebViewOfMains.Source as UrlWebViewSource).Url;
        }
    }
}
