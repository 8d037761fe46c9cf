/*
 * Builds the login page from its XAML, shown without a navigation bar.
 */
using Xamarin.Forms;

namespace MideVo.Views
{
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
