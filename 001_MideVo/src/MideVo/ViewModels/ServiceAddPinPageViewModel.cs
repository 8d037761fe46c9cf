/*
 * Takes the PIN for a V2 member card whose barcode was scanned earlier. OnNavigatedTo stores the
 * card barcode. SubmitCommand looks up a temporary service with that barcode and the PIN. If the
 * service is unregistered, member edit opens with the id, card barcode and PIN. Otherwise an
 * already-registered alert or the API error handling is shown.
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
    public class ServiceAddPinPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing store for Bindable Properties
        /// </summary>
        private string _scannedCode;
        public string ScannedCode
        {
            get => _scannedCode;
            set => SetProperty(ref _scannedCode, value);
        }

        private string _pin;
        public string Pin
        {
            get => _pin;
            set => SetProperty(ref _pin, value); // Bindable Properties
        }

        /// <summary>
        /// Register the Command
        /// </summary>
        public DelegateCommand SubmitCommand { get; set; }

        #region Constructor
        public ServiceAddPinPageViewModel(INavigationService navigationService
            , IPageDialogService pageDialogService
            , IPlatformService platformService
            , IDataManager dataManager
            , IGoogleAnalytics googleAnalytics)
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [ServiceAddPinPageViewModel] コンストラクタ");
            Title = "会員登録";
            SubmitCommand = new DelegateCommand(() => SubmitAsync());
        }
        #endregion

        #region 入力パラメータインターフェース
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            DataManager.forDebug("ViewMode [ServiceAddPinPageViewModel] OnNavigatedTo()");

            // If the key is missing, ScannedCode keeps its earlier value, which is null on the
            // first visit.
            if (parameters.ContainsKey("scannedCardBarcode"))
                ScannedCode = (string)parameters["scannedCardBarcode"];
        }
        #endregion

        #region Submit 入力終了イベント
        /// <summary>
        /// Commandの経由先
        /// </summary>
        private async void SubmitAsync()
        {
            // A null or whitespace-only PIN does nothing and shows no message. A non-blank PIN is
            // sent untrimmed.
            if (Pin != null && "" != Pin.Trim())
            {
                Result result = await DataManager.GetTemporaryServiceWithCardBarcodeAndPin(ScannedCode, Pin);

                if (result == Result.Success)
                {
                    // Only exactly Unregistered continues. Every other status, not just Registerd,
                    // gets the already-registered alert; the barcode page instead tests for
                    // anything other than Registerd.
                    if (DataManager.TemporaryService.RegisterStatus == RegisterStatus.Unregistered)
                    {
                        int serviceId = DataManager.TemporaryService.ServiceId;
                        MoveToMemberEditPage(serviceId);
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await DisplayAlertAsync(DataManager.TemporaryService.ShortName, Message.ServiceAlreadyRegistered, "OK");
                        });
                    }
                }
                else
                {
                    // Awaited in place. The page stays open so another PIN can be tried.
                    await DidGetApiErrorReslutAsync(result);
                }
            }
        }

        /// <summary>
        /// 会員情報画面に遷移するイベントを発行
        /// </summary>
        /// <param name="serviceId"></param>
        private void MoveToMemberEditPage(int serviceId)
        {
            string _serviceId = serviceId.ToString();
            // Both the card barcode and the PIN are passed on, so member edit can repeat the
            // card-based lookup.
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "serviceId", _serviceId },
                { "scannedServiceBarcode", "" },
                { "scannedCardBarcode", ScannedCode },
                { "pin", Pin }
            };
            if (CommandMoveToMemberEditPage.CanExecute(parameters))
            {
                CommandMoveToMemberEditPage.Execute(parameters);
            }
        }
        #endregion
    }
}
