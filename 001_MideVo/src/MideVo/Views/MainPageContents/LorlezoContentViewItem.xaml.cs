/*
 * Builds a view that places a single web item tab view inside one container declared in its XAML
 * markup.
 */
using Xamarin.Forms;

using MideVo;

namespace MideVo.Views.MainPageContents
{
    public partial class LorlezoContentViewItem : ContentView
    {
        public LorlezoContentViewItem()
        {
            InitializeComponent();

            AppConfig appConfig = new AppConfig();

            ContentViewWebOnItemTab on_item = new ContentViewWebOnItemTab();
            ContentViewOnlineshopNew.Children.Add(on_item);
        }
    }
}
