/*
 * Lists services and handles a tap on one. The constructor starts loading the list without waiting
 * and saves DataManager when the load succeeds. A tap does one of three things. If the tapped
 * service is already the active selection, the modal simply closes. If it is unregistered, member
 * edit opens. Otherwise the service is made the active selection, refreshed, and the modal closes.
 */
using MideVo.Models;
using MideVo.Utilities;
using FenmeTra;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MideVo.ViewModels
{
    public class ServiceSelectPageViewModel : ViewModelBase
    {
        public DelegateCommand<CService> CommandItemSelected { get; private set; }

        #region コンストラクタ
        public ServiceSelectPageViewModel(INavigationService navigationService
                                        , IPageDialogService pageDialogService
                                        , IPlatformService platformService
                                        , IDataManager dataManager
                                        , IGoogleAnalytics googleAnalytics) 
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [ServiceSelectPageViewModel] コンストラクタ");
            Title = "サービス選択";

            // リストタップ時の処理。サービス選択時の処理
            CommandItemSelected =
                new DelegateCommand<CService>(async service =>
                {
                    // The command awaits the handler, so the spinner and the close happen in order
                    // for each tap.
                    await SetSelectedServiceAsync(service);
                });

            // Not awaited. The constructor returns at the first await inside, and loading finishes
            // later while the page is visible.
            GetServicesAsync();
        }
        #endregion

        #region メソッド
        /// <summary>
        /// サービス一覧取得
        /// </summary>
        private async Task GetServicesAsync()
        {
            IsActivityIndicator = true;
            Result result = await DataManager.GetServices();

            if (result == Result.Success)
            {
                // Data is saved only after a successful fetch; on failure the base error handling
                // runs.
                await DataManager.SaveAsync();
            }
            else
            {
                await DidGetApiErrorReslutAsync(result);
            }
            IsActivityIndicator = false;
        }

        /// <summary>
        /// 選択されたサービスを選択中のサービスとしてセットする処理。
        /// 未登録のサービスの場合は会員情報画面に遷移する。
        /// </summary>
        /// <param name="service"></param>
        private async Task SetSelectedServiceAsync(CService service)
        {
            // All three must hold: a selection exists, its id matches the tapped service, and the
            // service is active. In that case nothing is reloaded.
            if (DataManager.SelectedService != null
                && service.ServiceId == DataManager.SelectedServiceId
                && DataManager.IsServiceActive)
            {
                if (CommandCloseModal.CanExecute())
                {
                    CommandCloseModal.Execute();
                }
            }
            else if (service.RegisterStatus != RegisterStatus.Registerd)
            {
                MoveToMemberEditPage(service);
            }
            else
            {
                IsActivityIndicator = true;
                // The id is recorded first, then the service is marked active and selected. Only
                // then is UpdateSelectedService awaited, and the modal closes afterwards.
                DataManager.SelectedServiceIdFromServiceSelectPage = service.ServiceId;

                DataManager.UpdateServiceActiveAndSelectedService(true, service.ServiceId);
                await DataManager.UpdateSelectedService();
                IsActivityIndicator = false;
                
                if (CommandCloseModal.CanExecute())
                {
                    CommandCloseModal.Execute();
                }
            }
        }

        /// <summary>
        /// 会員情報画面に遷移するイベントを発行
        /// </summary>
        /// <param name="service"></param>
        private void MoveToMemberEditPage(CService service)
        {
            string serviceId = service.ServiceId.ToString();
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "serviceId", serviceId },
                { "scannedServiceBarcode", "" },
                { "scannedCardBarcode", "" },
                { "pin", "" }
            };
            if (CommandMoveToMemberEditPage.CanExecute(parameters))
            {
                CommandMoveToMemberEditPage.Execute(parameters);
            }
        }
        #endregion
    }
}
