/*
 * A XAML-compiled page that builds its markup, then hides the navigation bar on Android only.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LorlezoTermsPage : ContentPage
    {
        public LorlezoTermsPage()
        {
            InitializeComponent();

            if (Device.RuntimePlatform == Device.Android)
            {
                // Other platforms keep the default bar when this page sits in a NavigationPage.
                NavigationPage.SetHasNavigationBar(this, false);
			}
		}
    }
}
