/*
 * Hosts a web view with back, forward and refresh controls. After each navigation it swaps the
 * back and next images according to whether either of the web view's two history flags allows that
 * move, and the button handlers use the same checks.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views.MainPageContents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContentViewWebOnTab04 : ContentView
    {
        string UriSource
        {
            get; set;
        }

        public ContentViewWebOnTab04()
        {
            InitializeComponent();
        }
        void OnNavigated(object sender, WebNavigatedEventArgs e)
        {
            // Waits 100 ms off the UI thread before reading the history flags, then returns to the
            // main thread to set the image sources.
            Task.Run(async () =>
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

        void OnGoBackClicked(object sender, EventArgs e)
        {
            // A tap with neither flag set does nothing.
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
            // Reloads by reassigning the current URL as a new source, so it expects the current
            // source to be a UrlWebViewSource.
            WebViewOfMains.Source = (WebViewOfMains.Source as UrlWebViewSource).Url;

        }

    }
}
