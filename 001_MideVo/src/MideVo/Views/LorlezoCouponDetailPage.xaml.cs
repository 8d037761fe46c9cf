/*
 * Code-behind for a Xamarin.Forms page that loads its XAML layout, then hides the navigation bar
 * on Android only.
 */
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;

namespace MideVo.Views
{
    [Xamarin.Forms.Xaml.XamlFilePath("Views/Lorlezo/LorlezoCouponDetailPage.xaml")]
    public partial class LorlezoCouponDetailPage : ContentPage
    {
        public LorlezoCouponDetailPage()
        {
            // Builds the controls declared in the XAML file; it must run before any code touches
            // them.
            this.InitializeComponent();
            // Other platforms keep the navigation bar.
            if (Device.RuntimePlatform == Device.Android)
            {
                // This attached property only takes effect when the page is shown inside a
                // NavigationPage.
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }
    }
}
