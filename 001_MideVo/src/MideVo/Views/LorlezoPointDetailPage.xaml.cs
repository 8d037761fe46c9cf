/*
 * Shows a page defined in markup and, on Android only, turns off the navigation bar of its
 * navigation page.
 */
using Xamarin.Forms;

namespace MideVo.Views
{
    public partial class LorlezoPointDetailPage : ContentPage
    {
        public LorlezoPointDetailPage()
        {
            InitializeComponent();

            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }
    }
}
