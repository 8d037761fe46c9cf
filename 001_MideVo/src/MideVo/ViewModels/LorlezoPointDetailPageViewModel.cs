/*
 * Sets a fixed title for the point expiry and breakdown page and sends one screen tracking event
 * on construction; the class has no commands or state of its own.
 */
using Xamarin.Forms.Internals;
using MideVo.Models;
using MideVo.Utilities;
using Prism.Navigation;
using Prism.Services;

namespace MideVo.ViewModels
{
    // <summary>
    // ポイント詳細ページの ViewModel です。
    // </summary>
    [Preserve(AllMembers = true)]
    public class LorlezoPointDetailPageViewModel : ViewModelBase
    {
        // <summary>
        // コンストラクタです。
        // </summary>
        public LorlezoPointDetailPageViewModel(INavigationService navigationService
                              , IPageDialogService pageDialogService
                              , IPlatformService platformService
                              , IDataManager dataManager
                              , IGoogleAnalytics googleAnalytics
        ) : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            this.DataManager.forDebug("ViewModel [ LorlezoPointDetailPageViewModel ] コンストラクタ -------------------------------------------------------- ", false);

            this.Title = "ポイント有効期限・内訳";

            // トラッキング送信
            this.TrackingManager.SendTrackingInfo(new TrackingInfo((FenmeTra.ScreenType?)null, TrackingManager.OtherPointDetail, TrackingEventAction.NotEvent));
        }
    }
}
