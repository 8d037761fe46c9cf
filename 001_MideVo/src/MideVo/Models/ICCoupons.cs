/*
 * Holds a coupon article collection with a paging key. It has two update methods, one for public
 * coupon responses and one for member-only responses. Both take the same isGetLatest flag and
 * id-keyed dictionary and return the updated collection.
 */
using FenmeTra;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICCoupons : INotifyPropertyChanged
    {
        string LastKey { get; set; }                // 最終キー
        ObservableCollection<CArticle> Articles { get; set; }      // クーポン記事データオブジェクトのリスト

        ObservableCollection<CArticle> UpdateArticlesWithPublicCouponsGetRes(CPublicCouponsGetRes response, bool isGetLatest, Dictionary<int, CArticle> ArticlesDict);  // APIへ問い合わせて受け取った公開クーポン一覧応答結果から一般クーポンリストを作る
        ObservableCollection<CArticle> UpdateArticlesWithCouponsGetRes(CCouponsGetRes response, bool isGetLatest, Dictionary<int, CArticle> ArticlesDict);  // APIへ問い合わせて受け取った会員限定クーポン一覧応答結果から一般クーポンリストを作る
        int GetUnreadCount();      // 未読の記事数を取得する
    }

}
