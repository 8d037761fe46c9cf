/*
 * Code-behind for a XAML content page that builds its compiled markup and hides the navigation bar
 * only on Android.
 */
using MideVo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebpageWithoutFunc : ContentPage
    {
        public WebpageWithoutFunc()
        {
            InitializeComponent();
            // On other platforms the navigation bar stays visible.
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }

        private void OnNavigated(object sender, WebNavigatedEventArgs e)
        {
        }
    }
}
