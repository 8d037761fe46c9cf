/*
 * Changes the user's email address. The constructor fills Mail from the current user. On submit, a
 * blank value first asks for yes or no confirmation, and yes continues to SubmitAsync2.
 * SubmitAsync2 writes the new address into DataManager.User and calls EditUserAsync. On success it
 * saves and goes back after an alert. On failure it restores the old address.
 */
using MideVo.Models;
using MideVo.Utilities;
using FenmeTra;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MideVo.ViewModels
{
    public class SettingAppEmailPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing store for Bindable Properties
        /// </summary>
        private string _mail;
        public string Mail
        {
            get => _mail;
            set => SetProperty(ref _mail, value); // Bindable Properties
        }

        /// <summary>
        /// Fixed button caption, with no backing field or change notification.
        /// </summary>
        public string ButtonTitle
        {
            get => "変更";
        }

        /// <summary>
        /// Register the Command
        /// </summary>
        public DelegateCommand SubmitCommand { get; set; }

        #region Constructor
        public SettingAppEmailPageViewModel(INavigationService navigationService
            , IPageDialogService pageDialogService
            , IPlatformService platformService
            , IDataManager dataManager
            , IGoogleAnalytics googleAnalytics)
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [SettingAppEmailPageViewModel] コンストラクタ");
            Title = "メールアドレスの変更";
            Mail = DataManager.User.MailAddress;

            SubmitCommand = new DelegateCommand(() => SubmitAsync());
        }
        #endregion

        #region Submit 入力終了イベント
        /// <summary>
        /// Commandの経由先
        /// </summary>
        private async void SubmitAsync()
        {
            // Only null or whitespace-only input asks for confirmation. If the user confirms, Mail
            // is sent exactly as typed, untrimmed.
            if (Mail == null || "" == Mail.Trim())
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The same delegates go to DisplayAlertAsyncYesNo and are then called here
                    // according to its bool result.
                    Utilities.DelegateFunc funcTapAlertYes = SubmitAsync2;
                    Utilities.DelegateFunc funcTapAlertNo = TapAlertNo;

                    if (await DisplayAlertAsyncYesNo("", Message.DialogEmptyEmail, "はい", "いいえ", funcTapAlertYes, funcTapAlertNo))
                    {
                        funcTapAlertYes();
                    }
                    else
                    {
                        funcTapAlertNo();
                    }

                });
            }
            else
            {
                SubmitAsync2();
            }
        }

        /// <summary>
        /// Commandの経由先
        /// </summary>
        private async void SubmitAsync2()
        {
            // The old address is kept so it can be put back if the server call fails.
            string oldMail = DataManager.User.MailAddress;
            // EditUserAsync is called on the User object, so the new address is placed there
            // before the call.
            DataManager.User.MailAddress = Mail;

            Result result = await DataManager.User.EditUserAsync();

            if (result == Result.Success)
            {
                // Stored locally only after the server accepts the change.
                await DataManager.SaveAsync();

                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlertAsync("", Message.SendEmailSuccess, "OK");
                    // Goes back only after the success alert is dismissed.
                    MoveToBack();
                });
            }
            else
            {
                DataManager.User.MailAddress = oldMail;
                await DidGetApiErrorReslutAsync(result);
            }
        }

        private void MoveToBack()
        {
            if (CommandBackNavigation.CanExecute())
            {
                CommandBackNavigation.Execute();
            }
        }
        #endregion        
    }
}
