/*
 * Page code-behind that loads its XAML layout, then hides the navigation bar only when running on
 * Android.
 */
using Xamarin.Forms;

namespace MideVo.Views
{
    public partial class MemberEditConfirmPage : ContentPage
    {
        public MemberEditConfirmPage()
        {
            InitializeComponent();
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }
    }
}
