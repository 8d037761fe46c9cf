/*
 * Reads a coupon article detail JSON through the base CallS3Async rather than CallAsync, typed to
 * ArticleCouponJson.
 */
using System;
using System.Threading.Tasks;
using FenmeTra;

namespace MideVo.Utilities
{
    public class CfHttpClientJsonCouponArticleDetail : CfHttpClient
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CfHttpClientJsonCouponArticleDetail() : base(CreateMember: true)
        {
        }

        /// <summary>
        /// クーポン記事詳細JSON取得
        /// </summary>
        /// <returns>The get.</returns>
        public async Task<object> Get(string jsonFileName)
        {
            // The constructor sets no endpoint, so each call supplies the file name that becomes
            // it; no SendParameter is set here.
            this.Endpoint = jsonFileName;

            return await this.CallS3Async<ArticleCouponJson>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }
    }
}
