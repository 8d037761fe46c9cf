using Xamarin.Forms;

namespace MideVo.Views
{
	public partial class LorlezoKartePage : ContentPage
	{
		public LorlezoKartePage()
		{
			InitializeComponent();

			// Compared as a literal string; other platforms keep the navigation bar.
			if(Device.RuntimePlatform == "Android")
			{
				NavigationPage.SetHasNavigationBar(this, false);
			}
		}
	}
}
