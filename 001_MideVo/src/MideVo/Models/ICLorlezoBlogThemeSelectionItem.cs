/*
 * A selectable blog theme row with a title, a selected flag and a check-mark image. IsSelected and
 * CheckMark are separate settable properties, so setting one does not by this contract change the
 * other.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using Xamarin.Forms;

namespace MideVo.Models
{

    // ---------------------------
    public interface ICLorlezoBlogThemeSelectionItem : INotifyPropertyChanged
    {
        string ThemeTitle { get; set; }  // お好みのブログジャンルの選択肢:ジャンル名
        bool IsSelected { get; set; }  // チェックマーク表示 true:表示する
        ImageSource CheckMark { get; set; }         // バイヤーセレクトチェック項目チェックマーク
    }

}
