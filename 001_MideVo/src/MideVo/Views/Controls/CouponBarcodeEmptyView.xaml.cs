/*
 * A view with no logic of its own: all of its content comes from its compiled XAML, which the
 * constructor loads.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CouponBarcodeEmptyView : ContentView
    {
        public CouponBarcodeEmptyView()
        {
            InitializeComponent();
        }
    }
}
