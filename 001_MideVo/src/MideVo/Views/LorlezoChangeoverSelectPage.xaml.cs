/*
 * Loads a Xamarin.Forms page's XAML and hides its navigation bar on Android only, leaving other
 * platforms' bars unchanged.
 */
using MideVo.ViewModels;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LorlezoChangeoverSelectPage : ContentPage
	{
        public LorlezoChangeoverSelectPage()
        {
            // Builds the page's controls from its XAML, which the XamlCompilation attribute
            // compiles at build time.
            InitializeComponent();

            // AndroidもNavigationPageを使っているのでNavigationBarを隠す
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }
    }
}
