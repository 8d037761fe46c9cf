/*
 * Push notification guide page. Tapping next on iOS registers for push notifications when
 * permission is not yet allowed, then every platform moves on to the service add page.
 */
using Prism.Commands;
using Prism.Navigation;
using System;

using Prism.Mvvm;
using Prism.Services;
using System.Runtime.CompilerServices;
using MideVo.Utilities;
using MideVo.Models;


namespace MideVo.ViewModels
{
    public class GuidePushPageViewModel : ViewModelBase
    {
        public DelegateCommand CommandTapToNext { get; set; }

        public GuidePushPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics,
                                       IPermissionService permissionService)
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [GuidePushPageViewModel] コンストラクタ");
            PermissionService = permissionService;
            this.Title = "通知について";
            CommandTapToNext = new DelegateCommand(CTapToNext);
        }

        private async void CTapToNext()
        {
            // Exact, case-sensitive comparison with "IOS". Any other OS value skips the permission
            // check entirely.
            if (this.PlatformService.OS == "IOS")
            {
                // Registration is requested only when permission is not already allowed, and it is
                // awaited before navigation starts.
                if (!await PermissionService.AllowedPushPermission())
                {
                    await PermissionService.RegisterPushNotification();
                }
            }
            if (CommandMoveToServiceAddPage.CanExecute())
            {
                CommandMoveToServiceAddPage.Execute();
            }
        }
    }
}
