/*
 * Code-behind for a content view whose layout comes from compiled XAML; the constructor only loads
 * that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.WindowsSpecific;
using Xamarin.Forms.Xaml;

namespace MideVo.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupViewForInfo : ContentView
    {
        public PopupViewForInfo()
        {
            // Builds the XAML-declared children; named elements stay null until this call.
            InitializeComponent();
        }
    }
}
