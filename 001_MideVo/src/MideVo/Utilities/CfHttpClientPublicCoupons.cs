/*
 * Pages through public coupons with one GET, sending Parameter via CallAsync and reading a
 * CPublicCouponsGetRes.
 */
using System.Threading.Tasks;
using FenmeTra;

namespace MideVo.Utilities
{
    public class CfHttpClientPublicCoupons : CfHttpClient
    {
        public CPublicCouponsGetParam Parameter { get; set; }

        public CfHttpClientPublicCoupons() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.PublicCoupons;

            // Location starts at latitude 0 and longitude 0 with ArticleTargetType 0; Count 20 and
            // an empty LastKey describe the first page.
            Parameter = new CPublicCouponsGetParam()
            {
                AppVersion = AppVersion,
                OsVersion = OsVersion,
                Latitude = 0,
                Longitude = 0,
                ArticleTargetType = 0,
                Count = 20,
                LastKey = ""
            };
        }

        public async Task<object> Get()
        {
            this.SendParameter = Parameter;

            return await this.CallAsync<CPublicCouponsGetRes>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }
    }
}
