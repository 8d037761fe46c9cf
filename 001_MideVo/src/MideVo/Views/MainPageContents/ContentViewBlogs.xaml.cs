/*
 * Code-behind for a Xamarin.Forms ContentView whose constructor only builds its XAML-declared
 * content.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace MideVo.Views.MainPageContents {
    public partial class ContentViewBlogs : global::Xamarin.Forms.ContentView {
        public ContentViewBlogs() {
            InitializeComponent();
        }
    }
}
