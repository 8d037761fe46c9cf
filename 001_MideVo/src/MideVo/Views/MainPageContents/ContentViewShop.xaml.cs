/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from compiled XAML.
 */
using Prism.AppModel;
using Prism.Commands;
using Prism.Common;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views.MainPageContents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContentViewShop : ContentView
    {
        public ContentViewShop()
        {
            // Builds the XAML layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
