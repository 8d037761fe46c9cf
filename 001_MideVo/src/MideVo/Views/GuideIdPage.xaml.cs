/*
 * Xamarin.Forms page that hides the navigation bar on Android only and ignores the hardware back
 * button.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MideVo.ViewModels;
using MideVo.Views.Controls;
namespace MideVo.Views
{
    public partial class GuideIdPage : ContentPage
    {
        public GuideIdPage()
        {
            InitializeComponent();

            if (Device.RuntimePlatform == Device.Android)
            {
                //PC画面にするため、ナビゲーションを消す
                NavigationPage.SetHasNavigationBar(this, false);
            }


        }

        //ハードウェアの戻るボタンが押下されたときイベント
        protected override bool OnBackButtonPressed()
        {            
            // Returning true marks the back press as handled, so the page is not popped.
            return true;
        }
    }
}
