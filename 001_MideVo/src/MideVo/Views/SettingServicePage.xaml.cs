/*
 * Loads the compiled XAML page and, on Android only, hides the navigation bar of any
 * NavigationPage hosting it.
 */
using Xamarin.Forms;
using MideVo.Views.Controls;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingServicePage : ContentPage
    {

        public SettingServicePage()
        {
            InitializeComponent();

            // Other platforms keep the default bar.
            if(Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }

        }
    }
}
