/*
 * Sends a mail verification code request with one POST: callers set Parameter.MailAddress, and
 * Post sends it via CallAsync, reading a CUserNumberPinPostRes.
 */
using System.Threading.Tasks;
using FenmeTra;

namespace MideVo.Utilities
{
    /// <summary>
    /// メール認証コード送信・認証コード確認
    /// </summary>
    public class CfHttpClientUserNumberPin : CfHttpClient
    {
        public CUserNumberPinPostParam Parameter { get; set; }

        /// <summary>
        ///  メール認証コード送信
        /// </summary>
        public CfHttpClientUserNumberPin() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.UserNumberPin;

            // Besides the version fields the parameter holds only MailAddress, which starts empty
            // and goes out empty if not set before Post.
            Parameter = new CUserNumberPinPostParam()
            {
                AppVersion = AppVersion,
                OsVersion = OsVersion,
                MailAddress = ""
            };
        }

        /// <summary>
        /// メール認証コード送信
        /// </summary>
        /// <returns>The post.</returns>
        public async Task<object> Post()
        {
            this.SendParameter = Parameter;

            return await this.CallAsync<CUserNumberPinPostRes>(CfHttpClient.RequestType.Post).ConfigureAwait(false);
        }
    }
}
