/*
 * Loads this page's XAML, then on Android hides its navigation bar; other platforms skip that
 * step.
 */
using Xamarin.Forms;

namespace MideVo.Views
{
    public partial class SettingAppEmailPage : ContentPage
    {
        public SettingAppEmailPage()
        {
            InitializeComponent();
            if (Device.RuntimePlatform == Device.Android)
                NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
