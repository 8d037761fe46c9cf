/*
 * Wraps a web view with back, forward and refresh buttons, and after each navigation swaps the
 * back and next icons to show whether moving that way is possible; the button handlers check the
 * same flags before navigating.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace MideVo.Views.MainPageContents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContentViewWebOnCreateTab1 : ContentView
    {
		private string UriSource { get; set; }
        public ContentViewWebOnCreateTab1()
        {
            InitializeComponent();

        }
		/// <summary>
		/// 页面跳转完毕
		/// 如果跳转中产生了错误,开线程更新状态图片,等待100毫秒,确保出现连接错误网页
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnNavigated(object sender,WebNavigatedEventArgs e)
		{
			// The wait runs on a pool thread so the UI thread is not blocked, and the icon change
			// is then posted back to the main thread, where view properties are set.
			Task.Run(async()=> {
				await Task.Delay(100).ConfigureAwait(false);	//确保出现 Connection not Established界面
				Device.BeginInvokeOnMainThread(() => {
					// Either flag being true selects the active icon (IBack1), otherwise IBack0;
					// the forward check below mirrors this.
					if (WebViewOfMains.CCanGoBack || WebViewOfMains.CanGoBack)
					{
						BackImage.Source = "IBack1.png";
					}
					else
					{
						BackImage.Source = "IBack0.png";
					}

					if (WebViewOfMains.CCanGoForward || WebViewOfMains.CanGoForward)
					{
						NextImage.Source = "INext1.png";
					}
					else
					{
						NextImage.Source = "INext0.png";
					}
				});	//改变图片
			});	//开线程延迟等待
		}

		
		private void OnGoBackClicked(object sender, EventArgs e)
		{
			// Uses the same test as the icon, so tapping a greyed-out back icon does nothing.
			if (WebViewOfMains.CCanGoBack || WebViewOfMains.CanGoBack)
			{
				WebViewOfMains.GoBack();
			}
		}
		/// <summary>
		/// 前进
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		private void OnGoForwardClicked(object sender, EventArgs e)
		{
			if (WebViewOfMains.CCanGoForward || WebViewOfMains.CanGoForward)
			{
				WebViewOfMains.GoForward();
			}
		}
		private void OnRefreshClicked(object sender, EventArgs e)
		{
			// Setting the current URL again as the source reloads the page; the source must be a
			// UrlWebViewSource.
			WebViewOfMains.Source = (WebViewOfMains.Source as UrlWebViewSource).Url;	//页面刷新
		}
	}
}
