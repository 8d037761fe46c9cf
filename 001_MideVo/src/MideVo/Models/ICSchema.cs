/*
 * Defines one survey question for the join screens: field number, title, hint, required flag and
 * up to ten choices. It also holds answer lists and display texts for the article-linked join
 * screen. UpdateSchemaInfo takes a grid row and another CSchema, and UpdateAnswerstext builds the
 * answer text for layout.
 */
using FenmeTra;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;

namespace MideVo.Models
{

    // ---------------------------
    public interface ICSchema : INotifyPropertyChanged
    {
        /// <summary>
        /// By the range in its comment, 60 is the last choice field and 61 the first free-text
        /// field.
        /// </summary>
        FieldTarget FieldTarget { get; set; }  // フィールド番号 1:選択1 ～ 60:選択60, 61:自由1 ～ 70:自由10
        string FieldTitle { get; set; }  // 設問・項目名
        string FieldDescription { get; set; }  // ヒント情報
        IsRequired IsRequired { get; set; }  // 必須フラグ
        string Choice1 { get; set; }  // 選択肢
        string Choice2 { get; set; }  // 選択肢
        string Choice3 { get; set; }  // 選択肢
        string Choice4 { get; set; }  // 選択肢
        string Choice5 { get; set; }  // 選択肢
        string Choice6 { get; set; }  // 選択肢
        string Choice7 { get; set; }  // 選択肢
        string Choice8 { get; set; }  // 選択肢
        string Choice9 { get; set; }  // 選択肢
        string Choice10 { get; set; }  // 選択肢
        int GridRow { get; set; }  // 動的に生成したgridの行目となる値 ※入会画面では個別に作らずgridに追加するだけなので0に固定する、記事付随入会画面のみ使用する

        string AnswerText0 { get; set; }  // 記事付随入会画面のcheckboxすべてに画面表示用
        string AnswerText1 { get; set; }  // 記事付随入会画面のcheckboxのうち回答があるものに画面表示用
        string AnswerText2 { get; set; }  // 記事付随入会画面のradiobuttonに画面表示用
        string AnswerText3 { get; set; }  // 記事付随入会画面の自由記述欄に画面表示用
        List<int> Answers { get; set; }    // 回答リスト
        string AnswersText { get; set; }   // Answersをテキスト表示するための回答テキスト

        /// <summary>
        /// Get-only and marked JsonIgnore, so the implementation supplies the image for the
        /// required mark.
        /// </summary>
        [JsonIgnore]
        ImageSource RequiredImageSource { get; }                 // 必須フラグ:表示内容

        void UpdateSchemaInfo(int sortGridRow, CSchema schema);  // 動的に生成したgridの行目に合わせて必要な情報を更新する

        /// <summary>
        /// AnswersText is a settable string that does not follow Answers by itself, so this must be
        /// called after Answers changes.
        /// </summary>
        void UpdateAnswerstext();  // 記事付随入会画面の回答をレイアウトに表示するための回答テキストを作る
    }

}
