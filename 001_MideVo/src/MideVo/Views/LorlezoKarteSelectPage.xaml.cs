/*
 * Compiled XAML page that builds its controls, then hides the enclosing navigation bar on Android.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LorlezoKarteSelectPage : ContentPage
    {
        public LorlezoKarteSelectPage()
        {
            InitializeComponent();

            // Other platforms keep the default navigation bar, since no setting is made for them.
            if (Xamarin.Forms.Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }
    }
}
