/*
 * Retrieves in-store purchase history with one GET: it shares its parameter type with the EC
 * history client, and only the endpoint and the CDorrenorPurchaseHistoryShopRes response type
 * differ.
 */
using System;
using System.Threading.Tasks;
using MideVo.Models;
using FenmeTra;
using Prism.Services;

namespace MideVo.Utilities
{
    /// <summary>
    /// 実店舗購入履歴情報
    /// </summary>
    public class CfHttpClientDorrenorPurchaseHistoryShop : CfHttpClient
    {
        /// <summary>
        /// 実店舗購入履歴情報API
        /// </summary>
        public CDorrenorPurchaseHistoryParam Parameter { get; set; }

        public CfHttpClientDorrenorPurchaseHistoryShop() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.DorrenorPurchaseHistoryShop;

            // ListPerPage and Page both start at 0 and are sent as is unless set before Get.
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

            return await this.CallAsync<CDorrenorPurchaseHistoryShopRes>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }
    }
}
