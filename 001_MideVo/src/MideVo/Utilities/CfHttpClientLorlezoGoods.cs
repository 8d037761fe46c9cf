/*
 * Looks up EC goods by JAN code: Get writes the code into Parameter, sends it and reads a List of
 * CLorlezoGoodsRes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FenmeTra;
using Prism.Services;
using Xamarin.Forms;

namespace MideVo.Utilities
{
    /// <summary>
    /// EC商品情報取得
    /// </summary>
    public class CfHttpClientLorlezoGoods : CfHttpClient
    {
        public CLorlezoGoodsGetParam Parameter { get; set; }

        public CfHttpClientLorlezoGoods() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.OkGoodsOnEcbeing;

            // Top "1" and Type "json" stay fixed; this parameter carries no AppVersion or
            // OsVersion.
            Parameter = new CLorlezoGoodsGetParam()
            {
                Top = "1",
                Type = "json",
                Jan = ""
            };
        }

        public async Task<object> Get(string janCode)
        {
            // The code stays in Parameter after the call returns.
            Parameter.Jan = janCode;

            this.SendParameter = Parameter;

            return await this.CallAsync<List<CLorlezoGoodsRes>>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }
    }
}
