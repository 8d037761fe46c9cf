/*
 * Fetches history entries with one GET: Get copies Parameter into SendParameter and CallAsync
 * reads a List of CHistoriesGetRes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MideVo.Models;
using FenmeTra;
using Prism.Services;

namespace MideVo.Utilities
{
    public class CfHttpClientHistories : CfHttpClient
    {
        /// <summary>
        /// 履歴一覧API
        /// </summary>
        public CHistoriesGetParam Parameter { get; set; }

        public CfHttpClientHistories() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.Histories;

            // ServiceId, StartPos and Count all default to -1; Get sends them unchanged if the
            // caller does not set a start position and count.
            Parameter = new CHistoriesGetParam()
            {
                AppVersion = AppVersion,
                OsVersion = OsVersion,
                ServiceId = -1,
                StartPos = -1,
                Count = -1
            };
        }

        /// <summary>
        /// 履歴一覧情報取得
        /// </summary>
        /// <returns>The get.</returns>
        public async Task<object> Get()
        {
            this.SendParameter = Parameter;

            return await this.CallAsync<List<CHistoriesGetRes>>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }
    }
}
