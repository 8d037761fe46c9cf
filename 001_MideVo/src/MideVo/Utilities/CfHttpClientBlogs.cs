/*
 * Lists articles by category with one GET: the constructor sets the endpoint and defaults, callers
 * adjust Parameter, and Get sends it through CallAsync, reading a CBlogsGetRes.
 */
using System.Threading.Tasks;
using FenmeTra;

namespace MideVo.Utilities
{
    /// <summary>
    /// 記事一覧取得
    /// </summary>
    public class CfHttpClientBlogs : CfHttpClient
    {
        /// <summary>
        /// カテゴリ別記事一覧API
        /// </summary>
        public CBlogsGetParam Parameter { get; set; }

        public CfHttpClientBlogs() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.Blogs;

            // Count 20 and an empty LastKey describe the first page; ServiceId and
            // BlogArticleClass start at -1 and the theme name is null until the caller sets them.
            Parameter = new CBlogsGetParam()
            {
                AppVersion = this.AppVersion,
                OsVersion = this.OsVersion,
                ServiceId = -1,
                BlogArticleClass = -1,
                BlogArticleThemeName = null,
                Count = 20,
                LastKey = ""
            };
        }

        /// <summary>
        /// 記事一覧取得
        /// </summary>
        /// <returns>The get.</returns>
        public async Task<object> Get()
        {
            this.SendParameter = Parameter;

            return await this.CallAsync<CBlogsGetRes>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }
    }
}
