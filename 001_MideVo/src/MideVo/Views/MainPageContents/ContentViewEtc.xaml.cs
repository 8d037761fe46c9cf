/*
 * Content view whose layout comes entirely from its XAML markup.
 */
using Xamarin.Forms;

namespace MideVo.Views.MainPageContents
{
    public partial class ContentViewEtc : ContentView
    {
        public ContentViewEtc()
        {
            // Builds the XAML-declared children.
            InitializeComponent();
        }
    }
}
