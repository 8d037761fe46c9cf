using MideVo.Utilities;
using FenmeTra;
using Prism.Commands;
using Prism.Common;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;
using MideVo.Models;

namespace MideVo.ViewModels
{
    /// <summary>
    /// Holds only the page title; the page content is not built here.
    /// </summary>
    public class LorlezoWithdrawPageViewModel : ViewModelBase
    {
        public LorlezoWithdrawPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics) : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [LorlezoWithdrawPageViewModel] コンストラクタ");

            Title = "退会（オカダヤ専用ページ）";
        }
    }
}
