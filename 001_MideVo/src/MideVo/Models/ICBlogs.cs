/*
 * Describes one blog category: the article collection, a separate display list and a paging key.
 * UpdateArticlesWithBlogsGetRes merges an API response into Articles and returns it. ArticleList
 * is its own settable collection, so it shows new articles only after UpdateArticleList rebuilds
 * it.
 */
using FenmeTra;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICBlogs : INotifyPropertyChanged
    {
        string LastKey { get; set; }                // 最終キー
        ObservableCollection<CBlogArticle> Articles { get; set; }      // ブログ記事データオブジェクトのリスト
        ObservableCollection<CBlogArticleForList> ArticleList { get; set; }      // ブログ記事一覧用のブログ記事データオブジェクトのリスト

        ObservableCollection<CBlogArticle> UpdateArticlesWithBlogsGetRes(CBlogsGetRes response, bool isGetLatest, Dictionary<int, CBlogArticle> ArticlesDict);  // APIへ問い合わせて受け取った応答結果からArticlesを更新する
        void UpdateArticleList();  // Articlesを並べ替えてArticleListを更新する
        int GetUnreadCount();      // 未読の記事数を取得する
    }

}
