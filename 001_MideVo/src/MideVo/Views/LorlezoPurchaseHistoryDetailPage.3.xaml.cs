/*
 * Builds a compiled-XAML page whose bindings read from a view model supplied by the caller.
 */
using MideVo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace MideVo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LorlezoPurchaseHistoryDetailPage : ContentPage
    {
        public LorlezoPurchaseHistoryDetailPage(LorlezoPurchaseHistoryDetailPageViewModel lorlezoPurchaseHistoryDetailPageViewModel)
        {
            InitializeComponent();
            // Controls created by InitializeComponent inherit this context, so their XAML bindings
            // read from the supplied view model.
            BindingContext = lorlezoPurchaseHistoryDetailPageViewModel;
        }
    }
}
