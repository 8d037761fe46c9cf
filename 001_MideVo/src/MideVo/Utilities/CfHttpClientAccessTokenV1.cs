/*
 * Wraps one POST to the account-link endpoint: the constructor fixes the endpoint and a parameter
 * object, callers fill Parameter, and Post hands it to the base CallAsync, typed to
 * CAccessTokenV1PostRes.
 */
using System;
using System.Threading.Tasks;
using MideVo.Models;
using FenmeTra;
using Prism.Services;

namespace MideVo.Utilities
{
    /// <summary>
    ///　１．３アカウント認証連携
    /// </summary>
    public class CfHttpClientAccessTokenV1 : CfHttpClient
    {
        public CAccessTokenV1PostParam Parameter { get; set; }

        /// <summary>
        ///　１．３アカウント認証連携
        /// </summary>
        public CfHttpClientAccessTokenV1() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.AccessTokenV1;

            // The card key starts at -1 and the secret empty; Post sends whatever Parameter holds
            // at call time, so fields left unset go out with these values.
            Parameter = new CAccessTokenV1PostParam()
            {
                AppVersion = AppVersion,
                OsVersion = OsVersion,
                V1CardKey = -1,
                V1CardSecret = ""
            };
        }

        /// <summary>
        /// １．３アカウント認証連携
        /// </summary>
        /// <returns>The post.</returns>
        public async Task<object> Post()
        {
            this.SendParameter = Parameter;

            return await this.CallAsync<CAccessTokenV1PostRes>(CfHttpClient.RequestType.Post).ConfigureAwait(false);
        }
    }
}
