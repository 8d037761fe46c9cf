/*
 * Runs a looping animation on the page's animationBox: it spins a full turn while sliding across a
 * 240-unit track, then spins back the other way while sliding back. Appearing and disappearing
 * events start and stop the loop through two shared flags, isActive (page shown) and isRunning (a
 * loop is in progress).
 */
using MideVo.Views.Controls;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MideVo.Views
{
    public partial class ServiceAddPage : ContentPage
    {
        private int AnimationWidth = 240;
        private bool isActive = true;
        /// <summary>
        /// Set synchronously before the first await, so OnAppearing right after the constructor
        /// sees true and does not start a second loop.
        /// </summary>
        private bool isRunning;

        public ServiceAddPage()
        {
            InitializeComponent();

            if(Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }

            animationBox.TranslateTo(AnimationWidth / 2 * -1, 0);
            AnimationA();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            isActive = true;
            if (!isRunning)
            {
                AnimationA();
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            isActive = false;
            // Cancelling ends the awaited sweep early; the loop then sees isActive false and
            // clears isRunning.
            animationBox.CancelAnimations();
        }

        /// <summary>
        /// AnimationA and AnimationB call each other after each 2-second sweep, so the marker keeps
        /// moving back and forth while the page is shown.
        /// </summary>
        private async void AnimationA()
        {
            isRunning = true;
            animationBox.RotateTo(0);
            // With width 240 the sweep runs from TranslationX -120 to 120.
            animationBox.TranslationX = AnimationWidth / 2 * -1;
            await Task.WhenAll(
                animationBox.RotateTo(360, 2000),
                animationBox.TranslateTo(AnimationWidth / 2, 0, 2000)
            );
            if (!isActive)
            {
                isRunning = false;
                return;
            }
            AnimationB();
        }

        private async void AnimationB()
        {
            animationBox.RotateTo(0);
            animationBox.TranslationX = AnimationWidth / 2;
            await Task.WhenAll(
                animationBox.RotateTo(-360, 2000),
                animationBox.TranslateTo(AnimationWidth / 2 * -1, 0, 2000)
            );
            if (!isActive)
            {
                isRunning = false;
                return;
            }
            AnimationA();
        }
    }
}
