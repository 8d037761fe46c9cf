/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views.MainPageContents {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContentViewNews : ContentView {
        public ContentViewNews() {
            // Builds the XAML-declared elements; they are unset until this runs.
            InitializeComponent();
        }
    }
}
