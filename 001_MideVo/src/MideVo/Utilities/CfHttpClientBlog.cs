/*
 * Fetches one article: Get builds the endpoint from the article id in Parameter, sets
 * SendParameter, and CallAsync reads a CBlogGetIdRes.
 */
using System.Threading.Tasks;
using FenmeTra;

namespace MideVo.Utilities
{
    /// <summary>
    /// 記事取得
    /// </summary>
    public class CfHttpClientBlog : CfHttpClient
    {
        /// <summary>
        /// 記事取得API
        /// </summary>
        public CBlogsGetIdParam Parameter { get; set; }

        public CfHttpClientBlog() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.Blogs;

            Parameter = new CBlogsGetIdParam()
            {
                AppVersion = this.AppVersion,
                OsVersion = this.OsVersion,
                ServiceId = -1,
                BlogArticleId = -1
            };
        }

        /// <summary>
        /// 記事取得
        /// </summary>
        /// <returns>The get.</returns>
        public async Task<object> Get()
        {
            // Rebuilt from ApiEndpoint.Blogs on each call rather than appended, so repeated calls
            // don't stack ids; BlogArticleId 42 gives Blogs followed by "42/", and the default -1
            // gives "-1/".
            this.Endpoint = ApiEndpoint.Blogs + Parameter.BlogArticleId.ToString() + "/";

            this.SendParameter = Parameter;

            return await this.CallAsync<CBlogGetIdRes>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }
    }
}
