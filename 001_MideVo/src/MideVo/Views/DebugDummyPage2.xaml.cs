/*
 * Same setup as the other debug pages: compiled XAML loads first, then the navigation bar is
 * forced visible.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DebugDummyPage2 : ContentPage
    {
        public DebugDummyPage2()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, true);
        }
    }
}
