/*
 * Builds a XAML-defined page that hides its navigation bar only when running on Android.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LorlezoAuthenticationPage : ContentPage
	{
		public LorlezoAuthenticationPage ()
		{
			InitializeComponent ();
			// On other platforms the navigation bar setting is left unchanged.
			if(Device.RuntimePlatform == Device.Android)
			{
				NavigationPage.SetHasNavigationBar(this, false);
			}
		}
	}
}
