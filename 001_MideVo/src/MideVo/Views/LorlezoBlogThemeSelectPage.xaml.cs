/*
 * Page code-behind that loads its XAML layout, then hides the navigation bar on Android only.
 */
using Prism.Navigation;
using Xamarin.Forms;

namespace MideVo.Views
{
    public partial class LorlezoBlogThemeSelectPage : ContentPage
    {
        public LorlezoBlogThemeSelectPage()
        {
            InitializeComponent();
            // Other platforms keep the default navigation bar.
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }

    }
}
