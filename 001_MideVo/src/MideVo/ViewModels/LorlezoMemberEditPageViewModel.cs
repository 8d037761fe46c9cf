/*
 * Backs a member registration and edit form. Navigating with a "mode" parameter loads the
 * temporary service for ServiceId, then sets up the page as new registration, possibly pre-filled
 * from a v1 member, or as an edit of a fetched member. It then seeds sex, birth date and the two
 * mail-magazine radio answers from DataManager.TemporaryService.Member.Schemas, which Schemas is
 * pointed at during that load. Commands write picker and radio choices into properties or schemas.
 * The confirm command copies them into the schemas, runs Validate, which gathers every error into
 * one alert, and opens the confirm page only when all checks pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MideVo.Models;
using MideVo.Utilities;
using MideVo.Views;
using FenmeTra;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MideVo.ViewModels
{
    // <summary>
    // 基本情報変更ページの ViewModel です。
    // </summary>
    [Preserve(AllMembers = true)]
    public class LorlezoMemberEditPageViewModel : ViewModelBase
    {
        /// <summary>
        /// IsIOS and IsAndroid are set once in the constructor, and only one of them becomes true.
        /// </summary>
        private bool _isIOS;
        public bool IsIOS
        {
            get { return _isIOS; }
            set { SetProperty(ref _isIOS, value); }
        }

        private bool _isAndroid;
        public bool IsAndroid
        {
            get { return _isAndroid; }
            set { SetProperty(ref _isAndroid, value); }
        }

        // <summary>
        // ナビゲーションバーの「戻る」ボタンの表示の有無です。
        // </summary>
        private bool _hasBackButton = true;
        /// <summary>
        /// OnNavigatedTo sets this true for unregistered members and false for registered ones, the
        /// opposite of HasCloseButton.
        /// </summary>
        public bool HasBackButton
        {
            get { return _hasBackButton; }
            set { SetProperty(ref _hasBackButton, value); }
        }

        // <summary>
        // 閉じるボタンの表示の有無です。
        // </summary>
        private bool _hasCloseButton = true;
        public bool HasCloseButton
        {
            get { return _hasCloseButton; }
            set { SetProperty(ref _hasCloseButton, value); }
        }

        // <summary>
        // 閉じるアイコンです。
        // </summary>
        private string _closeIconForIosNav = "NoImageEmpty.png";
        /// <summary>
        /// Holds the empty image until a registered member is loaded, when it switches to the iOS
        /// close icon.
        /// </summary>
        public string CloseIconForIosNav
        {
            get { return _closeIconForIosNav; }
            set { SetProperty(ref _closeIconForIosNav, value); }
        }

        // <summary>
        // 未登録会員かどうかです。
        // </summary>
        private bool _isUnregisteredMember = true;
        /// <summary>
        /// OnNavigatedTo sets this and IsRegisteredMember as a complementary pair; Validate
        /// requires a password whenever this is true.
        /// </summary>
        public bool IsUnregisteredMember
        {
            get { return _isUnregisteredMember; }
            set { SetProperty(ref _isUnregisteredMember, value); }
        }

        // <summary>
        // 登録済み会員かどうかです。
        // </summary>
        private bool _isRegisteredMember;
        public bool IsRegisteredMember
        {
            get { return _isRegisteredMember; }
            set { SetProperty(ref _isRegisteredMember, value); }
        }

        // <summary>
        // アンケートリストを取得または設定します。
        // </summary>
        private List<CSchema> _schemas = new List<CSchema>();
        /// <summary>
        /// Starts as a fresh CMember's schemas so bindings have a list before loading, then is
        /// replaced by the loaded member's schemas; Validate and the confirm command read it
        /// starting at index 1.
        /// </summary>
        public List<CSchema> Schemas
        {
            get { return _schemas; }
            set { SetProperty(ref _schemas, value); }
        }

        // <summary>
        // 誕生月フォームの表示の有無です。
        // </summary>
        private bool _isVisibleBirthForm;
        /// <summary>
        /// Only ever set to true in this class, when both the loaded birth year and month are 0.
        /// </summary>
        public bool IsVisibleBirthForm
        {
            get { return _isVisibleBirthForm; }
            set { SetProperty(ref _isVisibleBirthForm, value); }
        }

        /// <summary>
        /// Fixed at 1; used both to load the temporary service and in the selection page's query
        /// string.
        /// </summary>
        private int ServiceId = 1;

        // <summary>
        // パスワードです
        // </summary>
        private string _password = "";
        /// <summary>
        /// Validate compares this with Password2, and the confirm command copies it into the
        /// member's SpPassword.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value); }
        }

        // <summary>
        // パスワードです
        // </summary>
        private string _password2 = "";
        public string Password2
        {
            get { return _password2; }
            set { SetProperty(ref _password2, value); }
        }

        private bool _isPasswordInvisible = true;
        /// <summary>
        /// Both invisibility flags start true and are always flipped together, so the two password
        /// fields show or hide as one.
        /// </summary>
        public bool IsPasswordInvisible
        {
            get { return _isPasswordInvisible; }
            set { SetProperty(ref _isPasswordInvisible, value); }
        }

        private bool _isPasswordInvisible2 = true;
        public bool IsPasswordInvisible2
        {
            get { return _isPasswordInvisible2; }
            set { SetProperty(ref _isPasswordInvisible2, value); }
        }

        // <summary>
        // 性別はスピナーです。
        // </summary>
        private List<string> _sexList = new List<string>() { "未選択", "男性", "女性" };
        /// <summary>
        /// Read-only; the position of the selected text becomes the gender answer number in the
        /// confirm command, so "未選択" is 0, "男性" 1 and "女性" 2.
        /// </summary>
        public List<string> SexList
        {
            get { return _sexList; }
        }
        /// <summary>
        /// Empty until loaded; the confirm command treats an empty value as answer 0.
        /// </summary>
        private string _selectedSex = "";
        public string SelectedSex
        {
            get { return _selectedSex; }
            set { SetProperty(ref _selectedSex, value); }
        }

        // <summary>
        // 誕生月（年）はスピナーです。
        // </summary>
        private List<string> _yearList = new List<string>();
        /// <summary>
        /// Filled once in the constructor with "未選択" followed by years.
        /// </summary>
        public List<string> YearList
        {
            get { return _yearList; }
            set { SetProperty(ref _yearList, value); }
        }

        // <summary>
        // 誕生月（月）はスピナーです。
        // </summary>
        private List<string> _monthList = new List<string>();
        public List<string> MonthList
        {
            get { return _monthList; }
            set { SetProperty(ref _monthList, value); }
        }

        /// <summary>
        /// Year, month and day are kept as picker text; "未選択" for year or month is turned into 0
        /// when parsed, while any other text must parse as an integer.
        /// </summary>
        private string _selectedYear;
        public string SelectedYear
        {
            get { return _selectedYear; }
            set { SetProperty(ref _selectedYear, value); }
        }
        private string _selectedMonth;
        public string SelectedMonth
        {
            get { return _selectedMonth; }
            set { SetProperty(ref _selectedMonth, value); }
        }
        private string _selectedDay;
        public string SelectedDay
        {
            get { return _selectedDay; }
            set { SetProperty(ref _selectedDay, value); }
        }

        // <summary>
        // 都道府県はスピナーです。
        // </summary>
        private List<string> _prefList = new List<string>();
        public List<string> PrefList
        {
            get { return _prefList; }
            set { SetProperty(ref _prefList, value); }
        }

        /// <summary>
        /// A1 and A2 show the two choices of SingleSelectionItem1, and B1 and B2 those of
        /// SingleSelectionItem2; UpdateCheckMarks always marks exactly one image of each pair as
        /// "checkmark1.png".
        /// </summary>
        private ImageSource _checkMarkImageSourceA1 = "checkmark0.png";
        public ImageSource CheckMarkImageSourceA1
        {
            get { return _checkMarkImageSourceA1; }
            set { SetProperty(ref _checkMarkImageSourceA1, value); }
        }

        private ImageSource _checkMarkImageSourceA2 = "checkmark0.png";
        public ImageSource CheckMarkImageSourceA2
        {
            get { return _checkMarkImageSourceA2; }
            set { SetProperty(ref _checkMarkImageSourceA2, value); }
        }

        private ImageSource _checkMarkImageSourceB1 = "checkmark0.png";
        public ImageSource CheckMarkImageSourceB1
        {
            get { return _checkMarkImageSourceB1; }
            set { SetProperty(ref _checkMarkImageSourceB1, value); }
        }

        private ImageSource _checkMarkImageSourceB2 = "checkmark0.png";
        public ImageSource CheckMarkImageSourceB2
        {
            get { return _checkMarkImageSourceB2; }
            set { SetProperty(ref _checkMarkImageSourceB2, value); }
        }

        /*********************************************************************************
         *
         * Commands
         *
         *********************************************************************************/
        // <summary>
        // タップした名前・誕生日などのセッティング用のページに遷移するコマンドです。
        // </summary>
        public DelegateCommand<string> CommandTapSelectionItem { get; private set; }

        // <summary>
        // タップしたメルマガ選択用のコマンドです。
        // </summary>
        public DelegateCommand<string> CommandTapSelectionMailMagazine0 { get; private set; }

        // <summary>
        // タップしたメルマガ選択用のコマンドです。
        // </summary>
        public DelegateCommand<string> CommandTapSelectionMailMagazine1 { get; private set; }

        // <summary>
        // 基本情報変更の確認ページに遷移するコマンドです。
        // </summary>
        public DelegateCommand CommandMoveToLorlezoMemberEditConfirmPage { get; private set; }

        // <summary>
        // パスワードの表示の切り替えを行うコマンドです。
        // </summary>
        public DelegateCommand CommandTogglePasswordInvisible { get; set; }

        // <summary>
        // タップした性別選択用のコマンドです。
        // </summary>
        public DelegateCommand<string> CommandTapSelectionSex { get; private set; }

        // <summary>
        // タップした誕生月（年）選択用のコマンドです。
        // </summary>
        public DelegateCommand<string> CommandTapSelectionYear { get; private set; }

        // <summary>
        // タップした誕生月（月）選択用のコマンドです。
        // </summary>
        public DelegateCommand<string> CommandTapSelectionMonth { get; private set; }

        // <summary>
        // コンストラクタです。
        // </summary>
        public LorlezoMemberEditPageViewModel(INavigationService navigationService
                              , IPageDialogService pageDialogService
                              , IPlatformService platformService
                              , IDataManager dataManager
                              , IGoogleAnalytics googleAnalytics
        ) : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            this.DataManager.forDebug("ViewMode [LorlezoMemberEditPageViewModel] コンストラクタ", false);

            this.Title = "";

            // スキーマ取得
            CMember member = new CMember();
            // Gives Schemas a list before OnNavigatedTo loads the real member schemas.
            Schemas = member.Schemas;

            Password = "";
            Password2 = "";

            // Only the exact text "IOS" counts as iOS; any other OS value sets IsAndroid.
            if (this.PlatformService.OS == "IOS")
            {
                IsIOS = true;
            }
            else
            {
                IsAndroid = true;
            }

            // 年スピナー初期化
            DateTime now = DateTime.UtcNow;

            List<string> _yearList = new List<string>();
            _yearList.Add("未選択");
            for (int i = now.Year; i > 1900; i--)
            {
                _yearList.Add(i.ToString());
            }

            this.YearList = _yearList;

            // 月スピナー初期化
            List<string> _monthList = new List<string>();
            _monthList.Add("未選択");
            for (int i = 1; i <= 12; i++)
            {
                _monthList.Add(i.ToString());
            }

            this.MonthList = _monthList;

            this.CommandTapSelectionItem = new DelegateCommand<string>(CTapSelectionItemAsync);
            this.CommandTapSelectionMailMagazine0 = new DelegateCommand<string>(CTapSelectionMailMagazine0);
            this.CommandTapSelectionMailMagazine1 = new DelegateCommand<string>(CTapSelectionMailMagazine1);
            this.CommandMoveToLorlezoMemberEditConfirmPage = new DelegateCommand(CMoveToLorlezoMemberEditConfirmPageAsync);
            this.CommandTogglePasswordInvisible = new DelegateCommand(CTogglePasswordInvisible);
            this.CommandTapSelectionSex = new DelegateCommand<string>(CTapSelectionSex);
            this.CommandTapSelectionYear = new DelegateCommand<string>(CTapSelectionYear);
            this.CommandTapSelectionMonth = new DelegateCommand<string>(CTapSelectionMonth);
        }

        // <summary>
        // ナビゲーション処理の開始時に発生します。
        // </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            this.DataManager.forDebug(" [ LorlezoMemberEditPageViewModel ] OnNavigatingTo() A0", true);
            // Without a "mode" parameter nothing is loaded, and the page keeps the state set by
            // the constructor.
            if (parameters.ContainsKey("mode"))
            {
                IsActivityIndicator = true;
                // Loads the temporary service for ServiceId; every later step reads
                // DataManager.TemporaryService, so it must succeed first.
                Result ret = await this.DataManager.GetTemporaryServiceWithServiceId(ServiceId);
                this.DataManager.forDebug(" [ LorlezoMemberEditPageViewModel ] OnNavigatingTo() A1:", true);

                if (Result.Success != ret)
                {
                    this.DataManager.forDebug(" [ LorlezoMemberEditPageViewModel ] OnNavigatingTo() B:", false);

                    // APIエラー発生処理、閉じるボタンが押せる場合は、閉じる
                    DidGetApiErrorReslutAsync(ret, true);
                    if (CommandCloseModal.CanExecute())
                    {
                        CommandCloseModal.Execute();
                    }
                }
                else
                {
                    this.DataManager.forDebug(" [ LorlezoMemberEditPageViewModel ] OnNavigatingTo() C:", false);
                    // Points Schemas at the loaded member's list, so Validate and the confirm
                    // command work on the same schemas the mail-magazine handlers change.
                    Schemas = DataManager.TemporaryService.Member.Schemas;

                    // 会員登録か情報変更か
                    if (RegisterStatus.Unregistered == DataManager.TemporaryService.RegisterStatus)
                    {
                        this.IsUnregisteredMember = true;
                        this.HasBackButton = true;

                        this.IsRegisteredMember = false;
                        this.HasCloseButton = false;
                        this.CloseIconForIosNav = "NoImageEmpty.png";

                        this.Title = "新規登録";

                        // 移行新規のみ 旧会員情報を取得し、項目を上書きする
                        if (null != this.DataManager.LorlezoV1Member)
                        {
                            this.Title = "会員情報の移行登録";

                            DataManager.TemporaryService.Member.CopyMemberInfoFromV1Member(DataManager.LorlezoV1Member);
                            // v1 → V2 情報変換
                            DataManager.TemporaryService.Member.ConvertFromMemberToSchemas();
                        }

                        // トラッキング送信
                        this.TrackingManager.SendTrackingInfo(new TrackingInfo(null, TrackingManager.OtherMember500, TrackingEventAction.NotEvent));
                    }
                    else
                    {
                        this.IsUnregisteredMember = false;
                        this.HasBackButton = false;

                        this.IsRegisteredMember = true;
                        this.HasCloseButton = true;
                        this.CloseIconForIosNav = "ICloseForIosNav.png";

                        this.Title = "会員情報の設定";

                        // 会員情報を取得
                        Result retM = await DataManager.TemporaryService.Member.GetMemberAsync();
                        if (Result.Success != retM)
                        {
                            DidGetApiErrorReslutAsync(retM, true);
                        }
                        else
                        {
                            // v1 → V2 情報変換
                            DataManager.TemporaryService.Member.ConvertFromMemberToSchemas();
                        }

                        // トラッキング送信
                        this.TrackingManager.SendTrackingInfo(new TrackingInfo(null, TrackingManager.OtherMember501, TrackingEventAction.NotEvent));

                        this.DataManager.forDebug(" [ LorlezoMemberEditPageViewModel ] OnNavigatingTo() 会員情報の取得後:", true);
                    }

                    // 性別選択の初期値設定
                    this.SelectedSex = DataManager.TemporaryService.Member.Schemas[(int)FieldTarget.Gender].AnswersText;

                    // 誕生月選択の初期値設定
                    int year = DataManager.TemporaryService.Member.BirthYear;
                    int month = DataManager.TemporaryService.Member.BirthMonth;
                    int day = DataManager.TemporaryService.Member.BirthDay;
                    this.SelectedYear = year.ToString();
                    this.SelectedMonth = month.ToString();
                    this.SelectedDay = day.ToString();

                    // 誕生月の登録フォームの表示制御
                    // 会員情報に誕生月・誕生日が未登録の場合
                    if (year == 0 && month == 0)
                    {
                        // 誕生月の登録フォームを表示する
                        this.IsVisibleBirthForm = true;
                    }

                    // Uses the first stored answer, defaults to 0 when there is none and raises
                    // negatives to 0; ChangeMailMagazine then rewrites the schema with that value
                    // and refreshes the check marks.
                    int answerNoM0 = 0;
                    if (DataManager.TemporaryService.Member.Schemas[(int)FieldTarget.SingleSelectionItem1].Answers.Count() > 0)
                    {
                        answerNoM0 = DataManager.TemporaryService.Member.Schemas[(int)FieldTarget.SingleSelectionItem1].Answers[0];
                        if (0 > answerNoM0)
                        {
                            answerNoM0 = 0;
                        }
                    }
                    ChangeMailMagazine((int)FieldTarget.SingleSelectionItem1, answerNoM0);

                    int answerNoM1 = 0;
                    if (DataManager.TemporaryService.Member.Schemas[(int)FieldTarget.SingleSelectionItem2].Answers.Count() > 0)
                    {
                        answerNoM1 = DataManager.TemporaryService.Member.Schemas[(int)FieldTarget.SingleSelectionItem2].Answers[0];
                        if (0 > answerNoM1)
                        {
                            answerNoM1 = 0;
                        }
                    }
                    ChangeMailMagazine((int)FieldTarget.SingleSelectionItem2, answerNoM1);
                }
                IsActivityIndicator = false;
            }
        }

        // <summary>
        // ラジオボタンのチェックマーク更新します。
        // </summary>
        private void UpdateCheckMarks()
        {
            // The first choice of each pair is checked by default and the pair is swapped only
            // when the schema holds exactly one answer equal to 1; for example Answers [1] checks
            // A2, while [0], [2], an empty list or two answers leave A1 checked.
            int fieldTarget = 0;

            ImageSource imagesource0A = "checkmark1.png";
            ImageSource imagesource1A = "checkmark0.png";
            ImageSource imagesource0B = "checkmark1.png";
            ImageSource imagesource1B = "checkmark0.png";

            fieldTarget = (int)FieldTarget.SingleSelectionItem1;
            CSchema schemaA = DataManager.TemporaryService.Member.Schemas[fieldTarget];
            if (1 == schemaA.Answers.Count())
            {
                int val = schemaA.Answers[0];
                if (1 == val)
                {
                    imagesource0A = "checkmark0.png";
                    imagesource1A = "checkmark1.png";
                }
            }

            CheckMarkImageSourceA1 = imagesource0A;
            CheckMarkImageSourceA2 = imagesource1A;

            fieldTarget = (int)FieldTarget.SingleSelectionItem2;
            CSchema schemaB = DataManager.TemporaryService.Member.Schemas[fieldTarget];
            if (1 == schemaB.Answers.Count())
            {
                int val = schemaB.Answers[0];
                if (1 == val)
                {
                    imagesource0B = "checkmark0.png";
                    imagesource1B = "checkmark1.png";
                }
            }

            CheckMarkImageSourceB1 = imagesource0B;
            CheckMarkImageSourceB2 = imagesource1B;
        }

        /// <summary>
        /// Runs every check without stopping at the first failure, appends one message line per
        /// failure and returns false if any check failed.
        /// </summary>
        private bool Validate()
        {
            bool bRet = true;

            string errorFields = "";

            // バリデートfor 会員名・住所・性別・誕生月
            int count = Schemas.Count;
            // Index 0 is skipped. A schema that fails its required check gets no field-specific
            // check after that.
            for (int i = 1; i < count; i++)
            {
                CSchema schema = Schemas[i];
                if (!schema.ValidateRequired())
                {
                    bRet = false;

                    errorFields = errorFields + "\n" + schema.FieldTitle + " 必須エラー";
                }
                else if (schema.FieldTarget == FieldTarget.Name)
                {
                    // The katakana conversion is written back into the schema before checking, so
                    // converted text stays even when validation fails.
                    schema.AnswerText2 = Util.ConvertKatakana(schema.AnswerText2);
                    schema.AnswerText3 = Util.ConvertKatakana(schema.AnswerText3);

                    var errors = Util.CheckOkNameKana(schema.AnswerText2, schema.AnswerText3);
                    if (errors.Count > 0)
                    {
                        bRet = false;
                        errorFields += "\nセイメイは全角カタカナで入力してください。";
                    }
                }
                else if (schema.FieldTarget == FieldTarget.GeneralPurpose1)
                {
                    var errors = Util.CheckZipCode(schema.AnswerText0);
                    if (errors.Count > 0)
                    {
                        bRet = false;
                        errorFields += "\n郵便番号が不正です。";
                    }
                }
                else if (schema.FieldTarget == FieldTarget.MailAddress)
                {
                    var errors = Util.CheckOkEmail(schema.AnswerText0);
                    if (errors.Count > 0)
                    {
                        bRet = false;
                        errorFields += "\nメールアドレスが不正です。";
                    }
                }
                else if (schema.FieldTarget == FieldTarget.BirthMonth)
                {
                    // Takes the birth month from the pickers, not the schema, and passes -1 as the
                    // day.
                    int year = (SelectedYear == "未選択") ? 0 : int.Parse(SelectedYear);
                    int month = (SelectedMonth == "未選択") ? 0 : int.Parse(SelectedMonth);

                    var errors = Util.CheckBirthday(year, month, -1);
                    if (errors.Count > 0)
                    {
                        bRet = false;
                        errorFields += "\n誕生月が不正です。";
                    }
                }
            }

            // パスワードの入力チェック
            bool isPasswordEmpty = string.IsNullOrEmpty(Password);
            bool isPasswordRetypeEmpty = string.IsNullOrEmpty(Password2);
            // New members must always give a password; registered members are checked only when
            // either field has text. The else-if chain reports only the first problem, for example
            // Password "a" with Password2 empty gives only the retype message.
            if (IsUnregisteredMember || isPasswordEmpty == false || isPasswordRetypeEmpty == false)
            {
                if (isPasswordEmpty)
                {
                    bRet = false;
                    errorFields = errorFields + "\nパスワードが未入力です。";
                }
                else if (isPasswordRetypeEmpty)
                {
                    bRet = false;
                    errorFields = errorFields + "\nパスワード（再入力）が未入力です。";
                }
                else if (Password != Password2)
                {
                    bRet = false;
                    errorFields = errorFields + "\nパスワードとパスワード（再入力）の一致していません。";
                }
                else if (0 < Util.CheckOkPassword(Password).Count)
                {
                    bRet = false;
                    errorFields = errorFields + "\n条件に合ったパスワードを入力してください。";
                }
            }

            if (errorFields != "")
            {
                // The alert is queued on the main thread and not awaited, so Validate returns its
                // result before the user dismisses it.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlertAsync(Message.Error, errorFields, "OK");
                });
            }

            return bRet;
        }

        // <summary>
        // タップした名前・誕生日などのセッティング用のページに遷移します。
        // </summary>
        private async void CTapSelectionItemAsync(string target)
        {
            // The command parameter is passed unchanged as the fieldTarget query value.
            await OpenNavigationView("MemberEditSelectionPage?serviceId=" + ServiceId.ToString() + "&fieldTarget=" + target);
        }

        // <summary>
        // タップしたメルマガ選択用の処理します。
        // </summary>
        private void CTapSelectionMailMagazine0(string p)
        {
            this.DataManager.forDebug("COMMAND [ LorlezoMemberEditPageViewModel ] CTapSelectionMailMagazine0() answerNo : " + p, false);
            // A parameter that is not numeric makes int.Parse throw; "1" means 受け取らない and any
            // other number means 受け取る.
            int answerNo = int.Parse(p);

            int fieldTarget = (int)FieldTarget.SingleSelectionItem1;

            ChangeMailMagazine(fieldTarget, answerNo);
        }

        // <summary>
        // タップしたメルマガ選択用の処理します。
        // </summary>
        private void CTapSelectionMailMagazine1(string p)
        {
            this.DataManager.forDebug("COMMAND [ LorlezoMemberEditPageViewModel ] CTapSelectionMailMagazine1() answerNo : " + p, false);
            int answerNo = int.Parse(p);

            int fieldTarget = (int)FieldTarget.SingleSelectionItem2;

            ChangeMailMagazine(fieldTarget, answerNo);
        }

        // <summary>
        // タップしたメルマガ選択用の処理します。
        // </summary>
        private void ChangeMailMagazine(int fieldTarget, int answerNo)
        {
            // Replaces Answers with a one-element list, which lets UpdateCheckMarks' single-answer
            // test pass; an answerNo of 1 gives "受け取らない" and any other value gives "受け取る".
            CSchema schema = DataManager.TemporaryService.Member.Schemas[fieldTarget];
            schema.Answers = new List<int>() { answerNo };
            string AnswerText = "受け取る";
            if (1 == answerNo)
            {
                AnswerText = "受け取らない";
            }
            schema.AnswersText = AnswerText;

            UpdateCheckMarks();
        }

        // <summary>
        // 基本情報変更の確認ページに遷移します。
        // </summary>
        private async void CMoveToLorlezoMemberEditConfirmPageAsync()
        {
            // 性別、誕生月
            int count = Schemas.Count;
            // Copies the picker values into the schemas before validation, so the schemas keep
            // them even when Validate fails and no navigation happens.
            for (int i = 1; i < count; i++)
            {
                CSchema schema = Schemas[i];
                if (schema.FieldTarget == FieldTarget.Gender)
                {
                    int answerNo = 0;
                    if (string.IsNullOrEmpty(SelectedSex) == false)
                    {
                        // Text not found in SexList gives an answer of -1.
                        answerNo = SexList.IndexOf(SelectedSex);
                    }
                    schema.AnswersText = SelectedSex;
                    schema.Answers.Clear();
                    schema.Answers.Add(answerNo);

                    this.DataManager.forDebug("COMMAND [ MemberEditPageViewModel ] CMoveToLorlezoMemberEditConfirmPageAsync() schema.AnswersText: " + schema.AnswersText, false);
                    this.DataManager.forDebug("COMMAND [ MemberEditPageViewModel ] CMoveToLorlezoMemberEditConfirmPageAsync() answerNo: " + answerNo.ToString(), false);
                }
                else if ((schema.FieldTarget == FieldTarget.BirthMonth) || (schema.FieldTarget == FieldTarget.Birthday))
                {
                    this.DataManager.forDebug("COMMAND [ MemberEditPageViewModel ] CMoveToLorlezoMemberEditConfirmPageAsync() SelectedYear : " + SelectedYear, false);
                    this.DataManager.forDebug("COMMAND [ MemberEditPageViewModel ] CMoveToLorlezoMemberEditConfirmPageAsync() SelectedMonth: " + SelectedMonth, false);
                    this.DataManager.forDebug("COMMAND [ MemberEditPageViewModel ] CMoveToLorlezoMemberEditConfirmPageAsync() SelectedDay  : " + SelectedDay, false);

                    int year = (SelectedYear == "未選択") ? 0 : int.Parse(SelectedYear);
                    int month = (SelectedMonth == "未選択") ? 0 : int.Parse(SelectedMonth);
                    // Unlike year and month, SelectedDay is parsed without a "未選択" check; it comes
                    // from BirthDay.ToString() when the page loads.
                    schema.UpdateAnswersWithDateYMD(year, month, int.Parse(SelectedDay));
                    break;
                }
                // Runs on each pass that does not reach the date schema, so SpPassword is set only
                // if at least one other schema comes before the date schema.
                DataManager.TemporaryService.Member.SpPassword = Password;
                // Only masked text is logged, never the password itself.
                this.DataManager.forDebug("COMMAND [ MemberEditPageViewModel ] CMoveToLorlezoMemberEditConfirmPageAsync() : " + (string.IsNullOrEmpty(Password) ? "" : "********"), false);
            }

            // Navigation to the confirm page happens only when every check in Validate passes.
            if (Validate() == true)
            {
                await OpenNavigationView("LorlezoMemberEditConfirmPage");
            }
        }

        // <summary>
        // パスワードの表示の切り替えを行います。
        // </summary>
        private void CTogglePasswordInvisible()
        {
            // Both flags start true and always flip together, so they stay equal.
            IsPasswordInvisible = !IsPasswordInvisible;
            IsPasswordInvisible2 = !IsPasswordInvisible2;
        }

        // <summary>
        // タップした性別選択用の処理します。
        // </summary>
        private void CTapSelectionSex(string sex)
        {
            // Stores the tapped text as is; the confirm command later turns it into an index in
            // SexList.
            SelectedSex = sex;
        }

        // <summary>
        // タップした誕生月用（年）の処理します。
        // </summary>
        private void CTapSelectionYear(string year)
        {
            // The stored text must be "未選択" or a number, because the confirm command and Validate
            // parse it.
            SelectedYear = year;
        }

        // <summary>
        // タップした誕生月用（月）の処理します。
        // </summary>
        private void CTapSelectionMonth(string month)
        {
            // The same parsing rule as for the year applies to the month.
            SelectedMonth = month;
        }
    }
}
