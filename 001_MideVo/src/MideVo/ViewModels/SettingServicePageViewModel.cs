/*
 * Shows the settings for the currently selected service. At construction, the title comes from the
 * service's ShortName and the row heights are computed once. UpdateViews collapses rows to zero
 * height according to the app type and follow mode. Withdrawal asks for confirmation and then
 * deletes the member. On success it records the id, resets SelectedService and closes. Member edit
 * and follow selection are opened through base commands.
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
    public class SettingServicePageViewModel : ViewModelBase
    {
        private List<GridLength> _gridHeight;
        public List<GridLength> GridHeight
        {
            get => _gridHeight;
            set => SetProperty(ref _gridHeight, value);
        }

        private string _appVersion = "";
        public string AppVersion
        {
            get => _appVersion;
            set => SetProperty(ref _appVersion, value);
        }

        public DelegateCommand CommandTapToDeleteService { get; private set; }
        public DelegateCommand CommandTapToEditEmail { get; private set; }
        public DelegateCommand CommandTapToEditMember { get; private set; }
        public DelegateCommand CommandTapToSelectFollow { get; private set; }

        #region コンストラクタ
        public SettingServicePageViewModel(INavigationService navigationService
                                        , IPageDialogService pageDialogService
                                        , IPlatformService platformService
                                        , IDataManager dataManager
                                        , IGoogleAnalytics googleAnalytics)
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [SettingServicePageViewModel] コンストラクタ");
            // DataManager.SelectedService must be non-null here, or construction throws.
            Title = DataManager.SelectedService.ShortName + "の情報と設定";
            AppVersion = platformService.AppVersion;

            CommandTapToDeleteService = new DelegateCommand(() => CTapToDeleteServiceAsync());
            CommandTapToEditEmail = new DelegateCommand(() => CTapToEditEmail());
            CommandTapToEditMember = new DelegateCommand(() => CTapToEditMember());
            CommandTapToSelectFollow = new DelegateCommand(() => CTapToSelectFollow());

            // Runs only here. If the app type or follow mode changes later, UpdateViews must be
            // called again to refresh GridHeight.
            UpdateViews();
        }
        #endregion

        /// <summary>
        /// サービスの SettingPage と メンバー情報のラベルの開閉
        /// </summary>
#pragma warning disable CA1822 // Mark members as static
        public void UpdateViews()
#pragma warning restore CA1822 // Mark members as static
        {
            bool is_multi_service = false;
            // Any app type other than StandardApp counts as multi-service.
            if (DataManager.AppConfig.AppType != AppTypeForService.StandardApp)
            {
                is_multi_service = true;
            }

            bool is_follow = false;
            // Any FollowMode other than None shows the follow row and its divider.
            if (DataManager.SelectedService.ServiceDetail.FollowMode != FollowMode.None)
            {
                is_follow = true;
            }

            // A position in the list identifies which row an entry sizes, so keep the count (24)
            // and the order aligned with whatever binds GridHeight. For example, a StandardApp
            // with FollowMode None gives eight zeros, then 43, 1, 50, 1, 0, 0, 43, 1, 0, 0, 43, 1,
            // 0, 0, 50, 1. A multi-service app turns that final 50, 1 into 0, 0 and fills the
            // first eight.
            GridHeight = new List<GridLength>
            {
                new GridLength(is_multi_service ? 43 : 0),
                new GridLength(is_multi_service ? 1 : 0),
                new GridLength(is_multi_service ? 10 : 0),

                new GridLength(is_multi_service ? 43 : 0),
                new GridLength(is_multi_service ? 10 : 0),
                new GridLength(is_multi_service ? 43 : 0),
                new GridLength(is_multi_service ? 10 : 0),
                new GridLength(is_multi_service ? 1 : 0),

                new GridLength(43),
                new GridLength(1),
                new GridLength(50),

                new GridLength(1),
                new GridLength(is_follow ? 50 : 0),
                new GridLength(is_follow ? 1 : 0),

                new GridLength(43),
                new GridLength(1),

                new GridLength(is_multi_service ? 43 : 0),
                new GridLength(is_multi_service ? 1 : 0),

                new GridLength(43),
                new GridLength(1),

                new GridLength(is_multi_service ? 43 : 0),
                new GridLength(is_multi_service ? 1 : 0),

                new GridLength(is_multi_service ? 0 : 50),
                new GridLength(is_multi_service ? 0 : 1),
            };
        }

        #region コマンド
        /// <summary>
        /// 退会ボタンのイベント
        /// </summary>
        private async void DeleteServiceMemberAsync()
        {
            // This works on SelectedService, while the delete page works on TemporaryService.
            Result result = await DataManager.SelectedService.Member.DeleteMemberAsync();
            if (result != Result.Success)
            {
                await DidGetApiErrorReslutAsync(result);
            }
            else
            {
                // The id is read first, then SelectedService is replaced with an empty CService.
                int serviceId = DataManager.SelectedServiceId;
                DataManager.SelectedServiceIdFromMemberDeletePage = serviceId;
                DataManager.SelectedService = new CService();

                if (CommandCloseModal.CanExecute())
                {
                    CommandCloseModal.Execute();
                }
            }
            // Reset after both success and failure.
            DataManager.IsDisplayAlert = false; // アラート表示の FLG を戻す
        }

        private void CTapToDeleteServiceAsync()
        {
            DataManager.forDebug("COMMAND [ SettingAppPageViewModel ] CTapToDeleteService()");
            // The local named Message hides the Message class, so Message.X constants cannot be
            // used in this method.
            string Message = DataManager.SelectedService.ShortName + "を退会しますか。退会するとすべてのポイントは失効します。";

            // Yes calls DeleteServiceMemberAsync and no calls the base TapAlertNo.
            Device.BeginInvokeOnMainThread(async () =>
            {
                Utilities.DelegateFunc funcTapAlertYes = DeleteServiceMemberAsync;
                Utilities.DelegateFunc funcTapAlertNo = TapAlertNo;
                if (await DisplayAlertAsyncYesNo("", Message, "退会する", "キャンセル", funcTapAlertYes, funcTapAlertNo))
                {
                    funcTapAlertYes();
                }
                else
                {
                    funcTapAlertNo();
                }
            });
        }

        /// <summary>
        /// メールアドレス編集ボタンのイベント
        /// </summary>
        private void CTapToEditEmail()
        {
            DataManager.forDebug("COMMAND [ SettingAppPageViewModel ] CTapToEditEmail()");
        }

        /// <summary>
        /// 会員情報更新編集ボタンのイベント
        /// </summary>
        private void CTapToEditMember()
        {
            DataManager.forDebug("COMMAND [ SettingAppPageViewModel ] CTapToEditMember()");
            // Member edit is opened for the selected service, with empty barcodes and pin.
            string serviceId = DataManager.SelectedServiceId.ToString();
            System.Collections.Generic.Dictionary<string, string> parameters
                = new System.Collections.Generic.Dictionary<string, string>
            {
                {"serviceId", serviceId },
                {"scannedServiceBarcode", "" },
                {"scannedCardBarcode", "" },
                {"pin", "" }
            };

            if (CommandMoveToMemberEditPage.CanExecute(parameters))
            {
                CommandMoveToMemberEditPage.Execute(parameters);
            }
        }

        /// <summary>
        /// フォロー選択画面へ遷移するイベントを発行
        /// </summary>
        private void CTapToSelectFollow()
        {
            DataManager.forDebug("COMMAND [ SettingAppPageViewModel ] CTapToSelectFollow()");
            // Navigation runs only when the base command's CanExecute allows it.
            if (CommandMoveToFollowSelectPage.CanExecute())
            {
                CommandMoveToFollowSelectPage.Execute();
            }
        }
        #endregion
    }
}
