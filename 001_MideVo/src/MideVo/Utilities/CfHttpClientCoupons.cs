/*
 * Pages through coupons with one GET: Get sends Parameter through the base CallAsync and reads a
 * CCouponsGetRes.
 */
using System.Threading.Tasks;
using FenmeTra;

namespace MideVo.Utilities
{
    /// <summary>
    /// クーポン情報
    /// </summary>
    public class CfHttpClientCoupons : CfHttpClient
    {
        /// <summary>
        /// クーポン情報API
        /// </summary>
        public CCouponsGetParam Parameter { get; set; }

        public CfHttpClientCoupons() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.Coupons;

            // Defaults ask for 20 items from an empty LastKey with IsFollowOnly 0 and ServiceId
            // -1; Get sends these values unless the caller changes them first.
            Parameter = new CCouponsGetParam()
            {
                AppVersion = this.AppVersion,
                OsVersion = this.OsVersion,
                ServiceId = -1,
                IsFollowOnly = 0,
                Count = 20,
                LastKey = ""
            };
        }

        public async Task<object> Get()
        {
            this.SendParameter = Parameter;

            return await this.CallAsync<CCouponsGetRes>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }
    }
}
