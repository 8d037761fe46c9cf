/*
 * Builds the list cells for the MainPageOnlyShops page in code: a group header cell that frames a
 * shop group name with thin lines, and a photo row cell that shows two bound images side by side.
 * Each LoadDataTemplate call returns a new ViewCell whose children bind to properties of the row's
 * binding context. The one exception is the photo buttons' command, which binds through the page
 * held in root.
 */
using Xamarin.Forms;

namespace MideVo.Views
{
    public partial class MainPageOnlyShops : ContentPage
    {
        
        private sealed class ShopGroupHeaderTemplate
        {
            internal object[] parentValues;
            internal MainPageOnlyShops root;
            public ShopGroupHeaderTemplate()
            {
            }

            /// <summary>
            /// The header grid has three rows and three columns. The rows are a top line with a
            /// bound height, a star-sized content row and a 1-unit bottom line. The columns are a
            /// 6-unit left strip, a 1-unit vertical line and a star-sized label column. Row and
            /// column spacing is zero so the 1-unit lines touch the neighbouring cells with no gap.
            /// </summary>
            internal object LoadDataTemplate()
            {
                ViewCell viewCell = new ViewCell();
                Grid grid = new Grid();
                grid.RowSpacing = 0d;
                grid.ColumnSpacing = 0d;

                RowDefinition topLineRow = new RowDefinition();
                // The header item itself sets the top separator's height through
                // GridLengthOfHeaderTopLine, so different groups can show different top lines.
                topLineRow.SetBinding(RowDefinition.HeightProperty, new Binding("GridLengthOfHeaderTopLine"));
                grid.RowDefinitions.Add(topLineRow);
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                BoxView topLine = new BoxView();
                topLine.BackgroundColor = CColor.LineP00;
                Grid.SetRow(topLine, 0);
                Grid.SetColumn(topLine, 0);
                Grid.SetColumnSpan(topLine, 3);
                grid.Children.Add(topLine);

                // The white background spans all three columns of the middle row. It is added
                // before the label and the side line because later children are drawn on top of
                // earlier ones.
                BoxView background = new BoxView();
                background.BackgroundColor = new Color(1d, 1d, 1d, 1d);
                Grid.SetRow(background, 1);
                Grid.SetColumn(background, 0);
                Grid.SetColumnSpan(background, 3);
                grid.Children.Add(background);

                Label label = new Label();
                Grid.SetRow(label, 1);
                Grid.SetColumn(label, 2);
                label.SetBinding(Label.TextProperty, new Binding("GroupName"));
                label.FontSize = 16d;
                label.Margin = new Thickness(10d, 5d, 0d, 5d);
                label.TextColor = new Color(0.2, 0.2, 0.2, 1d);
                label.VerticalTextAlignment = TextAlignment.Center;
                grid.Children.Add(label);

                // Placed in the 1-unit-wide column 1, this box draws a vertical line between the
                // left strip and the group name.
                BoxView sideLine = new BoxView();
                sideLine.BackgroundColor = CColor.LineP00;
                Grid.SetRow(sideLine, 1);
                Grid.SetColumn(sideLine, 1);
                grid.Children.Add(sideLine);

                BoxView bottomLine = new BoxView();
                bottomLine.BackgroundColor = CColor.LineP00;
                Grid.SetRow(bottomLine, 2);
                Grid.SetColumn(bottomLine, 0);
                Grid.SetColumnSpan(bottomLine, 3);
                grid.Children.Add(bottomLine);

                viewCell.View = grid;
                return viewCell;
            }
        }

        private sealed class ShopPhotoRowTemplate
        {
            internal object[] parentValues;
            /// <summary>
            /// CreatePhotoCell uses this as the binding source for the tap command, so it must be
            /// set before LoadDataTemplate runs.
            /// </summary>
            internal MainPageOnlyShops root;
            public ShopPhotoRowTemplate()
            {
            }

            /// <summary>
            /// Two equal star columns with 1-unit spacing give each photo half of the row width,
            /// less half a unit. The Auto row takes the height of the taller photo cell.
            /// </summary>
            internal object LoadDataTemplate()
            {
                ViewCell viewCell = new ViewCell();
                Grid grid = new Grid();
                grid.RowSpacing = 1.0;
                grid.ColumnSpacing = 1.0;
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                grid.Children.Add(CreatePhotoCell(0, "Source0", "H0", "Index0"));
                grid.Children.Add(CreatePhotoCell(1, "Source1", "H1", "Index1"));

                viewCell.View = grid;
                return viewCell;
            }

            /// <summary>
            /// The image and a transparent, empty button are stacked in the same cell. The button
            /// is added second, so it lies on top and receives the taps. For column 1 the bindings
            /// read Source1, H1 and Index1.
            /// </summary>
            private Grid CreatePhotoCell(int column, string sourcePath, string heightPath, string indexPath)
            {
                Grid cell = new Grid();
                Grid.SetRow(cell, 0);
                Grid.SetColumn(cell, column);

                Image image = new Image();
                image.SetBinding(Image.SourceProperty, new Binding(sourcePath));
                // The height comes from the item, because the image has no fixed size of its own
                // here.
                image.SetBinding(VisualElement.HeightRequestProperty, new Binding(heightPath));
                image.Aspect = Aspect.AspectFill;
                cell.Children.Add(image);

                Button button = new Button();
                // The binding goes through the page's BindingContext, so the command comes from
                // the page's view model rather than from the row item. The parameter is the row's
                // index value for this column, which tells the command which photo was tapped.
                button.SetBinding(Button.CommandProperty, new Binding("BindingContext.CommandTapShopThumbsnailPhoto", source: root));
                button.SetBinding(Button.CommandParameterProperty, new Binding(indexPath));
                button.Text = "";
                button.BackgroundColor = Color.Transparent;
                cell.Children.Add(button);

                return cell;
            }
        }

        private sealed partial class q
        {
            internal object[] parentValues;
            internal MainPageOnlyShops root;
            public q()
            {
            }
        }
    }
}
