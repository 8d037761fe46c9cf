/*
 * Builds the page from its XAML layout and, on Android only, hides the navigation bar.
 */
using Xamarin.Forms;

namespace MideVo.Views
{
    public partial class ServiceSelectPage : ContentPage
    {
        public ServiceSelectPage ()
        {
            InitializeComponent ();
            if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android) {
                // This setting only matters when the page is shown inside a NavigationPage.
                NavigationPage.SetHasNavigationBar (this, false);
            }
        }
    }
}
