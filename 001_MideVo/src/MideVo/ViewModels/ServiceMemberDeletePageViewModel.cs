/*
 * Confirms withdrawal from one service, given by the serviceId navigation parameter. OnNavigatedTo
 * loads that service into DataManager.TemporaryService and closes the modal if the load fails. The
 * base class calls TapDeleteServiceMemberYes, which deletes the member through TemporaryService.
 * On success it records the deleted id, resets SelectedService and closes.
 */
using MideVo.Models;
using MideVo.Utilities;
using FenmeTra;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Threading.Tasks;

namespace MideVo.ViewModels
{
    public class ServiceMemberDeletePageViewModel : ViewModelBase
    {
        /// <summary>
        /// Kept as a string and parsed again on delete. It must be set by OnNavigatedTo first,
        /// because int.Parse throws on null.
        /// </summary>
        private string ParameterServiceId { get; set; }

        #region コンストラクタ
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationService"></param>
        public ServiceMemberDeletePageViewModel(INavigationService navigationService
            , IPageDialogService pageDialogService
            , IPlatformService platformService
            , IDataManager dataManager
            , IGoogleAnalytics googleAnalytics)
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [ServiceMemberDeletePageViewModel] コンストラクタ");
            Title = "会員削除";
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            DataManager.forDebug(" [ ServiceMemberDeletePageViewModel ] OnNavigatedTo() A");

            if (parameters.ContainsKey("serviceId"))
            {
                ParameterServiceId = (string)parameters["serviceId"];
                // A non-numeric serviceId makes int.Parse throw a FormatException.
                int serviceId = int.Parse(ParameterServiceId);
                // Waits for the lookup without blocking the UI thread; it fills
                // TemporaryService, which the delete command later uses.
                Result serviceResult = await DataManager.GetTemporaryServiceWithServiceId(serviceId);

                // On success the page stays open for confirmation; on failure the error is shown
                // and the modal closes.
                if (serviceResult != Result.Success)
                {
                    DidGetApiErrorReslutAsync(serviceResult);
                    if (CommandCloseModal.CanExecute())
                    {
                        CommandCloseModal.Execute();
                    }
                }
                // Cleared on both outcomes; this class never sets it to true.
                IsActivityIndicator = false;
            }
        }
        #endregion

        #region コマンド
        public override async void TapDeleteServiceMemberYes()
        {
            Result result = await DataManager.TemporaryService.Member.DeleteMemberAsync();

            if (result != Result.Success)
            {
                await DidGetApiErrorReslutAsync(result);
            }
            else
            {
                int serviceId = int.Parse(ParameterServiceId);
                // Records which service was removed in DataManager, then replaces SelectedService
                // with an empty CService.
                DataManager.SelectedServiceIdFromMemberDeletePage = serviceId;
                DataManager.SelectedService = new CService();

                if (CommandCloseModal.CanExecute())
                {
                    CommandCloseModal.Execute();
                }
            }
            await Task.Delay(100);
        }

        #endregion
    }
}
