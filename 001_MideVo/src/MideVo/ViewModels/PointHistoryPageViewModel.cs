/*
 * Loads the point history for the selected service into DataManager.PointHistoriesList each time
 * the page is shown, and shows a message when the list is empty. OnNavigatedTo starts
 * GetHistoriesAsync without awaiting it, so navigation finishes while the fetch runs.
 * IsActivityIndicator doubles as a guard against overlapping fetches.
 */
using MideVo.Utilities;
using MideVo.Models;
using FenmeTra;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Common;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MideVo.ViewModels
{
    public class PointHistoryPageViewModel : ViewModelBase
    {

        private bool _isVisibleMessageCountZeo = false;
        public bool IsVisibleMessageCountZeo
        {
            get => _isVisibleMessageCountZeo;
            set => SetProperty(ref _isVisibleMessageCountZeo, value);
        }

        public PointHistoryPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics) : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [PointHistoryPageViewModel] コンストラクタ");

            Title = "ポイント履歴";

            // Tracking is sent only when the app is configured for this service.
            if (DataManager.AppConfig.IsServiceLorlezo)
            {
                var trackingInfo = new TrackingInfo(null, TrackingManager.OtherPointHistory);
                TrackingManager.SendTrackingInfo(trackingInfo);
            }
        }

		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			DataManager.forDebug("ViewMode [PointHistoryPageViewModel] OnNavigatedTo 1");

			GetHistoriesAsync();

			DataManager.forDebug("ViewMode [PointHistoryPageViewModel] OnNavigatedTo 2");
		}

		private async Task GetHistoriesAsync()
        {
            if (IsActivityIndicator)
            {
                return;
            }

            IsActivityIndicator = true;
            IsVisibleMessageCountZeo = false;

            int selectedServiceId = DataManager.SelectedServiceId;
            // Fetches only when IsServiceActive is true and a service id of 0 or more is selected.
            // Otherwise the indicator just turns on and off again.
            if (IsServiceActive && selectedServiceId > -1)
            {
                Result result = await DataManager.PointHistoriesList.GetHistoriesAsync(selectedServiceId).ConfigureAwait(false);
                if (result != Result.Success)
                {
                    // Failures go to the base error handler, passing true.
                    await DidGetApiErrorReslutAsync(result, true);
                }
                else
                {
                    // 初期状態ではGrididemは0だが後で作ってしまっていたらメッセージだけ非表示にする
                    IsVisibleMessageCountZeo = false;
                    // A successful but empty result shows the empty-list message.
                    if (DataManager.PointHistoriesList.Items.Count == 0)
                    {
                        IsVisibleMessageCountZeo = true;
                    }
				}
            }
            IsActivityIndicator = false;
        }
    }
}
