/*
 * Code-behind for a Xamarin.Forms content view with compiled XAML, adding no behaviour beyond
 * building its layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using MideVo.Models;
using MideVo.ViewModels;

namespace MideVo.Views.MainPageContents
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContentViewHome : ContentView
	{
		public ContentViewHome ()
		{
			// Builds the XAML-declared element tree; named elements stay unset until this runs.
			InitializeComponent ();
		}
	} // End of Class
} // End of Namespace
