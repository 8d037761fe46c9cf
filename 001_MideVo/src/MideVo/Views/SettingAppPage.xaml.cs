/*
 * Code-behind for a compiled XAML content page that builds its markup and hides the navigation bar
 * on Android only.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingAppPage : ContentPage
    {
        public SettingAppPage()
        {
            InitializeComponent();
            // Other platforms keep the default navigation bar when this page sits in a
            // NavigationPage.
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }
    }
}
