/*
 * Keeps one page-by-page list of news articles and the key for loading older pages, built from
 * either public or member news responses. Both update methods take each article from a dictionary
 * the caller passes in and refresh it from the JSON. They then hand the page to UpdateArticles,
 * which replaces or extends Articles. UpdateArticles then rebuilds ArticleList, which pairs the
 * articles two to a row.
 */
using FenmeTra;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace MideVo.Models
{
    /// <summary>
    /// One news list (a menu category, or the favourites). Articles are shared through the
    /// ArticlesDict of their CArticles, so one id is one CArticle in every list.
    /// </summary>
    public class CNews : BindableBase, ICNews
    {
        /// <summary>
        /// "0" or empty means there are no older pages.
        /// </summary>
        private string _lastKey = "";
        public string LastKey { get { return _lastKey; } set { SetProperty(ref _lastKey, value); } }
        private ObservableCollection<CArticle> _articles = new ObservableCollection<CArticle>();
        public ObservableCollection<CArticle> Articles { get { return _articles; } set { SetProperty(ref _articles, value); } }
        private ObservableCollection<CArticleForList> _articleList = new ObservableCollection<CArticleForList>();
        public ObservableCollection<CArticleForList> ArticleList { get { return _articleList; } set { SetProperty(ref _articleList, value); } }

        public CNews()
        {
        }

        public ObservableCollection<CArticle> UpdateArticlesWithPublicNewsGetRes(CPublicNewsGetRes response, bool isGetLatest, Dictionary<int, CArticle> ArticlesDict)
        {
            var articles = new ObservableCollection<CArticle>();
            // A null article list is read as an empty page. With isGetLatest, an empty page clears
            // Articles.
            foreach (CPublicArticleRes res in response.Articles ?? new List<CPublicArticleRes>())
            {
                // An existing object is updated in place, so every list already holding it sees
                // the new data.
                CArticle article = GetOrAddArticle(res.ArticleId, ArticlesDict);
                article.UpdateWithJson(res);
                article.UpdateImageSource();
                articles.Add(article);
            }
            return UpdateArticles(articles, response.LastKey, isGetLatest);
        }

        public ObservableCollection<CArticle> UpdateArticlesWithNewsGetRes(CNewsGetRes response, bool isGetLatest, Dictionary<int, CArticle> ArticlesDict)
        {
            var articles = new ObservableCollection<CArticle>();
            foreach (CArticleRes res in response.Articles ?? new List<CArticleRes>())
            {
                CArticle article = GetOrAddArticle(res.ArticleId, ArticlesDict);
                article.UpdateWithJson(res);
                article.UpdateImageSource();
                articles.Add(article);
            }
            return UpdateArticles(articles, response.LastKey, isGetLatest);
        }

        /// <summary>
        /// An id seen for the first time gets a new, unread article in the shared dictionary.
        /// </summary>
        internal static CArticle GetOrAddArticle(int articleId, Dictionary<int, CArticle> articlesDict)
        {
            CArticle article;
            // The id is used only as the dictionary key here; the new object itself is not given
            // it.
            if (!articlesDict.TryGetValue(articleId, out article))
            {
                article = new CArticle();
                // Only a newly created article is marked unread; a reused one keeps its read
                // state.
                article.IsUnread = true;
                articlesDict[articleId] = article;
            }
            return article;
        }

        /// <summary>
        /// The newest page replaces the list; an older page is appended, skipping ids already held.
        /// </summary>
        private ObservableCollection<CArticle> UpdateArticles(ObservableCollection<CArticle> articles, string lastKey, bool isGetLatest)
        {
            if (isGetLatest)
            {
                Articles = articles;
            }
            else
            {
                foreach (CArticle article in articles)
                {
                    // Skips ids already in the list, with a linear search for each new article.
                    if (!Articles.Any(a => a.ArticleId == article.ArticleId))
                    {
                        Articles.Add(article);
                    }
                }
            }
            // The key is replaced on both paths, so the next older page continues from this
            // response.
            LastKey = lastKey;
            UpdateArticleList();
            return Articles;
        }

        // Articlesを2件ずつの行に並べてArticleListを更新する
        public void UpdateArticleList()
        {
            var articleList = new ObservableCollection<CArticleForList>();
            // Steps two at a time; an odd count leaves a blank CArticle on the right. For example,
            // five articles give the rows (0,1), (2,3) and (4, blank).
            for (int i = 0; i < Articles.Count; i += 2)
            {
                CArticle rArticle = (i + 1 < Articles.Count) ? Articles[i + 1] : new CArticle();
                articleList.Add(new CArticleForList() { LArticle = Articles[i], RArticle = rArticle });
            }
            // A new collection is assigned each time instead of being edited in place.
            ArticleList = articleList;
        }

        public int GetUnreadCount()
        {
            return Articles.Count(a => a.IsUnread);
        }
    }
}
