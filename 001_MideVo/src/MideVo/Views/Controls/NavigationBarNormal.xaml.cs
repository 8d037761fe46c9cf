/*
 * Navigation bar view whose bindable HasBackButton flag, default true, shows or hides the
 * BackButton element; changes from bindings and from the setter both end in UpdateViews.
 */
using MideVo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace MideVo.Views.Controls
{
    public partial class NavigationBarNormal : ContentView
    {
        /// <summary>
        /// The changed callback routes binding updates through the setter, whose SetValue repeats
        /// an unchanged value, so the callback does not fire again.
        /// </summary>
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.Create(
            "HasBackButton",
            typeof(bool),
            typeof(NavigationBarNormal),
            true,
            BindingMode.TwoWay,
            null,
            (bindable, oldValue, newValue) => ((NavigationBarNormal)bindable).HasBackButton = (bool)newValue
        );
        public bool HasBackButton
        {
            set
            {
                SetValue(HasBackButtonProperty, value);
                UpdateViews();
            }
            get { return (bool)GetValue(HasBackButtonProperty); }
        }

        public NavigationBarNormal()
        {
            InitializeComponent();
        }

        void UpdateViews()
        {
            // Hidden first, shown only when the flag is true.
            BackButton.IsVisible = false;
            if (HasBackButton)
            {
                BackButton.IsVisible = true;
            }
        }
    }
}
