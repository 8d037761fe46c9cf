/*
 * Builds in code the list cell that shows one shop purchase item, with the item name, a thin
 * separator, a column of fixed captions beside bound values, the formatted price, an image, a
 * bottom rule and a transparent button laid over the whole cell. Every label style is looked up by
 * key through FindStyle, which searches parentValues before the application resources. The
 * button's command comes through FindReference, which finds the named page and binds to a command
 * on that page's BindingContext, so each tap hands the tapped item to the page.
 */
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
    [XamlFilePath("Views/Lorlezo/LorlezoPurchaseHistoryDetailPage.xaml")]
    public partial class LorlezoPurchaseHistoryDetailPage : ContentPage
    {
        private sealed partial class ShopPurchaseItemTemplate
        {
            internal object LoadDataTemplate()
            {
                var viewCell = new ViewCell();
                // Rows are auto, 1, auto and 1, so rows 1 and 3 hold only the one-unit lines.
                // Columns are 5, 60, star, 100 and 40, so on a 375-wide cell the star column gets
                // 375 - 205 = 170.
                var grid = new Grid {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    RowDefinitions = {
                        new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("auto") },
                        new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1") },
                        new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("auto") },
                        new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1") }
                    },
                    ColumnDefinitions = {
                        new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("5") },
                        new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("60") },
                        new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") },
                        new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("100") },
                        new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("40") }
                    }
                };

                // The name spans columns 1 and 2 so that it can use the 60-wide column as well as
                // the flexible one.
                var itemNameLabel = new Label { Style = FindStyle("style_font_13"), Margin = new Thickness(8, 10, 0, 8) };
                itemNameLabel.SetBinding(Label.TextProperty, new Binding("ItemName"));
                Grid.SetRow(itemNameLabel, 0);
                Grid.SetColumn(itemNameLabel, 1);
                Grid.SetColumnSpan(itemNameLabel, 2);
                grid.Children.Add(itemNameLabel);

                var upperLine = new BoxView { BackgroundColor = CColor.LineP01 };
                Grid.SetRow(upperLine, 1);
                Grid.SetColumn(upperLine, 1);
                Grid.SetColumnSpan(upperLine, 2);
                grid.Children.Add(upperLine);

                // The four captions stack in the 60-wide column and must stay in the same order as
                // the four bound labels in valueStack, because the rows line up only by position.
                var captionStack = new StackLayout { Spacing = 0, Margin = new Thickness(10, 10, 10, 8) };
                Grid.SetRow(captionStack, 2);
                Grid.SetColumn(captionStack, 1);
                captionStack.Children.Add(new Label { Text = "JAN", Style = FindStyle("style_font_13") });
                captionStack.Children.Add(new Label { Text = "数量", Style = FindStyle("style_font_13") });
                captionStack.Children.Add(new Label { Text = "サイズ", Style = FindStyle("style_font_13") });
                captionStack.Children.Add(new Label { Text = "カラー", Style = FindStyle("style_font_13") });
                grid.Children.Add(captionStack);

                var valueStack = new StackLayout { Spacing = 0, Margin = new Thickness(5, 10, 10, 8) };
                Grid.SetRow(valueStack, 2);
                Grid.SetColumn(valueStack, 2);
                var itemCodeLabel = new Label { Style = FindStyle("style_font_13") };
                itemCodeLabel.SetBinding(Label.TextProperty, new Binding("ItemCode"));
                valueStack.Children.Add(itemCodeLabel);
                var itemCountLabel = new Label { Style = FindStyle("style_font_13") };
                itemCountLabel.SetBinding(Label.TextProperty, new Binding("ItemCountOnDetailView"));
                valueStack.Children.Add(itemCountLabel);
                var makerSizeLabel = new Label { Style = FindStyle("style_font_13") };
                makerSizeLabel.SetBinding(Label.TextProperty, new Binding("MakerSize"));
                valueStack.Children.Add(makerSizeLabel);
                var makerColorLabel = new Label { Style = FindStyle("style_font_13") };
                makerColorLabel.SetBinding(Label.TextProperty, new Binding("MakerColor"));
                valueStack.Children.Add(makerColorLabel);
                grid.Children.Add(valueStack);

                var priceLabel = new Label {
                    Style = FindStyle("style_font_14_B"),
                    VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center"),
                    HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("End"),
                    Margin = new Thickness(0, 5, 6, 5)
                };
                // The format adds group separators and no decimals, so a DetailWotax of 12345
                // shows as 12,345円.
                priceLabel.SetBinding(Label.TextProperty, new Binding("DetailWotax", stringFormat: "{0:#,0}円"));
                Grid.SetRow(priceLabel, 0);
                Grid.SetColumn(priceLabel, 3);
                // Spanning all four rows centers the price across the whole cell height rather
                // than within one row.
                Grid.SetRowSpan(priceLabel, 4);
                grid.Children.Add(priceLabel);

                var infoImage = new Image { Source = (ImageSource)new ImageSourceConverter().ConvertFromInvariantString("IInfo.png"), Margin = new Thickness(5, 5, 5, 5) };
                Grid.SetRow(infoImage, 0);
                Grid.SetColumn(infoImage, 4);
                Grid.SetRowSpan(infoImage, 4);
                grid.Children.Add(infoImage);

                // This line spans all five columns, including the 5-wide left gutter, while
                // upperLine covers only columns 1 and 2.
                var bottomLine = new BoxView { BackgroundColor = CColor.LineP00 };
                Grid.SetRow(bottomLine, 3);
                Grid.SetColumn(bottomLine, 0);
                Grid.SetColumnSpan(bottomLine, 5);
                grid.Children.Add(bottomLine);

                // The button is added after the other views so that it sits on top and takes taps
                // anywhere in the cell. Its empty text and transparent background keep the content
                // below visible.
                var openButton = new Button { Text = "", BackgroundColor = Color.Transparent };
                Grid.SetRow(openButton, 0);
                Grid.SetRowSpan(openButton, 4);
                Grid.SetColumnSpan(openButton, 5);
                openButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.CommandOpneToOnlineShopForShop", source: FindReference("lorlezoPurchaseHistoryDetailPage")));
                // The path "." passes the cell's own binding context, the purchase item, as the
                // command parameter.
                openButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                grid.Children.Add(openButton);

                viewCell.View = grid;
                return viewCell;
            }

            /// <summary>
            /// The first element in parentValues whose resources hold the key wins, so the order of
            /// parentValues sets which style is used. A value found under the key that is not a
            /// Style gives null straight away, and the search does not go on to later elements.
            /// When nothing matches, null is returned and the label keeps its default look.
            /// </summary>
            Style FindStyle(string key)
            {
                foreach (var element in parentValues.OfType<VisualElement>())
                {
                    if (element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return value as Style;
                }
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue as Style;
                return null;
            }

            /// <summary>
            /// FindByName is tried on each Element in parentValues, and the first non-null result
            /// is returned. When no element knows the name, the result is null.
            /// </summary>
            object FindReference(string name)
            {
                foreach (var element in parentValues.OfType<Element>())
                {
                    var found = element.FindByName<object>(name);
                    if (found != null)
                        return found;
                }
                return null;
            }
        }
    }
}
