/*
 * Describes one online order in purchase history: ids, the order date and optional status dates,
 * money amounts, payment and shipping notes, and per-product detail lines. Each of the eight
 * stored dates has a get-only Jpn counterpart. Settable display strings and HasValue flags feed
 * the list and detail screens. All Jpn, OnView and HasValue members are marked JsonIgnore.
 */
using FenmeTra;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICDorrenorPurchaseEcHistoryInfos : INotifyPropertyChanged
    {
        string OrderId { get; set; } // ECのオーダーID
        string Customer3 { get; set; } // 会員カード番号
        /// <summary>
        /// OrderDt is the only non-nullable date, so every order carries one; the other seven dates
        /// can be null.
        /// </summary>
        DateTime OrderDt { get; set; } // ECの注文日(ISO8601)
        DateTime? VerifyDt { get; set; } // ECの支払確定日(ISO8601)
        DateTime? RshipDt { get; set; } // ECの発送準備日(ISO8601)
        DateTime? ShipDt { get; set; } // ECの出荷日(ISO8601)
        DateTime? CancelDt { get; set; } // ECの取消日(ISO8601)
        DateTime? ReturnDt { get; set; } // ECの返品日(ISO8601)
        /// <summary>
        /// The amounts are ints, and an int cannot be null, so a missing amount and zero look alike
        /// without the matching HasValue flag below.
        /// </summary>
        int Subtotal { get; set; } // ECの外税をのぞく値段
        int Postage { get; set; } // ECの送料
        int Charge { get; set; } // ECの手数料
        int CouponDiscount { get; set; } // クーポン利用額
        int PointOut { get; set; } // ポイント利用額
        int PromotionDiscount { get; set; } // 特別割引の割引額
        int Total { get; set; } // 合計値段
        string Method { get; set; } // 支払方法
        string TimeSpec { get; set; } // 出荷時指定
        string Comment { get; set; } // 出荷時コメント
        /// <summary>
        /// String1 to String4 are free text whose meaning is not fixed here.
        /// </summary>
        string String1 { get; set; } // 文字列1
        string String2 { get; set; } // 文字列2
        string String3 { get; set; } // 文字列3
        string String4 { get; set; } // 文字列4
        string StoreAcceptance { get; set; } // 店頭取引結果
        string AcceptanceStatus { get; set; } // 受入状況
        DateTime? StoreArrivalDt { get; set; } // 店着予定日(ISO8601)
        DateTime? StoreDeliveryDt { get; set; } // 店舗配達日(ISO8601)



        ObservableCollection<CDorrenorPurchaseEcHistoryDetail> PurchaseDetails { get; set; } // ECの商品単位の明細

        /// <summary>
        /// OrderDtJpn is nullable although OrderDt is not, so the conversion is allowed to yield no
        /// value.
        /// </summary>
        [JsonIgnore]
        DateTime? OrderDtJpn { get; }    // 注文日の日本時間(DateTime値)
        [JsonIgnore]
        DateTime? VerifyDtJpn { get; }    // 支払確定日の日本時間(DateTime値)
        [JsonIgnore]
        DateTime? RshipDtJpn { get; }    // 発送準備日の日本時間(DateTime値)
        [JsonIgnore]
        DateTime? ShipDtJpn { get; }    // 出荷日の日本時間(DateTime値)
        [JsonIgnore]
        DateTime? CancelDtJpn { get; }    // 取消日の日本時間(DateTime値)
        [JsonIgnore]
        DateTime? ReturnDtJpn { get; }    // 返品日の日本時間(DateTime値)
        [JsonIgnore]
        DateTime? StoreArrivalDtJpn { get; }    // 店着予定日の日本時間(DateTime値)
        [JsonIgnore]
        DateTime? StoreDeliveryDtJpn { get; }    // 配達日の日本時間(DateTime値)



        /// <summary>
        /// These display strings are settable, not computed, so they must be assigned before the
        /// list or detail view shows them.
        /// </summary>
        [JsonIgnore]
        string DateOnView { get; set; }                      // 購入日時(View表示用)
        [JsonIgnore]
        string StatusOnView { get; set; }                    // 購入状態(View表示用)
        [JsonIgnore]
        string HistoryTitleOnDetailView { get; set; }        // 詳細画面用: Detail画面の明細セクションのヘッダ部の表示文字列
        [JsonIgnore]
        string OrderIdOnDetailView { get; set; }             // 詳細画面用: 伝票番号（表示文字列）
        [JsonIgnore]
        string OrderDateOnDetailView { get; set; }           // 詳細画面用: 注文日（表示文字列）
        [JsonIgnore]
        string ShipDateOnDetailView { get; set; }            // 詳細画面用: 出荷日（表示文字列）
        /// <summary>
        /// Each of the seven int amounts, Subtotal through Total, has a matching HasValue flag.
        /// </summary>
        [JsonIgnore]
        bool HasValueSubtotal { get; set; }                  // 詳細画面用: Subtotalに保存値があるかどうか
        [JsonIgnore]
        bool HasValuePostage { get; set; }                     // 詳細画面用: Postageに保存値があるかどうか
        [JsonIgnore]
        bool HasValueCharge { get; set; }                      // 詳細画面用: Chargeに保存値があるかどうか
        [JsonIgnore]
        bool HasValueCouponDiscount { get; set; }              // 詳細画面用: CouponDiscountに保存値があるかどうか
        [JsonIgnore]
        bool HasValuePromotionDiscount { get; set; }           // 詳細画面用: PromotionDiscountに保存値があるかどうか
        [JsonIgnore]
        bool HasValuePointOut { get; set; }                   // 詳細画面用: PointOutに保存値があるかどうか
        [JsonIgnore]
        bool HasValueTotal { get; set; }                      // 詳細画面用: Totalに保存値があるかどうか

    }
}
