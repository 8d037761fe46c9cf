/*
 * Xamarin.Forms content view whose constructor loads its layout from the paired XAML markup.
 */
using Xamarin.Forms;

namespace MideVo.Views.MainPageContents
{
    public partial class LorlezoContentViewCoupons : ContentView
    {
        public LorlezoContentViewCoupons()
        {
            // Named XAML elements stay null until this loads the markup.
            InitializeComponent();
        }
    }
}
