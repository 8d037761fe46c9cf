/*
 * Holds one input field of a form: its kind, title, description, required flag, up to ten choice
 * labels and grid row. It also holds the user's answers as four text values, a list of integers
 * and a display string. Field definitions arrive either from server JSON through UpdateWithJson or
 * from another CSchema through UpdateSchemaInfo, which also sets the row and fills gender labels.
 * The answer methods turn date and prefecture input into both the integer list and the shown text,
 * and UpdateAnswerstext joins the chosen choice labels. ValidateRequired checks the stored answers
 * according to the field kind.
 */
using System;
using System.Collections.Generic;
using Prism.Mvvm;
using FenmeTra;
using Xamarin.Forms;

// フォーム用データのスキーマクラス

namespace MideVo.Models
{
    public class CSchema : BindableBase, ICSchema
    {
        private FieldTarget _fieldTarget;      // フィールド種別
        public FieldTarget FieldTarget
        {
            get { return _fieldTarget; }
            set { SetProperty(ref _fieldTarget, value); }
        }
        private string _fieldTitle;    // フィールドタイトル
        public string FieldTitle
        {
            get { return _fieldTitle; }
            set { SetProperty(ref _fieldTitle, value); }
        }
        private string _fieldDescription;  // フィールド説明
        public string FieldDescription
        {
            get { return _fieldDescription; }
            set { SetProperty(ref _fieldDescription, value); }
        }
        private IsRequired _isRequired;    // 必須かどうか
        public IsRequired IsRequired
        {
            get { return _isRequired; }
            set { SetProperty(ref _isRequired, value); }
        }
        /// <summary>
        /// Unused choices stay empty strings by default. If an index points at one,
        /// UpdateAnswerstext appends nothing visible for it.
        /// </summary>
        private string _choice1 = "";  // 選択肢 他に選択肢がなき場合は""
        public string Choice1
        {
            get { return _choice1; }
            set { SetProperty(ref _choice1, value); }
        }
        private string _choice2 = "";
        public string Choice2
        {
            get { return _choice2; }
            set { SetProperty(ref _choice2, value); }
        }
        private string _choice3 = "";
        public string Choice3
        {
            get { return _choice3; }
            set { SetProperty(ref _choice3, value); }
        }
        private string _choice4 = "";
        public string Choice4
        {
            get { return _choice4; }
            set { SetProperty(ref _choice4, value); }
        }
        private string _choice5 = "";
        public string Choice5
        {
            get { return _choice5; }
            set { SetProperty(ref _choice5, value); }
        }
        private string _choice6 = "";
        public string Choice6
        {
            get { return _choice6; }
            set { SetProperty(ref _choice6, value); }
        }
        private string _choice7 = "";
        public string Choice7
        {
            get { return _choice7; }
            set { SetProperty(ref _choice7, value); }
        }
        private string _choice8 = "";
        public string Choice8
        {
            get { return _choice8; }
            set { SetProperty(ref _choice8, value); }
        }
        private string _choice9 = "";
        public string Choice9
        {
            get { return _choice9; }
            set { SetProperty(ref _choice9, value); }
        }
        private string _choice10 = "";
        public string Choice10
        {
            get { return _choice10; }
            set { SetProperty(ref _choice10, value); }
        }
        private int _gridRow;       // どの行に配置するか
        public int GridRow
        {
            get { return _gridRow; }
            set { SetProperty(ref _gridRow, value); }
        }
        /// <summary>
        /// Computed on each read from IsRequired, with no stored field. Xamarin's implicit
        /// conversion turns the file name string into an ImageSource.
        /// </summary>
        public ImageSource RequiredImageSource     // 必須かどうかの画像
        {
            get
            {
                if (this.IsRequired == IsRequired.Required) 
                {
                    return "required_yes.png";
                }
                return "required_no.png";
            }
        }
        // ユーザ入力値を保持する変数
        private string _answerText0 = "";
        /// <summary>
        /// AnswerText0 to AnswerText3 hold free text. The Name check in ValidateRequired needs all
        /// four filled, while every other text check reads AnswerText0 only.
        /// </summary>
        public string AnswerText0
        {
            get { return _answerText0; }
            set { SetProperty(ref _answerText0, value); }
        }
        private string _AnswerText1 = "";
        public string AnswerText1
        {
            get { return _AnswerText1; }
            set { SetProperty(ref _AnswerText1, value); }
        }
        private string _AnswerText2 = "";
        public string AnswerText2
        {
            get { return _AnswerText2; }
            set { SetProperty(ref _AnswerText2, value); }
        }
        private string _AnswerText3 = "";
        public string AnswerText3
        {
            get { return _AnswerText3; }
            set { SetProperty(ref _AnswerText3, value); }
        }
        // ユーザが選択した選択肢を保持する変数
        private List<int> _answers = new List<int>();    // ユーザが選択した選択肢のIndex（0..)
        /// <summary>
        /// The meaning depends on FieldTarget: choice indexes for selection fields, a list index
        /// for Pref, and [year, month, day] with 0 for unused parts for the date fields.
        /// </summary>
        public List<int> Answers
        {
            get { return _answers; }
            // Replacing the list raises a change notification, but adding to or sorting the
            // existing list does not. The date and prefecture methods assign a new list each time.
            set { SetProperty(ref _answers, value); }
        }
        // ユーザ入力値（表示用）を保持する変数
        private string _answersText = "";
        /// <summary>
        /// Built by UpdateAnswerstext from Answers and the choice labels, one label per line.
        /// </summary>
        public string AnswersText
        {
            get { return _answersText; }
            set { SetProperty(ref _answersText, value); }
        }

        // コンストラクタ
        public CSchema()
        {
        }

        // スキーマ一覧取得の返信のデータで更新
        public void UpdateWithJson(FenmeTra.SchemaJson json)
        {
            // Copies only the field definition. GridRow, the answer texts, Answers and AnswersText
            // keep their current values, and no gender labels are filled here.
            this.FieldTarget = json.FieldTarget;
            this.FieldTitle = json.FieldTitle;
            this.FieldDescription = json.FieldDescription;
            this.IsRequired = json.IsRequired;
            this.Choice1 = json.Choice1;
            this.Choice2 = json.Choice2;
            this.Choice3 = json.Choice3;
            this.Choice4 = json.Choice4;
            this.Choice5 = json.Choice5;
            this.Choice6 = json.Choice6;
            this.Choice7 = json.Choice7;
            this.Choice8 = json.Choice8;
            this.Choice9 = json.Choice9;
            this.Choice10 = json.Choice10;
        }
        // ユーザ入力時の表示をスキーマ一覧取得の返信のデータで更新
        public void UpdateSchemaInfo(int sortGridRow, CSchema schema)
        {
            // Same copy as UpdateWithJson, but taken from another CSchema and also setting the
            // row; the other schema's answers are not copied.
            this.GridRow = sortGridRow;
            this.FieldTarget = schema.FieldTarget;
            this.FieldTitle = schema.FieldTitle;
            this.FieldDescription = schema.FieldDescription;
            this.IsRequired = schema.IsRequired;
            this.Choice1 = schema.Choice1;
            this.Choice2 = schema.Choice2;
            this.Choice3 = schema.Choice3;
            this.Choice4 = schema.Choice4;
            this.Choice5 = schema.Choice5;
            this.Choice6 = schema.Choice6;
            this.Choice7 = schema.Choice7;
            this.Choice8 = schema.Choice8;
            this.Choice9 = schema.Choice9;
            this.Choice10 = schema.Choice10;

            // 性別の場合は選択肢を設定
            if (FieldTarget.Gender == this.FieldTarget)
            {
                // For gender, server choices that are empty get the fixed labels, and choices
                // the server did fill are kept. For example, Choice1 null
                // becomes "未選択".
                this.Choice1 = string.IsNullOrEmpty(Choice1) ? "未選択" : Choice1;
                this.Choice2 = string.IsNullOrEmpty(Choice2) ? "男性" : Choice2;
                this.Choice3 = string.IsNullOrEmpty(Choice3) ? "女性" : Choice3;
            }
        }

        // ユーザ入力値（表示用）を保持する変数を構成
        public void UpdateAnswerstext()
        {
            // Sorting changes the Answers list in place, so the stored indexes stay ascending
            // after this call. For example, Answers [2, 0] becomes [0, 2] and the text becomes
            // Choice1, a line break, then Choice3.
            string strAns = "";
            // 選択肢のIndexを昇順にソート
            Answers.Sort(delegate (int a, int b) { return a.CompareTo(b); });

            for (int jj = 0, jjMax = Answers.Count; jj < jjMax; jj++)
            {
                // 選択されたIndexに対応する選択肢を追加
                // 最後の要素の後には改行は追加しない
                switch (Answers[jj])
                {
                    // Index n maps to the label numbered n+1. An index outside 0 to 9 adds no
                    // label, yet the line break after it is still added.
                    case 0:
                        strAns += Choice1;
                        break;
                    case 1:
                        strAns += Choice2;
                        break;
                    case 2:
                        strAns += Choice3;
                        break;
                    case 3:
                        strAns += Choice4;
                        break;
                    case 4:
                        strAns += Choice5;
                        break;
                    case 5:
                        strAns += Choice6;
                        break;
                    case 6:
                        strAns += Choice7;
                        break;
                    case 7:
                        strAns += Choice8;
                        break;
                    case 8:
                        strAns += Choice9;
                        break;
                    case 9:
                        strAns += Choice10;
                        break;
                }
                // True for every element except the last, so lines are joined without a trailing
                // break; empty Answers yields an empty string.
                if (jjMax > jj + 1)
                {
                    strAns += "\n";
                }
            }
            // 変更時と変更前で差があるとき
            if (AnswersText != strAns)
            {
                AnswersText = strAns;
            }
        }
        // ユーザが入力した西暦、月もしくは西暦、月、日を保持する変数を構成
        public void UpdateAnswersWithDateYMD(int year, int month, int day)
        {
            // 誕生年月
            if (FieldTarget == FieldTarget.BirthMonth)
            {
                // Any value of 0 or below counts as not entered and is stored as [0,0,0]; that
                // list is not empty, but ValidateRequired treats a zero year as not entered.
                if ((year <= 0) || (month <= 0))
                {
                    // 未入力
                    Answers = new List<int> { 0, 0, 0 };
                    // AnswerText0 is cleared too, so a previously shown date disappears once
                    // either part is reset.
                    AnswerText0 = "";
                }
                else
                {
                    // 入力済
                    Answers = new List<int> { year, month, 0 };
                    // For year 1990 and month 5, Answers becomes [1990, 5, 0] and the text becomes
                    // "1990 年 5 月".
                    AnswerText0 = "" + year + " 年 " + month + " 月";
                }
            }
            // 誕生年月日
            else if (FieldTarget == FieldTarget.Birthday)
            {
                // A day of 0 or below also counts as not entered for Birthday. Field kinds other
                // than the two date kinds skip both branches and leave Answers and AnswerText0
                // unchanged.
                if ((year <= 0) || (month <= 0) || (day <= 0))
                {
                    // 未入力
                    Answers = new List<int> { 0, 0, 0 };
                    AnswerText0 = "";
                }
                else
                {
                    // 入力済
                    Answers = new List<int> { year, month, day };
                    AnswerText0 = "" + year + " 年 " + month + " 月" + day + " 日";
                }

            }
        }
        // ユーザが入力した都道府県を保持する変数を構成
        // 入力すべき都道府県リストはサーバから取得した都道府県リストを使う
        public void UpdateAnswersWithSelectedPref(string selectedPref, List<string> prefList)
        {
            // Nothing changes when selectedPref is absent from prefList, so an earlier selection
            // is kept. The stored index is the first position of the name: list [A, B, C] with B
            // selected gives Answers [1] and AnswerText0 B.
            if (prefList.Contains(selectedPref))
            {
                int indexSelectedPref = prefList.IndexOf(selectedPref);
                Answers = new List<int> { indexSelectedPref };
                AnswerText0 = selectedPref;
            }
        }


        // ユーザ入力値が適切か否かを返す（現在は常にtrue）
        public bool ValidateInputValue()
        {
            // Every call returns true, so ValidateRequired is the only check in this class that
            // can report a problem.
            return true;
        }
        // ユーザが必須項目をすべて入力したかどうかを調べて結果を返す
        public bool ValidateRequired()
        {
            // A field not marked Required passes whatever its answers.
            if (IsRequired != IsRequired.Required)
            {
                return true;
            }
            bool result = false;
            switch (FieldTarget)
            {
                case FieldTarget.Name:
                    var isStr0 = string.IsNullOrEmpty(AnswerText0);
                    var isStr1 = string.IsNullOrEmpty(AnswerText1);
                    var isStr2 = string.IsNullOrEmpty(AnswerText2);
                    var isStr3 = string.IsNullOrEmpty(AnswerText3);
                    // Name needs all four text parts filled; one empty part fails the whole field.
                    if ((isStr0 == false) && (isStr1 == false) && (isStr2 == false) && (isStr3 == false))
                    {
                        result = true;
                    }
                    break;
                case FieldTarget.Gender:
                    // Gender passes once any choice index is stored, the first choice included.
                    if (Answers.Count > 0)
                    {
                        result = true;
                    }
                    break;
                case FieldTarget.BirthMonth:
                    // The first entry is the year, so only a stored positive year passes. Birthday
                    // is checked the same way, without looking at month or day.
                    if ((Answers.Count > 0) && (Answers[0] > 0))
                    {
                        result = true;
                    }
                    break;
                case FieldTarget.Birthday:
                    if ((Answers.Count > 0) && (Answers[0] > 0))
                    {
                        result = true;
                    }
                    break;
                case FieldTarget.Pref:
                    // Pref passes once UpdateAnswersWithSelectedPref has stored an index.
                    if (Answers.Count > 0)
                    {
                        result = true;
                    }
                    break;
                case FieldTarget.Address:
                    // Address needs both a non-empty Answers list and text in AnswerText0.
                    if ((Answers.Count > 0) && (string.IsNullOrEmpty(AnswerText0) == false))
                    {
                        result = true;
                    }
                    break;
                case FieldTarget.Tel:
                    // Tel and MailAddress only need some text; its format is not checked here.
                    if (string.IsNullOrEmpty(AnswerText0) == false)
                    {
                        result = true;
                    }
                    break;
                case FieldTarget.MailAddress:
                    if (string.IsNullOrEmpty(AnswerText0) == false)
                    {
                        result = true;
                    }
                    break;
                case FieldTarget.GeneralPurpose1:
                case FieldTarget.GeneralPurpose2:
                case FieldTarget.GeneralPurpose3:
                case FieldTarget.GeneralPurpose4:
                case FieldTarget.GeneralPurpose5:
                case FieldTarget.GeneralPurpose6:
                case FieldTarget.GeneralPurpose7:
                case FieldTarget.GeneralPurpose8:
                case FieldTarget.GeneralPurpose9:
                case FieldTarget.GeneralPurpose10:
                    // The ten general purpose fields are checked like Tel, on AnswerText0 alone.
                    if (string.IsNullOrEmpty(AnswerText0) == false)
                    {
                        result = true;
                    }
                    break;
                case FieldTarget.SingleSelectionItem1:
                case FieldTarget.SingleSelectionItem2:
                case FieldTarget.SingleSelectionItem3:
                case FieldTarget.SingleSelectionItem4:
                case FieldTarget.SingleSelectionItem5:
                case FieldTarget.SingleSelectionItem6:
                case FieldTarget.SingleSelectionItem7:
                case FieldTarget.SingleSelectionItem8:
                case FieldTarget.SingleSelectionItem9:
                case FieldTarget.SingleSelectionItem10:
                    // Single selection fields only need at least one stored index; the index value
                    // itself is not checked. Multiple selection fields below use the same test.
                    if (Answers.Count > 0)
                    {
                        result = true;
                    }
                    break;
                case FieldTarget.MultipleItem1:
                case FieldTarget.MultipleItem2:
                case FieldTarget.MultipleItem3:
                case FieldTarget.MultipleItem4:
                case FieldTarget.MultipleItem5:
                case FieldTarget.MultipleItem6:
                case FieldTarget.MultipleItem7:
                case FieldTarget.MultipleItem8:
                case FieldTarget.MultipleItem9:
                case FieldTarget.MultipleItem10:
                    if (Answers.Count > 0)
                    {
                        result = true;
                    }
                    break;
                default:
                    // Any FieldTarget value not listed above counts as filled.
                    result = true;
                    break;
            }
            return result;
        }


    }
}
