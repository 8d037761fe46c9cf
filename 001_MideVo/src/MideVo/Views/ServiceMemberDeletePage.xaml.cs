/*
 * Xamarin.Forms page code-behind that builds its XAML-defined layout, then hides the navigation
 * bar only on Android.
 */
using System.Net.Http;
using Xamarin.Forms;
using Newtonsoft.Json;
using Prism.Common;
using MideVo.Models;

namespace MideVo.Views
{
    public partial class ServiceMemberDeletePage : ContentPage
    {

        public ServiceMemberDeletePage()
        {
            InitializeComponent();

            // Other platforms keep the navigation bar's default visibility.
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }
    }
}
