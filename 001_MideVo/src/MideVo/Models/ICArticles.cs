/*
 * Describes a per-service article store: a dictionary of articles, news and coupon feeds per
 * category, and last-update times per menu category. Fetch methods take a MenuCategoryType and an
 * isGetLatest flag and return a Result asynchronously. List getters then hand views observable
 * collections for that category. Favorite toggles and lookup by article ID take or return the
 * concrete CArticle type.
 */
using MideVo.Utilities;
using FenmeTra;
using Prism.Common;
using Prism.Mvvm;
using Prism.Navigation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http.Headers;
using System.Net.Http;

namespace MideVo.Models
{
    public interface ICArticles : INotifyPropertyChanged
    {
        // -----------------------------------------------------------------
        //  内部情報
        // -----------------------------------------------------------------
        int ServiceId { get; set; }
        bool IsServiceActive { get; set; }
        FollowMode FollowMode { get; set; }
        /// <summary>
        /// Articles are keyed by int and stored as the concrete CArticle class, not as ICArticle.
        /// </summary>
        Dictionary<int, CArticle> ArticlesDict { get; set; }

        CNews NewsFavorite { get; set; }
        CNews NewsAll { get; set; }

        CNews NewsGourmet { get; set; }
        CNews NewsShop { get; set; }
        CNews NewsService { get; set; }

        CCoupons CouponsFavorite { get; set; }
        CCoupons CouponsAll { get; set; }
        CCoupons CouponsGourmet { get; set; }
        CCoupons CouponsShop { get; set; }
        CCoupons CouponsService { get; set; }
        //今後使用するかもしれないので一応残しておく
        CNews NewsFollow { get; set; }
        CCoupons CouponsFollow { get; set; }

        /// <summary>
        /// There are fourteen last-update times: one for news and one for coupons per
        /// MenuCategoryType, except NewlyFav and ServiceFav, which have none.
        /// </summary>
        [JsonIgnore] DateTime? LastUpdateTimeNewsNewlyALL { get; set; }
        [JsonIgnore] DateTime? LastUpdateTimeNewsNewlyGourmet { get; set; }
        [JsonIgnore] DateTime? LastUpdateTimeNewsNewlyShop { get; set; }
        [JsonIgnore] DateTime? LastUpdateTimeNewsNewlyService { get; set; }
        [JsonIgnore] DateTime? LastUpdateTimeNewsServiceAll { get; set; }
        [JsonIgnore] DateTime? LastUpdateTimeNewsServiceFollowShop { get; set; }
        [JsonIgnore] DateTime? LastUpdateTimeNewsServiceFollowCategory { get; set; }
        [JsonIgnore] DateTime? LastUpdateTimeCouponNewlyALL { get; set; }
        [JsonIgnore] DateTime? LastUpdateTimeCouponNewlyGourmet { get; set; }
        [JsonIgnore] DateTime? LastUpdateTimeCouponNewlyShop { get; set; }
        [JsonIgnore] DateTime? LastUpdateTimeCouponNewlyService { get; set; }
        [JsonIgnore] DateTime? LastUpdateTimeCouponServiceAll { get; set; }
        [JsonIgnore] DateTime? LastUpdateTimeCouponServiceFollowShop { get; set; }
        [JsonIgnore] DateTime? LastUpdateTimeCouponServiceFollowCategory { get; set; }

        // -----------------------------------------------------------------
        //  業務ロジック
        // -----------------------------------------------------------------
        [JsonIgnore] int NewsUnreadCount { get; }
        /// <summary>
        /// Both unread counts are get-only and kept out of JSON.
        /// </summary>
        [JsonIgnore] int CouponsUnreadCount { get; }

        /// <summary>
        /// The Public variants also take latitude and longitude, while GetNews and GetCoupons take
        /// only the category and the isGetLatest flag.
        /// </summary>
        Task<Result> GetPublicNews(MenuCategoryType menuCategoryType, bool isGetLatest, double latitude, double longitude);
        Task<Result> GetPublicCoupons(MenuCategoryType menuCategoryType, bool isGetLatest, double latitude, double longitude);
        Task<Result> GetNews(MenuCategoryType menuCategoryType, bool isGetLatest);
        Task<Result> GetCoupons(MenuCategoryType menuCategoryType, bool isGetLatest);

        /// <summary>
        /// News lists hold CArticleForList items while coupon lists hold CArticle, so the two
        /// getters return different collection types.
        /// </summary>
        ObservableCollection<CArticleForList> GetNewsArticleList(MenuCategoryType menuCategoryType);
        ObservableCollection<CArticle> GetCouponsArticleList(MenuCategoryType menuCategoryType);

        void ToggleNewsFavoriteOnOff(CArticle article);
        void ToggleCouponsFavoriteOnOff(CArticle article);
        CArticle GetArticleWithArticleId(int articleId);
    }
}
