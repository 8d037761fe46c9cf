/*
 * Creates a page laid out in compiled XAML, hiding its navigation bar only on Android.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GuidePosPage : ContentPage
    {
        public GuidePosPage()
        {
            InitializeComponent();

            // Other platforms keep the default bar that a hosting NavigationPage shows.
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }
    }
}
