/*
 * Authenticates with one POST: callers fill Parameter's member type, card number, mail address and
 * password, then Post sends it through CallAsync, reading a COkV1AuthPostRes.
 */
using System;
using System.Threading.Tasks;
using MideVo.Models;
using FenmeTra;
using Prism.Services;

namespace MideVo.Utilities
{
    /// <summary>
    /// 共通IDm認証
    /// </summary>
    public class CfHttpClientOkV1Auth : CfHttpClient
    {
        public COkV1AuthPostParam Parameter { get; set; }

        /// <summary>
        /// 共通IDm認証
        /// </summary>
        public CfHttpClientOkV1Auth() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.OkV1Auth;

            // Member type defaults to CardMember and the credential fields to empty strings, which
            // are sent as is if left unset.
            Parameter = new COkV1AuthPostParam()
            {
                AppVersion = AppVersion,
                OsVersion = OsVersion,
                OkV1MemberType = OkV1MemberType.CardMember,
                CardNumber = "",
                MailAddress = "",
                Password = ""
            };
        }

        /// <summary>
        /// 共通IDm認証
        /// </summary>
        /// <returns>The post.</returns>
        public async Task<object> Post()
        {
            this.SendParameter = Parameter;

            return await this.CallAsync<COkV1AuthPostRes>(CfHttpClient.RequestType.Post).ConfigureAwait(false);
        }
    }
}
