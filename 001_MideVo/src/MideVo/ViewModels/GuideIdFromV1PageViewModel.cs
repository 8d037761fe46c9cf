/*
 * Guide page for users carried over from V1. On construction it trades the V1 card key and secret
 * for V2 credentials, then decides whether to show a mail entry form. Submitting either saves a
 * mail address through the user API or, when the field is blank, asks whether to continue without
 * one. Both paths end in MoveToNext, which goes straight to service registration on Android and to
 * the push notification guide on other platforms.
 */
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Prism.Mvvm;
using Prism.Services;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using MideVo.Utilities;
using MideVo.Models;
using params_void = System.Collections.Generic.KeyValuePair<string, string>[];

namespace MideVo.ViewModels
{
    public class GuideIdFromV1PageViewModel : ViewModelBase
    {
        private IV1UserInfoService _v1UserInfoService;
        private bool _isVisibleMailForm;
        /// <summary>
        /// Starts as an empty string. SubmitAsync treats empty and whitespace-only input as no
        /// address.
        /// </summary>
        private string _mail = "";

        #region PROPERTY
        public IV1UserInfoService V1UserInfoService
        {
            get { return _v1UserInfoService; }
            set { SetProperty(ref this._v1UserInfoService, value); }
        }
        public string Mail
        {
            get { return _mail; }
            set { SetProperty(ref this._mail, value); }
        }
        public bool IsVisibleMailForm
        {
            get { return _isVisibleMailForm; }
            set { SetProperty(ref this._isVisibleMailForm, value); }
        }
        /// <summary>
        /// The label differs on Android because MoveToNext skips the push guide there and goes
        /// directly to the service add page.
        /// </summary>
        public string ButtonTitle
        {
            get
            {
                var buttonTitle = "次へ";
                if (Device.RuntimePlatform == Device.Android)
                { // Androidは会員番号更新ページが最後
                    buttonTitle = "はじめる";
                }
                return buttonTitle;
            }
        }
        #endregion

        public DelegateCommand SubmitCommand { get; set; }


        public GuideIdFromV1PageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics,
                                  IV1UserInfoService v1UserInfoService)
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            this.Title = "会員番号とPIN（V1からの移行）";
            DataManager.forDebug("ViewMode [GuideIdFromV1PageViewModel] コンストラクタ");
            this.V1UserInfoService = v1UserInfoService;
            SubmitCommand = new DelegateCommand(SubmitAsync);
            // Started without awaiting, so the constructor returns while authentication is still
            // running. The activity indicator is cleared only when it finishes.
            AuthenticateUserV1ToV2Async();
        }

        public async System.Threading.Tasks.Task AuthenticateUserV1ToV2Async()
        {
            // Authentication is attempted only with a positive card key and a non-empty secret.
            // For example, a key of 0 skips straight to the mail check.
            var cardKey = V1UserInfoService.CardKey;
            var cardSecret = V1UserInfoService.CardSecret;

            // V1カードキーと秘密鍵でV2に認証する
            if (cardKey > 0 && !string.IsNullOrEmpty(cardSecret))
            {
                // V2のカードキーと秘密鍵を取得
                var result = await DataManager.User.AuthenticateUserV1ToV2Async(cardKey, cardSecret);
                if (result != FenmeTra.Result.Success)
                {
                    await DidGetApiErrorReslutAsync(result, true);
                }
                else
                {
                    await DataManager.SaveAsync();
                }
            }
            // Runs whether authentication succeeded, failed or was skipped, so the form depends
            // only on the V1 mail address being null or empty.
            if (string.IsNullOrEmpty(V1UserInfoService.MailAddress))
            {
                this.IsVisibleMailForm = true;
            }
            this.IsActivityIndicator = false;
        }


        private async void SubmitAsync()
        {
            // 入力画面がない場合
            if (Mail == null || "" == Mail.Trim())
            {
                // The yes/no dialog is shown on the main thread, and the method returns at once
                // without waiting for the answer. Yes continues with MoveToNext; no runs
                // TapAlertNo.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    var funcTapAlertYes = new DelegateFunc(MoveToNext);
                    var funcTapAlertNo = new DelegateFunc(TapAlertNo);
                    var result = await DisplayAlertAsyncYesNo("", MideVo.Message.DialogEmptyEmail, "はい", "いいえ", funcTapAlertYes, funcTapAlertNo);
                    if (result)
                    {
                        funcTapAlertYes();
                    }
                    else
                    {
                        funcTapAlertNo();
                    }
                });
                return;
            }
            // The address is stored on the shared user object before the edit call, so it stays
            // set even if the API returns an error.
            DataManager.User.MailAddress = Mail;
            var apiResult = await DataManager.User.EditUserAsync();
            if (apiResult == FenmeTra.Result.Success)
            {
                await DataManager.SaveAsync();
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlertAsync("", MideVo.Message.SendEmailSuccess, "OK");
                    MoveToNext();
                });
            }
            else
            {
                await DidGetApiErrorReslutAsync(apiResult, true);
            }
        }
        private void MoveToNext()
        {
            // CommandUnknown is only an initial value, and both branches replace it.
            var command = CommandUnknown;
            if (Device.RuntimePlatform == Device.Android) // Androidは会員番号更新ページが最後
            {
                command = CommandMoveToServiceAddPage;
            }
            else
            {
                command = CommandMoveToGuidePushPage;
            }
            if (command.CanExecute())
            {
                command.Execute();
            }
        }

    }
}
