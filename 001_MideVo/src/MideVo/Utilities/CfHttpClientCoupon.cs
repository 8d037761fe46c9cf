using System.Threading.Tasks;
using FenmeTra;

namespace MideVo.Utilities
{
    /// <summary>
    /// クーポン更新処理
    /// </summary>
    public class CfHttpClientCoupon: CfHttpClient
    {
        /// <summary>
        /// クーポン更新API
        /// </summary>
        public CCouponsPutParam Parameter { get; set; }

        /// <summary>
        /// Client for updating one coupon; it uses the same endpoint as the coupon list.
        /// </summary>
        public CfHttpClientCoupon() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.Coupons;

            // ArticleId starts at -1. Set it before Put, because it becomes part of the URL.
            Parameter = new CCouponsPutParam()
            {
                AppVersion = this.AppVersion,
                OsVersion = this.OsVersion,
                ServiceId = -1,
                ArticleId = -1,
                IsTentative = 0
            };
        }

        public async Task<object> Put()
        {
            // Appends the article id to the coupons endpoint, so the request targets that coupon.
            // For example, id 42 gives the coupons endpoint followed by 42.
            this.Endpoint = ApiEndpoint.Coupons;
            this.Endpoint += this.Parameter.ArticleId.ToString();

            this.SendParameter = Parameter;

            // IsTentative is sent with the id, which determines the kind of update.
            return await this.CallAsync<CCouponsPutRes>(CfHttpClient.RequestType.Put).ConfigureAwait(false);
        }
    }
}
