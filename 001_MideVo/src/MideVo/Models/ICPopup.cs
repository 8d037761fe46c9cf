/*
 * Describes one popup article with display limits and read tracking. Expiry, display count, read
 * count and last shown date are plain data, while the loaded image source is marked JsonIgnore.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using System;
using Xamarin.Forms;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICPopup : INotifyPropertyChanged
    {
        int ArticleId { get; set; }        // 記事ID
        DateTime Expire { get; set; }       // ページ表示期限
        string PopupTapUri { get; set; }      // 次画面URI
        int PopupCount { get; set; }       // 表示回数
        string PopupImage { get; set; }      // ファイル名
        int ServiceId { get; set; }        // サービスID
        int ReadCount { get; set; }        // 既読回数

        DateTime LastReadDate { get; set; }     // 前回ポップアップ最終表示日

        [JsonIgnore]
        ImageSource PopupImageSource { get; set; }  // 画像リソース
    }
}
