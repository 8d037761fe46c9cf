/*
 * Describes the article shape shared by news and coupon entries. Part of it is plain data fields
 * read from JSON with Json.NET. The rest is members marked JsonIgnore that carry view state: image
 * sources, grid row heights, display texts and coupon timer values. The interface extends
 * INotifyPropertyChanged, so bound views rely on implementations raising change events. Three void
 * methods let callers update the current clock, the favorite flag and coupon-usage state.
 */
using MideVo.Utilities;
using MideVo.Views.Controls;
using FenmeTra;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Common;
using Prism.Mvvm;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Numerics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MideVo.Models
{
    public interface ICArticle : INotifyPropertyChanged
    {
        int ArticleId { get; set; }
        string ArticleFilename { get; set; }
        string Title { get; set; }
        string EyeCatchImage { get; set; }
        DisplayShopMode DisplayShopMode { get; set; }
        string LeadText { get; set; }
        List<CouponType> CouponTypes { get; set; }
        IsDisplayPrice IsDisplayPrice { get; set; }
        int Price { get; set; }
        int PrePrice { get; set; }
        IsTaxInclude IsTaxInclude { get; set; }
        string CouponSubtitle { get; set; }
        /// <summary>
        /// Expire is nullable and ReleaseAt is not, so an article can lack an expiry but always
        /// carries a release time.
        /// </summary>
        DateTime? Expire { get; set; }
        DateTime ReleaseAt { get; set; }
        string ShopName { get; set; }
        string ShopInfo1 { get; set; }
        string ShopInfo2 { get; set; }
        string ShopInfo3 { get; set; }
        /// <summary>
        /// Coupon availability is a start time, a selection type and an acceptance time. The two
        /// times are nullable but the selection type is not.
        /// </summary>
        DateTime? CouponAvailabilityStartAt { get; set; }
        CouponAvailabilitySelectType CouponAvailabilitySelectType { get; set; }
        DateTime? AcceptTime { get; set; }
        int ServiceId { get; set; }
        int ShopCategoryId { get; set; }
        int ShopId { get; set; }
        ArticleTargetType ArticleTargetType { get; set; }
        string WebUrl { get; set; }
        string WebEyeCatchUrl { get; set; }
        string Body { get; set; }
        ArticleRange ArticleRange { get; set; }
        string CouponDesc { get; set; }
        IsUseButton IsUseButton { get; set; }
        string HowToUse { get; set; }
        BarcodeType BarcodeType { get; set; }
        string RegiBarcode { get; set; }
        string CautionText { get; set; }
        /// <summary>
        /// The fields prefixed Couponb form a separate coupon layout: an image with its width and
        /// height, two text lines, an hour value, POS and EC codes, and a condition text.
        /// </summary>
        string CouponbImage { get; set; }
        int CouponbImageWidth { get; set; }
        int CouponbImageHeight { get; set; }
        string CouponbText1 { get; set; }
        string CouponbText2 { get; set; }
        int CouponbSaleHour { get; set; }
        string CouponbPosCode { get; set; }
        string CouponbEcCode { get; set; }
        string CouponbCond { get; set; }
        string ServiceNameAndShopName { get; set; }
        string LogoImageFilename { get; set; }
        string BannerImageFilename { get; set; }
        bool IsUnread { get; set; }
        bool IsFavorite { get; set; }
        /// <summary>
        /// There are two independent used flags. The interface does not tie them together, so code
        /// that marks a coupon as used has to choose which one it sets.
        /// </summary>
        bool IsCouponAlreadyUsed { get; set; }
        bool IsCouponAlreadyUsed2 { get; set; }
        bool IsCouponAlreadyExpired { get; set; }
        /// <summary>
        /// From here most members are marked JsonIgnore, the Json.NET attribute for leaving a
        /// member out of serialization.
        /// </summary>
        [JsonIgnore] bool IsCouponBeforeAvailabileDate { get; }
        /// <summary>
        /// CouponTimerCount and CouponTimerDisplayText are both settable on their own, and nothing
        /// in the interface keeps them in step.
        /// </summary>
        [JsonIgnore] int CouponTimerCount { get; set; }
        [JsonIgnore] string CouponTimerDisplayText { get; set; }
        [JsonIgnore] DateTime? Now { get; set; }
        [JsonIgnore] DateTime? NowJpn { get; set; }
        [JsonIgnore] string NowJpnText { get; set; }
        [JsonIgnore] DateTime? ReleaseAtJpn { get; }
        [JsonIgnore] DateTime? ExpireJpn { get; }
        [JsonIgnore] string ExpireText { get; }
        [JsonIgnore] string ExpireTextTypeB { get; }
        [JsonIgnore] bool IsVisibleOtherText01 { get; set; }
        /// <summary>
        /// GridLength members give XAML rows their heights from article data. The get-only ones
        /// cannot be set by callers.
        /// </summary>
        [JsonIgnore] GridLength HeightOtherText01 { get; set; }
        [JsonIgnore] DateTime? AcceptTimeJpn { get; }
        [JsonIgnore] bool IsLoading { get; set; }
        [JsonIgnore] ImageSource EyeCatchImageSource { get; set; }
        [JsonIgnore] int ImageViewHeight { get; }
        [JsonIgnore] ImageSource NewIconSource { get; set; }
        [JsonIgnore] ImageSource FavoriteIconSource { get; set; }
        [JsonIgnore] ImageSource FavoriteIconSourceWithCircle { get; set; }
        [JsonIgnore] ImageSource LogoImageSource { get; set; }
        [JsonIgnore] ImageSource BannerImageSource { get; set; }
        [JsonIgnore] GridLength GridHeightSubtitleLabelInListView { get; }
        [JsonIgnore] GridLength GridHeightPriceLabelInListView { get; }
        [JsonIgnore] GridLength GridHeightCouponTypes { get; }
        [JsonIgnore] GridLength GridHeightCouponTypesLine0 { get; }
        [JsonIgnore] GridLength GridHeightCouponTypesLine1 { get; }
        [JsonIgnore] string CouponOtherShopMessage { get; }
        [JsonIgnore] GridLength GridHeightCouponShopInfo { get; }
        [JsonIgnore] GridLength GridHeightNewsShopInfo { get; }
        [JsonIgnore] List<ImageSource> CouponTypeImages { get; }

        /// <summary>
        /// IsAcceptUseCoupon is the only member in this block without JsonIgnore. The tap flag,
        /// LorlezoCouponType and the visibility flags below it are all kept out of JSON.
        /// </summary>
        bool IsAcceptUseCoupon { get; set; }
        [JsonIgnore] bool IsTappedUseCoupon { get; set; }
        [JsonIgnore] LorlezoCouponType LorlezoCouponType { get; set; }
        [JsonIgnore] bool IsSaleCoupon { get; }
        [JsonIgnore] bool IsOnetimeCoupon { get; }
        [JsonIgnore] bool IsVisiblePosCouponInfo { get; }
        [JsonIgnore] bool IsVisibleEcCouponInfo { get; }
        [JsonIgnore] bool IsVisibleSaleCouponTimerA { get; set; }
        [JsonIgnore] bool IsVisibleSaleCouponTimerB { get; set; }
        [JsonIgnore] string CouponUseAttentionText { get; }
        [JsonIgnore] string AcceptCouponTimeText { get; set; }
        [JsonIgnore] DateTime ExpiredCouponTime { get; }
        [JsonIgnore] string ExpiredCouponTimeText { get; set; }
        [JsonIgnore] string CouponUsageShopText { get; }
        /// <summary>
        /// All three methods return void and take no callback, so callers see any effect only
        /// through this object's properties and change events.
        /// </summary>
        void UpdateNowCountUp();
        void UpdateIsFavorite(bool isFavorite);
        void UpdateCouponUsageInfo();
    }
}
