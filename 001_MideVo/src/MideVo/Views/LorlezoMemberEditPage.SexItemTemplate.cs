/*
 * Builds the list row template for choosing a sex: each 50-unit row shows its bound item as
 * centered text, covered by a transparent button that runs the page's selection command with that
 * item.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views
{
	public partial class LorlezoMemberEditPage : ContentPage
	{
		public LorlezoMemberEditPage ()
		{
			InitializeComponent ();
		}

		private DataTemplate CreateSexItemTemplate ()
		{
			return new DataTemplate (() =>
			{
				var grid = new Grid
				{
					RowSpacing = 0,
					ColumnSpacing = 0
				};
				grid.RowDefinitions.Add (new RowDefinition { Height = 50 });

				var label = new Label
				{
					FontSize = 14,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalTextAlignment = TextAlignment.Center,
					TextColor = CColor.TextP01
				};
				Grid.SetRow (label, 0);
				label.SetBinding (Label.TextProperty, ".");
				grid.Children.Add (label);

				// Added after the label in the same cell, so it sits on top and catches taps
				// across the whole row.
				var button = new Button
				{
					Text = "",
					BackgroundColor = Color.Transparent
				};
				Grid.SetRow (button, 0);
				button.Clicked += OnButtonClickedDone;
				button.SetBinding (Button.CommandProperty,
					new Binding ("BindingContext.CommandTapSelectionSex", source: this.FindByName<object> ("lorlezoMemberEditPage")));
				button.SetBinding (Button.CommandParameterProperty, ".");
				grid.Children.Add (button);

				return new ViewCell { View = grid };
			});
		}
	}
}
