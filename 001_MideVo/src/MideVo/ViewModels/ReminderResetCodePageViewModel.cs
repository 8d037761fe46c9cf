/*
 * Shows the password reset code that the data manager holds on a reminder page. The code is read
 * from DataManager.PasswordResetCode once, in the constructor, so a later change there does not
 * reach ResetCode unless it is set again.
 */
using MideVo.Models;
using MideVo.Utilities;
using Prism.Navigation;
using Prism.Services;

namespace MideVo.ViewModels
{
    public class ReminderResetCodePageViewModel : ViewModelBase
    {
        private string _resetCode;
        public string ResetCode
        {
            get => _resetCode;
            set => SetProperty(ref _resetCode, value);
        }

        public ReminderResetCodePageViewModel(INavigationService navigationService
            , IPageDialogService pageDialogService
            , IPlatformService platformService
            , IDataManager dataManager
            , IGoogleAnalytics googleAnalytics)
            : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [ReminderPageViewModel] コンストラクタ");
            Title = "確認コードの画面です";
            ResetCode = DataManager.PasswordResetCode;
        }
    }
}
