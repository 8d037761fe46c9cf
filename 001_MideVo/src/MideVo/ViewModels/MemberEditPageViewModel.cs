/*
 * Backs a member-information edit screen: the constructor fills the birth-date and prefecture
 * picker lists, OnNavigatedTo loads the service named by the navigation parameters and, for an
 * already registered member, the stored member data, and two commands lead to a per-field
 * selection page or to the confirm page. The view model and the selection and confirm pages share
 * state through DataManager.TemporaryService and its Member, whose Schemas list this class exposes
 * and edits. Before the confirm page opens, the picker choices are copied into the matching
 * schemas and every schema after index 0 is checked for required input.
 */
using System;
using System.Collections.Generic;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using MideVo.Models;
using MideVo.Utilities;
using Xamarin.Forms;
using FenmeTra;

namespace MideVo.ViewModels
{
    public class MemberEditPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the schemas the page shows; it is replaced by the loaded member's list once the
        /// service fetch succeeds.
        /// </summary>
        List<CSchema> _schemas = new List<CSchema>();
        List<int> _yearList = new List<int>();
        List<int> _monthList = new List<int>();
        List<int> _dayList = new List<int>();
        List<string> _prefList = new List<string>();

        /// <summary>
        /// The picker selections stay 0 or null until a registered member's data is loaded or the
        /// user picks a value.
        /// </summary>
        int _selectedYear;
        int _selectedMonth;
        int _selectedDay;
        string _selectedPref;

        /// <summary>
        /// These navigation parameters are kept as strings so they can be logged, passed on in the
        /// selection-page URI, and copied onto the member.
        /// </summary>
        string ParameterServiceId { get; set; }
        string ParameterArticleId { get; set; }
        string ParameterScannedServiceBarcode { get; set; }
        string ParameterScannedCardBarcode { get; set; }
        string ParameterPin { get; set; }

        /// <summary>
        /// Member.Schemas
        /// </summary>
        public List<CSchema> Schemas
        {
            get => _schemas;
            set => SetProperty(ref _schemas, value);
        }

        /// <summary>
        /// 年リスト
        /// </summary>
        public List<int> YearList
        {
            get => _yearList;
            set => SetProperty(ref _yearList, value);
        }
        /// <summary>
        /// 月リスト
        /// </summary>
        public List<int> MonthList
        {
            get => _monthList;
            set => SetProperty(ref _monthList, value);
        }
        /// <summary>
        /// 日リスト
        /// </summary>
        public List<int> DayList
        {
            get => _dayList;
            set => SetProperty(ref _dayList, value);
        }
        /// <summary>
        /// 選択された年
        /// </summary>
        public int SelectedYear
        {
            get => _selectedYear;
            set => SetProperty(ref _selectedYear, value);
        }
        /// <summary>
        /// 選択された月
        /// </summary>
        public int SelectedMonth
        {
            get => _selectedMonth;
            set => SetProperty(ref _selectedMonth, value);
        }
        /// <summary>
        /// 選択された日
        /// </summary>
        public int SelectedDay
        {
            get => _selectedDay;
            set => SetProperty(ref _selectedDay, value);
        }
        /// <summary>
        /// 都道府県のリスト
        /// </summary>
        public List<string> PrefList
        {
            get => _prefList;
            set => SetProperty(ref _prefList, value);
        }
        /// <summary>
        /// 選択された都道府県
        /// </summary>
        public string SelectedPref
        {
            get => _selectedPref;
            set => SetProperty(ref _selectedPref, value);
        }
        /// <summary>
        /// コマンド：入力項目をえらぶ
        /// </summary>
        public DelegateCommand<string> CommandTapSelectionItem { get; private set; }
        /// <summary>
        /// コマンド：確認ページへ
        /// </summary>
        public DelegateCommand CommandMoveToMemberEditConfirmPage { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService">ナビゲーションサービス</param>
        /// <param name="pageDialogService">ページダイアログサービス</param>
        /// <param name="dataManager">データマネージャ</param>
        public MemberEditPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics) : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            // forDebug
            DataManager.forDebug("ViewMode [MemberEditPageViewModel] コンストラクタ");

            // Title
            Title = "";

            // BirthMonth
            CMember member = new CMember();
            // A blank member supplies an initial Schemas list so the page has something to bind to
            // before OnNavigatedTo replaces it.
            Schemas = member.Schemas;

            // ピッカー
            DateTime day = DateTime.UtcNow;

            // 年
            List<int> yearList = new List<int>();
            // The list runs newest first, from the current UTC year down to 1901, since the bound
            // is exclusive. For a current year Y it holds Y-1900 entries.
            for (int i = day.Year; i > 1900; i--)
            {
                yearList.Add(i);
            }
            this.YearList = yearList;

            // 月
            List<int> monthList = new List<int>();
            for (int i = 1; i <= 12; i++)
            {
                monthList.Add(i);
            }
            this.MonthList = monthList;

            // 日
            List<int> dayList = new List<int>();
            // The day list is always 1 to 31 whatever month is chosen, so this list alone does not
            // reject a date such as the 31st of a 30-day month.
            for (int i = 1; i <= 31; i++)
            {
                dayList.Add(i);
            }
            this.DayList = dayList;

            // 都道府県
            List<string> prefList = new List<string>();
            // The entries follow the order Enum.GetValues returns, and OnNavigatedTo indexes this
            // list by the integer value of a Pref. That only works while the Pref values run 0, 1,
            // 2 and so on in that order.
            foreach (Pref pref in Enum.GetValues(typeof(Pref)))
            {
                prefList.Add(pref.DisplayName());
            }
            this.PrefList = prefList;

            // Command
            CommandTapSelectionItem = new DelegateCommand<string>(CTapSelectionItemAsync);
            // Both commands are created without a CanExecute check, so they can always run.
            CommandMoveToMemberEditConfirmPage = new DelegateCommand(CMoveToMemberEditConfirmPageAsync);
        }

        /// <summary>
        /// ページ遷移時の処理
        /// </summary>
        /// <param name="parameters">遷移前のview modelより受け取るパラメータ</param>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // forDebug
            DataManager.forDebug(" [ MemberEditPageViewModel ] OnNavigatedTo() A");

            // パラメータを受け取る
            if (parameters.ContainsKey("serviceId"))
            {
                // Activityインジケータのアニメーション開始
                IsActivityIndicator = true;

                // パラメータから情報を取り出す
                ParameterServiceId = (string)parameters["serviceId"];
                // The remaining values are read only when serviceId is present, and each one is
                // cast straight to string.
                ParameterArticleId = (string)parameters["articleId"];
                ParameterScannedServiceBarcode = (string)parameters["scannedServiceBarcode"];
                ParameterScannedCardBarcode = (string)parameters["scannedCardBarcode"];
                ParameterPin = (string)parameters["pin"];

                // forDebug
                DataManager.forDebug(" [ MemberEditPageViewModel ] OnNavigatedTo() ParameterServiceId             : " + ParameterServiceId);
                DataManager.forDebug(" [ MemberEditPageViewModel ] OnNavigatedTo() ParameterArticleId             : " + ParameterArticleId);
                DataManager.forDebug(" [ MemberEditPageViewModel ] OnNavigatedTo() ParameterScannedServiceBarcode : " + ParameterScannedServiceBarcode);
                DataManager.forDebug(" [ MemberEditPageViewModel ] OnNavigatedTo() ParameterScannedCardBarcode    : " + ParameterScannedCardBarcode);
                // The PIN is never written to the log. Only a mask is logged when it has a value,
                // and an empty string otherwise.
                DataManager.forDebug(" [ MemberEditPageViewModel ] OnNavigatedTo() ParameterPin                   : " + (string.IsNullOrEmpty(ParameterPin) ? "" : "****"));

                // Serviceを取得する
                int serviceId = int.Parse(ParameterServiceId);
                // Waits for the fetch, so TemporaryService is filled before Schemas
                // and RegisterStatus are read below.
                Result result = await DataManager.GetTemporaryServiceWithServiceId(serviceId);

                // forDebug
                DataManager.forDebug(" [ MemberEditPageViewModel ] OnNavigatedTo() TemporaryServiceの取得", true);

                // Api requestでエラーとなった場合
                if (result != Result.Success)
                {
                    // After showing the API error, the page closes its modal when the command
                    // allows it. The member fields below are then left untouched.
                    DidGetApiErrorReslutAsync(result, true);

                    // The CanExecute guard means nothing closes if the base command is currently
                    // disabled.
                    if (CommandCloseModal.CanExecute())
                    {
                        CommandCloseModal.Execute();
                    }
                }
                // Api requestが通った場合
                else
                {
                    // 項目
                    Schemas = DataManager.TemporaryService.Member.Schemas;

                    // 会員登録状況によって、タイトルを変える
                    // 新規
                    if (DataManager.TemporaryService.RegisterStatus == RegisterStatus.Unregistered)
                    {
                        // An unregistered service is treated as a new registration, so no member
                        // data is fetched and the pickers keep their defaults.
                        Title = "会員情報の新規登録";
                    }
                    // 修正
                    else
                    {
                        Title = "会員情報の設定";

                        // カードからの移行
                        if (!string.IsNullOrEmpty(ParameterScannedCardBarcode))
                        {
                            // A non-empty scanned card barcode marks a registered member moving
                            // over from a card, and that is shown only in the title.
                            Title += " （カードからの移行）";
                        }
                        
                        // 会員情報の読み込み
                        Result apiRequestResult = await DataManager.TemporaryService.Member.GetMemberAsync();

                        // エラーの場合
                        if (apiRequestResult != Result.Success)
                        {
                            // エラーメッセージ
                            DidGetApiErrorReslutAsync(apiRequestResult, true);
                        }
                        // 正常な場合
                        else
                        {
                            // schemasに会員情報をセットする
                            DataManager.TemporaryService.Member.ConvertFromMemberToSchemas();

                            // ピッカー
                            SelectedYear = DataManager.TemporaryService.Member.BirthYear;
                            // The picker values come from the loaded member after
                            // ConvertFromMemberToSchemas has filled the schemas, so both show the
                            // same stored data.
                            SelectedMonth = DataManager.TemporaryService.Member.BirthMonth;
                            SelectedDay = DataManager.TemporaryService.Member.BirthDay;

                            // 都道府県
                            SelectedPref = PrefList[(int)DataManager.TemporaryService.Member.Pref];
                        }
                    }

                    // ArticleId
                    if(!string.IsNullOrEmpty(ParameterArticleId)) DataManager.TemporaryService.Member.ArticleId = int.Parse(ParameterArticleId);

                    // Barcode
                    DataManager.TemporaryService.Member.ServiceBarcode = ParameterScannedServiceBarcode;
                    // The barcodes and PIN are assigned even when they are null or empty, and even
                    // after a failed member load. A value from an earlier visit is overwritten,
                    // whereas ArticleId keeps its old value when no article id was passed.
                    DataManager.TemporaryService.Member.CardBarcode = ParameterScannedCardBarcode;
                    DataManager.TemporaryService.Member.Pin = ParameterPin;
                }

                // Activityインジケータのアニメーション終了
                IsActivityIndicator = false;
            }
        }

        /// <summary>
        /// バリデーション
        /// </summary>
        /// <returns>バリデーションチェック結果</returns>
        private bool Validate()
        {
            // Schemas[0] is skipped. Validation fails if any later schema's ValidateRequired
            // returns false.
            bool validated = true;
            string errorFields = "";

            // BirthYearを除いたSchemasの数だけループ
            for (int i = 1; i < Schemas.Count; i++)
            {
                CSchema s = Schemas[i];

                // バリデーション失敗
                if (!s.ValidateRequired())
                {
                    validated = false;
                    // Each failing field title is added on its own line. With two failing fields A
                    // and B, the alert text is "\nA\nB".
                    errorFields += "\n" + s.FieldTitle;
                }

                // デバッグ
                DataManager.forDebug("ViewModel [MemberEditPageViewModel] Validate() FieldTitle : --> " + s.FieldTitle);
            }

            // 未入力となっている項目があった場合
            if (errorFields != "")
            {
                // The alert is queued on the UI thread and not awaited, so the method returns its
                // result before the user dismisses the dialog.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // アラート
                    await DisplayAlertAsync(Message.Error, errorFields, "OK");
                });
            }

            return validated;
        }

        /// <summary>
        /// タップされた項目によって表示画面を切り替える
        /// </summary>
        /// <param name="target">編集する項目のenum</param>
        private async void CTapSelectionItemAsync(string target)
        {
            // The selection page gets the service id and the tapped field name as query values.
            // The target string is appended exactly as the view passes it.
            await OpenNavigationView("MemberEditSelectionPage?serviceId=" + ParameterServiceId + "&fieldTarget=" + target);
        }

        /// <summary>
        /// 会員情報入力完了ボタンをタップされた時の処理
        /// </summary>
        private async void CMoveToMemberEditConfirmPageAsync()
        {
            // BirthYearを除いたSchemasの数だけループ
            for (int i = 1; i < Schemas.Count; i++)
            {
                CSchema s = Schemas[i];

                // 誕生年月日
                if (s.FieldTarget == FieldTarget.BirthMonth || s.FieldTarget == FieldTarget.Birthday)
                {
                    // Both birth-related schemas receive the full year, month and day from the
                    // three pickers. They must be updated before Validate runs, or the required
                    // checks would see stale answers.
                    s.UpdateAnswersWithDateYMD(this.SelectedYear, this.SelectedMonth, this.SelectedDay);
                }
                // 都道府県
                else if (s.FieldTarget == FieldTarget.Pref || s.FieldTarget == FieldTarget.Address)
                {
                    // The prefecture and address schemas get the selected prefecture together with
                    // the full list, which they can use to find its position.
                    s.UpdateAnswersWithSelectedPref(SelectedPref, this.PrefList);
                }
            }

            // バリデーション
            if (Validate())
            {
                // The confirm page opens only after every required field passes. Otherwise the
                // user stays on this page with the error alert.
                await OpenNavigationView("MemberEditConfirmPage");
            }
        }
    }
}
