/*
 * Defines the contract for an object that holds one service's blog articles, split into one CBlogs
 * collection per blog category, plus a dictionary of articles keyed by article id. Property-change
 * notifications let bound views refresh. GetBlogs fetches one class and theme. GetBlogArticleList
 * turns a class into a bindable list. GetBlogArticleWithBlogArticleId looks an article up by id,
 * and ToggleBlogsFavoriteOnOff changes whether an article is in the favorite collection. The
 * per-category update times and the unread total are marked JsonIgnore, which tells
 * Newtonsoft.Json to leave them out of serialized data.
 */
using FenmeTra;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICBlogArticles : INotifyPropertyChanged
    {
        int ServiceId { get; set; }  // サービスID
        /// <summary>
        /// Its key and value types match the dictionary parameter of
        /// ICBlogs.UpdateArticlesWithBlogsGetRes.
        /// </summary>
        Dictionary<int, CBlogArticle> BlogArticlesDict { get; set; }        // 一般ブログ(CBlogArticle)コレクションのディクショナリ (Key=BlogArticleId)

        CBlogs BlogsFavorite { get; set; }  // おすすめブログ(CBlogs)
        CBlogs BlogsNormal { get; set; }  // 一般ブログ(CBlogs)
        CBlogs BlogsLorlezoOfficialBlog { get; set; }        // 公式ブログ(CBlogs)
        CBlogs BlogsCydefenShinjuku { get; set; }        // 新宿ブログ(CBlogs)
        CBlogs BlogsCydefenMachida { get; set; }  // 町田ブログ(CBlogs)
        CBlogs BlogsLorlezoBuyerSelect { get; set; }  // バイヤーセレクトブログ(CBlogs)
        CBlogs BlogsLorlezoHandMade { get; set; }  // 手作り応援ブログ(CBlogs)
        CBlogs BlogsLorlezoNews { get; set; }        // お知らせブログ(CBlogs)
        CBlogs BlogsLorrotixOfficialBlog { get; set; }  // ブランド公式ブログ(CBlogs)
        CBlogs BlogsLorrotixCollection { get; set; }        // ブランドのおすすめ商品ブログ(CBlogs)
        CBlogs BlogsLorrotixNews { get; set; }  // ブランドからのお知らせブログ(CBlogs)
        CBlogs BlogsLorrotixLabo { get; set; }        // ブランド研究所ブログ(CBlogs)

        /// <summary>
        /// Each LastUpdateTime property pairs with the CBlogs property of the same suffix.
        /// BlogsFavorite and BlogsNormal are the exceptions: BlogsNormal has one, and BlogsFavorite
        /// has none. Being nullable, each can hold no time at all.
        /// </summary>
        [JsonIgnore]
        DateTime? LastUpdateTimeBlogsNormal { get; set; }     // BlogsNormal:最終更新日時(アプリ内データの最終取得結果日時)
        [JsonIgnore]
        DateTime? LastUpdateTimeBlogsLorlezoOfficialBlog { get; set; }     // BlogsLorlezoOfficialBlog::最終更新日時(アプリ内データの最終取得結果日時)
        [JsonIgnore]
        DateTime? LastUpdateTimeBlogsCydefenShinjuku { get; set; }     // BlogsCydefenShinjuku:最終更新日時(アプリ内データの最終取得結果日時)
        [JsonIgnore]
        DateTime? LastUpdateTimeBlogsCydefenMachida { get; set; }     // BlogsCydefenMachida:最終更新日時(アプリ内データの最終取得結果日時)
        [JsonIgnore]
        DateTime? LastUpdateTimeBlogsLorlezoBuyerSelect { get; set; }     // BlogsLorlezoBuyerSelect:最終更新日時(アプリ内データの最終取得結果日時)
        [JsonIgnore]
        DateTime? LastUpdateTimeBlogsLorlezoHandMade { get; set; }     // BlogsLorlezoHandMade:最終更新日時(アプリ内データの最終取得結果日時)
        [JsonIgnore]
        DateTime? LastUpdateTimeBlogsLorlezoNews { get; set; }     // BlogsLorlezoNews:最終更新日時(アプリ内データの最終取得結果日時)
        [JsonIgnore]
        DateTime? LastUpdateTimeBlogsLorrotixOfficialBlog { get; set; }     // BlogsLorrotixOfficialBlog:最終更新日時(アプリ内データの最終取得結果日時)
        [JsonIgnore]
        DateTime? LastUpdateTimeBlogsLorrotixCollection { get; set; }     // BlogsLorrotixCollection:最終更新日時(アプリ内データの最終取得結果日時)
        [JsonIgnore]
        DateTime? LastUpdateTimeBlogsLorrotixNews { get; set; }     // BlogsLorrotixNews:最終更新日時(アプリ内データの最終取得結果日時)
        [JsonIgnore]
        DateTime? LastUpdateTimeBlogsLorrotixLabo { get; set; }     // BlogsLorrotixLabo:最終更新日時(アプリ内データの最終取得結果日時)

        /// <summary>
        /// Get-only, so callers read the total but cannot assign it. ICBlogs.GetUnreadCount gives
        /// the same kind of count for a single collection.
        /// </summary>
        [JsonIgnoreAttribute]
        int BlogsUnreadCount { get; }  // 未読総数

        /// <summary>
        /// Returns a Task, so callers await the Result. isGetLatest has the same name as the flag
        /// taken by ICBlogs.UpdateArticlesWithBlogsGetRes.
        /// </summary>
        Task<Result> GetBlogs(BlogArticleClass blogArticleClass, string blogTheme, bool isGetLatest);  // 選択クラス、テーマ別のブログを取得する
        /// <summary>
        /// isFavorite picks the favorite list or the ordinary list for the given class. The result
        /// is an ObservableCollection, so a view can bind to it directly.
        /// </summary>
        ObservableCollection<CBlogArticleForList> GetBlogArticleList(BlogArticleClass blogArticleClass, bool isFavorite);  // 選択クラス、テーマ別のブログ記事リストを取得する
        CBlogArticle GetBlogArticleWithBlogArticleId(int blogArticleId);  // ブログ記事IDから記事情報を取得する
        /// <summary>
        /// Takes the article object itself rather than its id.
        /// </summary>
        void ToggleBlogsFavoriteOnOff(CBlogArticle article);  // 「おすすめ」ブログON/OFF切替
    }

}
