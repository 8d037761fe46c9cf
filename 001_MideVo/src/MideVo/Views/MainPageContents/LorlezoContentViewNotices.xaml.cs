/*
 * Code-behind for a XAML-compiled content view whose constructor only loads its markup layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MideVo;

namespace MideVo.Views.MainPageContents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LorlezoContentViewNotices : ContentView
    {
        public LorlezoContentViewNotices()
        {
            // Builds the controls declared in the paired XAML; without this call the view stays
            // empty.
            InitializeComponent();
        }
    }
}
