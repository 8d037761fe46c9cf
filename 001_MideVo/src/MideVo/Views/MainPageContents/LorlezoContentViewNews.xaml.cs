/*
 * Defines a Xamarin.Forms content view whose layout comes entirely from its build-time compiled
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views.MainPageContents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LorlezoContentViewNews : ContentView
    {
        public LorlezoContentViewNews()
        {
            // Builds the children declared in XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
