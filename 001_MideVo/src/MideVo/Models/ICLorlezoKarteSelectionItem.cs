/*
 * One row in a size picker: the size, two extra columns of text, a selected flag and its
 * check-mark image.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using Xamarin.Forms;

namespace MideVo.Models
{

    // ---------------------------
    public interface ICLorlezoKarteSelectionItem : INotifyPropertyChanged
    {
        string Size { get; set; }  // サイズの選択肢
        /// <summary>
        /// Info0 and Info1 are named for their position, not their content, so their meaning
        /// depends on the table that fills them.
        /// </summary>
        string Info0 { get; set; } // 横位置0に表示する情報
        string Info1 { get; set; } // 横位置1に表示する情報
        bool IsSelected { get; set; }  // チェックマーク表示 true:表示する
        ImageSource CheckMark { get; set; }         // 選択項目チェックマーク
    }

}
