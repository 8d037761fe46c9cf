/*
 * Pages through public notices with one GET, sending Parameter via CallAsync and reading a
 * CPublicNewsGetRes.
 */
using System.Threading.Tasks;
using FenmeTra;

namespace MideVo.Utilities
{
    public class CfHttpClientPublicNews : CfHttpClient
    {
        public CPublicNewsGetParam Parameter { get; set; }

        public CfHttpClientPublicNews() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.PublicNews;

            // Location starts at latitude 0 and longitude 0 with ArticleTargetType 0; Count 20 and
            // an empty LastKey describe the first page.
            Parameter = new CPublicNewsGetParam()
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

            return await this.CallAsync<CPublicNewsGetRes>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }
    }
}
