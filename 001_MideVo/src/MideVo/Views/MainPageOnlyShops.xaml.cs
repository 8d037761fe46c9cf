/*
 * Builds the row template for a list of shops, producing one cell per item with an image, four
 * text lines and a separator line. Each cell nests grids: an outer two-row grid holds a content
 * grid and a thin line, and the content grid places the image beside a column of labels. A
 * transparent button laid over the whole cell handles taps. The labels and image bind to the shop
 * item, while the button takes its command from the page's BindingContext and passes the item as
 * the parameter.
 */
using Xamarin.Forms;
using System.Timers;
using MideVo.Models;
using MideVo.Views.Controls;

using Xamarin.Essentials;

namespace MideVo.Views
{
    public partial class MainPageOnlyShops : ContentPage
    {
        /// <summary>
        /// Each time the template is instantiated, the factory below builds a fresh set of
        /// controls, so every cell has its own views and bindings that resolve against that cell's
        /// item.
        /// </summary>
        DataTemplate LoadDataTemplate()
        {
            DataTemplate dataTemplateShop = new DataTemplate(() =>
            {
                var shopNameLabel = new Label
                {
                    Margin = new Thickness(10, 3, 0, 4),
                    Style = (Style)Application.Current.Resources["style_shop_shopname"]
                };
                var otherInfoLabel1 = new Label
                {
                    Margin = new Thickness(10, 0, 0, 2),
                    Style = (Style)Application.Current.Resources["style_shop_otherinfo"]
                };
                var otherInfoLabel2 = new Label
                {
                    Margin = new Thickness(10, 0, 0, 2),
                    Style = (Style)Application.Current.Resources["style_shop_otherinfo"]
                };
                var otherInfoLabel3 = new Label
                {
                    Margin = new Thickness(10, 0, 0, 4),
                    Style = (Style)Application.Current.Resources["style_shop_otherinfo"]
                };
                // Rows 0 to 3 stack the name and three info lines in the four auto-height rows of
                // the label grid, and the star row below them takes any leftover height.
                Grid.SetRow(shopNameLabel, 0);
                Grid.SetRow(otherInfoLabel1, 1);
                Grid.SetRow(otherInfoLabel2, 2);
                Grid.SetRow(otherInfoLabel3, 3);
                //Binding Path = like =  "{Binding  ClassToBeBundled.VariableName}"
                shopNameLabel.SetBinding(Label.TextProperty, "ShopName");
                otherInfoLabel1.SetBinding(Label.TextProperty, "Access");
                otherInfoLabel2.SetBinding(Label.TextProperty, "BusinessHours");
                otherInfoLabel3.SetBinding(Label.TextProperty, "Holiday");
                // Row 0 sizes to its content, and row 1 is a fixed 1-unit strip for the separator
                // line.
                var root = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    RowDefinitions = {
                        new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("auto"),
        },
                        new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1") }
                    },
                };
                // The columns are a 2-unit left gap, a 118-unit image column, the remaining width
                // for the labels and a 5-unit right gap. For example, a 360-wide cell leaves 360 -
                // 125 = 235 for the labels.
                var rootLess = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    ColumnDefinitions ={
                        new ColumnDefinition { Width= (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("2") },
                        new ColumnDefinition { Width= (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("118") },
                        new ColumnDefinition { Width= (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") },
                        new ColumnDefinition { Width= (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("5") },
                    }
                };
                Grid.SetRow(rootLess, 0);
                // A height of 82 plus margins of 2 and 4 gives the image 88 units in all. Top
                // alignment keeps the image at the top when the label column grows taller.
                var imageView1 = new Image
                {
                    HeightRequest = 82,
                    Margin = new Thickness(0, 2, 0, 4),
                    VerticalOptions = LayoutOptions.Start
                };
                Grid.SetColumn(imageView1, 1);
                imageView1.SetBinding(Image.SourceProperty, "ShopImageSource");
                var topright = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    RowDefinitions ={
                        new RowDefinition{Height= (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("auto")},
                        new RowDefinition{Height= (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("auto")},
                        new RowDefinition{Height= (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("auto")},
                        new RowDefinition{Height= (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("auto")},
                        new RowDefinition{Height= (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*")}
                    }
                };
                Grid.SetColumn(topright, 2);
                // Placed in the outer grid's 1-unit row, this draws the line under each cell.
                var box = new BoxView
                {
                    BackgroundColor = CColor.LineP00
                };
                Grid.SetRow(box, 1);

                //After adding data into each child , must add to Root(leaf) with order
                topright.Children.Add(shopNameLabel);
                topright.Children.Add(otherInfoLabel1);
                topright.Children.Add(otherInfoLabel2);
                topright.Children.Add(otherInfoLabel3);
                rootLess.Children.Add(imageView1);
                rootLess.Children.Add(topright);
                root.Children.Add(rootLess);
                root.Children.Add(box);

                // Empty text and a transparent background keep the button invisible, and spanning
                // both rows lets it catch taps anywhere in the cell.
                var buttonTap = new Button
                {
                    Text = ""
                };
                Grid.SetRow(buttonTap, 0);
                Grid.SetRowSpan(buttonTap, 2);
                // Setting Source to this makes the path resolve from the page, so the command
                // comes from the page's view model rather than from the shop item bound to the
                // cell.
                buttonTap.SetBinding(
             Button.CommandProperty,
             new Binding
             {
                 Source = this,
                 Path = "BindingContext.CommandTapToSelectShop",
             });
                // The "." path with no Source binds to the cell's own BindingContext, so the whole
                // shop item is passed to the command.
                buttonTap.SetBinding(
                    Button.CommandParameterProperty,
                    new Binding
                    {
                        Path = "."
                    });
                //To set command for template
                buttonTap.BackgroundColor = Color.Transparent;
                // Children added later are drawn above earlier ones, so adding the button last
                // puts it over the content.
                root.Children.Add(buttonTap);

                return new ViewCell { View = root };
            });
            return dataTemplateShop;
        }
    }
}
