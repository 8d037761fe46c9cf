using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;

namespace MideVo.Views
{
    [Xamarin.Forms.Xaml.XamlFilePath("Views/Lorlezo/LorlezoCouponDetailPage.xaml")]
    public partial class LorlezoCouponDetailPage : ContentPage
    {
        public LorlezoCouponDetailPage()
        {
            // InitializeComponent must run first so the page exists before navigation settings are
            // applied.
            this.InitializeComponent();
            // The string comparison matches Device.Android; other platforms keep the navigation
            // bar.
            if (Device.RuntimePlatform == "Android")
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }
    }
}
