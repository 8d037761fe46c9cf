/*
 * Fetches the balance with one GET: the constructor sets the endpoint and a CBalanceGetParam, and
 * Get copies Parameter into the base SendParameter before CallAsync parses a CBalanceRes.
 */
using System.Threading.Tasks;
using FenmeTra;

namespace MideVo.Utilities
{
    public class CfHttpClientBalance : CfHttpClient
    {
        /// <summary>
        /// 残高API
        /// </summary>
        public CBalanceGetParam Parameter { get; set; }
        public CfHttpClientBalance() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.Balance;

            // ServiceId defaults to -1 and is sent as is unless the caller sets it before Get.
            Parameter = new CBalanceGetParam()
            {
                AppVersion = AppVersion,
                OsVersion = OsVersion,
                ServiceId = -1
            };
        }

        /// <summary>
        /// 残高取得
        /// </summary>
        /// <returns>The get.</returns>
        public async Task<object> Get()
        {
            this.SendParameter = Parameter;

            return await this.CallAsync<CBalanceRes>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }
    }
}
