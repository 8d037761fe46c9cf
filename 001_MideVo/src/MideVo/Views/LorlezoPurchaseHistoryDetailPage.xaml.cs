/*
 * Builds a Xamarin.Forms page from its XAML layout, hiding the navigation bar only on Android.
 */
using Xamarin.Forms;

namespace MideVo.Views
{
    public partial class LorlezoPurchaseHistoryDetailPage : ContentPage
    {
        public LorlezoPurchaseHistoryDetailPage()
        {
            InitializeComponent();

            // Other platforms keep their default navigation bar.
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }
    }
}
