/*
 * Loads the page's XAML layout; on Android it also hides the navigation bar, and other platforms
 * skip that step.
 */
using Xamarin.Forms;

namespace MideVo.Views
{
    public partial class NewsDetailPage : ContentPage
    {
        public NewsDetailPage()
        {
            InitializeComponent();

            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }
    }
}
