/*
 * Builds a compiled XAML page that hides its navigation bar only on Android.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CouponDetailPage : ContentPage
    {
        public CouponDetailPage()
        {
            InitializeComponent();
            // Because this runs after InitializeComponent, it overrides any navigation bar setting
            // from the XAML on Android.
            if (Device.RuntimePlatform == Device.Android) NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
