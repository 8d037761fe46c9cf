/*
 * Loads the XAML layout, then hides the navigation bar only when the runtime platform is Android.
 */
using Xamarin.Forms;

namespace MideVo.Views
{
    public partial class ReminderResetCodePage : ContentPage
    {
        public ReminderResetCodePage()
        {
            InitializeComponent();
            if (Device.RuntimePlatform == Device.Android)
                NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
