/*
 * Describes a navigable screen. Its type, name, URI and external-browser flag are plain data,
 * while the tab, menu and arrow flags and image names are marked JsonIgnore and set at run time.
 * IsSameScreenWithOther compares against another CScreen, so callers can match screens without
 * relying on reference equality.
 */
using FenmeTra;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace MideVo.Models
{
    // ---------------------------
    public interface ICScreen : INotifyPropertyChanged
    {
        ScreenType ScreenType { get; set; }  // 画面連結区分 内部用
        string ScreenName { get; set; }  // 画面名
        string Uri { get; set; }  // URI
        IsExternalBrowser IsExternalBrowser { get; set; }  // 外部ブラウザフラグ
        [JsonIgnore]
        bool ForTabEtc { get; set; }  // Tab表示用のScreen選択に使用 内部用  ※設定ファイルに値を持っていないため値はこのタイミングでは不定
        [JsonIgnore]
        bool ForSetting { get; set; }  // その他画面でのScreen設定に使用 内部用  ※設定ファイルに値を持っていないため値はこのタイミングでは不定
        [JsonIgnore]
        bool TabSelected { get; set; }  // Tabで選択する場合true 内部用  ※設定ファイルに値を持っていないため値はこのタイミングでは不定
        [JsonIgnore]
        string TabImageFileName { get; set; }  // Tab表示画像ファイル名 内部用  ※設定ファイルに値を持っていないため値はこのタイミングでは不定
        [JsonIgnore]
        string MenuImageFileName { get; set; }  // Menu表示画像ファイル名 内部用  ※設定ファイルに値を持っていないため値はこのタイミングでは不定
        [JsonIgnore]
        bool IsVisibleArrow { get; set; }  // 右側に矢じり画像(img_arrow.png)を表示する場合true

        bool IsSameScreenWithOther(CScreen otherScreen);  // 指定したCScreenオブジェクトと同じかどうかを判定する
    }

}
