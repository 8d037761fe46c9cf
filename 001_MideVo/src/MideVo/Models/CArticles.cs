using MideVo.Utilities;
using FenmeTra;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace MideVo.Models
{
    public class CArticles : BindableBase, ICArticles
    {
        //メンバ変数
        private int _serviceId;
        private bool _isServiceActive;
        private FollowMode _followMode;
        private Dictionary<int, CArticle> _articlesDict = new Dictionary<int, CArticle>();
        private CNews _newsFavorite = new CNews();
        private CNews _newsAll = new CNews();
        private CNews _newsGourmet = new CNews();
        private CNews _newsShop = new CNews();
        private CNews _newsService = new CNews();
        private CNews _newsFollow = new CNews();
        private CCoupons _couponsFavorite = new CCoupons();
        private CCoupons _couponsAll = new CCoupons();
        private CCoupons _couponsGourmet = new CCoupons();
        private CCoupons _couponsShop = new CCoupons();
        private CCoupons _couponsService = new CCoupons();
        private CCoupons _couponsFollow = new CCoupons();

        //プロパティ
        public int ServiceId { get { return _serviceId; } set { SetProperty(ref _serviceId, value); } }
        public bool IsServiceActive { get { return _isServiceActive; } set { SetProperty(ref _isServiceActive, value); } }
        public FollowMode FollowMode { get { return _followMode; } set { SetProperty(ref _followMode, value); } }
        public Dictionary<int, CArticle> ArticlesDict { get { return _articlesDict; } set { SetProperty(ref _articlesDict, value); } }

        public DateTime? LastUpdateTimeNewsNewlyALL { get; set; }
        public DateTime? LastUpdateTimeNewsNewlyGourmet { get; set; }
        public DateTime? LastUpdateTimeNewsNewlyShop { get; set; }
        public DateTime? LastUpdateTimeNewsNewlyService { get; set; }
        public DateTime? LastUpdateTimeNewsServiceAll { get; set; }
        public DateTime? LastUpdateTimeNewsServiceFollowShop { get; set; }
        public DateTime? LastUpdateTimeNewsServiceFollowCategory { get; set; }
        public DateTime? LastUpdateTimeCouponNewlyALL { get; set; }
        public DateTime? LastUpdateTimeCouponNewlyGourmet { get; set; }
        public DateTime? LastUpdateTimeCouponNewlyShop { get; set; }
        public DateTime? LastUpdateTimeCouponNewlyService { get; set; }
        public DateTime? LastUpdateTimeCouponServiceAll { get; set; }
        public DateTime? LastUpdateTimeCouponServiceFollowShop { get; set; }
        public DateTime? LastUpdateTimeCouponServiceFollowCategory { get; set; }

        public CNews NewsFavorite { get { return _newsFavorite; } set { SetProperty(ref _newsFavorite, value); } }    //お気に入り
        public CNews NewsAll { get { return _newsAll; } set { SetProperty(ref _newsAll, value); } }        //全情報
        public CNews NewsGourmet { get { return _newsGourmet; } set { SetProperty(ref _newsGourmet, value); } }      //ごはん特集
        public CNews NewsShop { get { return _newsShop; } set { SetProperty(ref _newsShop, value); } }         //ショップ特集
        public CNews NewsService { get { return _newsService; } set { SetProperty(ref _newsService, value); } }      //サービス特集
        public CNews NewsFollow { get { return _newsFollow; } set { SetProperty(ref _newsFollow, value); } }       //フォロー中
        public CCoupons CouponsFavorite { get { return _couponsFavorite; } set { SetProperty(ref _couponsFavorite, value); } }    //お気に入り
        public CCoupons CouponsAll { get { return _couponsAll; } set { SetProperty(ref _couponsAll, value); } }        //全クーポン
        public CCoupons CouponsGourmet { get { return _couponsGourmet; } set { SetProperty(ref _couponsGourmet, value); } }      //ごはんクーポン
        public CCoupons CouponsShop { get { return _couponsShop; } set { SetProperty(ref _couponsShop, value); } }         //ショップクーポン
        public CCoupons CouponsService { get { return _couponsService; } set { SetProperty(ref _couponsService, value); } }      //サービスクーポン
        public CCoupons CouponsFollow { get { return _couponsFollow; } set { SetProperty(ref _couponsFollow, value); } }       //フォロー中

        public int NewsUnreadCount
        {
            get
            {
                // When the service is active and following is supported, the badge counts the
                // followed list. Otherwise it counts the all-items list, so switching FollowMode
                // changes which list is counted.
                if (IsServiceActive && FollowMode != FollowMode.None)
                {
                    return NewsFollow.GetUnreadCount();
                }
                else
                {
                    return NewsAll.GetUnreadCount();
                }
            }
        }

        public int CouponsUnreadCount
        {
            get
            {
                // This uses the same rule as NewsUnreadCount, applied to coupons.
                if (IsServiceActive && FollowMode != FollowMode.None)
                {
                    return CouponsFollow.GetUnreadCount();
                }
                else
                {
                    return CouponsAll.GetUnreadCount();
                }
            }
        }


        public CArticles()
        {

        }

        /// <summary>
        /// Several menu categories share one store. ServiceAll and NewlyALL both use NewsAll, the
        /// two follow categories use NewsFollow, and both favourites categories use NewsFavorite. A
        /// category not listed gets a new empty collection.
        /// </summary>
        public ObservableCollection<CArticleForList> GetNewsArticleList(MenuCategoryType menuCategoryType)
        {
            ObservableCollection<CArticleForList> articleList = new ObservableCollection<CArticleForList>();
            switch (menuCategoryType)
            {
                case MenuCategoryType.NewlyALL:
                    articleList = NewsAll.ArticleList;
                    break;
                case MenuCategoryType.NewlyGourmet:
                    articleList = NewsGourmet.ArticleList;
                    break;
                case MenuCategoryType.NewlyShop:
                    articleList = NewsShop.ArticleList;
                    break;
                case MenuCategoryType.NewlyService:
                    articleList = NewsService.ArticleList;
                    break;
                case MenuCategoryType.NewlyFav:
                    articleList = NewsFavorite.ArticleList;
                    break;
                case MenuCategoryType.ServiceAll:
                    articleList = NewsAll.ArticleList;
                    break;
                case MenuCategoryType.ServiceFollowShop:
                    articleList = NewsFollow.ArticleList;
                    break;
                case MenuCategoryType.ServiceFollowCategory:
                    articleList = NewsFollow.ArticleList;
                    break;
                case MenuCategoryType.ServiceFav:
                    articleList = NewsFavorite.ArticleList;
                    break;
            }
            return articleList;
        }

        /// <summary>
        /// This uses the same category mapping as GetNewsArticleList, applied to the coupon stores.
        /// An unlisted category gets a new empty collection.
        /// </summary>
        public ObservableCollection<CArticle> GetCouponsArticleList(MenuCategoryType menuCategoryType)
        {
            ObservableCollection<CArticle> articles = new ObservableCollection<CArticle>();
            switch (menuCategoryType)
            {
                case MenuCategoryType.NewlyALL:
                    articles = CouponsAll.Articles;
                    break;
                case MenuCategoryType.NewlyGourmet:
                    articles = CouponsGourmet.Articles;
                    break;
                case MenuCategoryType.NewlyShop:
                    articles = CouponsShop.Articles;
                    break;
                case MenuCategoryType.NewlyService:
                    articles = CouponsService.Articles;
                    break;
                case MenuCategoryType.NewlyFav:
                    articles = CouponsFavorite.Articles;
                    break;
                case MenuCategoryType.ServiceAll:
                    articles = CouponsAll.Articles;
                    break;
                case MenuCategoryType.ServiceFollowShop:
                    articles = CouponsFollow.Articles;
                    break;
                case MenuCategoryType.ServiceFollowCategory:
                    articles = CouponsFollow.Articles;
                    break;
                case MenuCategoryType.ServiceFav:
                    articles = CouponsFavorite.Articles;
                    break;
            }
            return articles;
        }

        /// <summary>
        /// Favourites are matched by ArticleId, not by reference, so the instance removed may
        /// differ from the one passed in. The flag is always changed on the passed instance.
        /// </summary>
        public void ToggleNewsFavoriteOnOff(CArticle article)
        {
            // ニュースをお気に入りからOn/Offする
            CArticle articleD = null; // 削除対象のニュース
            foreach (CArticle articleF in this.NewsFavorite.Articles)
            {
                if (articleF.ArticleId == article.ArticleId)
                {
                    articleD = articleF;
                    break;
                }
            }
            if (articleD != null)
            {
                // お気に入りから削除
                article.UpdateIsFavorite(false);    // ニュースをお気に入りからOFF
                this.NewsFavorite.Articles.Remove(articleD);    // お気に入りから削除
            }
            else
            {
                // お気に入りに追加
                article.UpdateIsFavorite(true);    // ニュースをお気に入りにON
                // Inserting at index 0 keeps the most recently favourited news at the top.
                this.NewsFavorite.Articles.Insert(0, article); // お気に入りに追加
            }
            // 絞込記事配列を作成
            this.NewsFavorite.UpdateArticleList();
        }

        public void ToggleCouponsFavoriteOnOff(CArticle article)
        {
            CArticle articleD = null; // 削除対象のクーポン
            foreach (CArticle articleF in this.CouponsFavorite.Articles)
            {
                if (articleF.ArticleId == article.ArticleId)
                {
                    articleD = articleF;
                    break;
                }
            }
            if (articleD != null)
            {
                // お気に入りから削除
                article.UpdateIsFavorite(false);    // クーポンをお気に入りからOFF
                this.CouponsFavorite.Articles.Remove(articleD);    // お気に入りから削除
            }
            else
            {
                // お気に入りに追加
                article.UpdateIsFavorite(true);    // クーポンをお気に入りにON
                // The newest favourite coupon goes first, as with news.
                this.CouponsFavorite.Articles.Insert(0, article); // お気に入りに追加
            }
        }

        /// <summary>
        /// 全ての最終更新時間を初期化
        /// </summary>
        public void UpdateLastUpdateTimeAllClear()
        {
            this.LastUpdateTimeCouponNewlyALL = null;
            this.LastUpdateTimeCouponNewlyGourmet = null;
            this.LastUpdateTimeCouponNewlyShop = null;
            this.LastUpdateTimeCouponNewlyService = null;
            this.LastUpdateTimeCouponServiceAll = null;
            this.LastUpdateTimeCouponServiceFollowShop = null;
            this.LastUpdateTimeCouponServiceFollowCategory = null;

            this.LastUpdateTimeNewsNewlyALL = null;
            this.LastUpdateTimeNewsNewlyGourmet = null;
            this.LastUpdateTimeNewsNewlyShop = null;
            this.LastUpdateTimeNewsNewlyService = null;
            this.LastUpdateTimeNewsServiceAll = null;
            this.LastUpdateTimeNewsServiceFollowShop = null;
            this.LastUpdateTimeNewsServiceFollowCategory = null;
        }

        /// <summary>
        /// 指定したカテゴリの最終更新時間を現在時刻に更新
        /// </summary>
        /// <param name="menuCategoryType"></param>
        /// <param name="isCoupon"></param>
        public void UpdateLastUpdateTime(MenuCategoryType menuCategoryType, bool isCoupon)
        {
            // Only the seven categories below have timestamps. NewlyFav and ServiceFav are
            // ignored, so their fetches are never throttled. UTC is used to match the UtcNow
            // comparison in CheckUpdateTime.
            switch (menuCategoryType)
            {
                case MenuCategoryType.NewlyALL:
                    if (isCoupon)
                    {
                        this.LastUpdateTimeCouponNewlyALL = System.DateTime.UtcNow;
                    }
                    else
                    {
                        this.LastUpdateTimeNewsNewlyALL = System.DateTime.UtcNow;
                    }
                    break;
                case MenuCategoryType.NewlyGourmet:
                    if (isCoupon)
                    {
                        this.LastUpdateTimeCouponNewlyGourmet = System.DateTime.UtcNow;
                    }
                    else
                    {
                        this.LastUpdateTimeNewsNewlyGourmet = System.DateTime.UtcNow;
                    }
                    break;
                case MenuCategoryType.NewlyShop:
                    if (isCoupon)
                    {
                        this.LastUpdateTimeCouponNewlyShop = System.DateTime.UtcNow;
                    }
                    else
                    {
                        this.LastUpdateTimeNewsNewlyShop = System.DateTime.UtcNow;
                    }
                    break;
                case MenuCategoryType.NewlyService:
                    if (isCoupon)
                    {
                        this.LastUpdateTimeCouponNewlyService = System.DateTime.UtcNow;
                    }
                    else
                    {
                        this.LastUpdateTimeNewsNewlyService = System.DateTime.UtcNow;
                    }
                    break;
                case MenuCategoryType.ServiceAll:
                    if (isCoupon)
                    {
                        this.LastUpdateTimeCouponServiceAll = System.DateTime.UtcNow;
                    }
                    else
                    {
                        this.LastUpdateTimeNewsServiceAll = System.DateTime.UtcNow;
                    }
                    break;
                case MenuCategoryType.ServiceFollowShop:
                    if (isCoupon)
                    {
                        this.LastUpdateTimeCouponServiceFollowShop = System.DateTime.UtcNow;
                    }
                    else
                    {
                        this.LastUpdateTimeNewsServiceFollowShop = System.DateTime.UtcNow;
                    }
                    break;
                case MenuCategoryType.ServiceFollowCategory:
                    if (isCoupon)
                    {
                        this.LastUpdateTimeCouponServiceFollowCategory = System.DateTime.UtcNow;
                    }
                    else
                    {
                        this.LastUpdateTimeNewsServiceFollowCategory = System.DateTime.UtcNow;
                    }
                    break;
            }
        }

        private System.DateTime? GetLastUpdateTime(MenuCategoryType menuCategoryType, bool isCoupon)
        {
            // This stays null for categories without a timestamp, and CheckUpdateTime reads that
            // as allowed to fetch.
            System.DateTime? lastUpdateTime = null;
            if (isCoupon)
            {
                switch (menuCategoryType)
                {
                    case MenuCategoryType.NewlyALL:
                        lastUpdateTime = this.LastUpdateTimeCouponNewlyALL;
                        break;
                    case MenuCategoryType.NewlyGourmet:
                        lastUpdateTime = this.LastUpdateTimeCouponNewlyGourmet;
                        break;
                    case MenuCategoryType.NewlyShop:
                        lastUpdateTime = this.LastUpdateTimeCouponNewlyShop;
                        break;
                    case MenuCategoryType.NewlyService:
                        lastUpdateTime = this.LastUpdateTimeCouponNewlyService;
                        break;
                    case MenuCategoryType.ServiceAll:
                        lastUpdateTime = this.LastUpdateTimeCouponServiceAll;
                        break;
                    case MenuCategoryType.ServiceFollowShop:
                        lastUpdateTime = this.LastUpdateTimeCouponServiceFollowShop;
                        break;
                    case MenuCategoryType.ServiceFollowCategory:
                        lastUpdateTime = this.LastUpdateTimeCouponServiceFollowCategory;
                        break;
                }
            }
            else
            {
                switch (menuCategoryType)
                {
                    case MenuCategoryType.NewlyALL:
                        lastUpdateTime = this.LastUpdateTimeNewsNewlyALL;
                        break;
                    case MenuCategoryType.NewlyGourmet:
                        lastUpdateTime = this.LastUpdateTimeNewsNewlyGourmet;
                        break;
                    case MenuCategoryType.NewlyShop:
                        lastUpdateTime = this.LastUpdateTimeNewsNewlyShop;
                        break;
                    case MenuCategoryType.NewlyService:
                        lastUpdateTime = this.LastUpdateTimeNewsNewlyService;
                        break;
                    case MenuCategoryType.ServiceAll:
                        lastUpdateTime = this.LastUpdateTimeNewsServiceAll;
                        break;
                    case MenuCategoryType.ServiceFollowShop:
                        lastUpdateTime = this.LastUpdateTimeNewsServiceFollowShop;
                        break;
                    case MenuCategoryType.ServiceFollowCategory:
                        lastUpdateTime = this.LastUpdateTimeNewsServiceFollowCategory;
                        break;
                }
            }
            return lastUpdateTime;
        }

        /// <summary>
        /// 指定したカテゴリが1時間以上前に更新されている場合、
        /// 記事を取得できるようにする
        /// </summary>
        /// <param name="menuCategoryType"></param>
        /// <param name="isCoupon"></param>
        public bool CheckUpdateTime(MenuCategoryType menuCategoryType, bool isCoupon)
        {
            bool canGetArticle = true;
            System.DateTime? lastUpdateTime = GetLastUpdateTime(menuCategoryType, isCoupon);    // 最終更新時間
            // A null time means the category was never fetched, was cleared by
            // UpdateLastUpdateTimeAllClear, or is a favourites category that is never stamped, and
            // it always allows a fetch.
            if (lastUpdateTime != null)
            {
                // 最終更新時間が記録されている場合、時間チェックする
                System.DateTime dtNowUtc = System.DateTime.UtcNow; // 現在時刻取得
                // The fetch is blocked while the count from CfTimer.CalcTimerCount is under 3600,
                // which the summary treats as one hour. At exactly 3600 the fetch is allowed
                // again.
                if (CfTimer.CalcTimerCount(dtNowUtc, lastUpdateTime.Value) < 3600)
                {
                    // 最終更新時間から1時間経過していない場合、記事取得しない
                    canGetArticle = false;
                }
            }
            return canGetArticle;
        }

        public async Task<Result> GetPublicNews(MenuCategoryType menuCategoryType, bool isGetLatest, double latitude, double longitude)
        {
            // Any category other than Gourmet, Shop or Service falls through to NewsAll with
            // target 0. This includes the favourites and Service categories.
            CNews news = this.NewsAll;
            int articleTarget = 0;
            if (menuCategoryType == MenuCategoryType.NewlyGourmet)
            {
                news = this.NewsGourmet;
                articleTarget = 1;
            }
            else if (menuCategoryType == MenuCategoryType.NewlyShop)
            {
                news = this.NewsShop;
                articleTarget = 2;
            }
            else if (menuCategoryType == MenuCategoryType.NewlyService)
            {
                news = this.NewsService;
                articleTarget = 3;
            }

            // An empty key asks the server for the newest page. Otherwise the stored key pages
            // back to older items.
            string lastKey = news.LastKey;
            if (isGetLatest)
            {
                // 無条件に最新ニュースを取得してくる
                lastKey = "";
            }
            else
            {
                // アーカイブニュースの場合、次のアーカイブ記事がなければ、取得処理をしない
                if (("0" == lastKey) || (string.IsNullOrEmpty(lastKey)))
                {
                    return Result.Success;
                }
            }

            var httpResponce = await new CfHttpClientPublicNews()
            {
                Parameter = { ArticleTargetType = articleTarget, LastKey = lastKey, Latitude = latitude, Longitude = longitude }
            }.Get()
            .ConfigureAwait(false);

            // The error check compares the runtime type name with "ErrResponce" rather than using
            // a type test, so renaming that class silently breaks the check and the cast below
            // then throws.
            if (httpResponce.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)httpResponce).result;
            }

            // The category is stamped only after a non-error response, so a failed request leaves
            // the old time in place and CheckUpdateTime still allows a retry. Paging requests
            // stamp the time as well.
            UpdateLastUpdateTime(menuCategoryType, false);  // 最終更新時間更新

            CPublicNewsGetRes publicNewsGetRes = (CPublicNewsGetRes)httpResponce;
            // ArticlesDict is passed so the shared id lookup is filled together with the category
            // list.
            news.UpdateArticlesWithPublicNewsGetRes(publicNewsGetRes, isGetLatest, ArticlesDict);
            return Result.Success;
        }

        public async Task<Result> GetPublicCoupons(MenuCategoryType menuCategoryType, bool isGetLatest, double latitude, double longitude)
        {
            // Unlisted categories fall back to CouponsAll with target 0. Gourmet, Shop and Service
            // send targets 1, 2 and 3.
            CCoupons coupons = this.CouponsAll;
            int articleTarget = 0;
            if (menuCategoryType == MenuCategoryType.NewlyGourmet)
            {
                coupons = this.CouponsGourmet;
                articleTarget = 1;
            }
            else if (menuCategoryType == MenuCategoryType.NewlyShop)
            {
                coupons = this.CouponsShop;
                articleTarget = 2;
            }
            else if (menuCategoryType == MenuCategoryType.NewlyService)
            {
                coupons = this.CouponsService;
                articleTarget = 3;
            }

            string lastKey = coupons.LastKey;
            if (isGetLatest)
            {
                // 無条件に最新クーポンを取得してくる
                lastKey = "";
            }
            else
            {
                // アーカイブクーポンの場合、次のアーカイブ記事がなければ、取得処理をしない
                if (("0" == lastKey) || (string.IsNullOrEmpty(lastKey)))
                {
                    return Result.Success;
                }
            }

            var httpResponce = await new CfHttpClientPublicCoupons()
            {
                Parameter = { ArticleTargetType = articleTarget, LastKey = lastKey, Latitude = latitude, Longitude = longitude }
            }.Get()
            .ConfigureAwait(false);
            if (httpResponce.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)httpResponce).result;
            }

            // The coupon timestamp is set only after a non-error response, so a failed request can
            // be retried at once.
            UpdateLastUpdateTime(menuCategoryType, true);  // 最終更新時間更新

            CPublicCouponsGetRes publicCouponsGetRes = (CPublicCouponsGetRes)httpResponce;
            coupons.UpdateArticlesWithPublicCouponsGetRes(publicCouponsGetRes, isGetLatest, ArticlesDict);
            return Result.Success;
        }

        public async Task<Result> GetNews(MenuCategoryType menuCategoryType, bool isGetLatest)
        {
            CNews news = this.NewsAll;
            int isFollowOnly = 0;
            // Every category except ServiceAll, including both favourites categories, reads and
            // writes NewsFollow with IsFollowOnly set to 1.
            if (menuCategoryType != MenuCategoryType.ServiceAll)
            {
                news = this.NewsFollow;
                isFollowOnly = 1;
            }

            string lastKey = news.LastKey;
            if (isGetLatest)
            {
                // 無条件に最新ニュースを取得してくる
                lastKey = "";
            }
            else
            {
                // アーカイブニュースの場合、次のアーカイブ記事がなければ、取得処理をしない
                if (("0" == lastKey) || (string.IsNullOrEmpty(lastKey)))
                {
                    return Result.Success;
                }
            }

            var httpResponce = await new CfHttpClientNews()
            {
                Parameter = { ServiceId = this.ServiceId, IsFollowOnly = isFollowOnly, LastKey = lastKey }
            }.Get()
            .ConfigureAwait(false);
            if (httpResponce.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)httpResponce).result;
            }

            // ServiceFollowShop and ServiceFollowCategory fill the same NewsFollow list but keep
            // separate timestamps. Fetching one does not hold back the other.
            UpdateLastUpdateTime(menuCategoryType, false);  // 最終更新時間更新

            CNewsGetRes newsGetRes = (CNewsGetRes)httpResponce;
            news.UpdateArticlesWithNewsGetRes(newsGetRes, isGetLatest, ArticlesDict);
            return Result.Success;
        }

        public async Task<Result> GetCoupons(MenuCategoryType menuCategoryType, bool isGetLatest)
        {
            CCoupons coupons = this.CouponsAll;
            int isFollowOnly = 0;
            // As in GetNews, every category except ServiceAll goes to CouponsFollow with
            // IsFollowOnly set to 1.
            if (menuCategoryType != MenuCategoryType.ServiceAll)
            {
                coupons = this.CouponsFollow;
                isFollowOnly = 1;
            }

            string lastKey = coupons.LastKey;
            if (isGetLatest)
            {
                // 無条件に最新クーポンを取得してくる
                lastKey = "";
            }
            else
            {
                // アーカイブクーポンの場合、次のアーカイブ記事がなければ、取得処理をしない
                if (("0" == lastKey) || (string.IsNullOrEmpty(lastKey)))
                {
                    return Result.Success;
                }
            }

            var httpResponce = await new CfHttpClientCoupons()
            {
                Parameter = { ServiceId = this.ServiceId, IsFollowOnly = isFollowOnly, LastKey = lastKey }
            }.Get()
            .ConfigureAwait(false);
            if (httpResponce.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)httpResponce).result;
            }

            UpdateLastUpdateTime(menuCategoryType, true);  // 最終更新時間更新

            CCouponsGetRes couponsGetRes = (CCouponsGetRes)httpResponce;
            coupons.UpdateArticlesWithCouponsGetRes(couponsGetRes, isGetLatest, ArticlesDict);
            return Result.Success;
        }

        /// <summary>
        /// Returns null when the id has never been loaded into ArticlesDict.
        /// </summary>
        public CArticle GetArticleWithArticleId(int articleId)
        {
            CArticle article = null;
            if (this.ArticlesDict.ContainsKey(articleId))
            {
                article = this.ArticlesDict[articleId];
            }
            return article;
        }

        /// <summary>
        /// Only CouponsAll is walked. Each matched id is removed from the caller's dictionary, so
        /// on return it holds only the ids that had no coupon in CouponsAll.
        /// </summary>
        public void UpdateCouponUses(Dictionary<int, DateTime> couponUsesDict, bool isServiceLorlezo)
        {
            foreach (CArticle article in this.CouponsAll.Articles)
            {
                int articleId = article.ArticleId;
                if (couponUsesDict.ContainsKey(articleId))
                {
                    DateTime? acceptTime = couponUsesDict[articleId];
                    if (acceptTime != null)
                    {
                        article.AcceptTime = acceptTime;
                        couponUsesDict.Remove(articleId);
                    }
                }
                // 使用期間情報を更新する
                System.DateTime dt = System.DateTime.UtcNow;
                // Now is set before the usage info is recomputed, so validity is always judged
                // against the current time. The time is read again for every article.
                article.Now = dt;
                // isServiceLorlezo selects a separate usage rule. Every other service uses
                // UpdateCouponUsageInfo.
                if (isServiceLorlezo)
                {
                    article.UpdateCouponUsageInfoForLorlezo();
                }
                else
                {
                    // その他のサービスはこちら
                    article.UpdateCouponUsageInfo();
                }
            }
        }
    }
}
