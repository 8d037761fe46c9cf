/*
 * Hosts a web view with back, forward and refresh controls. After each navigation, the back and
 * next images switch between their "1" and "0" files depending on whether either of the two
 * go-back or go-forward flags on WebViewOfMains is set. The button handlers check the same flags
 * before navigating.
 */
using System;
using System.Threading.Tasks;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views.MainPageContents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContentViewWebOnTab02 : ContentView
    {
        private string UriSource { get; set; }

        public ContentViewWebOnTab02 ()
        {
            InitializeComponent ();
        }

        void OnNavigated(object sender, WebNavigatedEventArgs e)
        {
            // The flags are read only after a 100 ms pause on a pool thread, so the navigated
            // handler returns at once.
            Task.Run(async () =>
            {
                await Task.Delay(100).ConfigureAwait(false);
                // Image sources are UI state, so they are set back on the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (WebViewOfMains.CCanGoBack || WebViewOfMains.CanGoBack)
                    {
                        //WebViewOfMains.CanGoBackかWebView.CanGoBackのどちらかが有効（入っていればならSetを行い）
                        //戻れるなら、戻るボタンが押せることを示す
                        BackImage.Source = "IBack1.png";
                    }
                    else
                    {
                        BackImage.Source = "IBack0.png";
                    }

                    if ((WebViewOfMains.CCanGoForward || WebViewOfMains.CanGoForward))
                    {
                        //WebViewOfMains.CanGoForwardかWebView.CanGoForwardのどちらかが有効（入っていればならSetを行い）
                        //進めるなら、進むボタンが押せることを示す             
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
            // If neither flag is set, a click does nothing.
            if (WebViewOfMains.CCanGoBack || WebViewOfMains.CanGoBack)
            {
                //戻る
                WebViewOfMains.GoBack();
            }
        }

        void OnGoForwardClicked(object sender, EventArgs e)
        {
            if (WebViewOfMains.CCanGoForward || WebViewOfMains.CanGoForward)
            {
                //進む
                WebViewOfMains.GoForward();
            }
        }

        /// <summary>
        /// Assigning the current Url string creates a new URL source, which loads the same page
        /// again.
        /// </summary>
        void OnRefreshClicked(object sender, EventArgs e)
        {
            //表示されているページをリフレッシュ（リロード）する
            WebViewOfMains.Source = (WebViewOfMains.Source as UrlWebViewSource).Url;
        }
    }
}
