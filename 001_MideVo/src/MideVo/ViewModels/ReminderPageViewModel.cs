/*
 * Handles the forgotten-password form. SubmitAsync checks the email, sends a reminder through
 * DataManager, then shows the result on the main thread and moves on. The "from" parameter picks
 * the call: "fromMobile" and "fromApp" use ReminderForV1 with the mobile or app member type, and
 * anything else uses Reminder. With mail-and-password authentication, success also needs a reset
 * code in DataManager.PasswordResetCode and leads to the reset-code page. Other auth types show a
 * success message and close the modal.
 */
using MideVo.Utilities;
using MideVo.Models;
using FenmeTra;
using Prism.Commands;
using Prism.Common;
using Prism.Navigation;
using Prism.Services;
using System;
using Xamarin.Forms;

namespace MideVo.ViewModels
{
    public class ReminderPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Stays null when no "from" parameter arrives, which selects the plain Reminder call.
        /// </summary>
        private string FromPage { get; set; }

        private string _mail;
		public string Mail
		{
			get => _mail;
			set => SetProperty(ref _mail, value);
		}

		private Color _entryColor;
		public Color EntryColor
		{
			get => _entryColor;
			set => SetProperty(ref _entryColor, value);
		}

		public DelegateCommand SubmitCommand { get; set; }
		public ReminderPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics) : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
		{
			DataManager.forDebug("ViewMode [ReminderPageViewModel] コンストラクタ");

			Title = "パスワードを忘れた方";

			// The reset code is cleared here, so an empty code after a successful call can be
			// detected in SubmitAsync.
			DataManager.PasswordResetCode = "";

			EntryColor = CColor.TextInputBackgroundP00;
			SubmitCommand = new DelegateCommand(SubmitAsync);

			if (DataManager.AppConfig.IsServiceLorlezo)
			{
				var trackingInfo = new TrackingInfo(null, TrackingManager.OtherReminder00);
				TrackingManager.SendTrackingInfo(trackingInfo);
			}
		}

		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			if (parameters.ContainsKey("from"))
			{
				FromPage = (string)parameters["from"];
			}
		}

		private async void SubmitAsync()
		{

			// IsBusy blocks repeat taps. It is cleared only at the end of the main-thread block,
			// so it stays set until any alert is dismissed.
			if (IsBusy)
			{
				return;
			}

			IsBusy = true;

			bool isSuccess = false;
			string message = "";
			// A whitespace-only address counts as empty and turns the entry background to the
			// error colour.
			if (Mail == null || "".Equals(Mail.Trim()))
			{
				message = Message.EntryEmptyEmail;
				EntryColor = CColor.TextInputBackgroundP01;
			}
			else
			{
				Result result = Result.NotExecute;
				if (FromPage == "fromMobile") // モバイルに誘導されてきた
				{
					result = await DataManager.ReminderForV1(Mail, OkV1MemberType.MobileMember);
				}
				else if (FromPage == "fromApp") // アプリ画面に誘導されてきた
				{
					result = await DataManager.ReminderForV1(Mail, OkV1MemberType.AppMember);
				}
				else
				{
					result = await DataManager.Reminder(Mail);
				}

				if (result == Result.Success)
				{
					isSuccess = true;
					if (DataManager.AppConfig.UserAuthType == UserAuthType.MailAddressAndPassword)
					{
						// The message is emptied so no alert appears before the move to the
						// reset-code page. A missing code turns the success into a failure with
						// its own message.
						message = "";
						if (string.IsNullOrEmpty(DataManager.PasswordResetCode))
						{
							isSuccess = false;
							message = Message.ReminderResetCodeUnknownError;
						}
					}
					else
					{
						message = Message.ReminderSuccess;
					}
				}
				else
				{
					message = Message.MessageWithResult(result);
				}
			}

			// All result handling runs on the main thread: first the alert, if any, then the page
			// change.
			Device.BeginInvokeOnMainThread(async () =>
			{
				if (!string.IsNullOrEmpty(message))
				{
					await DisplayAlertAsync("", message, "OK");
				}
				if (isSuccess)
				{
					if (DataManager.AppConfig.UserAuthType == UserAuthType.MailAddressAndPassword)
					{
						if (CommandMoveToReminderResetCodePage.CanExecute())
						{
							CommandMoveToReminderResetCodePage.Execute();
						}
					}
					else
					{
						ClosePage();
					}
				}
				IsBusy = false;
			});
		}

		private void ClosePage()
		{
			if (CommandCloseModal.CanExecute())
			{
				CommandCloseModal.Execute();
			}
		}
	}
}
