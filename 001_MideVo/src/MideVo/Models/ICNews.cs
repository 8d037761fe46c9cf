/*
 * Holds news articles with a paging key and a separate display list. Two update methods take
 * public or member-only news responses and return the updated Articles. ArticleList shows new
 * articles only after UpdateArticleList rebuilds it.
 */
using FenmeTra;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICNews : INotifyPropertyChanged
    {
        string LastKey { get; set; }                // 最終キー
        ObservableCollection<CArticle> Articles { get; set; }      // お知らせ記事データオブジェクトのリスト
        ObservableCollection<CArticleForList> ArticleList { get; set; }      // お知らせ記事一覧用のお知らせ記事データオブジェクトのリスト

        ObservableCollection<CArticle> UpdateArticlesWithPublicNewsGetRes(CPublicNewsGetRes response, bool isGetLatest, Dictionary<int, CArticle> ArticlesDict);  // APIへ問い合わせて受け取った公開お知らせ一覧応答結果から一般お知らせリストを作る
        ObservableCollection<CArticle> UpdateArticlesWithNewsGetRes(CNewsGetRes response, bool isGetLatest, Dictionary<int, CArticle> ArticlesDict);  // APIへ問い合わせて受け取った会員限定お知らせ一覧応答結果から一般お知らせリストを作る
        void UpdateArticleList();  // Articlesを並べ替えてArticleListを更新する
        int GetUnreadCount();      // 未読の記事数を取得する
    }

}
