/*
 * Runs the login screen. The member number or email and the password are checked for blanks, then
 * sent to DataManager.User for authentication; on success the data is saved and navigation goes to
 * one of two pages, chosen by the user's IsFromV1 flag. Registration adds a user, also registers a
 * member on the server when the app type is SpecialApp, then saves and runs
 * CommandMoveToGuideIdPage. Validation failures and server errors are reported as alerts posted to
 * the main thread.
 */
using System;
using System.Threading.Tasks;

namespace MideVo.ViewModels
{
    public class LoginPageViewModel : ViewModelBase
    {
        #region Declaring

        /// <summary>
        /// Assigned once in the constructor, where its MailAddress pre-fills UserNumberOrMail.
        /// </summary>
        private MideVo.Utilities.IV1UserInfoService _v1UserInfoService;
        private string _userNumberOrMail;
        private string _password;
        private bool _isPasswordInvisible = true;    //パスワードの表示/非表示　（true ; 非表示　false : 表示
        /// <summary>
        /// Both entry colors start as TextInputBackgroundP00; Validate switches only the failing
        /// entry to TextInputBackgroundP01.
        /// </summary>
        private Xamarin.Forms.Color _entryColor00;
        private Xamarin.Forms.Color _entryColor01;

        #endregion

        #region Properties

        /// @name 各ページに必要な変数

        /// <summary>
        /// V1ユーザー情報サービス 
        /// </summary>
        public MideVo.Utilities.IV1UserInfoService V1UserInfoService
        {
            get => _v1UserInfoService;
            set => SetProperty(ref _v1UserInfoService, value);
        }

        /// <summary>
        /// 会員番号/メールアドレス
        /// </summary>
        public string UserNumberOrMail
        {
            get => _userNumberOrMail;
            set => SetProperty(ref _userNumberOrMail, value);
        }
        /// <summary>
        /// パスワード
        /// </summary>
        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }
        /// <summary>
        /// パスワードの表示/非表示のアイコン
        /// </summary>
        public bool IsPasswordInvisible
        {
            get => _isPasswordInvisible;
            set => SetProperty(ref _isPasswordInvisible, value);
        }
        /// <summary>
        /// 入力項目色 [ 会員番号/メールアドレス ]
        /// </summary>
        public Xamarin.Forms.Color EntryColor00
        {
            get => _entryColor00;
            set => SetProperty(ref _entryColor00, value);
        }
        /// <summary>
        /// 入力項目色 [ パスワード ]
        /// </summary>
        public Xamarin.Forms.Color EntryColor01
        {
            get => _entryColor01;
            set => SetProperty(ref _entryColor01, value);
        }
        /// <summary>
        /// ログインボタン
        /// </summary>
        public Prism.Commands.DelegateCommand LoginCommand { get; set; }
        /// <summary>
        /// 新規会員登録ボタン
        /// </summary>
        public Prism.Commands.DelegateCommand RegistrationCommand { get; set; }
        /// <summary>
        /// パスワードの表示/非表示
        /// </summary>
        public Prism.Commands.DelegateCommand CommandTogglePasswordInvisible { get; set; }

        #endregion

        #region Constructor

        public LoginPageViewModel(Prism.Navigation.INavigationService navigationService,
                                Prism.Services.IPageDialogService pageDialogService,
                                MideVo.Utilities.IPlatformService platformService,
                                MideVo.Models.IDataManager dataManager,
                                MideVo.Utilities.IGoogleAnalytics googleAnalytics,
                                MideVo.Utilities.IV1UserInfoService v1UserInfoService)
                               : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            Title = "ログイン";

            DataManager.forDebug("ViewModel [LoginPageViewModel] コンストラクタ");

            // Both entries start with the normal background, matching what Validate resets to.
            EntryColor00 = CColor.TextInputBackgroundP00;
            EntryColor01 = CColor.TextInputBackgroundP00;

            V1UserInfoService = v1UserInfoService;

            //(V1->V2) V1ユーザー登録時にDataStoreに登録されるメールアドレスをデフォルトメールアドレスに設定する
            if (!String.IsNullOrEmpty(v1UserInfoService.MailAddress))
            {
                // Only a non-empty address is copied; otherwise the field stays null and Validate
                // reports it as empty.
                UserNumberOrMail = v1UserInfoService.MailAddress;
            }

            // Command  
            LoginCommand = new Prism.Commands.DelegateCommand(LoginAsync);
            // No CanExecute predicate is given, so these commands stay enabled whatever the input;
            // the input check happens inside LoginAsync.
            RegistrationCommand = new Prism.Commands.DelegateCommand(RegistrationAsync);
            CommandTogglePasswordInvisible = new Prism.Commands.DelegateCommand(CTogglePasswordInvisible);
        }

        #endregion

        #region private Method

        /// <summary>
        /// ログイン
        /// </summary>
        private async void LoginAsync()
        {
            //バリデーションチェック
            if (!Validate())
            {
                // Validate has already queued its alert, so a failed check returns here before any
                // server call.
                return;
            }
            await AuthenticateAsync();
        }
        /// <summary>
        /// 入力項目検証[ 会員番号/メールアドレス | パスワード ]
        /// </summary>
        /// <returns></returns>
        private bool Validate()
        {
            // Only one field is reported per call: if both are blank, only the email entry gets
            // the error color and alert, and the password check is skipped.
            bool isSuccess = true;

            // Resetting first clears an earlier error highlight once the user has filled the field
            // in.
            EntryColor00 = CColor.TextInputBackgroundP00;
            EntryColor01 = CColor.TextInputBackgroundP00;
            // Trim makes a whitespace-only value such as "  " count as empty, but the untrimmed
            // value is what AuthenticateAsync sends.
            if (UserNumberOrMail is null ||
                (String.Empty == UserNumberOrMail.Trim()))
            {
                isSuccess = false;
                EntryColor00 = CColor.TextInputBackgroundP01;
                // The alert is posted to the main thread and not awaited, so Validate returns
                // false at once.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlertAsync("", Message.EntryEmptyUserNumberOrEmail, "OK");
                });
            }
            else if (Password is null ||
                    (String.Empty == Password.Trim()))
            {
                isSuccess = false;
                EntryColor01 = CColor.TextInputBackgroundP01;
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlertAsync("", Message.EntryEmptyPinOrPassword, "OK");
                });
            }
            return isSuccess;
        }
        /// <summary>
        /// ログイン実行 & 画面遷移
        /// </summary>
        /// <returns></returns>
        private async Task AuthenticateAsync()
        {
            // ConfigureAwait(false) lets the rest of the method continue off the UI thread, which
            // is why the alert and navigation below are marshalled with BeginInvokeOnMainThread.
            var result = await DataManager.User.AuthenticateUserAsync(UserNumberOrMail, Password).ConfigureAwait(false);
            if (result != FenmeTra.Result.Success)
            {
                // The text is built before the lambda so the closure captures a finished string
                // rather than the result code.
                string message = Message.MessageWithResult(result);
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlertAsync("", message, "OK");
                });
                return;
            }
            // Saving happens only after a successful authentication; a failed attempt returns
            // above without saving.
            await DataManager.SaveAsync();

            // V1ユーザー引き継ぎ処理
            Prism.Commands.DelegateCommand nextPageCommand = CommandUnknown;
            // The CommandUnknown start value is always replaced, since this if/else assigns a
            // command on both branches.
            if (DataManager.User.IsFromV1 == FenmeTra.IsFromV1.FromV1)
            {
                nextPageCommand = CommandMoveToGuideIdFromV1Page;
            }
            else
            {
                nextPageCommand = CommandMoveToMainPage;
            }
            // 画面遷移
            if (nextPageCommand.CanExecute())
            {
                // Execution is posted to the main thread because the continuation after
                // ConfigureAwait(false) may be on a background thread.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    nextPageCommand.Execute();
                });
            }
        }
        /// <summary>
        /// 会員登録
        /// </summary>
        private async void RegistrationAsync()
        {
            // The steps run in order: add user, special-app registration, save, navigate. Any
            // failure goes to DidGetApiErrorReslutAsync with true and returns before the save.
            var result = await DataManager.User.AddUserAsync();
            if (result != FenmeTra.Result.Success)
            {
                await DidGetApiErrorReslutAsync(result, true);
                return;
            }
            var resultSpecialApp = await RegistrationIfSpecialAppAsync();   //特殊アプリの場合サーバー側で会員登録を済ませています。
            if (resultSpecialApp != FenmeTra.Result.Success)
            {
                await DidGetApiErrorReslutAsync(resultSpecialApp, true);
                return;
            }
            await DataManager.SaveAsync();

            // 画面遷移
            if (CommandMoveToGuideIdPage.CanExecute())
            {
                CommandMoveToGuideIdPage.Execute();
            }
        }
        /// <summary>
        /// 【特殊アプリの場合】：サーバー側でメンバー登録する
        /// </summary>
        /// <returns></returns>
        private async Task<FenmeTra.Result> RegistrationIfSpecialAppAsync()
        {
            // Success is the default, so apps of any other type pass through with no server call.
            var result = FenmeTra.Result.Success;
            if (FenmeTra.AppTypeForService.SpecialApp == DataManager.AppConfig.AppType)
            {
                var member = new Models.CMember();
                member.ServiceId = (int)DataManager.AppConfig.SpecialServiceId;
                result = await member.AddMemberAsync();
                if (result == FenmeTra.Result.Success)
                {
                    // The server-issued UserNumber and Pin overwrite the user's values;
                    // RegistrationAsync persists them with its SaveAsync call.
                    DataManager.User.UserNumber = member.MemberPostResFromApi.UserNumber;
                    DataManager.User.Pin = member.MemberPostResFromApi.Pin;
                }
            }
            return result;
        }
        /// <summary>
        /// パスワードの表示/非表示
        /// </summary>
        private void CTogglePasswordInvisible()
        {
            // 非表示から表示、表示から非表示に切り替える
            IsPasswordInvisible = !IsPasswordInvisible;
        }

        #endregion
    }
}
