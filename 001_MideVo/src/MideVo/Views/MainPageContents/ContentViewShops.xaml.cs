/*
 * Code-behind for a content view whose XAML is compiled at build time and loaded on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views.MainPageContents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContentViewShops : ContentView
    {
        public ContentViewShops()
        {
            // Builds the XAML-declared elements, which do not exist until this runs.
            InitializeComponent();
        }
    }
}
