/*
 * Shows the app settings page. AppVersion is read from the platform service at construction. Mail
 * is reread from DataManager.User each time the page is navigated to, so a change made on the
 * email page shows up after returning. Withdrawing from all services goes through the base
 * CommandDeleteAppUser. Editing the email opens SettingAppEmailPage by name.
 */
using MideVo.Models;
using MideVo.Utilities;
using FenmeTra;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;

namespace MideVo.ViewModels
{
    public class SettingAppPageViewModel : ViewModelBase
    {
        private string _appVersion = "";
        public string AppVersion
        {
            get => _appVersion;
            set => SetProperty(ref _appVersion, value);
        }

        private string _mail;
        public string Mail
        {
            get
            {
                // Only an exact empty string shows the unregistered placeholder; a null value is
                // returned as null.
                if (_mail == "")
                {
                    return "未登録";
                }
                return _mail;
            }
            set => SetProperty(ref _mail, value);
        }

        public DelegateCommand CommandTapToDeleteAllServices { get; private set; }
        public DelegateCommand CommandTapToEditEmail { get; private set; }
        
        #region コンストラクタ
        public SettingAppPageViewModel(INavigationService navigationService
                                        , IPageDialogService pageDialogService
                                        , IPlatformService platformService
                                        , IDataManager dataManager
                                        , IGoogleAnalytics googleAnalytics)
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [SettingAppPageViewModel] コンストラクタ");
            Title = "アプリの情報と設定";
            AppVersion = platformService.AppVersion;

            CommandTapToDeleteAllServices = new DelegateCommand(() => CTapToDeleteAllServices());
            CommandTapToEditEmail = new DelegateCommand(() => CTapToEditEmail());
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            // Refreshed on every navigation to this page rather than once in the constructor.
            Mail = DataManager.User.MailAddress;
        }
        #endregion

        #region コマンド
        /// <summary>
        /// 全てのサービス削除ボタンのイベント
        /// </summary>
        private async void CTapToDeleteAllServices()
        {
            DataManager.forDebug("COMMAND [ SettingAppPageViewModel ] CTapDeleteAllServices()");

            if (CommandDeleteAppUser.CanExecute())
            {
                CommandDeleteAppUser.Execute();
            }
        }

        /// <summary>
        /// メールアドレス編集ボタンのイベント
        /// </summary>
        private async void CTapToEditEmail()
        {
            DataManager.forDebug("COMMAND [ SettingAppPageViewModel ] CTapToEditEmail()");
            // The page name must match the name the email page is registered under for navigation.
            await OpenNavigationView("SettingAppEmailPage");
        }
        #endregion
    }
}
