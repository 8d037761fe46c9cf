/*
 * Fetches popups with one GET: the constructor sets the endpoint and a CPopupGetParam with
 * ServiceId -1, and Get sends Parameter via CallAsync, reading a List of CPopupGetRes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MideVo.Models;
using FenmeTra;
using Prism.Services;

namespace MideVo.Utilities
{
    public class CfHttpClientPopups : CfHttpClient
    {
        public CPopupGetParam Parameter { get; set; }

        public CfHttpClientPopups() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.Popups;

            Parameter = new CPopupGetParam()
            {
                AppVersion = this.AppVersion,
                OsVersion = this.OsVersion,
                ServiceId = -1,
            };
        }

        public async Task<object> Get()
        {
            // Parameter's current values are sent, not those from construction.
            this.SendParameter = Parameter;

            return await this.CallAsync<List<CPopupGetRes>>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }
    }
}
