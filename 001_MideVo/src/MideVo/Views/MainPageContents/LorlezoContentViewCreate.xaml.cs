/*
 * Builds a view that places two web tab views, one in each of two containers declared in its XAML
 * markup.
 */
using Xamarin.Forms;

using MideVo;

namespace MideVo.Views.MainPageContents
{
    public partial class LorlezoContentViewCreate : ContentView
    {
        public LorlezoContentViewCreate()
        {
            // This must run first, because it creates the named containers that the tabs are added
            // to below.
            InitializeComponent();

            AppConfig appConfig = new AppConfig();

            ContentViewWebOnCreateTab0 on_create_0 = new ContentViewWebOnCreateTab0();
            ContentViewWebView0.Children.Add(on_create_0);

            ContentViewWebOnCreateTab1 on_create_1 = new ContentViewWebOnCreateTab1();
            ContentViewWebView1.Children.Add(on_create_1);
        }
    }
}
