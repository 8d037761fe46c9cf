/*
 * Builds the shop-only main page, gives it a shared binding context from MainPage, and defines an
 * item template that shows each shop photo above its comment, where every photo's visibility
 * follows one page-level flag rather than the item itself.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Views/MainPageOnlyShops.xaml")]
    public partial class MainPageOnlyShops : ContentPage
    {
        public MainPageOnlyShops()
        {
            InitializeComponent();
            // The photo visibility binding in the template resolves against this page's
            // BindingContext, so it depends on this assignment.
            BindingContext = MainPage.MasterObject;
        }

        private DataTemplate CreateShopPhotoTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    RowSpacing = 0,
                    BackgroundColor = Color.White
                };
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                // A fixed one-unit row with no child, leaving a thin gap between photo and
                // comment.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var photo = new Image
                {
                    Aspect = Aspect.AspectFit,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetRow(photo, 0);
                photo.SetBinding(Image.SourceProperty, "ImageSource");
                // Because the source is this page, every templated photo reads the same flag and
                // all are shown or hidden together.
                photo.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("BindingContext.ContentManager.IsPhotoOneVisible", source: this));
                grid.Children.Add(photo);

                var comment = new Label
                {
                    Margin = new Thickness(10, 3, 10, 6)
                };
                Grid.SetRow(comment, 2);
                comment.SetBinding(Label.TextProperty, "Comment");
                grid.Children.Add(comment);

                return new ContentView { Content = grid };
            });
        }
    }
}
