/*
 * Shows the user's member barcode while adding a service; the page is opened either normally or as
 * a modal. OnNavigatedTo decides which mode applies and builds the barcode image from the user's
 * number. Closing depends on the mode. A normal page runs CommandTapToNextPage, which checks
 * location permission before calling ChangeSelectedService. A modal runs CommandCloseModal. A
 * separate command reloads the service list and opens member edit for the first service that is
 * not registered.
 */
using MideVo.Models;
using MideVo.Utilities;
using FenmeTra;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace MideVo.ViewModels
{
    public class ServiceAddPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Defaults to true. This view model only ever sets it to false, so on an instance that is
        /// reused it stays false.
        /// </summary>
        public bool _isNotOpenModal = true;
        public bool IsNotOpenModal
        {
            get => _isNotOpenModal;
            set => SetProperty(ref _isNotOpenModal, value);
        }

        public ImageSource _closeIcon;
        public ImageSource CloseIcon
        {
            get => _closeIcon;
            set => SetProperty(ref _closeIcon, value);
        }

        public DelegateCommand CloseCommand { get; set; }
        public DelegateCommand CommandTapToNextPage { get; set; }
        public DelegateCommand CommandTapToMoveTempRegistrationService { get; set; }

        #region コンストラクタ
        public ServiceAddPageViewModel(INavigationService navigationService
            , IPageDialogService pageDialogService
            , IPlatformService platformService
            , IDataManager dataManager
            , IGoogleAnalytics googleAnalytics
            , IBarcodeService barcodeService
            , IPermissionService permissionService)
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [ServiceAddPageViewModel] コンストラクタ");
            Title = "サービス追加";
            // BarcodeService must be assigned here, before OnNavigatedTo builds the barcode image
            // with it.
            BarcodeService = barcodeService;
            PermissionService = permissionService;

            CloseCommand = new DelegateCommand(() => CloseAsync());
            CommandTapToNextPage = new DelegateCommand(() => CTapToNextPage());
            CommandTapToMoveTempRegistrationService = new DelegateCommand(() => CTapToMoveTempRegistrationService());
        }

        /// <summary>
        /// パラメータに isOpenModal が含まれる場合はモーダルとして開かれている
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Only the presence of the key matters; its value is ignored.
            if (parameters.ContainsKey("isOpenModal"))
                IsNotOpenModal = false;

            DataManager.forDebug("ViewMode [ServiceAddPageViewModel] OnNavigatingTo DataManager : " + DataManager.User.UserNumber);
            DataManager.forDebug("ViewMode [ServiceAddPageViewModel] OnNavigatingTo DataManager : " + DataManager.User.Pin);

            MemberBarcodeCode = DataManager.User.UserNumber;
            MemberBarcodeCodeForView = MemberBarcodeCode;

            // FromStream takes a factory, so ConvertToImageStream runs when the image loads. It
            // reads MemberBarcodeCode at that moment and draws at a size of 300 by 60.
            MemberBarcodeImage = ImageSource.FromStream(() =>
            {
                return BarcodeService.ConvertToImageStream(MemberBarcodeCode, 300, 60);
            });
        }
        #endregion

        #region コマンド
        private void CloseAsync()
        {
            // On a normal page, closing means moving on through the next-page command instead of
            // dismissing a modal.
            if (IsNotOpenModal == true)
            {
                if (CommandTapToNextPage.CanExecute())
                {
                    CommandTapToNextPage.Execute();
                }
            }
            else
            {
                if (CommandCloseModal.CanExecute())
                {
                    CommandCloseModal.Execute();
                }
            }
        }

        /// <summary>
        /// バーコード入力ボタンのイベント
        /// </summary>
        private async void CTapToNextPage()
        {
            // Android goes straight to ChangeSelectedService(false). Other platforms first check
            // whether location permission is granted.
            if (Device.RuntimePlatform == Device.Android)
            {
                // Android は GPSが ており、 端末以外の部分で位置情報が取得できる
                // iPhone は対象端末でないと GPS設定 が使用できない
                await ChangeSelectedService(false);
            }
            else if (PermissionService.AllowedLocationPermission())
            {
                // 位置情報が許可されている
                await ChangeSelectedService(false);
            }
            else
            {
                // 位置情報を許可するかどうかの画面へ
                await Util.GetCurrentPositionAsync(500);

                // The guide page opens once the 500 position request returns, whatever that
                // request produced.
                if (CommandMoveToGuidePosPage.CanExecute())
                {
                    CommandMoveToGuidePosPage.Execute();
                }
            }
        }

        /// <summary>
        /// 会員更新ボタンのイベント
        /// </summary>
        private async void CTapToMoveTempRegistrationService()
        {
            // If the fetch fails, or every service is registered, nothing happens and no message
            // is shown.
            Result result = await DataManager.GetServices();
            if (result == Result.Success)
            {
                foreach (CService service in DataManager.Services)
                {
                    // Only the first non-registered service, in DataManager.Services order, is
                    // opened.
                    if (service.RegisterStatus != RegisterStatus.Registerd)
                    {
                        MoveToMemberEditPage(service);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// ユーザー情報設定画面に遷移するイベントを発行
        /// </summary>
        /// <param name="service"></param>
        private void MoveToMemberEditPage(CService service)
        {
            // Member edit identifies the service by id alone; the barcodes and pin are empty.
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
