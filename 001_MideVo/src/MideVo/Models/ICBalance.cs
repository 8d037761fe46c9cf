/*
 * Describes point-balance data for the membership screens. ICBalance is one balance entry: an
 * amount, a point name, an expiry and an expiry type. ICBalanceInfo gathers total balance, current
 * rank, rank-up and rank-keep thresholds and point types. It also carries many JsonIgnore strings,
 * lists and flags laid out for views and popups. Its one method, GetBalanceInfo, fills it
 * asynchronously for a service ID and RankType and reports the outcome as a Result.
 */
using MideVo.Utilities;
using FenmeTra;
using Prism.Common;
using Prism.Mvvm;
using Prism.Navigation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Models
{
    public interface ICBalance : INotifyPropertyChanged
    {

        /// <summary>
        /// Expire is nullable, so ExpireJpn and ExpireText have to cope with an entry that has no
        /// expiry.
        /// </summary>
        DateTime? Expire { get; set; }
        int Balance { get; set; }
        string PointName { get; set; }
        ExpireType ExpireType { get; set; }

        [JsonIgnore] DateTime? ExpireJpn { get; }
        [JsonIgnore] string ExpireText { get; }
    }

    public interface ICBalanceInfo : INotifyPropertyChanged
    {
        // -----------------------------------------------------------------

        int TotalBalance { get; set; }
        /// <summary>
        /// Rank is held as a number, with RankName as its label.
        /// </summary>
        int Rank { get; set; }
        string RankName { get; set; }
        /// <summary>
        /// The Disc figures come as a triple of points, amount and operation count. The
        /// RankupPoint/Amount/OperationCount and KeepPoint/Amount/OperationCount fields repeat the
        /// same triple.
        /// </summary>
        int DiscTotalPoint { get; set; }
        int DiscTotalAmount { get; set; }
        int DiscOperationCount { get; set; }
        DateTime? DiscExpire { get; set; }
        int PrevTotalAmount { get; set; }
        int RankupPoint { get; set; }
        int RankupAmount { get; set; }
        int RankupOperationCount { get; set; }
        int KeepPoint { get; set; }
        int KeepAmount { get; set; }
        int KeepOperationCount { get; set; }
        DateTime? FirstComingAt { get; set; }

        List<CPointType> PointTypes { get; set; }

        /// <summary>
        /// The year and month of the last update are stored as strings. LatestDiscExprireCheckDate
        /// is a non-nullable DateTime, so it always holds some date.
        /// </summary>
        string LastUpdateYear { get; set; }
        string LastUpdateMonth { get; set; }
        DateTime LatestDiscExprireCheckDate { get; set; }

        // -----------------------------------------------------------------
        [JsonIgnore] DateTime? DiscExpireJpn { get; }
        /// <summary>
        /// ダイコク版の有効期限
        /// </summary>
        [JsonIgnore] string ExpireOnView { get; set; }
        //ダイコク版ポイント獲得グラフタイトル
        [JsonIgnore] string GraphTitle { get; set; }
        //オカダヤ版ポイント獲得グラフタイトル
        [JsonIgnore] string GraphTitleForLorlezo { get; set; }
        //オカダヤ版ポイント獲得グラフタイトル(なし）
        [JsonIgnore] string NoGraphTitleForLorlezo { get; set; }
        //ポイント獲得グラフタイトル非表示
        [JsonIgnore] bool IsVisibleGraphTitle { get; set; }
        //ポイント獲得グラフタイトル非表示(ポイント獲得表示行の前の行)
        [JsonIgnore] bool IsVisibleNoGraphTitle0 { get; set; }
        //ポイント獲得グラフタイトル非表示(ポイント獲得表示行の後の行)
        [JsonIgnore] bool IsVisibleNoGraphTitle1 { get; set; }
        //telvavo　期限切れ
        [JsonIgnore] bool IsLorlezoExpired { get; }
        //telvavo　保証期限切れ
        [JsonIgnore] bool IsLorlezoWarrantyExpired { get; }
        //telvavo　保証有効期限
        [JsonIgnore] DateTime? DiscWarrantyExpire { get; }


        /// <summary>
        /// ダイコク版　ランクアップに必要な：金額の文字表示用
        /// </summary>
        [JsonIgnore] string RankupNessesaryOnView { get; set; }
        /// <summary>
        /// ダイコク版　現在：金額　の文字表示用
        /// </summary>
        [JsonIgnore] string RankupDiscTotalOnView { get; set; }
        /// <summary>
        /// ダイコク版　ランクアップまで：金額 の文字表示用
        /// </summary>
        [JsonIgnore] string RankupNextOnView { get; set; }
        /// <summary>
        /// ダイコク版　前年購入金額
        /// </summary>
        [JsonIgnore] string RankupPrevTotalAmountOnView { get; set; }
        /// <summary>
        /// ダイコク版　値 ポイント加算
        /// </summary>
        [JsonIgnore] int TotalValue { get; set; }
        /// <summary>
        /// ダイコク版　最大値 ポイント加算
        /// </summary>
        [JsonIgnore] int MaxValue { get; set; }
        /// <summary>
        /// ダイコク版　ポイント獲得　　未演算ポイントの表示
        /// </summary>
        [JsonIgnore] List<CBalance> DetailList { get; set; }
        /// <summary>
        /// オカダヤ版　ポイント獲得　　未演算ポイントの表示
        /// </summary>
        [JsonIgnore] List<CPointType> DetailList2 { get; set; }
        /// <summary>
        /// ダイコク版　有効ポイント
        /// </summary>
        [JsonIgnore] int TotalPointOnView { get; set; }

        /// <summary>
        /// ダイコク版　ポイントの有効期限　ポップアップの表示
        /// </summary>
        [JsonIgnore] string ExpireDetailOnPopup { get; set; }
        /// <summary>
        /// ダイコク版　ランクアップ年間購入金額　ポップアップの表示
        /// </summary>
        [JsonIgnore] string RankupDiscTotalOnPopup { get; set; }
        /// <summary>
        ///ポイントの表示ルール ダイコク版　ポップアップの表示
        /// </summary>
        [JsonIgnore] string RuleTextOnPopup { get; set; }

        //オカダヤアプリ　ランク説明にクーポン条件の対象外を表示

        [JsonIgnore] string LorlezoRankListA { get; set; }

        /// <summary>
        /// LorlezoRankListA to LorlezoRankListC are three independent settable strings, each kept
        /// out of JSON.
        /// </summary>
        [JsonIgnore] string LorlezoRankListB { get; set; }

        [JsonIgnore] string LorlezoRankListC { get; set; }

        /// <summary>
        /// GetBalanceInfo is the only method on either interface. It runs asynchronously and takes
        /// the service ID and a RankType.
        /// </summary>
        Task<Result> GetBalanceInfo(int serviceId, RankType rankType);
    }
}
