/*
 * Fetches coupon-use information with one GET: the constructor sets the endpoint and a
 * CCouponUsesGetParam whose ServiceId is -1, and Get assigns it to SendParameter before CallAsync
 * reads a CCouponUsesGetRes.
 */
using System;
using System.Threading.Tasks;
using MideVo.Models;
using FenmeTra;
using Prism.Services;

namespace MideVo.Utilities
{
    /// <summary>
    /// クーポン利用情報
    /// </summary>
    public class CfHttpClientCouponUses : CfHttpClient
    {
        /// <summary>
        /// クーポン利用情報API
        /// </summary>
        public CCouponUsesGetParam Parameter { get; set; }

        public CfHttpClientCouponUses() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.CouponUses;

            Parameter = new CCouponUsesGetParam()
            {
                AppVersion = this.AppVersion,
                OsVersion = this.OsVersion,
                ServiceId = -1,
            };
        }

        public async Task<object> Get()
        {
            // Parameter is read at call time, so changes made after construction are what gets
            // sent.
            this.SendParameter = Parameter;

            return await this.CallAsync<CCouponUsesGetRes>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }
    }
}
