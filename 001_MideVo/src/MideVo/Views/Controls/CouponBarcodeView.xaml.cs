/*
 * Loops animationBox forever: it spins forward while sliding right, then spins backward while
 * sliding left, each leg taking 2000 ms. The two async methods call each other once both
 * animations of a leg finish.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CouponBarcodeView
    {
        /// <summary>
        /// Total travel span; the box moves between -120 and +120.
        /// </summary>
        int AnimationWidth = 240;

        public CouponBarcodeView()
        {
            InitializeComponent();
            animationBox.TranslateTo(AnimationWidth / 2 * -1, 0);
            AnimationA();
        }

        async void AnimationA()
        {
            animationBox.RotateTo(0);
            // Snaps the box to the left edge so each leg starts at -120.
            animationBox.TranslationX = AnimationWidth / 2 * -1;
            await Task.WhenAll
            (
                animationBox.RotateTo(360, 2000),
                animationBox.TranslateTo(AnimationWidth / 2, 0, 2000)
            );
            AnimationB();
        }

        async void AnimationB()
        {
            animationBox.RotateTo(0);
            animationBox.TranslationX = AnimationWidth / 2;
            await Task.WhenAll
            (
                animationBox.RotateTo(-360, 2000),
                animationBox.TranslateTo(AnimationWidth / 2 * -1, 0, 2000)
            );
            AnimationA();
        }
    }
}
