/*
 * A tab view hosts a web view with back, forward and refresh buttons. After each navigation, it
 * switches the back and next button images between enabled and disabled versions. The back and
 * forward handlers read the same two history flags before they move.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views.MainPageContents
{
    /// <summary>
	/// タブのコンテンツビューである　WEB
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContentViewWebOnItemTab : ContentView
	{
        /// <summary>
        /// HTMLのアドレスです
        /// </summary>
        private string UriSource { get; set; }


        //------------------------------------------------------
		public ContentViewWebOnItemTab()
		{
			InitializeComponent();
		}

        //------------------------------------------------------
        /// <summary>
        /// Viewは読み込みが完了
        /// </summary>
        //------------------------------------------------------
        void OnNavigated(object sender, WebNavigatedEventArgs e)
        {
            Task.Run(async () =>
            {
                // The check runs 100 ms after the navigated event on a pool thread, so the image
                // change is posted back to the main thread below.
                await Task.Delay(100).ConfigureAwait(false);

                Device.BeginInvokeOnMainThread(() =>
                {
                    // Either CCanGoBack or the built-in CanGoBack counts as having history, which
                    // picks the image ending in 1 over the one ending in 0.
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
            // The same flags that set the button image decide whether going back happens at all.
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
            // Setting the current URL again as the source reloads the page.
            WebViewOfMains.Source = (WebViewOfMains.Source as UrlWebViewSource).Url;
        }

    } //// ContentViewWebOnItemTab class
} ////　namespace MideVo.Views.MainPageContents
