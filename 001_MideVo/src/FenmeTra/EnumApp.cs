/*
 * Four enums whose members each carry a Display(Name) attribute with the Japanese label for that
 * value; only AppTypeForService defines a member for 0.
 */
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
    public enum AppTypeForService
    {
        [Display(Name = "物理カードのみ")]
        None = 0,
        [Display(Name = "標準アプリ")]
        StandardApp = 1,
        [Display(Name = "専用アプリ")]
        SpecialApp = 2,
        /// <summary>
        /// Both is 3, the bitwise OR of StandardApp (1) and SpecialApp (2), although the enum has
        /// no Flags attribute.
        /// </summary>
        [Display(Name = "標準＋専用アプリ")]
        Both = 3,
    }

    public enum AppMajorVersion
    {
        [Display(Name = "V1")]
        V1 = 1,
        [Display(Name = "V2")]
        V2 = 2
    }

    public enum ArticleExpireSpecifiedMethod
    {
        [Display(Name = "日数")]
        Days = 1,
        [Display(Name = "日付")]
        OnlyDate = 2,
        [Display(Name = "日付＋時刻")]
        DateAndTime = 3
    }

    public enum ArticleMediumClassification
    {
        [Display(Name = "ニュース")]
        News = 1,
        [Display(Name = "クーポン")]
        Coupon = 2,
        [Display(Name = "ポップアップ")]
        Popup = 3
    }
}
