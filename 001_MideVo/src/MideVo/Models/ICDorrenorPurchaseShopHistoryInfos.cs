/*
 * Describes one in-store receipt: shop, time, slip type and number, totals, points and product
 * lines. JsonIgnore members add a Japan-time value, display strings and HasValue flags for the
 * list and detail screens.
 */
using FenmeTra;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace MideVo.Models
{

    // ---------------------------
    public interface ICDorrenorPurchaseShopHistoryInfos : INotifyPropertyChanged
    {
        string SrcKeys { get; set; } //元データキー（異常時表示用）
        string ShopName { get; set; } //店舗名
        DateTime PurcheseAt { get; set; } //購入日時（JST時刻)
        int TrnMode { get; set; } //伝票区分（ 1:通常 2:返品 ）
        string Receipt { get; set; } //伝票番号（頭１桁はTrnMode(返品かどうか))
        /// <summary>
        /// For a receipt with three product lines, ItemTotal is 3, the same as the number of
        /// PurchaseDetails entries when the data agrees.
        /// </summary>
        int ItemTotal { get; set; } //商品点数（２行以降の掲示用配列の要素数と等しい）
        int Reduction { get; set; } //値引込合計
        int AmountWotax { get; set; } //税抜金額
        int AmountIntax { get; set; } //税込金額
        int UsePoint { get; set; } //使用ポイント
        /// <summary>
        /// Worked example: AmountIntax 5,500 and UsePoint 500 give AmountPay 5,000.
        /// </summary>
        int AmountPay { get; set; } //請求金額（AmountIntax - UsePoint）

        ObservableCollection<CDorrenorPurchaseShopHistoryDetail> PurchaseDetails { get; set; } // 購入履歴一覧DBレコードの商品単位の明細

        /// <summary>
        /// Nullable although PurcheseAt is not, so the conversion is allowed to yield no value.
        /// </summary>
        [JsonIgnore]
        DateTime? PurcheseAtJpn { get; } // PurcheseAt を日本時間に変換した値

        [JsonIgnore]
        string DateOnView { get; set; }                      // 購入日時(View表示用)
        [JsonIgnore]
        string DateOnDetailView { get; set; }                // 詳細画面用: 購入日時の表示文字列
        [JsonIgnore]
        string ShopNameOnDetailView { get; set; }            // 詳細画面用: 店舗名の表示文字列
        [JsonIgnore]
        string HistoryTitleOnDetailView { get; set; }        // 詳細画面用: Detail画面の明細セクションのヘッダ部の表示文字列
        /// <summary>
        /// Six HasValue flags match the six amounts from ItemTotal to AmountPay. They are settable
        /// view state marked JsonIgnore.
        /// </summary>
        [JsonIgnore]
        bool HasValueItemTotal { get; set; }        // 詳細画面用: ItemTotalに保存値があるかどうか
        [JsonIgnore]
        bool HasValueReduction { get; set; }        // 詳細画面用: Reductionに保存値があるかどうか
        [JsonIgnore]
        bool HasValueAmountWotax { get; set; }      // 詳細画面用: AmountWotaxに保存値があるかどうか
        [JsonIgnore]
        bool HasValueAmountIntax { get; set; }      // 詳細画面用: AmountIntaxに保存値があるかどうか
        [JsonIgnore]
        bool HasValueUsePoint { get; set; }         // 詳細画面用: UsePointに保存値があるかどうか
        [JsonIgnore]
        bool HasValueAmountPay { get; set; }        // 詳細画面用: AmountPayに保存値があるかどうか

    }
}
