/*
 * Handles a camera barcode scan while adding a service. Each ZXing result is posted to the main
 * thread, and the IsAnalyzing flag acts as a gate so that only one result is handled at a time.
 * The scanned text is sorted by length and prefix into a BarcodeLead. An unknown code shows an
 * alert and re-arms scanning. A V2Card code goes to the PIN page. V1Card and V2Service codes fetch
 * a temporary service from DataManager, then open member edit or close. Only the unknown-code path
 * sets IsAnalyzing back to true.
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
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MideVo.ViewModels
{
    public class ServiceAddBarcodePageViewModel : ViewModelBase
    {
        private string _scannedCode;
        public string ScannedCode
        {
            get => _scannedCode;
            set => SetProperty(ref _scannedCode, value);
        }

        private string _labelForDebug;
        public string LabelForDebug
        {
            get => _labelForDebug;
            set => SetProperty(ref _labelForDebug, value);
        }

        public DelegateCommand CloseCommand { get; set; }
        public DelegateCommand<ZXing.Result> ScanResultCommand { get; set; }

        #region コンストラクタ
        public ServiceAddBarcodePageViewModel(INavigationService navigationService
            , IPageDialogService pageDialogService
            , IPlatformService platformService
            , IDataManager dataManager
            , IGoogleAnalytics googleAnalytics)
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [ServiceAddBarcodePageViewModel] コンストラクタ");
            Title = "バーコード読み取り";
            // Starts true so the first scan result is accepted.
            IsAnalyzing = true;
            LabelForDebug = "デバッグ：スキャン解析待ち";
            CloseCommand = new DelegateCommand(() => CloseAsync());
            // Posts the handling to the main thread, so the IsAnalyzing check and the bound
            // property updates both run there.
            ScanResultCommand = new DelegateCommand<ZXing.Result>(scanResult =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await ScanResultAsyncOnMainThread(scanResult);
                });
            });
        }
        #endregion

        #region コマンド
        /// <summary>
        /// Runs synchronously. It closes the modal through the base CommandCloseModal only when
        /// CanExecute allows it.
        /// </summary>
        private void CloseAsync()
        {
            if (CommandCloseModal.CanExecute())
            {
                CommandCloseModal.Execute();
            }
        }
        #endregion

        /// <summary>
        /// スキャン解析の結果がある場合にコールされるイベント
        /// </summary>
        /// <param name="result">Result.</param>
        private async Task ScanResultAsyncOnMainThread(ZXing.Result result)
        {
            // Results that arrive while a scan is being handled see IsAnalyzing false and are
            // dropped.
            if (IsAnalyzing)
            {
                // Cleared before the first await. A later posted result reaches this check only
                // after the current handler yields, and by then the flag is already false.
                IsAnalyzing = false;
                ScannedCode = result.Text;    // バーコードの数値を格納
                LabelForDebug = "スキャン解析完了：バーコード => " + ScannedCode;
                await MoveToNextIfCorrectNumberOnMainThread();
            }
        }

        /// <summary>
        /// スキャン結果が想定した値の場合に、有効期限ありユーザー情報画面にイベントを飛ばす
        /// </summary>
        /// <returns></returns>
        private async Task MoveToNextIfCorrectNumberOnMainThread()
        {
            // バーコードの文字数分割
            int len = ScannedCode.Length;
            // The length guards stop Substring from throwing on short codes. An empty code gives
            // "" for both prefixes and is classed Unknown, because its length is neither 13 nor
            // 16.
            string s1 = len >= 1 ? ScannedCode.Substring(0, 1) : "";
            string s3 = len >= 3 ? ScannedCode.Substring(0, 3) : "";

            // バーコードの文字数と値を見て、どの色紙で発行されたかを判別する「Lead Number」を取得
            BarcodeLead barcodeLead = GetBarcodeLead(len, s1, s3);

            // On an unknown code, scanning resumes only after the alert is dismissed and a further
            // 1000 ms have passed.
            if (barcodeLead == BarcodeLead.Unknown)
            {
                // 無効なバーコードのアラートを表示
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlertAsync(ScannedCode, Message.BarcodeInvalid, "OK");
                    LabelForDebug = "スキャン解析待ち";
                    await Task.Delay(1000);
                    IsAnalyzing = true;
                });
            }
            else if (barcodeLead == BarcodeLead.V2Card)
            {
                // No server call is made here; the PIN page does the lookup once a PIN is entered.
                MoveToServiceAddPinPage();
            }
            else
            {
                // サービス取得
                IsActivityIndicator = true;
                // NotExecute is only a starting value; one of the two branches below always
                // replaces it.
                Result result = Result.NotExecute;
                if (barcodeLead == BarcodeLead.V1Card)
                {
                    // V1 cards are looked up with an empty PIN. Because of ConfigureAwait(false),
                    // the code after this call may run off the UI thread. For that reason, the
                    // alerts and navigation below are posted back with BeginInvokeOnMainThread.
                    result = await DataManager.GetTemporaryServiceWithCardBarcodeAndPin(ScannedCode, "").ConfigureAwait(false);
                }
                else
                {
                    result = await DataManager.GetTemporaryServiceWithServiceBarcode(ScannedCode).ConfigureAwait(false);
                }
                IsActivityIndicator = false;

                if (result == Result.Success)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                        {
                            // Any status other than Registerd opens member edit. An already
                            // registered service shows an alert with its ShortName and then closes
                            // the page.
                            if (DataManager.TemporaryService.RegisterStatus != RegisterStatus.Registerd)
                            {
                                int serviceId = DataManager.TemporaryService.ServiceId;
                                MoveToMemberEditPage(serviceId, barcodeLead);
                            }
                            else
                            {
                                await DisplayAlertAsync(DataManager.TemporaryService.ShortName, Message.ServiceAlreadyRegistered, "OK");
                                CloseAsync();
                            }
                        });
                }
                else
                {
                    // On an API failure, the base error handling runs and then the page closes.
                    Device.BeginInvokeOnMainThread(async () =>
                        {
                            await DidGetApiErrorReslutAsync(result);
                            CloseAsync();
                        });
                }
            }
        }

        /// <summary>
        /// バーコードをV2の会員証バーコードの画面に遷移するイベントを発行
        /// 会員証バーコード画面では、ピン番号の入力をおこなわせる
        /// </summary>
        private void MoveToServiceAddPinPage()
        {
            // The code is read once, so the CanExecute check and Execute get the same value.
            string scannedCode = ScannedCode;

            if (CommandMoveToServiceAddPinPage.CanExecute(scannedCode))
            {
                CommandMoveToServiceAddPinPage.Execute(scannedCode);
            }
        }

        /// <summary>
        /// Reached only with V1Card, V1Shop or V2Service. V1Card puts the code in
        /// scannedCardBarcode; the other two put it in scannedServiceBarcode. The pin is always
        /// empty.
        /// </summary>
        private void MoveToMemberEditPage(int serviceId, BarcodeLead barcodeLead)
        {
            // リーダー番号によって渡すバーコードが異なる
            string scannedServiceBarcode = "";
            string scannedCardBarcode = "";
            if (barcodeLead == BarcodeLead.V1Card)
            {
                scannedCardBarcode = ScannedCode;
            }
            else
            {
                scannedServiceBarcode = ScannedCode;
            }

            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                {"serviceId", serviceId.ToString()},
                {"scannedServiceBarcode", scannedServiceBarcode},
                {"scannedCardBarcode", scannedCardBarcode},
                {"pin", "" }
            };

            if (CommandMoveToMemberEditPage.CanExecute(parameters))
            {
                CommandMoveToMemberEditPage.Execute(parameters);
            }
        }

        /// <summary>
        /// A 13-character code maps to V1Shop when it starts with 240 and to V1Card when it starts
        /// with 243. A 16-character code maps to V2Card when its first character is 6, and to
        /// V2Service when it starts with 911. Everything else is Unknown. For example,
        /// "2430000000000" has length 13 and s3 "243", so it becomes V1Card. A 16-character code
        /// starting "6" becomes V2Card.
        /// </summary>
        private BarcodeLead GetBarcodeLead(int len, string s1, string s3)
        {
            BarcodeLead barcodeLead = BarcodeLead.Unknown;

            string BARCODELEAD_V1_SHOP = "dummy";
            string BARCODELEAD_V1_CARD = "dummy";
            string BARCODELEAD_V2_CARD = "dummy";
            string BARCODELEAD_V2_SERVICE = "dummy";

            if (len == 13)
            {
                BARCODELEAD_V1_SHOP = "240";
                BARCODELEAD_V1_CARD = "243";
                if (s3 == BARCODELEAD_V1_SHOP)
                {
                    barcodeLead = BarcodeLead.V1Shop;
                }
                else if (s3 == BARCODELEAD_V1_CARD)
                {
                    barcodeLead = BarcodeLead.V1Card;
                }
            }
            else if (len == 16)
            {
                BARCODELEAD_V2_CARD = "6";
                BARCODELEAD_V2_SERVICE = "911";
                // The V2 card check looks at the first character only (s1), while the service
                // check uses the first three (s3).
                if (s1 == BARCODELEAD_V2_CARD)
                {
                    barcodeLead = BarcodeLead.V2Card;
                }
                else if (s3 == BARCODELEAD_V2_SERVICE)
                {
                    barcodeLead = BarcodeLead.V2Service;
                }
            }
            return barcodeLead;
        }
    }
}
