/*
 * Confirms and saves the member data held in DataManager.TemporaryService. The page lists that
 * member's schemas, and the save command registers or updates the member on the server, then
 * reloads the services. On success Android moves on without checking location, while other
 * platforms choose between changing the selected service with location and opening the guide page.
 * Failures go to the base class error handler.
 */
using System;
using MideVo.Models;
using MideVo.Utilities;
using FenmeTra;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;
using System.Collections.Generic;

namespace MideVo.ViewModels
{
    public class MemberEditConfirmPageViewModel : ViewModelBase
    {
        string ParameterServiceId { get; set; }

        private List<CSchema> _schemas = new List<CSchema>();
        public List<CSchema> Schemas
        {
            get
            {
                return _schemas;
            }
            set
            {
                SetProperty(ref _schemas, value);
            }
        }

        public DelegateCommand CommandSaveServiceMember { get; private set; }

        public MemberEditConfirmPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics, IPermissionService permissionService) : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [MemberEditConfirmPageViewModel] コンストラクタ");
            Title = "確認";
            PermissionService = permissionService;
            var Member = new CMember();
            Schemas = Member.Schemas;
            // The second assignment is the one that stays, so the page shows the temporary service
            // member's schemas, the same object the save command sends.
            Schemas = DataManager.TemporaryService.Member.Schemas;
            CommandSaveServiceMember = new DelegateCommand(CSaveServiceMember);
        }

        private async void CSaveServiceMember()
        {
            DataManager.forDebug(" [ MemberEditConfirmPageViewModel ] CSaveServiceMember() : A");

            // The indicator stays on through the server calls and is turned off on both the
            // success and the error path before any navigation or dialog.
            IsActivityIndicator = true;
            var member = DataManager.TemporaryService.Member;
            member.ServiceId = DataManager.TemporaryService.ServiceId;
            // Schema values are written back into the member fields, along with the service id,
            // before the add or edit call.
            member.ConvertFromSchemasToMember();
            Result result = Result.NotExecute;

            // An Unregistered service creates the member; any other status edits the existing one.
            if (DataManager.TemporaryService.RegisterStatus == RegisterStatus.Unregistered)
            {
                DataManager.forDebug(" [ MemberEditConfirmPageViewModel ] CSaveServiceMember() : B");
                result = await member.AddMemberAsync();
            }
            else
            {
                DataManager.forDebug(" [ MemberEditConfirmPageViewModel ] CSaveServiceMember() : C");
                result = await member.EditMemberAsync();
            }

            if (result == Result.Success)
            {
                DataManager.forDebug(" [ MemberEditConfirmPageViewModel ] CSaveServiceMember() : D");

                // Only a successful reload makes the temporary service the selected one; if the
                // reload fails, navigation below still goes ahead.
                if (await DataManager.GetServices() == Result.Success)
                {
                    DataManager.SelectedServiceId = DataManager.TemporaryService.ServiceId;
                    await DataManager.UpdateSelectedService();
                }

                DataManager.forDebug(" [ MemberEditConfirmPageViewModel ] CSaveServiceMember() : E");

                IsActivityIndicator = false;

                if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
                {
                    await ChangeSelectedService(false);
                }
                else
                {
                    DataManager.forDebug(" [ MemberEditConfirmPageViewModel ] CSaveServiceMember() : F");

                    if (PermissionService.AllowedLocationPermission())
                    {
                        DataManager.forDebug(" [ MemberEditConfirmPageViewModel ] CSaveServiceMember() : G");

                        //位置情報がONの場合
                        await ChangeSelectedService(true);
                    }
                    else
                    {
                        DataManager.forDebug(" [ MemberEditConfirmPageViewModel ] CSaveServiceMember() : H");

                        //位置情報がOFFの場合
                        await Util.GetCurrentPositionAsync(500); //権限チェックの基準を作るため呼ぶ
                        // When the command cannot execute, the method ends and the user stays on
                        // this page.
                        if (CommandMoveToGuidePosPage.CanExecute())
                        {
                            DataManager.forDebug(" [ MemberEditConfirmPageViewModel ] CSaveServiceMember() : I");

                            CommandMoveToGuidePosPage.Execute();  //ガイドページへ遷移
                        }
                    }
                }
            }
            else
            {
                IsActivityIndicator = false;
                // The failed result and the true flag go to the base class error handler.
                await DidGetApiErrorReslutAsync(result, true);
            }
        }
    }
}
