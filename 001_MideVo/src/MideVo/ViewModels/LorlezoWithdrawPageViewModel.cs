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
    /// Holds the page title and the address of the withdrawal notice; the page content is not built here.
    /// </summary>
    public class LorlezoWithdrawPageViewModel : ViewModelBase
    {
        private string _uri;
        public string Uri
        {
            get => _uri;
            set => SetProperty(ref _uri, value);
        }

        public LorlezoWithdrawPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics) : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            DataManager.forDebug("ViewMode [LorlezoWithdrawPageViewModel] コンストラクタ");

            Title = "退会（オカダヤ専用ページ）";
            // The withdrawal notice is WebURL5, an address no other page reads.
            Uri = DataManager.AppConfig.WebURL5;
        }
    }
}
