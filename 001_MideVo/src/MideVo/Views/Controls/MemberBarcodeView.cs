/*
 * Spins and slides animationBox back and forth without end: 300 ms after construction, AnimationA
 * and AnimationB take turns calling each other, each making one two-second pass across the span.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;

namespace MideVo.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MemberBarcodeView : ContentView
    {
        /// <summary>
        /// Travel span: the box moves between -AnimationWidth/2 and +AnimationWidth/2, so 240 gives
        /// -120 to +120.
        /// </summary>
        int AnimationWidth = 240;

        public MemberBarcodeView()
        {
            InitializeComponent();

            Task.Run(async () =>
            {
                await Task.Delay(300);
                // The animation calls are marshalled onto the main thread, since Task.Run runs
                // this delay on a background thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    animationBox.TranslateTo(AnimationWidth / 2 * -1, 0, 0);
                    AnimationA();
                });
            });
        }

        private async void AnimationA()
        {
            // Each pass resets rotation to 0, so the turn covers the same angle every pass rather
            // than building on the last one.
            animationBox.RotateTo(0, 0);
            animationBox.TranslationX = AnimationWidth / 2 * -1;

            await Task.WhenAll(
                animationBox.RotateTo(360, 2000),
                animationBox.TranslateTo(AnimationWidth / 2, 0, 2000)
            );

            AnimationB();
        }

        private async void AnimationB()
        {
            animationBox.RotateTo(0, 0);
            animationBox.TranslationX = AnimationWidth / 2;

            await Task.WhenAll(
                animationBox.RotateTo(-360, 2000),
                animationBox.TranslateTo(AnimationWidth / 2 * -1, 0, 2000)
            );

            AnimationA();
        }
    }
}
