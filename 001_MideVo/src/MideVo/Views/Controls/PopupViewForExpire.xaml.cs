/*
 * Code-behind for a Xamarin.Forms content view whose layout is defined in compiled XAML.
 */
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupViewForExpire : ContentView
    {
        public PopupViewForExpire()
        {
            // Builds the XAML-defined children; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
