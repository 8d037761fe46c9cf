/*
 * Xamarin.Forms content view code-behind; its constructor only builds the XAML-declared layout.
 */
using Xamarin.Forms;
using System.Net.Http;
using Prism.Navigation;

using Prism.Commands;

namespace MideVo.Views.MainPageContents
{
    public partial class ContentViewCoupons : ContentView
    {

        public ContentViewCoupons()
        {
            // Creates the XAML-declared elements, so named controls exist only after this call.
            InitializeComponent();
        }


    }
}
