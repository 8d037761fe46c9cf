/*
 * A Xamarin.Forms page whose layout comes from compiled XAML; it hides its navigation bar only on
 * Android.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MemberEditSelectionPage : ContentPage
    {
        public MemberEditSelectionPage()
        {
            // Builds the XAML-defined content before any platform adjustments.
            InitializeComponent();
            if (Device.RuntimePlatform == Device.Android)
            {
                //  NavigationPage の ナビゲーションバー 非表示
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }
    }
}
