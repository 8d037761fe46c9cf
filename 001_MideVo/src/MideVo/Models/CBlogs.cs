using FenmeTra;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace MideVo.Models
{
    /// <summary>
    /// One blog list (an article class, or the favourites); paging and the shared dictionary work as
    /// in CNews.
    /// </summary>
    public class CBlogs : BindableBase, ICBlogs
    {
        private string _lastKey = "";
        public string LastKey { get { return _lastKey; } set { SetProperty(ref _lastKey, value); } }
        private ObservableCollection<CBlogArticle> _articles = new ObservableCollection<CBlogArticle>();
        public ObservableCollection<CBlogArticle> Articles { get { return _articles; } set { SetProperty(ref _articles, value); } }
        private ObservableCollection<CBlogArticleForList> _articleList = new ObservableCollection<CBlogArticleForList>();
        public ObservableCollection<CBlogArticleForList> ArticleList { get { return _articleList; } set { SetProperty(ref _articleList, value); } }

        public CBlogs()
        {
        }

        /// <summary>
        /// Ids already in ArticlesDict reuse the same object, so a refresh updates that article in
        /// every list holding it. Only ids not yet in the dictionary start as unread. A null
        /// Articles counts as an empty page.
        /// </summary>
        public ObservableCollection<CBlogArticle> UpdateArticlesWithBlogsGetRes(CBlogsGetRes response, bool isGetLatest, Dictionary<int, CBlogArticle> ArticlesDict)
        {
            var articles = new ObservableCollection<CBlogArticle>();
            foreach (CBlogArticleRes res in response.Articles ?? new List<CBlogArticleRes>())
            {
                CBlogArticle article;
                if (!ArticlesDict.TryGetValue(res.BlogArticleId, out article))
                {
                    article = new CBlogArticle();
                    article.IsUnread = true;
                    ArticlesDict[res.BlogArticleId] = article;
                }
                article.UpdateWithJson(res);
                // Not awaited: the loop and the list update go on while the image loads, and the
                // image arrives later through binding.
                article.UpdateImageAsync();
                articles.Add(article);
            }
            if (isGetLatest)
            {
                // A reload replaces the list. A further page only appends ids not yet shown, so a
                // repeated page adds nothing.
                Articles = articles;
            }
            else
            {
                foreach (CBlogArticle article in articles)
                {
                    if (!Articles.Any(a => a.BlogArticleId == article.BlogArticleId))
                    {
                        Articles.Add(article);
                    }
                }
            }
            LastKey = response.LastKey;
            UpdateArticleList();
            return Articles;
        }

        // Articlesを2件ずつの行に並べてArticleListを更新する
        public void UpdateArticleList()
        {
            var articleList = new ObservableCollection<CBlogArticleForList>();
            for (int i = 0; i < Articles.Count; i += 2)
            {
                // An odd count pads the last row with a hidden placeholder. Five articles give
                // three rows, the third with only a left cell.
                CBlogArticle rArticle = (i + 1 < Articles.Count) ? Articles[i + 1] : new CBlogArticle() { IsVisibleCell = false };
                articleList.Add(new CBlogArticleForList() { LArticle = Articles[i], RArticle = rArticle });
            }
            ArticleList = articleList;
        }

        public int GetUnreadCount()
        {
            // Counts only the articles in this list, not the whole shared dictionary.
            return Articles.Count(a => a.IsUnread);
        }
    }
}
