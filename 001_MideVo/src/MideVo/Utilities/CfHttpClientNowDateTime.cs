/*
 * Asks the server for its current date and time: the constructor sets the endpoint and a parameter
 * holding only AppVersion and OsVersion, and Get sends it via CallAsync, typed to
 * CNowDateTimeGetRes.
 */
using System.Threading.Tasks;
using FenmeTra;

namespace MideVo.Utilities
{
    /// <summary>
    /// サーバー現在日時取得
    /// </summary>
    public class CfHttpClientNowDateTime : CfHttpClient
    {
        public CNowDateTimeGetParam Parameter { get; set; }

        /// <summary>
        /// サーバー現在日時API
        /// </summary>
        public CfHttpClientNowDateTime() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.NowDateTime;

            Parameter = new CNowDateTimeGetParam()
            {
                AppVersion = this.AppVersion,
                OsVersion = this.OsVersion
            };
        }

        /// <summary>
        /// サーバー現在日時取得
        /// </summary>
        /// <returns>The get.</returns>
        public async Task<object> Get()
        {
            // No caller input is needed; Parameter is complete after construction.
            this.SendParameter = Parameter;

            return await this.CallAsync<CNowDateTimeGetRes>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }
    }
}
