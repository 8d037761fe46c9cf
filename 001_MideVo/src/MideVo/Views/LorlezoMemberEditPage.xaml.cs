/*
 * Builds list rows for choosing a year or month: each row shows its item as centered text under a
 * transparent button, so a tap runs a command from the page's binding context with that item as
 * parameter, and also calls OnButtonClickedDone.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Navigation;

namespace MideVo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LorlezoMemberEditPage : ContentPage
    {

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        // Row template of the Android year list.
        DataTemplate CreateYearItemTemplate()
        {
            return CreateSelectionItemTemplate("BindingContext.CommandTapSelectionYear");
        }

        // Row template of the Android month list.
        DataTemplate CreateMonthItemTemplate()
        {
            return CreateSelectionItemTemplate("BindingContext.CommandTapSelectionMonth");
        }

        /// <summary>
        /// commandPath is resolved against lorlezoMemberEditPage, so the command comes from that
        /// object's BindingContext, not from the row's item.
        /// </summary>
        DataTemplate CreateSelectionItemTemplate(string commandPath)
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0
                };
                // Label and button share this single 50-unit row, so the button covers the whole
                // label.
                grid.RowDefinitions.Add(new RowDefinition { Height = 50 });

                var label = new Label
                {
                    FontSize = 14,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = CColor.TextP01
                };
                Grid.SetRow(label, 0);
                // "." binds the row's item itself as the text.
                label.SetBinding(Label.TextProperty, ".");
                grid.Children.Add(label);

                var button = new Button
                {
                    Text = "",
                    BackgroundColor = Color.Transparent
                };
                Grid.SetRow(button, 0);
                button.Clicked += OnButtonClickedDone;
                button.SetBinding(Button.CommandProperty, new Binding(commandPath, source: lorlezoMemberEditPage));
                // Passing the item tells the shared command which value was tapped.
                button.SetBinding(Button.CommandParameterProperty, ".");
                grid.Children.Add(button);

                return new ViewCell { View = grid };
            });
        }
    }
}
