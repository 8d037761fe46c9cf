/*
 * Pages through notices with one GET: Get sends Parameter via CallAsync and reads a CNewsGetRes.
 */
using System.Threading.Tasks;
using FenmeTra;

namespace MideVo.Utilities
{
    public class CfHttpClientNews : CfHttpClient
    {
        /// <summary>
        /// お知らせ情報API
        /// </summary>
        public CNewsGetParam Parameter { get; set; }

        public CfHttpClientNews() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.News;

            // First-page defaults: 20 items, empty LastKey, IsFollowOnly 0 and ServiceId -1, sent
            // as is unless changed before Get.
            Parameter = new CNewsGetParam()
            {
                AppVersion = AppVersion,
                OsVersion = OsVersion,
                ServiceId = -1,
                IsFollowOnly = 0,
                Count = 20,
                LastKey = ""
            };
        }

        public async Task<object> Get()
        {
            this.SendParameter = Parameter;

            return await this.CallAsync<CNewsGetRes>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }
    }
}
