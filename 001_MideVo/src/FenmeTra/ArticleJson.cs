/*
 * Describe the two article detail JSON files. The news shape carries the article, shop and body
 * fields, and the coupon shape inherits it and adds the price, usage and coupon-B fields.
 * CArticle.GetNewsDetail and GetCouponDetail cast the download to one of these shapes. The
 * matching UpdateWithJson then copies every field, and the coupon overload runs the news overload
 * first.
 */
using System;
using System.Collections.Generic;

namespace FenmeTra
{
    //====================================================
    // 記事詳細JSON (S3: ArticleFilename)
    //====================================================

    /// <summary>
    /// News detail. It carries the whole article, because a push opens it by file name alone.
    /// </summary>
    public class ArticleNewsJson
    {
        public int ArticleId { get; set; }
        public int ServiceId { get; set; }
        public int ShopCategoryId { get; set; }
        public int ShopId { get; set; }
        public ArticleTargetType ArticleTargetType { get; set; }
        public ArticleRange ArticleRange { get; set; }
        public string Title { get; set; }
        public string EyeCatchImage { get; set; }
        public DisplayShopMode DisplayShopMode { get; set; }
        public string LeadText { get; set; }
        /// <summary>
        /// Read as UTC; CArticle adds a fixed 9 hours to this value and to Expire for its display
        /// texts.
        /// </summary>
        public DateTime ReleaseAt { get; set; }
        /// <summary>
        /// Null means no expiry: CArticle then shows no end date and never marks the coupon expired
        /// by time.
        /// </summary>
        public DateTime? Expire { get; set; }
        public string ShopName { get; set; }
        public string ShopInfo1 { get; set; }
        public string ShopInfo2 { get; set; }
        public string ShopInfo3 { get; set; }
        public string ServiceNameAndShopName { get; set; }
        public string LogoImageFilename { get; set; }
        public string BannerImageFilename { get; set; }
        // 本文:WebUrlがあればWebページ、なければBody(HTML)を表示
        public string WebUrl { get; set; }
        public string WebEyeCatchUrl { get; set; }
        public string Body { get; set; }
    }

    /// <summary>
    /// Coupon detail: the news fields plus the coupon ones.
    /// </summary>
    public class ArticleCouponJson : ArticleNewsJson
    {
        /// <summary>
        /// May be null in the file; CArticle stores an empty list in its place.
        /// </summary>
        public List<CouponType> CouponTypes { get; set; }
        public IsDisplayPrice IsDisplayPrice { get; set; }
        public int Price { get; set; }
        public int PrePrice { get; set; }
        public IsTaxInclude IsTaxInclude { get; set; }
        public string CouponSubtitle { get; set; }
        public string CouponDesc { get; set; }
        public IsUseButton IsUseButton { get; set; }
        public string HowToUse { get; set; }
        public BarcodeType BarcodeType { get; set; }
        public string CautionText { get; set; }
        public string CouponbImage { get; set; }
        /// <summary>
        /// A width of 0 or less makes CArticle draw the image as a square as wide as the display.
        /// </summary>
        public int CouponbImageWidth { get; set; }
        public int CouponbImageHeight { get; set; }
        public string CouponbText1 { get; set; }
        public string CouponbText2 { get; set; }
        // 初回利用からの利用可能時間(時間)
        public int CouponbSaleHour { get; set; }
        /// <summary>
        /// Together with CouponbEcCode and CouponbSaleHour, this decides CArticle's
        /// LorlezoCouponType.
        /// </summary>
        public string CouponbPosCode { get; set; }
        public string CouponbEcCode { get; set; }
        public string CouponbCond { get; set; }
        public CouponAvailabilitySelectType CouponAvailabilitySelectType { get; set; }
        /// <summary>
        /// Only read when CouponAvailabilitySelectType is OnlyDate or DateAndTime.
        /// </summary>
        public DateTime? CouponAvailabilityStartAt { get; set; }
    }
}
