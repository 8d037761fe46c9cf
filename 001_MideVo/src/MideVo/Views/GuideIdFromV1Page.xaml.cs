/*
 * Shows a page defined in markup and hides the platform navigation bar on Android.
 */
using Xamarin.Forms;

namespace MideVo.Views
{
    public partial class GuideIdFromV1Page : ContentPage
    {
        public GuideIdFromV1Page()
        {
            InitializeComponent();

            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }
    }
}
