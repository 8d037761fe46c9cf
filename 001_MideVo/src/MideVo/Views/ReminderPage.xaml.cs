/*
 * Builds a XAML-defined page and hides the navigation bar only when running on Android.
 */
using MideVo.Views.Controls;
using Xamarin.Forms;

namespace MideVo.Views
{
    public partial class ReminderPage : ContentPage
    {
        public ReminderPage()
        {
            InitializeComponent();
            // On every other platform the page keeps the navigation bar's default visibility.
            if (Device.RuntimePlatform == Device.Android)
                NavigationPage.SetHasNavigationBar(this, false);

        }
    }
}
