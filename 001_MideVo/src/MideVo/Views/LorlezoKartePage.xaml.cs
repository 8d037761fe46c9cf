using Xamarin.Forms;

namespace MideVo.Views
{
	public partial class LorlezoKartePage : ContentPage
	{
		public LorlezoKartePage()
		{
			InitializeComponent();

			// Other platforms keep the navigation bar.
			if(Device.RuntimePlatform == Device.Android)
			{
				NavigationPage.SetHasNavigationBar(this, false);
			}
		}
	}
}
