/*
 * Posts a batch of tracking events: the constructor collects account ids from app resources and
 * device details from the platform service into one CLorlezoTrackingPostParam, callers add entries
 * to its trackings list, and Post sends the whole object expecting an ApiOKRes.
 */
using System;
using System.Threading.Tasks;
using MideVo.Models;
using FenmeTra;
using Prism.Services;
using Xamarin.Forms;

namespace MideVo.Utilities
{
    public class CfHttpClientLorlezoTracking : CfHttpClient
    {
        public CLorlezoTrackingPostParam Parameter { get; set; }

        /// <summary>
        /// Unlike the other clients here, the base is built with CreateMember false.
        /// </summary>
        public CfHttpClientLorlezoTracking() : base(CreateMember: false)
        {
            // Direct casts, so a resource that is not a string throws here, during construction.
            string bdashAccountId = (string)Prism.PrismApplicationBase.Current.Resources["BdashAccountId"]; // 顧客固有アカウントID
            string bdashAppId = (string)Prism.PrismApplicationBase.Current.Resources["BdashAppId"];        // クライアントアプリ固有アカウントID

            Endpoint = ApiEndpoint.OkTrackingOnBdash;

            int displayWidth = DependencyService.Get<IPlatformService>().DisplayRealWidth;
            int displayHeight = DependencyService.Get<IPlatformService>().DisplayRealHeight;

            // display is width then height, so 1080 and 1920 give "1080x1920"; trackings starts
            // empty and dataViewIds null.
            Parameter = new CLorlezoTrackingPostParam
            {
                appId      = bdashAppId,
                accountId  = bdashAccountId,
                uuId       = DependencyService.Get<IPlatformService>().Uuid,
                lang       = DependencyService.Get<IPlatformService>().Locale,
                appVersion = AppVersion,
                os         = DependencyService.Get<IPlatformService>().OsName,
                osVersion  = DependencyService.Get<IPlatformService>().OsVersion,
                model      = DependencyService.Get<IPlatformService>().DeviceModel,
                display    = string.Format("{0}x{1}", displayWidth, displayHeight),
                dataViewIds = null,
                trackings   = new System.Collections.Generic.List<CLorlezoTrackingParam>()
            };
        }

        public async Task<object> Post()
        {
            this.SendParameter = Parameter;

            return await this.CallAsync<ApiOKRes>(CfHttpClient.RequestType.Post).ConfigureAwait(false);
        }
    }
}
