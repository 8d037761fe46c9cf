/*
 * Code-behind for a XAML page that builds its compiled layout and, only on Android, hides the
 * navigation bar of any enclosing NavigationPage.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PointHistoryPage : ContentPage
    {
        public PointHistoryPage()
        {
            // Builds the XAML-defined layout before any further setup in this constructor.
            InitializeComponent();

            // If the platform is Android hide the navigation bar
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }
    }
}
