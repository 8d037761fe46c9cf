/*
 * Code-behind for a Xamarin.Forms page that builds its compiled XAML layout, then hides the
 * navigation bar only when running on Android.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LorlezoWithdrawPage : ContentPage
    {
        public LorlezoWithdrawPage()
        {
            InitializeComponent();
            if (Device.RuntimePlatform == Device.Android)
            {
                // This only takes effect when the page is shown inside a NavigationPage; other
                // platforms keep the bar.
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }
    }
}
