/*
 * Page that builds its XAML-defined content, then hides the navigation bar only when running on
 * Android.
 */
using Xamarin.Forms;

namespace MideVo.Views
{
    public partial class GuidePushPage : ContentPage
    {
        public GuidePushPage()
        {
            InitializeComponent();

            //Androidであれば、NavigationBarを消す
            if (Device.RuntimePlatform == Device.Android)
            {
                // Other platforms keep the default bar shown.
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }
    }
}
