/*
 * Retrieves EC purchase history with one GET: the constructor fixes the endpoint and a
 * CDorrenorPurchaseHistoryParam, and Get passes it to CallAsync, which is typed to
 * CDorrenorPurchaseHistoryECRes.
 */
using System;
using System.Threading.Tasks;
using MideVo.Models;
using FenmeTra;
using Prism.Services;

namespace MideVo.Utilities
{
    /// <summary>
    /// EC購入履歴情報
    /// </summary>
    public class CfHttpClientDorrenorPurchaseHistoryEC : CfHttpClient
    {
        /// <summary>
        /// EC購入履歴情報API
        /// </summary>
        public CDorrenorPurchaseHistoryParam Parameter { get; set; }

        public CfHttpClientDorrenorPurchaseHistoryEC() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.DorrenorPurchaseHistoryEC;

            // ListPerPage and Page both start at 0; unlike most clients here the parameter carries
            // no ServiceId.
            Parameter = new CDorrenorPurchaseHistoryParam()
            {
                AppVersion = this.AppVersion,
                OsVersion = this.OsVersion,
                ListPerPage = 0,
                Page = 0
            };
        }

        public async Task<object> Get()
        {
            this.SendParameter = Parameter;

            return await this.CallAsync<CDorrenorPurchaseHistoryECRes>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }
    }
}
