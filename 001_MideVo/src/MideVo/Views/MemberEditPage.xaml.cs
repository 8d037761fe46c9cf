/*
 * Holds two types: a page whose constructor loads its XAML and hides the navigation bar on
 * Android, and a DataTemplateSelector that maps each CSchema form item to one of eight settable
 * DataTemplate properties. The selector looks at only FieldTitle and FieldTarget, first the title,
 * then named targets, then two numeric ranges of targets.
 */
using FenmeTra;
using MideVo.Models;
using Xamarin.Forms;

namespace MideVo.Views
{
    public partial class MemberEditPage : ContentPage
    {
        public MemberEditPage()
        {
            InitializeComponent();

            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
        }
    }

    /// <summary>
    /// 入会フォームの項目（CSchema）ごとの入力欄。サービスのフォームにない項目（タイトルなし）と
    /// 管理者項目は表示しない。
    /// </summary>
    public class MemberEditSchemaTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NoneTemplate { get; set; }
        public DataTemplate NameTemplate { get; set; }
        public DataTemplate TextTemplate { get; set; }
        public DataTemplate SelectionTemplate { get; set; }
        public DataTemplate BirthMonthTemplate { get; set; }
        public DataTemplate BirthdayTemplate { get; set; }
        public DataTemplate PrefTemplate { get; set; }
        public DataTemplate AddressTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The cast throws InvalidCastException when an item is not a CSchema, so every item
            // the selector sees must be one.
            var schema = (CSchema)item;
            var fieldTarget = schema.FieldTarget;
            // The title check runs before the target switch, so a null FieldTitle gives
            // NoneTemplate even for a Name or Address target.
            if (schema.FieldTitle == null)
            {
                return NoneTemplate;
            }
            switch (fieldTarget)
            {
                case FieldTarget.Name:
                    return NameTemplate;
                case FieldTarget.Gender:
                    return SelectionTemplate;
                case FieldTarget.BirthMonth:
                    return BirthMonthTemplate;
                case FieldTarget.Birthday:
                    return BirthdayTemplate;
                case FieldTarget.Pref:
                    return PrefTemplate;
                case FieldTarget.Address:
                    return AddressTemplate;
            }
            // 電話番号・メールアドレス・汎用項目1〜10
            if (FieldTarget.Tel <= fieldTarget && fieldTarget <= FieldTarget.GeneralPurpose10)
            {
                return TextTemplate;
            }
            // 単一選択1〜10・複数選択1〜10
            if (FieldTarget.SingleSelectionItem1 <= fieldTarget && fieldTarget <= FieldTarget.MultipleItem10)
            {
                return SelectionTemplate;
            }
            return NoneTemplate;
        }
    }
}
