/*
 * Reads and updates the shop list on one endpoint: Get sends GetParameter and expects a List of
 * CShopsGetRes, Put sends PutParameter and expects an ApiOKRes. Each stores its object in the
 * shared base SendParameter just before CallAsync, so the verb alone separates the two requests.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using FenmeTra;

namespace MideVo.Utilities
{
    public class CfHttpClientShops : CfHttpClient
    {
        /// <summary>
        /// 加盟店一覧API
        /// </summary>
        public CShopsGetParam GetParameter { get; set; }

        /// <summary>
        /// 加盟店一覧API（更新）
        /// </summary>
        public CShopsPutParam PutParameter { get; set; }

        public CfHttpClientShops() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.Shops;

            GetParameter = new CShopsGetParam()
            {
                AppVersion = AppVersion,
                OsVersion = OsVersion,
                ServiceId = -1
            };

            // ShopIds starts empty; Put sends an empty list unless ids are added first, and its
            // ServiceId is set apart from GetParameter's.
            PutParameter = new CShopsPutParam()
            {
                AppVersion = AppVersion,
                OsVersion = OsVersion,
                ServiceId = -1,
                ShopIds = new List<int>()
            };
        }

        /// <summary>
        /// 加盟店一覧情報取得
        /// </summary>
        /// <returns>The get.</returns>
        public async Task<object> Get()
        {
            this.SendParameter = GetParameter;

            return await this.CallAsync<List<CShopsGetRes>>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }

        /// <summary>
        /// 加盟店情報変更
        /// </summary>
        /// <returns>The put.</returns>
        public async Task<object> Put()
        {
            this.SendParameter = PutParameter;

            return await this.CallAsync<ApiOKRes>(CfHttpClient.RequestType.Put).ConfigureAwait(false);
        }
    }
}
