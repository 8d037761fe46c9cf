/*
 * View model for the page about moving from the old discount service; it sets a fixed title and
 * sends one tracking record with no event action.
 */
using Prism.AppModel;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System.Net.Http;
using Xamarin.Forms;
using MideVo.Models;
using MideVo.Utilities;

using Xamarin.Forms.Xaml;

namespace MideVo.ViewModels
{
    public class LorlezoChangeoverSelectPageViewModel : ViewModelBase
    {
        public LorlezoChangeoverSelectPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPlatformService platformService, IDataManager dataManager, IGoogleAnalytics googleAnalytics)
      : base(navigationService, pageDialogService, platformService, dataManager, googleAnalytics)
        {
            Title = "旧割引サービスから移行";

            //-------------------------------------------------------
            //Tracking
            //-------------------------------------------------------
            TrackingInfo trackingInfo = new TrackingInfo(null, TrackingManager.OtherMember300, TrackingEventAction.NotEvent, null, null);
            // Sent from the constructor, so tracking happens once per view-model instance, not on
            // every navigation to the page.
            TrackingManager.SendTrackingInfo(trackingInfo);
        }
    }
}
