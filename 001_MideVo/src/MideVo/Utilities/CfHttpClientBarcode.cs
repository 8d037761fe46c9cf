/*
 * Requests barcode data: the constructor presets the endpoint and a CBarcodePostParam, and Get
 * sends Parameter through the base CallAsync, reading a CBarcodeRes.
 */
using System;
using System.Threading.Tasks;
using FenmeTra;
using Prism.Services;

namespace MideVo.Utilities
{
    /// <summary>
    /// バーコードAPI
    /// </summary>
    public class CfHttpClientBarcode : CfHttpClient
    {
        public CBarcodePostParam Parameter { get; set; }

        /// <summary>
        /// バーコードAPI
        /// </summary>
        public CfHttpClientBarcode() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.Barcode;

            // ServiceId and ArticleId start at 0, not at -1 as in most sibling clients.
            Parameter = new CBarcodePostParam()
            {
                AppVersion = AppVersion,
                OsVersion = OsVersion,
                ServiceId = 0,
                ArticleId = 0
            };
        }

        /// <summary>
        /// バーコード取得
        /// </summary>
        /// <returns>The get.</returns>
        public async Task<object> Get()
        {
            this.SendParameter = Parameter;

            // Although the method is named Get, the call uses RequestType.Post.
            return await this.CallAsync<CBarcodeRes>(CfHttpClient.RequestType.Post).ConfigureAwait(false);
        }
    }
}
