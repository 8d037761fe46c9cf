/*
 * Drives a sign-in screen that works in one of two modes, chosen by the navigation parameter
 * "from": a plain login ("justLogin"), or moving an older card, mobile or app member account over
 * ("fromCard", "fromMobile", "fromApp"). OnNavigatedTo sets the labels, the member type and which
 * reminder link shows, and sends one tracking event. The auth button runs AuthenticateAsync, which
 * checks both fields and either colours the empty entries and shows an alert, or turns on the
 * activity indicator and hands off to LoginAsync or V1AuthenticateAsync. A successful login
 * refreshes the selected service, sets the login flags, saves, closes the modal and opens another
 * app. A successful migration puts the returned profile into DataManager and opens the member edit
 * page.
 */
using System;
using System.Threading.Tasks;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;
using MideVo.Models;
using MideVo.Utilities;
using FenmeTra;

namespace MideVo.ViewModels
{
    public class LorlezoAuthenticationPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Only the "justLogin" branch sets this to true, so any other "from" value sends the auth
        /// button down the migration path.
        /// </summary>
        bool IsLoginMode { get; set; } = false;
        /// <summary>
        /// Holds the raw "from" parameter exactly as received, including values that match none of
        /// the four known branches.
        /// </summary>
        public string ParameterForReminder
        {
            get { return _parameterForReminder; }
            set { SetProperty(ref _parameterForReminder, value); }
        }
        private string _parameterForReminder = "";

        /// <summary>
        /// The mail-address branches set reminder type A and the card branch sets type B. Nothing
        /// here sets either flag back to false, and neither is set when "from" is missing or
        /// unknown.
        /// </summary>
        public bool IsReminderTypeA
        {
            get { return _isReminderTypeA; }
            set { SetProperty(ref _isReminderTypeA, value); }
        }
        private bool _isReminderTypeA = false;

        public bool IsReminderTypeB
        {
            get { return _isReminderTypeB; }
            set { SetProperty(ref _isReminderTypeB, value); }
        }
        private bool _isReminderTypeB = false;

        /// <summary>
        /// Only the migration branches assign this. It decides whether the first entry is sent as a
        /// card number or as a mail address, and which validation and login-fail messages are used.
        /// </summary>
        FenmeTra.OkV1MemberType OkV1MemberType { get; set; }

        public string ButtonTitle
        {
            get { return _buttonTitle; }
            set { SetProperty(ref _buttonTitle, value); }
        }
        string _buttonTitle = "";

        public string InputFormTitle
        {
            get { return _inputFormTitle; }
            set { SetProperty(ref _inputFormTitle, value); }
        }
        string _inputFormTitle = "";

        public string InputTitle0
        {
            get { return _inputTitle0; }
            set { SetProperty(ref _inputTitle0, value); }
        }
        string _inputTitle0 = "";

        public string InputTitle1
        {
            get { return _inputTitle1; }
            set { SetProperty(ref _inputTitle1, value); }
        }
        string _inputTitle1 = "";

        /// <summary>
        /// Holds the 12-digit card number in the card branch and the mail address in every other
        /// branch.
        /// </summary>
        public string CardNumberOrMail
        {
            get { return _cardNumberOrMail; }
            set { SetProperty(ref _cardNumberOrMail, value); }
        }
        string _cardNumberOrMail = "";

        public string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value); }
        }
        string _password = "";

        /// <summary>
        /// Starts as true (masked), and CTogglePasswordInvisible flips it on each tap.
        /// </summary>
        public bool IsPasswordInvisible
        {
            get { return _isPasswordInvisible; }
            set { SetProperty(ref _isPasswordInvisible, value); }
        }
        private bool _isPasswordInvisible = true;

        /// <summary>
        /// EntryColor00 colours the first entry and EntryColor01 the password entry. P00 is the
        /// normal background and P01 marks an entry that was left empty.
        /// </summary>
        public Color EntryColor00
        {
            get { return _entryColor00; }
            set { SetProperty(ref _entryColor00, value); }
        }
        private Color _entryColor00;

        public Color EntryColor01
        {
            get { return _entryColor01; }
            set { SetProperty(ref _entryColor01, value); }
        }
        private Color _entryColor01;

        public DelegateCommand CommandAuthButton { get; private set; }
        public DelegateCommand CommandTogglePasswordInvisible { get; set; }

        public LorlezoAuthenticationPageViewModel(INavigationService navigationService,
           IPageDialogService pageDialogService,
           IPlatformService platformService,
           IDataManager dataManager,
        IGoogleAnalytics googleAnalytics)
           : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            Title = "";

            EntryColor00 = CColor.TextInputBackgroundP00;
            EntryColor01 = CColor.TextInputBackgroundP00;

            // Both handlers run on the UI thread when the button or toggle is tapped.
            // AuthenticateAsync is async void, so the command does not wait for it to finish.
            CommandAuthButton = new DelegateCommand(AuthenticateAsync);
            CommandTogglePasswordInvisible = new DelegateCommand(CTogglePasswordInvisible);
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Replaces the shared detail-page article with an empty CArticle each time this page
            // is shown.
            DataManager.ArticleForDetailPage = new CArticle();
            DataManager.forDebug("ViewMode [NewsDetailPageViewModel] OnNavigatingTo");

            // Stays null when "from" is none of the four known values, so no tracking event is
            // sent in that case.
            string tracking = null;

            if (parameters.ContainsKey("from"))
            {
                string from = (string)parameters["from"];
                ParameterForReminder = from;
                if (from == "justLogin")
                {
                    IsLoginMode = true;
                    ButtonTitle = "ログイン";
                    Title = "ログイン";
                    InputFormTitle = "メールアドレスとパスワードを入力してください。";
                    InputTitle0 = "■ メールアドレス";
                    InputTitle1 = "■ パスワード";
                    IsReminderTypeA = true;
                    tracking = TrackingManager.OtherMember400;
                }
                else if (from == "fromCard")
                {
                    // The three migration branches differ only in member type, labels, reminder
                    // type and tracking id; all of them label the button for migration instead of
                    // login.
                    OkV1MemberType = OkV1MemberType.CardMember;
                    ButtonTitle = "移行";
                    Title = "カード会員から移行";
                    InputFormTitle = "カード番号とパスワードを入力してください。";
                    InputTitle0 = "■ カード番号（12桁）";
                    InputTitle1 = "■ パスワード（半角英数字 8〜16桁）";
                    IsReminderTypeB = true;
                    tracking = TrackingManager.OtherMember301;
                }
                else if (from == "fromMobile")
                {
                    OkV1MemberType = OkV1MemberType.MobileMember;
                    ButtonTitle = "移行";
                    Title = "モバイル会員から移行";
                    InputFormTitle = "メールアドレスとパスワードを入力してください。";
                    InputTitle0 = "■ メールアドレス";
                    InputTitle1 = "■ パスワード（半角英数字 8〜16桁）";
                    IsReminderTypeA = true;
                    tracking = TrackingManager.OtherMember302;
                }
                else if (from == "fromApp")
                {
                    OkV1MemberType = OkV1MemberType.AppMember;
                    ButtonTitle = "移行";
                    Title = "アプリ会員から移行";
                    InputFormTitle = "メールアドレスとパスワードを入力してください。";
                    InputTitle0 = "■ メールアドレス";
                    InputTitle1 = "■ パスワード（半角英数字 8〜16桁）";
                    IsReminderTypeA = true;
                    tracking = TrackingManager.OtherMember303;
                }

                if (tracking != null)
                {
                    // Sent as a plain screen record (NotEvent) with only the tracking id set.
                    TrackingInfo info = new TrackingInfo(null, tracking, TrackingEventAction.NotEvent, null, null);
                    TrackingManager.SendTrackingInfo(info);
                }
            }
        }

        /// <summary>
        /// 認証
        /// </summary>
        private async void AuthenticateAsync()
        {
            // バリデーション
            string message = "";
            // The first entry is checked before the password, so its message wins. For example,
            // with both fields blank in card mode the alert shows EntryEmptyCardNumber, while both
            // entries still turn to P01.
            if (CardNumberOrMail == null || "" == CardNumberOrMail.Trim())
            {
                message = Message.EntryEmptyEmail;
                if (OkV1MemberType == OkV1MemberType.CardMember)
                {
                    message = Message.EntryEmptyCardNumber;
                }
            }
            else if (Password == null || "" == Password.Trim())
            {
                message = Message.EntryEmptyPassword;
            }

            if ("" != message)
            {
                // Both colours are worked out again from the current values, so an entry that was
                // fixed since the last attempt goes back to the normal background.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    EntryColor00 = CColor.TextInputBackgroundP00;
                    if (CardNumberOrMail == null || "" == CardNumberOrMail.Trim())
                    {
                        EntryColor00 = CColor.TextInputBackgroundP01;
                    }

                    EntryColor01 = CColor.TextInputBackgroundP00;
                    if (Password == null || "" == Password.Trim())
                    {
                        EntryColor01 = CColor.TextInputBackgroundP01;
                    }

                    await DisplayAlertAsync("", message, "OK");
                });
            }
            else
            {
                // The indicator is switched off inside LoginAsync and V1AuthenticateAsync on every
                // path they take.
                IsActivityIndicator = true;

                if (IsLoginMode)
                {
                    await LoginAsync();
                }
                else
                {
                    await V1AuthenticateAsync();
                }
            }
        }

        private async Task LoginAsync()
        {
            // Because of ConfigureAwait(false), the code after this await may not run on the UI
            // thread, which is why the alerts and navigation below go through
            // BeginInvokeOnMainThread.
            Result result = await DataManager.User.AuthenticateUserAsync(CardNumberOrMail, Password).ConfigureAwait(false);
            if (result == Result.Success)
            {
                // result is reassigned by the service refetch, so a failed refetch after a good
                // login also ends in the error branch.
                DataManager.forDebug("LoginAsync --> MemberNumber 1 : " + DataManager.SelectedService.MemberNumber);
                // ユーザ情報保存
                await DataManager.SaveAsync();

                // 選択中のサービス情報を再取得して、値を更新しておく
                result = await DataManager.SelectedService.GetServiceWithServiceId(DataManager.SelectedServiceId, false).ConfigureAwait(false);
            }

            // ログインOK、会員情報取得OKならば一覧ページに戻ってサイトを開く
            if (result == Result.Success)
            {
                // Marks the session as a special login, as opposed to a V1 login or no login.
                DataManager.IsNotLogin = false;
                DataManager.IsV1Login = false;
                DataManager.IsSpecialLogin = true;

                // 認証OKなら記事のタイムスタンプをクリアして
                // 一覧の並びを通信結果に基づいて描画し直す
                foreach (var articles in DataManager.AllArticles)
                {
                    // Clears the last-update timestamps on every article collection, so the list
                    // is ordered again from fresh data.
                    articles.UpdateLastUpdateTimeAllClear();
                }

                // ユーザ情報を再度保存
                await DataManager.SaveAsync();
                DataManager.forDebug("LoginAsync --> MemberNumber 2 : " + DataManager.SelectedService.MemberNumber);

                // 一覧ページに戻る
                MessagingCenter.Send<string>("", "RefreshMainPage");
                // Waits 500 ms after sending "RefreshMainPage" before switching the indicator off
                // and closing.
                await Task.Delay(500);

                IsActivityIndicator = false;
                // If the close command cannot run, the indicator is still switched off, but
                // neither the modal close nor the other-app launch happens.
                if (CommandCloseModal.CanExecute())
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        CommandCloseModal.Execute();
                        await Task.Delay(500);

                        // 他アプリの起動
                        bool isDebug = DataManager.AppConfig.Debug;
                        // "inte" is the default key and "okd" is used in the Lorrotix app. The
                        // key, debug flag, access token, member number and names all go to
                        // OpenOtherApp.
                        var assign = "inte";

                        if (DataManager.AppConfig.IsAppLorrotix)
                        {
                            assign = "okd";
                        }

                        // Passes the key, the debug flag, the access token, the member number and
                        // both names; the returned bool is only logged.
                        bool didOpenOtherApp = PlatformService.OpenOtherApp(assign, isDebug, DataManager.User.AccessToken, DataManager.SelectedService.MemberNumber, DataManager.SelectedService.LastName, DataManager.SelectedService.FirstName);
                        DataManager.forDebug("LoginAsync --> didOpenOtherApp : " + didOpenOtherApp);
                    });
                }
            }
            else
            {
                IsActivityIndicator = false;
                // Every failure, whether from the login or from the service refetch, is turned
                // into a message through MessageWithResult.
                string message = Message.MessageWithResult(result);

                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlertAsync("", message, "OK");
                });
            }
        }

        private async Task V1AuthenticateAsync()
        {
            // In the card case the input goes into CardNumber and MailAddress is empty; in every
            // other case the input goes into MailAddress and CardNumber is empty.
            CfHttpClientOkV1Auth cfHttpClient = new CfHttpClientOkV1Auth()
            {
                Parameter =
                {
                    OkV1MemberType = OkV1MemberType,
                    CardNumber = OkV1MemberType == FenmeTra.OkV1MemberType.CardMember ? CardNumberOrMail : "",
                    MailAddress = OkV1MemberType == FenmeTra.OkV1MemberType.CardMember ? "" : CardNumberOrMail,
                    Password = Password
                }
            };
            var result = await cfHttpClient.Post().ConfigureAwait(false);

            // Switched off before the result is checked, so both the success branch and the
            // failure branch start with the indicator hidden.
            IsActivityIndicator = false;

            // Failure is detected by the runtime type name. Any other response type is treated as
            // success and cast to COkV1AuthPostRes below.
            if (result.GetType().Name == "ErrResponce")
            {
                // 失敗
                FenmeTra.ErrResponce iErrResponce = (FenmeTra.ErrResponce)result;

                string message = "";
                // LoginFail gets a message chosen by member type (1 for card, 0 otherwise); every
                // other result is turned into text through MessageWithResult.
                if (iErrResponce.result == FenmeTra.Result.LoginFail)
                {
                    // カードデータ連携
                    if (OkV1MemberType == FenmeTra.OkV1MemberType.CardMember)
                    {
                        message = Message.MessageWithLoginFail(1);
                    }
                    else
                    {
                        message = Message.MessageWithLoginFail(0);
                    }
                }
                else
                {
                    message = Message.MessageWithResult(iErrResponce.result);
                }

                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlertAsync("", message, "OK");
                });
            }
            else
            {
                // 成功
                // 成功なら会員登録ページへ
                // 会員登録ページで会員登録する際は、V1認証のPINを付ける
                FenmeTra.COkV1AuthPostRes iSuccessResponse = (FenmeTra.COkV1AuthPostRes)result;

                // Copies the profile returned by the server field by field into a new CMember.
                CMember member = new CMember();
                member.LastName = iSuccessResponse.LastName;
                member.FirstName = iSuccessResponse.FirstName;
                member.LastKana = iSuccessResponse.LastKana;
                member.FirstKana = iSuccessResponse.FirstKana;
                member.Gender = iSuccessResponse.Gender;
                member.BirthYear = iSuccessResponse.BirthYear;
                member.BirthMonth = iSuccessResponse.BirthMonth;
                member.BirthDay = iSuccessResponse.BirthDay;
                member.Tel = iSuccessResponse.Tel;
                member.ZipCode = iSuccessResponse.ZipCode;
                member.Pref = iSuccessResponse.Pref;
                member.Addr1 = iSuccessResponse.Addr1;
                member.Addr2 = iSuccessResponse.Addr2;
                member.Addr3 = iSuccessResponse.Addr3;
                member.MailAddress = iSuccessResponse.MailAddress;

                // カードデータ連携
                if (OkV1MemberType == FenmeTra.OkV1MemberType.CardMember)
                {
                    // Only RegMode differs between the two branches. Option1 and Option2 receive
                    // the entered identifier and password in both.
                    member.RegMode = FenmeTra.RegMode.RegByMigrationCardNumPass;
                    member.Option1 = CardNumberOrMail;
                    member.Option2 = Password;
                }
                else
                {
                    member.RegMode = FenmeTra.RegMode.RegByMigrationMailPass;
                    member.Option1 = CardNumberOrMail;
                    member.Option2 = Password;
                }

                // Puts the prefilled member on DataManager before the navigation below runs.
                DataManager.LorlezoV1Member = member;

                Device.BeginInvokeOnMainThread(() =>
                {
                    // Navigation is sent back to the main thread because this code may be running
                    // after ConfigureAwait(false).
                    CommandMoveToLorlezoMemberEditPage.Execute();
                });
            }
        }

        /// <summary>
        /// Called by CommandTogglePasswordInvisible.
        /// </summary>
        private void CTogglePasswordInvisible()
        {
            IsPasswordInvisible = !IsPasswordInvisible;
        }
    }
}
