/*
 * Code-behind that only loads the view's XAML; the XamlCompilation attribute has that XAML
 * compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views.MainPageContents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LorlezoContentViewMember : ContentView
    {
        public LorlezoContentViewMember()
        {
            InitializeComponent();
        }
    }
}
