/*
 * Links a partner app account with one POST: callers put the other app's token in
 * Parameter.OtherAccessToken, and Authenticate sends it via CallAsync, expecting an ApiOKRes.
 */
using System;
using System.Threading.Tasks;
using MideVo.Models;
using FenmeTra;
using Prism.Services;

namespace MideVo.Utilities
{
    /// <summary>
    /// パートナーアプリアカウント認証連携
    /// </summary>
    public class CfHttpClientOtherApp : CfHttpClient
    {
        public COtherAppPostParam Parameter { get; set; }

        /// <summary>
        /// パートナーアプリアカウント認証連携
        /// </summary>
        public CfHttpClientOtherApp() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.OtherApp;

            // The token starts empty and is sent that way unless set before Authenticate.
            Parameter = new COtherAppPostParam()
            {
                AppVersion = AppVersion,
                OsVersion = OsVersion,
                OtherAccessToken =""
            };
        }

        /// <summary>
        /// パートナーアプリアカウント認証連携
        /// </summary>
        /// <returns>The authenticate.</returns>
        public async Task<object> Authenticate()
        {
            this.SendParameter = Parameter;

            return await this.CallAsync<ApiOKRes>(CfHttpClient.RequestType.Post).ConfigureAwait(false);
        }
    }
}
