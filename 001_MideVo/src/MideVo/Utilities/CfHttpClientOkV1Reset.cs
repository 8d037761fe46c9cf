/*
 * Requests a password-reset mail with one POST: the constructor presets the endpoint and a
 * COkV1ResetPostParam, callers set MailAddress and member type, and Post sends it via CallAsync,
 * reading a COkV1ResetPostRes.
 */
using System;
using System.Threading.Tasks;
using MideVo.Models;
using FenmeTra;
using Prism.Services;

namespace MideVo.Utilities
{
    /// <summary>
    /// ショップアカウントパスワードリセット（メール送信）
    /// </summary>
    public class CfHttpClientOkV1Reset : CfHttpClient
    {
        public COkV1ResetPostParam Parameter { get; set; }

        /// <summary>
        /// ショップアカウントパスワードリセット（メール送信）
        /// </summary>
        public CfHttpClientOkV1Reset() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.OkV1Reset;

            // Defaults are CardMember and an empty MailAddress, the same member type enum the
            // authentication client uses.
            Parameter = new COkV1ResetPostParam()
            {
                AppVersion = AppVersion,
                OsVersion = OsVersion,
                OkV1MemberType = OkV1MemberType.CardMember,
                MailAddress = ""
            };
        }

        /// <summary>
        /// ショップアカウントパスワードリセット（メール送信）
        /// </summary>
        /// <returns>The post.</returns>
        public async Task<object> Post()
        {
            this.SendParameter = Parameter;

            return await this.CallAsync<COkV1ResetPostRes>(CfHttpClient.RequestType.Post).ConfigureAwait(false);
        }
    }
}
