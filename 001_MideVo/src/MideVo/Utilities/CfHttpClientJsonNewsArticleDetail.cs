/*
 * Reads a notice article detail JSON through the base CallS3Async rather than CallAsync, typed to
 * ArticleNewsJson.
 */
using System;
using System.Threading.Tasks;
using FenmeTra;

namespace MideVo.Utilities
{
    public class CfHttpClientJsonNewsArticleDetail : CfHttpClient
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CfHttpClientJsonNewsArticleDetail() : base(CreateMember: true)
        {
        }

        /// <summary>
        /// お知らせ記事詳細JSON取得
        /// </summary>
        /// <returns>The get.</returns>
        public async Task<object> Get(string jsonFileName)
        {
            // The constructor sets no endpoint, so each call supplies the file name that becomes
            // it; no SendParameter is set here.
            this.Endpoint = jsonFileName;

            return await this.CallS3Async<ArticleNewsJson>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }
    }
}
