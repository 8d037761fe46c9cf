/*
 * Describes one product line of an in-store purchase with count, length and pre-tax amount. It
 * also has a count display string and a linked CLorlezoGoods record, both marked JsonIgnore.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICDorrenorPurchaseShopHistoryDetail : INotifyPropertyChanged
    {
        string SrcKeys { get; set; } //元データキー（異常時表示用）
        int DetailNumber { get; set; } //明細番号
        string ItemCode { get; set; } //商品コード
        string ItemName { get; set; } //商品名称
        string MakerColor { get; set; } //色
        string MakerSize { get; set; } //サイズ
        int ItemCount { get; set; } //数量
        double ItemMeter { get; set; } //長さ
        int DetailWotax { get; set; } //税抜金額

        [JsonIgnore]
        string ItemCountOnDetailView { get; set; }                      // 商品明細数: 詳細画面の明細セクション中の表示文字列

        /// <summary>
        /// Marked JsonIgnore and settable, so the product record is attached at run time, matched
        /// by ItemCode, rather than read with the line.
        /// </summary>
        [JsonIgnore]
        CLorlezoGoods Goods {get; set;} // ItemCodeに対応する商品情報

    }

}
