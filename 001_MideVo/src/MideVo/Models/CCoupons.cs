using FenmeTra;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace MideVo.Models
{
    /// <summary>
    /// One coupon list. Paging and the shared ArticlesDict work as in CNews; the coupon lists bind
    /// CArticle directly, so there are no list rows.
    /// </summary>
    public class CCoupons : BindableBase, ICCoupons
    {
        private string _lastKey = "";
        public string LastKey { get { return _lastKey; } set { SetProperty(ref _lastKey, value); } }
        private ObservableCollection<CArticle> _articles = new ObservableCollection<CArticle>();
        public ObservableCollection<CArticle> Articles { get { return _articles; } set { SetProperty(ref _articles, value); } }

        public CCoupons()
        {
        }

        /// <summary>
        /// The public-coupon and coupon responses differ only in item type. Both go through
        /// CNews.GetOrAddArticle, so an id seen in another list is the same object there.
        /// </summary>
        public ObservableCollection<CArticle> UpdateArticlesWithPublicCouponsGetRes(CPublicCouponsGetRes response, bool isGetLatest, Dictionary<int, CArticle> ArticlesDict)
        {
            var articles = new ObservableCollection<CArticle>();
            // A null Articles counts as an empty page, which still updates LastKey.
            foreach (CPublicArticleRes res in response.Articles ?? new List<CPublicArticleRes>())
            {
                CArticle article = CNews.GetOrAddArticle(res.ArticleId, ArticlesDict);
                article.UpdateWithJson(res);
                article.UpdateImageSource();
                articles.Add(article);
            }
            return UpdateArticles(articles, response.LastKey, isGetLatest);
        }

        public ObservableCollection<CArticle> UpdateArticlesWithCouponsGetRes(CCouponsGetRes response, bool isGetLatest, Dictionary<int, CArticle> ArticlesDict)
        {
            var articles = new ObservableCollection<CArticle>();
            foreach (CArticleRes res in response.Articles ?? new List<CArticleRes>())
            {
                CArticle article = CNews.GetOrAddArticle(res.ArticleId, ArticlesDict);
                article.UpdateWithJson(res);
                article.UpdateImageSource();
                articles.Add(article);
            }
            return UpdateArticles(articles, response.LastKey, isGetLatest);
        }

        /// <summary>
        /// A reload replaces the list. A further page appends, in server order, only ids not yet
        /// present.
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
                    if (!Articles.Any(a => a.ArticleId == article.ArticleId))
                    {
                        Articles.Add(article);
                    }
                }
            }
            // LastKey is taken from every response, even an empty page.
            LastKey = lastKey;
            return Articles;
        }

        public int GetUnreadCount()
        {
            return Articles.Count(a => a.IsUnread);
        }
    }
}
