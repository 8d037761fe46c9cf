namespace MideVo.Utilities
{
    /// <summary>
    /// Relative paths combined with the BaseAddress that CfHttpClient.CallAsync picks. The "/c/..."
    /// paths go to the main API. The goods, tracking and YouTube paths are matched by
    /// reference-equal string comparison to switch hosts and headers, so their values must stay
    /// distinct from each other.
    /// </summary>
    class ApiEndpoint
    {
        public ApiEndpoint()
        {
        }

        /// <summary>
        /// API endpoint for Users
        /// </summary>
        public static readonly string User = "/c/User/";

        /// <summary>
        /// API endpoint for App
        /// </summary>
        public static readonly string App = "/c/App/";

        /// <summary>
        /// API endpoint for Services
        /// </summary>
        public static readonly string Services = "/c/Services/";

        /// <summary>
        /// API endpoint for Service
        /// </summary>
        public static readonly string Service = "/c/Service/";

        /// <summary>
        /// API endpoint for Member
        /// </summary>
        public static readonly string Member = "/c/Member/";

        /// <summary>
        /// API endpoint for Balance
        /// </summary>
        public static readonly string Balance = "/c/Balance/";

        /// <summary>
        /// API endpoint for Histories
        /// </summary>
        public static readonly string Histories = "/c/Histories/";

        /// <summary>
        /// API endpoint for Categories
        /// </summary>
        public static readonly string Categories = "/c/Categories/";

        /// <summary>
        /// API endpoint for Shops
        /// </summary>
        public static readonly string Shops = "/c/Shops/";

        /// <summary>
        /// API endpoint for PublicNews
        /// </summary>
        public static readonly string PublicNews = "/c/PublicNews/";

        /// <summary>
        /// API endpoint for News
        /// </summary>
        public static readonly string News = "/c/News/";

        /// <summary>
        /// API endpoint for PublicCoupons
        /// </summary>
        public static readonly string PublicCoupons = "/c/PublicCoupons/";

        /// <summary>
        /// API endpoint for Coupons
        /// </summary>
        public static readonly string Coupons = "/c/Coupons/";

        /// <summary>
        /// API endpoint for CouponUses
        /// </summary>
        public static readonly string CouponUses = "/c/CouponUses/";

        /// <summary>
        /// API endpoint for Popups
        /// </summary>
        public static readonly string Popups = "/c/Popups/";

        /// <summary>
        /// API endpoint for Blogs
        /// </summary>
        public static readonly string Blogs = "/c/Blogs/";

        /// <summary>
        /// API endpoint for Barcode
        /// </summary>
        public static readonly string Barcode = "/c/Barcode/";

        /// <summary>
        /// API endpoint for NowDateTime
        /// </summary>
        public static readonly string NowDateTime = "/c/NowDateTime/";

        /// <summary>
        /// API endpoint for AccessTokenV1
        /// </summary>
        public static readonly string AccessTokenV1 = "/c/AccessTokenV1/";

        /// <summary>
        /// API endpoint for UserNumberPin
        /// </summary>
        public static readonly string UserNumberPin = "/c/UserNumberPin/";

        /// <summary>
        /// API endpoint for OtherApp
        /// </summary>
        public static readonly string OtherApp = "/c/OtherApp/";

        /// <summary>
        /// API endpoint for OkV1Auth
        /// </summary>
        public static readonly string OkV1Auth = "/c/OkV1Auth/";

        /// <summary>
        /// API endpoint for OkV1Reset
        /// </summary>
        public static readonly string OkV1Reset = "/c/OkV1Reset/";

        /// <summary>
        /// API endpoint for DorrenorPurchaseHistory Shop
        /// </summary>
        public static readonly string DorrenorPurchaseHistoryShop = "/c/DorrenorPurchaseHistoryShop/";

        /// <summary>
        /// API endpoint for DorrenorPurchaseHistory EC
        /// </summary>
        public static readonly string DorrenorPurchaseHistoryEC = "/c/DorrenorPurchaseHistoryEC/";

        /// <summary>
        /// API endpoint for GoodsOnEcbeing
        /// </summary>
        public static readonly string OkGoodsOnEcbeing = "/shop/goods/goodsapi.aspx";

        /// <summary>
        /// API endpoint for GoodsOnEcbeing
        /// </summary>
        public static readonly string OkGoodsOnEcbeingStg = "/stg/shop/goods/goodsapi.aspx";

        /// <summary>
        /// API endpoint for TrackingOnBdash
        /// </summary>
        public static readonly string OkTrackingOnBdash = "/tracking";

        /// <summary>
        /// API endpoint for YouTubeApiPlayLists
        /// </summary>
        public static readonly string OkYouTubeApiPlayLists = "/youtube/v3/playlists";

        /// <summary>
        /// API endpoint for YouTubeApiPlayListItems
        /// </summary>
        public static readonly string OkYouTubeApiPlayListItems = "/youtube/v3/playlistItems";
        /// <summary>
        /// API endpoint for All Data Directry
        /// </summary>
        public static readonly string S3Directry = "/";

    }
}
