/*
 * Builds, in code, the list row for one purchased item on the purchase history detail page: a
 * ViewCell holding a four-row, five-column grid with the item name, fixed captions beside bound
 * values, a formatted amount, an info icon and separator lines. Styles are looked up by key, first
 * through the elements in parentValues and then in the application resources. The open command is
 * found by name through the same chain of name scopes. A transparent button over the whole grid
 * runs that command with the row's item as parameter.
 */
namespace MideVo.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;

    public partial class LorlezoPurchaseHistoryDetailPage : ContentPage
    {
        private sealed partial class PurchaseItemTemplate
        {
            /// <summary>
            /// Each call builds a new cell with its own views. The bindings resolve against
            /// whatever item becomes the cell's BindingContext.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new ViewCell();
                // Gives the cell its own name scope, so FindByName has a scope to query before it
                // walks parentValues.
                NameScope.SetNameScope(cell, new NameScope());

                var grid = new Grid
                {
                    RowSpacing = 0d,
                    ColumnSpacing = 0d,
                };
                // Rows are: 0, the auto-height header; 1, a 1-unit separator; 2, the auto-height
                // details; 3, a 1-unit bottom separator. Fixed columns total 5+66+100+40 = 211, so
                // on a 375-wide row the star column gets 164.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(66) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });

                var headerLayout = new StackLayout();
                Grid.SetRow(headerLayout, 0);
                Grid.SetColumn(headerLayout, 0);
                // Spanning columns 0 to 2 keeps the name clear of the amount and icon columns.
                Grid.SetColumnSpan(headerLayout, 3);
                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                nameLabel.Style = (Style)FindResource(cell, "style_font_13");
                nameLabel.Margin = new Thickness(8d, 10d, 0d, 8d);
                headerLayout.Children.Add(nameLabel);
                grid.Children.Add(headerLayout);

                var upperLine = new BoxView();
                Grid.SetRow(upperLine, 1);
                Grid.SetColumn(upperLine, 1);
                // The upper separator starts at column 1, so it is indented 5 units and stops
                // before the amount column.
                Grid.SetColumnSpan(upperLine, 2);
                upperLine.BackgroundColor = CColor.LineP01;
                grid.Children.Add(upperLine);

                var captionLayout = new StackLayout();
                Grid.SetRow(captionLayout, 2);
                Grid.SetColumn(captionLayout, 1);
                captionLayout.Spacing = 0d;
                captionLayout.Margin = new Thickness(10d, 10d, 10d, 8d);
                // These four captions line up line by line with the four bound values in the next
                // column, so both lists must keep the same length and order.
                captionLayout.Children.Add(CreateTextLabel(cell, "JAN", "style_font_13"));
                captionLayout.Children.Add(CreateTextLabel(cell, "サイズ", "style_font_13"));
                captionLayout.Children.Add(CreateTextLabel(cell, "カラー", "style_font_13"));
                captionLayout.Children.Add(CreateTextLabel(cell, "数量", "style_font_13"));
                grid.Children.Add(captionLayout);

                var valueLayout = new StackLayout();
                Grid.SetRow(valueLayout, 2);
                Grid.SetColumn(valueLayout, 2);
                // Spanning into column 3 lets long values use the amount column's width, which the
                // amount label also occupies.
                Grid.SetColumnSpan(valueLayout, 2);
                valueLayout.Spacing = 0d;
                valueLayout.Margin = new Thickness(5d, 10d, 10d, 8d);
                valueLayout.Children.Add(CreateBoundLabel(cell, "Goods", "style_font_13"));
                valueLayout.Children.Add(CreateBoundLabel(cell, "VariationName1OnView", "style_font_13"));
                valueLayout.Children.Add(CreateBoundLabel(cell, "VariationName2OnView", "style_font_13"));
                valueLayout.Children.Add(CreateBoundLabel(cell, "QtyOnView", "style_font_13"));
                grid.Children.Add(valueLayout);

                var amountLabel = new Label();
                Grid.SetRow(amountLabel, 0);
                Grid.SetColumn(amountLabel, 3);
                Grid.SetRowSpan(amountLabel, 4);
                // The format groups thousands and appends 円, so an Amt of 12345 shows as 12,345円.
                amountLabel.SetBinding(Label.TextProperty, new Binding("Amt", stringFormat: "{0:#,0}円"));
                amountLabel.Style = (Style)FindResource(cell, "style_font_14_B");
                // Spanning all four rows with centred text keeps the amount vertically centred
                // however tall the details grow.
                amountLabel.VerticalTextAlignment = TextAlignment.Center;
                amountLabel.HorizontalTextAlignment = TextAlignment.End;
                amountLabel.Margin = new Thickness(0d, 5d, 6d, 5d);
                grid.Children.Add(amountLabel);

                var infoImage = new Image();
                Grid.SetRow(infoImage, 0);
                Grid.SetColumn(infoImage, 4);
                Grid.SetRowSpan(infoImage, 4);
                infoImage.Source = ImageSource.FromFile("IInfo.png");
                infoImage.Margin = new Thickness(5d, 5d, 5d, 5d);
                grid.Children.Add(infoImage);

                var lowerLine = new BoxView();
                Grid.SetRow(lowerLine, 3);
                Grid.SetColumn(lowerLine, 0);
                Grid.SetColumnSpan(lowerLine, 5);
                // The full-width bottom separator divides this item from the next one.
                lowerLine.BackgroundColor = CColor.LineP00;
                grid.Children.Add(lowerLine);

                // Added last, the button sits above every other child and takes taps anywhere in
                // the cell. Its empty text and transparent background leave the content visible.
                var openButton = new Button();
                Grid.SetRow(openButton, 0);
                Grid.SetRowSpan(openButton, 4);
                Grid.SetColumnSpan(openButton, 5);
                // The command lives on the page's BindingContext, not on the row item, so the path
                // is resolved against the element FindByName returns for that name.
                openButton.SetBinding(Button.CommandProperty, new Binding(
                    "BindingContext.CommandOpneToOnlineShopForEc",
                    source: FindByName(cell, "lorlezoPurchaseHistoryDetailPage")));
                // Path "." passes the row item itself as the command parameter.
                openButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
                openButton.Text = "";
                openButton.BackgroundColor = Color.Transparent;
                grid.Children.Add(openButton);

                cell.View = grid;
                return cell;
            }

            Label CreateTextLabel(ViewCell cell, string text, string styleKey)
            {
                var label = new Label();
                label.Text = text;
                label.Style = (Style)FindResource(cell, styleKey);
                return label;
            }

            Label CreateBoundLabel(ViewCell cell, string path, string styleKey)
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, new Binding(path));
                label.Style = (Style)FindResource(cell, styleKey);
                return label;
            }

            object FindResource(ViewCell cell, string key)
            {
                // The first match wins, so a key on an earlier element in parentValues hides the
                // same key further along and in the application resources.
                foreach (var value in parentValues)
                {
                    if (value is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var resource))
                        return resource;
                }

                // This starts as null because the null-conditional call skips TryGetValue when
                // there is no current application or dictionary. A missing key also yields null,
                // which leaves the label without that style.
                object applicationResource = null;
                Application.Current?.Resources?.TryGetValue(key, out applicationResource);
                return applicationResource;
            }

            object FindByName(ViewCell cell, string name)
            {
                // The cell's own scope is checked first, then each scope in parentValues in order.
                // Null means the name was found in none of them.
                var found = NameScope.GetNameScope(cell)?.FindByName(name);
                if (found != null)
                    return found;

                foreach (var value in parentValues)
                {
                    if (value is BindableObject bindable)
                    {
                        found = NameScope.GetNameScope(bindable)?.FindByName(name);
                        if (found != null)
                            return found;
                    }
                }

                return null;
            }
        }
    }
}
