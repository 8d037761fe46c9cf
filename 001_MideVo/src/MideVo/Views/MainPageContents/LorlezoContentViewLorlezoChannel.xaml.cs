/*
 * A Xamarin.Forms content view whose layout comes entirely from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views.MainPageContents
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LorlezoContentViewLorlezoChannel : ContentView
	{
		public LorlezoContentViewLorlezoChannel()
		{
			// Builds the XAML-declared controls; without this call the view stays empty.
			InitializeComponent();
		}
	}
}
