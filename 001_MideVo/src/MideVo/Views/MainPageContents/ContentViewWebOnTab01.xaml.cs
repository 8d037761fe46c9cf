/*
 * Drives a tab that holds a web view with back, forward and refresh controls. After each
 * navigation, the back and next icons switch between their "1" and "0" images depending on whether
 * either history flag on WebViewOfMains allows that move. The buttons apply the same test before
 * navigating.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views.MainPageContents
{
    public partial class ContentViewWebOnTab01 : ContentView
    {
        private string UriSource { get; set; }

        public ContentViewWebOnTab01()
        {
            InitializeComponent();
        }

        private void OnNavigated(object sender, WebNavigatedEventArgs e)
        {
            // The check runs on a pool thread after a 100 ms pause, then switches to the main
            // thread, because Xamarin.Forms UI elements such as the images must be updated there.
            Task.Run(async () =>
            {
                await Task.Delay(100).ConfigureAwait(false);
                Device.BeginInvokeOnMainThread(() =>
                {
                    if ((WebViewOfMains.CCanGoBack == true) || (WebViewOfMains.CanGoBack == true))
                    {
                        BackImage.Source = "IBack1.png";
                    }
                    else
                    {
                        BackImage.Source = "IBack0.png";
                    }
                    if ((WebViewOfMains.CCanGoForward == true) || (WebViewOfMains.CanGoForward == true))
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
            // Does nothing when neither flag allows going back, which matches the "0" icon that
            // OnNavigated shows.
            if ((WebViewOfMains.CCanGoBack == true) || (WebViewOfMains.CanGoBack == true))
            {
                WebViewOfMains.GoBack();
            }
        }

        private void OnGoForwardClicked(object sender, EventArgs e)
        {
            if ((WebViewOfMains.CCanGoForward == true) || (WebViewOfMains.CanGoForward == true))
            {
                WebViewOfMains.GoForward();
            }
        }

        private void OnRefreshClicked(object sender, EventArgs e)
        {
            // Assigning the current URL string creates a new UrlWebViewSource, so the web view
            // loads the same page again.
            WebViewOfMains.Source = (WebViewOfMains.Source as UrlWebViewSource).Url;
        }
    }
}
