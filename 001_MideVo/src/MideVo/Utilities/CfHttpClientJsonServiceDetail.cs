/*
 * Reads a service detail JSON through the base CallS3Async rather than CallAsync, typed to
 * ServiceDetailJson.
 */
using System;
using System.Threading.Tasks;
using FenmeTra;

namespace MideVo.Utilities
{
    public class CfHttpClientJsonServiceDetail : CfHttpClient
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CfHttpClientJsonServiceDetail() : base(CreateMember: true)
        {
        }

        /// <summary>
        /// サービス詳細JSON取得
        /// </summary>
        /// <returns>The get.</returns>
        public async Task<object> Get(string jsonFileName)
        {
            // The constructor sets no endpoint, so each call supplies the file name that becomes
            // it; no SendParameter is set.
            this.Endpoint = jsonFileName;

            return await this.CallS3Async<ServiceDetailJson>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }
    }
}
