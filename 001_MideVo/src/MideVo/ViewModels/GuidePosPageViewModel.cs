/*
 * Location guide page whose only action checks location permission. When permission is not yet
 * granted, it awaits a position request before moving to the main page.
 */
using Prism.Commands;
using Prism.Navigation;
using System;

using Prism.Mvvm;
using Prism.Services;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using MideVo.Models;
using MideVo.Utilities;

namespace MideVo.ViewModels
{
    public class GuidePosPageViewModel : ViewModelBase
    {
        public DelegateCommand CommandTapToNext { get; set; }

        public GuidePosPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics,
                                       IPermissionService permissionService)
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [GuidePosPageViewModel] コンストラクタ");
            // Stored on the inherited PermissionService property that CTapToNext reads.
            PermissionService = permissionService;
            this.Title = "位置情報について";
            CommandTapToNext = new DelegateCommand(CTapToNext);
        }

        private async void CTapToNext()
        {
            // The position result is discarded, and navigation to the main page happens whether or
            // not permission was granted.
            if (!PermissionService.AllowedLocationPermission())
            {
                await Util.GetCurrentPositionAsync(500);
            }
            if (CommandMoveToMainPage.CanExecute())
            {
                CommandMoveToMainPage.Execute();
            }
        }
    }
}
