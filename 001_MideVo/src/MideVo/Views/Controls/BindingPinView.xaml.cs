/*
 * Shows a fixed text beside a pin icon: the constructor stores both values once and makes the view
 * its own binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BindingPinView : StackLayout
    {
        readonly string _display;
        readonly ImageSource _pinIcon;

        public BindingPinView(string display, ImageSource pinIcon)
        {
            InitializeComponent();
            _display = display;
            _pinIcon = pinIcon;
            // This comes after the fields are set because the properties raise no change
            // notifications, so bindings read them only when the context is assigned.
            BindingContext = this;
        }

        public string Display { get => _display; }
        public ImageSource PinIcon { get => _pinIcon; }
    }
}
