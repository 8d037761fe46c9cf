/*
 * Mirrors a web view's back and forward availability in two button images and handles back,
 * forward and refresh taps. The same two flags per direction that pick each image also gate the
 * GoBack and GoForward calls.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MideVo.Views.MainPageContents
{
    public partial class ContentViewWebOnCreateTab0 : ContentView
    {
        private string UriSource { get; set; }

        public ContentViewWebOnCreateTab0()
        {
            InitializeComponent();
        }

        private void OnNavigated(object sender, WebNavigatedEventArgs e)
        {
            // Waits 100 ms off the UI thread, then updates the images on the main thread.
            Task.Run(async () =>
            {
                await Task.Delay(100).ConfigureAwait(false);
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Either flag being true selects the "1" image; only when both are false is
                    // the "0" image used.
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
            // Same test as OnNavigated, so a tap follows the rule that chose the button image.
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
            // Assigning the current URL string as a new source reloads the page; this requires the
            // source to be a UrlWebViewSource.
            WebViewOfMains.Source = (WebViewOfMains.Source as UrlWebViewSource).Url;
        }
    }
}
