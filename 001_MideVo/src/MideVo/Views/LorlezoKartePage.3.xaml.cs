/*
 * Xamarin.Forms page whose XAML layout is compiled at build time and loaded by its constructor.
 */
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Services;
using MideVo.ViewModels;


namespace MideVo.Views
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class LorlezoKartePage : ContentPage
  {
      public LorlezoKartePage()
      {
          // Named XAML elements stay null until this call builds the page's controls.
          InitializeComponent();
      }


  }
}
