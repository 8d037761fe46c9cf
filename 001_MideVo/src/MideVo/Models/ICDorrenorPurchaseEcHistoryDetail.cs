/*
 * Describes one product line of an online order: code, name, two variations, quantity and length,
 * unit price, subtotal and page link. It also has three display strings marked JsonIgnore.
 */
using FenmeTra;
using Newtonsoft.Json;
using System.ComponentModel;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICDorrenorPurchaseEcHistoryDetail : INotifyPropertyChanged
    {

        string Goods { get; set; } // 商品コード
        string Name { get; set; } // 商品名
        string VariationName1 { get; set; } // バリエーションコード１
        string VariationName2 { get; set; } // バリエーションコード２
        int Qty { get; set; } // 購入数
        /// <summary>
        /// Length is carried twice, in metres as a double and in centimetres as an int. Setting one
        /// does not, by this contract, change the other.
        /// </summary>
        double LengthM { get; set; } // 購入length(m)
        int LengthCm { get; set; } // 購入length(cm)
        int InputQty { get; set; } // ご入力いただいた数値
        string LengthMultiplyQty { get; set; } // 出力時の購入数計算式
        int Price { get; set; } // 商品の単価
        int Amt { get; set; } // 小計
        string GoodsPath { get; set; } // 商品ページURL


        /// <summary>
        /// The OnView strings are settable rather than computed, so something must assign them
        /// before a view shows them.
        /// </summary>
        [JsonIgnore]
        string QtyOnView { get; set; }                // 購入数(View表示用)
        [JsonIgnore]
        string VariationName1OnView { get; set; }     // カラー(View表示用)
        [JsonIgnore]
        string VariationName2OnView { get; set; }     // サイズ(View表示用)

    }
}
