/*
 * Describes a product for list views: code, name, image file, price and page link, browsing and
 * favorite flags, and display text and image sources marked JsonIgnore.
 */
using FenmeTra;
using Newtonsoft.Json;
using System.ComponentModel;
using Xamarin.Forms;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICLorlezoGoods : INotifyPropertyChanged
    {
        string Goods { get; set; } // 商品コード
        string Name { get; set; } // 商品名
        string Src_s { get; set; } // 画像のファイル名
        string Length_multiply_qty { get; set; } // 長さ(メートル時)
        /// <summary>
        /// A double, while the purchase detail prices are ints. PriceOnView is its get-only text
        /// form.
        /// </summary>
        double Original_price { get; set; } // 単価
        string Goods_path { get; set; } // 商品ページのURL

        bool IsHistory { get; set; } // 閲覧したかどうか(閲覧時にtrueになる）
        bool IsFavorite { get; set; } // お気に入りかどうか
        /// <summary>
        /// A string, so if values are compared as strings, 10 sorts before 9 unless they are
        /// padded.
        /// </summary>
        string FavSortNum { get; set; } // お気に入り並び用番号


        [JsonIgnore]
        string GoodsOnView { get; }  // Goodsの表示用テキスト
        [JsonIgnore]
        string PriceOnView { get; }  // Original_priceの表示用テキスト
        [JsonIgnore]
        ImageSource PhotoImageSource { get; set; }  // 商品の画像
        [JsonIgnore]
        ImageSource FavoriteIconSource { get; set; }  // お気に入りアイコン

    }

}
