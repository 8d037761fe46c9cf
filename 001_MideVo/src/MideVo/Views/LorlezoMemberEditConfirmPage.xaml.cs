/*
 * Builds a Xamarin.Forms page from its XAML layout and hides the navigation bar only when running
 * on Android.
 */
using Xamarin.Forms;


namespace MideVo.Views
{
    public partial class LorlezoMemberEditConfirmPage : ContentPage
    {
        public LorlezoMemberEditConfirmPage()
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
