/*
 * Shows a URL passed by navigation in a web view with nothing else. Unlike WebpageViewModel, it
 * neither URL-decodes the parameter nor sets any visibility or close-button flags.
 */
using System;

using Prism.Navigation;
using Prism.Services;
using MideVo.Models;
using MideVo.Utilities;
using Xamarin.Forms;
using Newtonsoft.Json;
using FenmeTra;

namespace MideVo.ViewModels
{
    public class WebpageWithoutFuncViewModel : ViewModelBase
    {
        private string _uri;
        public string Uri
        {
            get { return _uri; }
            set { SetProperty(ref _uri, value); }
        }

        public WebpageWithoutFuncViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics) : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            dataManager.forDebug("ViewMode [WebpageWithoutFuncViewModel] コンストラクタ");
            Title = "";
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Without a uri parameter nothing is set, and Uri keeps its previous value.
            if (parameters.ContainsKey("uri"))
            {
                UpdateViewFromUri((string)parameters["uri"]);
            }
        }

        void UpdateViewFromUri(string pUri)
        {
            try
            {
                // UriBuilder adds an http scheme when the string lacks one. A string it cannot
                // parse throws, is logged, and triggers an UriInvalid alert on the main thread,
                // leaving Uri unchanged.
                var uriBuilder = new UriBuilder(pUri);
                DataManager.forDebug("ViewMode [WebpageWithoutFuncViewModel] uriBuilder : " + ((uriBuilder != null) ? uriBuilder.ToString() : null));
                Uri = uriBuilder.Uri.ToString();
            }
            catch (Exception ex)
            {
                DataManager.forDebug("ViewMode [WebpageWithoutFuncViewModel] 例外エラー : " + ex.Message);
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlertAsync("", Message.UriInvalid, "OK");
                });
            }
        }
    }
}
