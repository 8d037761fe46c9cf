/*
 * Builds the page from its XAML; on Android the navigation bar is switched off, and elsewhere it
 * is left as the XAML sets it.
 */
using Xamarin.Forms;

namespace MideVo.Views
{
    public partial class ServiceAddBarcodePage : ContentPage
    {
        public ServiceAddBarcodePage()
        {
            InitializeComponent();

            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }
    }
}
