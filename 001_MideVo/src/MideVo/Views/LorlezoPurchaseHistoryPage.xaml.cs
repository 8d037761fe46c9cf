/*
 * Builds a page from compiled XAML and hides its navigation bar only when running on Android.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LorlezoPurchaseHistoryPage : ContentPage
	{
		public LorlezoPurchaseHistoryPage()
		{
			// Loads the XAML layout before the Android-only navigation bar change below.
			InitializeComponent();

			// iOSスタイル(丸)の「＜」を「＜_キャンペーン」にしたときに
			// 「＜_」部分のみタップで前画面に戻ってしまわないように、navigationBarの無いAndroidのみ隠す
			if( Device.RuntimePlatform == Device.Android)
				NavigationPage.SetHasNavigationBar(this, false);
		}
	}
}
