using MideVo.Utilities;
using FenmeTra;
using Newtonsoft.Json;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace MideVo.Models
{
    /// <summary>
    /// Every blog list of one service: one CBlogs per article class and the favourites, sharing
    /// their articles through BlogArticlesDict.
    /// </summary>
    public class CBlogArticles : BindableBase, ICBlogArticles
    {
        //メンバ変数
        private int _serviceId = -1;
        private Dictionary<int, CBlogArticle> _blogArticlesDict = new Dictionary<int, CBlogArticle>();
        private CBlogs _blogsFavorite = new CBlogs();
        private CBlogs _blogsNormal = new CBlogs();
        private CBlogs _blogsLorlezoOfficialBlog = new CBlogs();
        private CBlogs _blogsCydefenShinjuku = new CBlogs();
        private CBlogs _blogsCydefenMachida = new CBlogs();
        private CBlogs _blogsLorlezoBuyerSelect = new CBlogs();
        private CBlogs _blogsLorlezoHandMade = new CBlogs();
        private CBlogs _blogsLorlezoNews = new CBlogs();
        private CBlogs _blogsLorrotixOfficialBlog = new CBlogs();
        private CBlogs _blogsLorrotixCollection = new CBlogs();
        private CBlogs _blogsLorrotixNews = new CBlogs();
        private CBlogs _blogsLorrotixLabo = new CBlogs();

        //プロパティ
        public int ServiceId { get { return _serviceId; } set { SetProperty(ref _serviceId, value); } }
        public Dictionary<int, CBlogArticle> BlogArticlesDict { get { return _blogArticlesDict; } set { SetProperty(ref _blogArticlesDict, value); } }

        public CBlogs BlogsFavorite { get { return _blogsFavorite; } set { SetProperty(ref _blogsFavorite, value); } }    // おすすめ
        public CBlogs BlogsNormal { get { return _blogsNormal; } set { SetProperty(ref _blogsNormal, value); } }    // Normal
        public CBlogs BlogsLorlezoOfficialBlog { get { return _blogsLorlezoOfficialBlog; } set { SetProperty(ref _blogsLorlezoOfficialBlog, value); } }    // Blog
        public CBlogs BlogsCydefenShinjuku { get { return _blogsCydefenShinjuku; } set { SetProperty(ref _blogsCydefenShinjuku, value); } }    // MainStoreShinjuku
        public CBlogs BlogsCydefenMachida { get { return _blogsCydefenMachida; } set { SetProperty(ref _blogsCydefenMachida, value); } }    // MainStoreMachida
        public CBlogs BlogsLorlezoBuyerSelect { get { return _blogsLorlezoBuyerSelect; } set { SetProperty(ref _blogsLorlezoBuyerSelect, value); } }    // ItemBuyerSelect
        public CBlogs BlogsLorlezoHandMade { get { return _blogsLorlezoHandMade; } set { SetProperty(ref _blogsLorlezoHandMade, value); } }    // HandMade
        public CBlogs BlogsLorlezoNews { get { return _blogsLorlezoNews; } set { SetProperty(ref _blogsLorlezoNews, value); } }    // LorlezoNews
        public CBlogs BlogsLorrotixOfficialBlog { get { return _blogsLorrotixOfficialBlog; } set { SetProperty(ref _blogsLorrotixOfficialBlog, value); } }    // OfficialBlog
        public CBlogs BlogsLorrotixCollection { get { return _blogsLorrotixCollection; } set { SetProperty(ref _blogsLorrotixCollection, value); } }    // Collection
        public CBlogs BlogsLorrotixNews { get { return _blogsLorrotixNews; } set { SetProperty(ref _blogsLorrotixNews, value); } }    // LorrotixNews
        public CBlogs BlogsLorrotixLabo { get { return _blogsLorrotixLabo; } set { SetProperty(ref _blogsLorrotixLabo, value); } }    // Labo

        /// <summary>
        /// Stamped (UTC) after each successful fetch of the class.
        /// </summary>
        [JsonIgnore] public DateTime? LastUpdateTimeBlogsNormal { get; set; }
        [JsonIgnore] public DateTime? LastUpdateTimeBlogsLorlezoOfficialBlog { get; set; }
        [JsonIgnore] public DateTime? LastUpdateTimeBlogsCydefenShinjuku { get; set; }
        [JsonIgnore] public DateTime? LastUpdateTimeBlogsCydefenMachida { get; set; }
        [JsonIgnore] public DateTime? LastUpdateTimeBlogsLorlezoBuyerSelect { get; set; }
        [JsonIgnore] public DateTime? LastUpdateTimeBlogsLorlezoHandMade { get; set; }
        [JsonIgnore] public DateTime? LastUpdateTimeBlogsLorlezoNews { get; set; }
        [JsonIgnore] public DateTime? LastUpdateTimeBlogsLorrotixOfficialBlog { get; set; }
        [JsonIgnore] public DateTime? LastUpdateTimeBlogsLorrotixCollection { get; set; }
        [JsonIgnore] public DateTime? LastUpdateTimeBlogsLorrotixNews { get; set; }
        [JsonIgnore] public DateTime? LastUpdateTimeBlogsLorrotixLabo { get; set; }

        [JsonIgnore]
        public int BlogsUnreadCount { get { return BlogArticlesDict.Values.Count(a => a.IsUnread); } }

        public CBlogArticles()
        {
        }

        // 記事クラスに対応するブログ一覧
        private CBlogs GetBlogsWithClass(BlogArticleClass blogArticleClass)
        {
            switch (blogArticleClass)
            {
                case BlogArticleClass.Blog:
                    return BlogsLorlezoOfficialBlog;
                case BlogArticleClass.MainStoreShinjuku:
                    return BlogsCydefenShinjuku;
                case BlogArticleClass.MainStoreMachida:
                    return BlogsCydefenMachida;
                case BlogArticleClass.ItemBuyerSelect:
                    return BlogsLorlezoBuyerSelect;
                case BlogArticleClass.HandMade:
                    return BlogsLorlezoHandMade;
                case BlogArticleClass.LorlezoNews:
                    return BlogsLorlezoNews;
                case BlogArticleClass.OfficialBlog:
                    return BlogsLorrotixOfficialBlog;
                case BlogArticleClass.Collection:
                    return BlogsLorrotixCollection;
                case BlogArticleClass.LorrotixNews:
                    return BlogsLorrotixNews;
                case BlogArticleClass.Labo:
                    return BlogsLorrotixLabo;
                default:
                    return BlogsNormal;
            }
        }

        private void UpdateLastUpdateTime(BlogArticleClass blogArticleClass)
        {
            DateTime dtNowUtc = DateTime.UtcNow;
            switch (blogArticleClass)
            {
                case BlogArticleClass.Blog:
                    LastUpdateTimeBlogsLorlezoOfficialBlog = dtNowUtc;
                    break;
                case BlogArticleClass.MainStoreShinjuku:
                    LastUpdateTimeBlogsCydefenShinjuku = dtNowUtc;
                    break;
                case BlogArticleClass.MainStoreMachida:
                    LastUpdateTimeBlogsCydefenMachida = dtNowUtc;
                    break;
                case BlogArticleClass.ItemBuyerSelect:
                    LastUpdateTimeBlogsLorlezoBuyerSelect = dtNowUtc;
                    break;
                case BlogArticleClass.HandMade:
                    LastUpdateTimeBlogsLorlezoHandMade = dtNowUtc;
                    break;
                case BlogArticleClass.LorlezoNews:
                    LastUpdateTimeBlogsLorlezoNews = dtNowUtc;
                    break;
                case BlogArticleClass.OfficialBlog:
                    LastUpdateTimeBlogsLorrotixOfficialBlog = dtNowUtc;
                    break;
                case BlogArticleClass.Collection:
                    LastUpdateTimeBlogsLorrotixCollection = dtNowUtc;
                    break;
                case BlogArticleClass.LorrotixNews:
                    LastUpdateTimeBlogsLorrotixNews = dtNowUtc;
                    break;
                case BlogArticleClass.Labo:
                    LastUpdateTimeBlogsLorrotixLabo = dtNowUtc;
                    break;
                default:
                    LastUpdateTimeBlogsNormal = dtNowUtc;
                    break;
            }
        }

        /// <summary>
        /// ブログ一覧取得 (GET /c/Blogs/). blogTheme is "" for every theme, or comma-joined names;
        /// each name is sent as one BlogArticleThemeName entry.
        /// </summary>
        public async Task<Result> GetBlogs(BlogArticleClass blogArticleClass, string blogTheme, bool isGetLatest)
        {
            CBlogs blogs = GetBlogsWithClass(blogArticleClass);

            string lastKey = blogs.LastKey;
            if (isGetLatest)
            {
                // 無条件に最新ブログを取得してくる
                lastKey = "";
            }
            else
            {
                // 次のアーカイブ記事がなければ、取得処理をしない
                if (("0" == lastKey) || (string.IsNullOrEmpty(lastKey)))
                {
                    return Result.Success;
                }
            }

            var httpResponce = await new CfHttpClientBlogs()
            {
                Parameter =
                {
                    ServiceId = this.ServiceId,
                    BlogArticleClass = (int)blogArticleClass,
                    BlogArticleThemeName = string.IsNullOrEmpty(blogTheme) ? new string[0] : blogTheme.Split(','),
                    LastKey = lastKey
                }
            }.Get()
            .ConfigureAwait(false);
            if (httpResponce.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)httpResponce).result;
            }

            UpdateLastUpdateTime(blogArticleClass);  // 最終更新時間更新

            blogs.UpdateArticlesWithBlogsGetRes((CBlogsGetRes)httpResponce, isGetLatest, BlogArticlesDict);
            return Result.Success;
        }

        public ObservableCollection<CBlogArticleForList> GetBlogArticleList(BlogArticleClass blogArticleClass, bool isFavorite)
        {
            if (isFavorite)
            {
                return BlogsFavorite.ArticleList;
            }
            return GetBlogsWithClass(blogArticleClass).ArticleList;
        }

        /// <summary>
        /// An id not loaded yet gives a new article with that id, which GetBlogArticle then fills.
        /// </summary>
        public CBlogArticle GetBlogArticleWithBlogArticleId(int blogArticleId)
        {
            if (BlogArticlesDict.ContainsKey(blogArticleId))
            {
                return BlogArticlesDict[blogArticleId];
            }
            return new CBlogArticle() { BlogArticleId = blogArticleId };
        }

        /// <summary>
        /// Favourites are matched by BlogArticleId, as in CArticles.ToggleNewsFavoriteOnOff; the
        /// newest favourite goes first.
        /// </summary>
        public void ToggleBlogsFavoriteOnOff(CBlogArticle article)
        {
            CBlogArticle articleD = null; // 削除対象のブログ
            foreach (CBlogArticle articleF in this.BlogsFavorite.Articles)
            {
                if (articleF.BlogArticleId == article.BlogArticleId)
                {
                    articleD = articleF;
                    break;
                }
            }
            if (articleD != null)
            {
                // お気に入りから削除
                article.UpdateIsFavorite(false);
                this.BlogsFavorite.Articles.Remove(articleD);
            }
            else
            {
                // お気に入りに追加
                article.UpdateIsFavorite(true);
                this.BlogsFavorite.Articles.Insert(0, article);
            }
            // 絞込記事配列を作成
            this.BlogsFavorite.UpdateArticleList();
        }
    }
}
