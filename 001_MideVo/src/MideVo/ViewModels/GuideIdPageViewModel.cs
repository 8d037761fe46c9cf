/*
 * Guide page for users already on V2 that collects an optional mail address. SubmitAsync follows
 * the same path as the V1 migration page, without the credential exchange. A blank field asks on
 * the main thread whether to go on without mail; otherwise the address is sent with EditUserAsync,
 * saved, confirmed by an alert and followed by MoveToNext.
 */
using Prism.Navigation;
using System;
using System.Collections.Generic;

using Prism.Mvvm;
using Prism.Services;
using System.Runtime.CompilerServices;
using MideVo.Models;
using MideVo.Utilities;
using params_void = System.Collections.Generic.KeyValuePair<string, string>[];
using Xamarin.Forms;
using Prism.Commands;

namespace MideVo.ViewModels
{
    public class GuideIdPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts as null. SubmitAsync checks for null before trimming, so null, empty and
        /// whitespace-only input all count as no address.
        /// </summary>
        private string _mail;
        public string Mail
        {
            get
            { return _mail; }
            set { SetProperty(ref this._mail, value); }
        }

        /// <summary>
        /// On Android the button reads differently because MoveToNext sends the user to the service
        /// add page, skipping the push guide.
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

        public DelegateCommand SubmitCommand { get; set; }

        public GuideIdPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics)
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [GuideIdPageViewModel] コンストラクタ");
            this.Title = "会員番号とPIN（V2）";
            SubmitCommand = new DelegateCommand(SubmitAsync);
        }

        private async void SubmitAsync()
        {
            if (Mail == null || "" == Mail.Trim())
            { // 入力画面がない場合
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
            DataManager.User.MailAddress = Mail;
            // On failure the error is reported and the page stays open, with MailAddress already
            // set on the user object.
            var apiResult = await DataManager.User.EditUserAsync();
            if (apiResult == FenmeTra.Result.Success)
            {
                await DataManager.SaveAsync();
                // The alert and navigation run on the main thread after the save completes.
                // MoveToNext waits until the alert is dismissed.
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

        /// <summary>
        /// Android goes to the service add page, and other platforms go to the push guide, which
        /// itself ends at the service add page.
        /// </summary>
        private void MoveToNext()
        {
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
