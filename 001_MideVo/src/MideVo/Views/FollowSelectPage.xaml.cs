/*
 * Builds a XAML-compiled page and hides the navigation bar of an enclosing NavigationPage only on
 * Android.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FollowSelectPage : ContentPage
	{
		public FollowSelectPage()
		{
			// Loads the page's XAML content before any platform-specific setup runs.
			InitializeComponent();

			if (Device.RuntimePlatform == Device.Android)
			{
				// Android ナビゲーションバーを非表示にする
				NavigationPage.SetHasNavigationBar(this, false);
			}
		}
	}
}
