/*
 * Loads the page's XAML layout, then hides its navigation bar only on Android.
 */
using Xamarin.Forms;

namespace MideVo.Views
{
	public partial class DevSettingsPage : ContentPage
	{
		public DevSettingsPage ()
		{
			InitializeComponent ();

			if (Device.RuntimePlatform == Device.Android ) NavigationPage.SetHasNavigationBar(this, false);
		}
	}
}
