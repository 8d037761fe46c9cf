/*
 * Hosts a web view with back, forward and refresh controls, and keeps the back and next button
 * images in step with its history. After each navigation, a short pause runs off the UI thread,
 * then both images are chosen on the main thread from two flags per direction. The back and
 * forward handlers check the same flag pairs before moving.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views.MainPageContents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContentViewWebOnTab00 : ContentView
    {
        private string UriSource { get; set; }

        public ContentViewWebOnTab00()
        {
            InitializeComponent();
        }

        private void OnNavigated(object sender, WebNavigatedEventArgs e)
        {
            // The delay is run as a discarded pool task so the handler returns at once. The image
            // changes touch UI elements, so they are sent back to the main thread.
            _ = Task.Run(async () =>
            {
                await Task.Delay(100).ConfigureAwait(false);

                Device.BeginInvokeOnMainThread(() =>
                {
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

        private void OnGoBackClicked(object sender, EventArgs e)
        {
            // Either flag being true is enough, matching the check that picks the button image.
            if (WebViewOfMains.CCanGoBack || WebViewOfMains.CanGoBack)
            {
                WebViewOfMains.GoBack();
            }
        }

        private void OnGoForwardClicked(object sender, EventArgs e)
        {
            if (WebViewOfMains.CCanGoForward || WebViewOfMains.CanGoForward)
            {
                WebViewOfMains.GoForward();
            }
        }

        private void OnRefreshClicked(object sender, EventArgs e)
        {
            // Assigning the Url string makes a fresh source for the same address, which reloads
            // the current page.
            WebViewOfMains.Source = (WebViewOfMains.Source as UrlWebViewSource).Url;
        }
    }
}
