/*
 * Runs a page that hosts two web views with shared back, forward, refresh and favourite controls.
 * After each navigation event the back and next button images are updated from the history flags
 * of both views. The back and forward buttons act on WebViewOfMains1 when it can move, and
 * otherwise on WebViewOfMains2. Refresh reassigns each view's source to reload it, and the
 * favourite tap plays a heart animation in two stages, AnimationA then AnimationB.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Webpage : ContentPage
    {
        public Webpage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }

        void OnNavigated(object sender, WebNavigatedEventArgs e)
        {
            // Waits 100 ms on a worker thread, then switches back to the main thread, because the
            // image sources are UI properties.
            Task.Run(async () =>
            {
                await Task.Delay(100).ConfigureAwait(false);
                Device.BeginInvokeOnMainThread
                    (
                        () =>
                        {
                            // Either flag on either view counts: if only WebViewOfMains2.CanGoBack
                            // is true, the back image still becomes IBack1.png.
                            if (WebViewOfMains1.CCanGoBack || WebViewOfMains1.CanGoBack
                                || WebViewOfMains2.CCanGoBack || WebViewOfMains2.CanGoBack)
                            {
                                BackImage.Source = "IBack1.png";
                            }
                            else
                            {
                                BackImage.Source = "IBack0.png";
                            }

                            if (WebViewOfMains1.CCanGoForward || WebViewOfMains1.CanGoForward
                                || WebViewOfMains2.CCanGoForward || WebViewOfMains2.CanGoForward)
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
            // WebViewOfMains1 comes first, and WebViewOfMains2 goes back only when the first view
            // cannot, so one tap moves at most one view.
            if (WebViewOfMains1.CCanGoBack || WebViewOfMains1.CanGoBack)
            {
                WebViewOfMains1.GoBack();
                return;
            }
            if (WebViewOfMains2.CCanGoBack || WebViewOfMains2.CanGoBack)
            {
                WebViewOfMains2.GoBack();
                return;
            }
        }

        void OnGoForwardClicked(object sender, EventArgs e)
        {
            if (WebViewOfMains1.CCanGoForward || WebViewOfMains1.CanGoForward)
            {
                WebViewOfMains1.GoForward();
                return;
            }

            if (WebViewOfMains2.CCanGoForward || WebViewOfMains2.CanGoForward)
            {
                WebViewOfMains2.GoForward();
                return;
            }
        }

        void OnRefreshClicked(object sender, EventArgs e)
        {
            // Assigning the current URL back to the source reloads the page.
            if (WebViewOfMains1.Source != null)
                WebViewOfMains1.Source = (WebViewOfMains1.Source as UrlWebViewSource).Url;
            if (WebViewOfMains2.Source is UrlWebViewSource urlSource2)
                WebViewOfMains2.Source = urlSource2.Url;
            else if (WebViewOfMains2.Source is HtmlWebViewSource htmlSource2)
                WebViewOfMains2.Source = new HtmlWebViewSource { Html = htmlSource2.Html, BaseUrl = htmlSource2.BaseUrl };
        }

        void OnFavCliecked(object sender, EventArgs e)
        {
            AnimationA();
        }
        async void AnimationA()
        {
            // Opacity is reset to 0 so the fade-in starts from invisible.
            heart.Opacity = 0;

            // The fade, move and scale run together for 400 ms, and AnimationB starts only after
            // all three finish.
            await Task.WhenAll(

                heart.FadeTo(1, 400),
                heart.TranslateTo(60, -140, 400),
                heart.ScaleTo(3, 400)



                );

            AnimationB();
        }

        async void AnimationB()
        {
            // Moves the heart back to its origin at normal scale while opacity stays at 1; the
            // scale takes 800 ms, longer than the 600 ms move.
            await Task.WhenAll(

                heart.FadeTo(1, 600),
                heart.TranslateTo(0, 0, 600),
                heart.ScaleTo(1, 800)

                );
        }
    }
}
