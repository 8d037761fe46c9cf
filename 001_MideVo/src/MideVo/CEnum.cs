/*
 * Declares the app's enumerations: app identifiers, article menu categories, coupon kinds, special
 * service IDs and an int-backed on/off flag. Members outside Flg carry a Display attribute whose
 * Name holds the Japanese label shown for that value.
 */
using System.ComponentModel.DataAnnotations;

namespace MideVo
{
    /// <summary>
    /// アプリID
    /// </summary>
    public enum AppId
    {
        [Display(Name = "標準アプリ")] Normal = 1,
        [Display(Name = "telvavo（手芸）")] AppLorlezo = 2,
        [Display(Name = "telvavo（下着）")] AppLorrotix = 3,
        [Display(Name = "サンプル喫茶（専用）")] AppCompo1 = 4,
    }

    /// <summary>
    /// 記事抽出種別（メニュー項目名）
    /// </summary>
    public enum MenuCategoryType
    {
        /// <summary>
        /// News categories take 0 to 4 and service categories take 5 to 8, so all nine values are
        /// distinct within the one enum.
        /// </summary>
        [Display(Name = "新着（全て）")] NewlyALL = 0,
        [Display(Name = "新着（グルメ）")] NewlyGourmet = 1,
        [Display(Name = "新着（ショップ）")] NewlyShop = 2,
        [Display(Name = "新着（サービス）")] NewlyService = 3,
        [Display(Name = "新着（お気に入り）")] NewlyFav = 4,

        [Display(Name = "サービス（全て）")] ServiceAll = 5,
        [Display(Name = "サービス（フォローショップ）")] ServiceFollowShop = 6,
        [Display(Name = "サービス（フォローカテゴリ）")] ServiceFollowCategory = 7,
        [Display(Name = "サービス（お気に入り）")] ServiceFav = 8,
    }

    /// <summary>
    /// telvavo　　クーポン種別
    /// </summary>
    public enum LorlezoCouponType
    {
		/// <summary>
		/// Unknown is 0, so default(LorlezoCouponType) and any field of this type that is never
		/// assigned read as Unknown.
		/// </summary>
		[Display(Name = "不明")] Unknown = 0,
		[Display(Name = "1回のみ利用可クーポン")] OnetimeOnly = 1,
        [Display(Name = "セールクーポン")] SaleOnly = 2,
        [Display(Name = "EC用クーポン")] EcOnly = 3,
        /// <summary>
        /// The combined kinds are separate sequential members, not bit flags: OnetimeAndEc is 4,
        /// while OnetimeOnly | EcOnly is 1 | 3 = 3, so test these values by equality.
        /// </summary>
        [Display(Name = "1回のみ利用可クーポン＋EC用クーポン")] OnetimeAndEc = 4,
		[Display(Name = "セールクーポン＋EC用クーポン")] SaleAndEc = 5,
    }

    /// <summary>
    /// template = 2 の場合の特殊サービスの ID
    /// </summary>
    public enum SpecialServiceId
    {
        [Display(Name = "標準")] Normal = 0,
        [Display(Name = "telvavo（手芸・下着）")] ServiceLorlezo = 1,
        [Display(Name = "サンプル喫茶（専用）")] ServiceCompo = 2,
    }

    /// <summary>
    /// オン・オフのフラグ (IsFollow など int で持つ値)
    /// </summary>
    public enum Flg
    {
        /// <summary>
        /// Off is 0, the value an int field holds before anything is assigned.
        /// </summary>
        Off = 0,
        On = 1,
    }


}
