/*
 * Reads and updates a category list against one endpoint: Get sends GetParameter and expects a
 * List of CCategoriesGetRes, Put sends PutParameter and expects an ApiOKRes. Both methods store
 * their object in the shared base SendParameter just before CallAsync, so the verb, not the
 * endpoint, tells the two requests apart.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using FenmeTra;

namespace MideVo.Utilities
{
    public class CfHttpClientCategories : CfHttpClient
    {
        /// <summary>
        /// カテゴリー一覧API（取得）
        /// </summary>
        public CCategoriesGetParam GetParameter { get; set; }

        /// <summary>
        /// カテゴリー一覧API（更新）
        /// </summary>
        public CCategoriesPutParam PutParameter { get; set; }

        public CfHttpClientCategories() : base(CreateMember: true)
        {
            Endpoint = ApiEndpoint.Categories;

            GetParameter = new CCategoriesGetParam()
            {
                AppVersion = AppVersion,
                OsVersion = OsVersion,
                ServiceId = -1
            };

            // ShopCategoryIds starts as an empty list, so a Put without adding ids sends an empty
            // selection; ServiceId here is set apart from GetParameter's.
            PutParameter = new CCategoriesPutParam()
            {
                AppVersion = AppVersion,
                OsVersion = OsVersion,
                ServiceId = -1,
                ShopCategoryIds = new List<int>()
            };
        }

        /// <summary>
        /// カテゴリー一覧情報取得
        /// </summary>
        /// <returns>The get.</returns>
        public async Task<object> Get()
        {
            this.SendParameter = GetParameter;

            return await this.CallAsync<List<CCategoriesGetRes>>(CfHttpClient.RequestType.Get).ConfigureAwait(false);
        }

        /// <summary>
        /// カテゴリー情報変更
        /// </summary>
        /// <returns>The put.</returns>
        public async Task<object> Put()
        {
            this.SendParameter = PutParameter;

            return await this.CallAsync<ApiOKRes>(CfHttpClient.RequestType.Put).ConfigureAwait(false);
        }
    }
}
