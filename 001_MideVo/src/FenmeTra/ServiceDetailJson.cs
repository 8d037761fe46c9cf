/*
 * Describe the service detail JSON as a tree. The top holds the service's status, point and rank
 * settings, followed by shop categories holding shops and their images, sign-up form fields,
 * per-app settings with screens, home and carousel images, and blog themes. Every type is a plain
 * bag of settable properties with no logic, so a key missing from the file leaves the .NET
 * default: 0 for numbers and enums, null for strings and lists. Nesting is by List properties
 * only, and no child holds a reference back to its parent.
 */
using System.Collections.Generic;

namespace FenmeTra
{
    //====================================================
    // サービス詳細JSON (S3: CServiceRes.JsonFilename)
    //====================================================

    /// <summary>
    /// Read with JsonConvert defaults, so the JSON keys are these property names. Schemas may be
    /// missing; the other lists must be present.
    /// </summary>
    public class ServiceDetailJson
    {
        public int ServiceId { get; set; }
        public string MainPointName { get; set; }
        public ServiceStatus ServiceStatus { get; set; }
        public AppTypeForService AppTypeForService { get; set; }
        public FollowMode FollowMode { get; set; }
        public IsEnable IsRankEnable { get; set; }
        public string BannerImageFilename { get; set; }
        public string PointRule { get; set; }
        public RankUnit RankUnit { get; set; }
        public RankCount RankCount { get; set; }
        public RankType RankType { get; set; }
        /// <summary>
        /// There are five rank names but only four Rankup values, numbered 2 to 5, so rank 1 has a
        /// name and no Rankup value. RankCount is a separate field and nothing here checks it
        /// against these.
        /// </summary>
        public string RankName1 { get; set; }
        public string RankName2 { get; set; }
        public string RankName3 { get; set; }
        public string RankName4 { get; set; }
        public string RankName5 { get; set; }
        public int Rankup2 { get; set; }
        public int Rankup3 { get; set; }
        public int Rankup4 { get; set; }
        public int Rankup5 { get; set; }
        public List<ShopCategoryJson> ShopCategorys { get; set; }
        public List<SchemaJson> Schemas { get; set; }
        public List<AppJson> Apps { get; set; }
        public List<BlogThemeJson> BlogThemes { get; set; }
    }

    // 店舗カテゴリ
    public class ShopCategoryJson
    {
        public int ShopCategoryId { get; set; }
        public string ShopCategoryName { get; set; }
        /// <summary>
        /// Shops are nested inside their category; ShopJson carries no category id of its own.
        /// </summary>
        public List<ShopJson> Shops { get; set; }
    }

    // 店舗
    public class ShopJson
    {
        public int ShopId { get; set; }
        public string ShopName { get; set; }
        public string ShortShopName { get; set; }
        public string ShopInfo1 { get; set; }
        public string ShopInfo2 { get; set; }
        public string ShopInfo3 { get; set; }
        public string ShopImageFilename { get; set; }
        public int ShopImageWidth { get; set; }
        public int ShopImageHeight { get; set; }
        public string Address { get; set; }
        public string Access { get; set; }
        /// <summary>
        /// These are the shop's own coordinates. CenterLatitude, CenterLongitude and ZoomLevel are
        /// separate fields, so the map centre need not be the shop.
        /// </summary>
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int ZoomLevel { get; set; }
        public double CenterLatitude { get; set; }
        public double CenterLongitude { get; set; }
        public string InnerMapFilename { get; set; }
        public string Tel { get; set; }
        public string BusinessHours { get; set; }
        public string Holiday { get; set; }
        public string HpUri { get; set; }
        public string ShopMessage { get; set; }
        public List<ShopImageJson> ShopImages { get; set; }
    }

    // 店舗詳細画像
    public class ShopImageJson
    {
        public string ImageFilename { get; set; }
        public string Comment { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }

    // 入会フォームの項目
    public class SchemaJson
    {
        public FieldTarget FieldTarget { get; set; }
        public string FieldTitle { get; set; }
        public string FieldDescription { get; set; }
        public IsRequired IsRequired { get; set; }
        /// <summary>
        /// The choices are ten fixed properties rather than a list, so one form field offers at
        /// most ten, and unused ones stay as sent.
        /// </summary>
        public string Choice1 { get; set; }
        public string Choice2 { get; set; }
        public string Choice3 { get; set; }
        public string Choice4 { get; set; }
        public string Choice5 { get; set; }
        public string Choice6 { get; set; }
        public string Choice7 { get; set; }
        public string Choice8 { get; set; }
        public string Choice9 { get; set; }
        public string Choice10 { get; set; }
    }

    /// <summary>
    /// ScreenType is sent as its int value; a null ScreenName gives the default name.
    /// </summary>
    public class ScreenJson
    {
        /// <summary>
        /// A plain int rather than an enum type, so any number in the file is kept as it is.
        /// </summary>
        public int ScreenType { get; set; }
        public string Uri { get; set; }
        public string ScreenName { get; set; }
    }

    // アプリ別設定 (AppId毎)
    public class AppJson
    {
        public int AppId { get; set; }
        /// <summary>
        /// Kept as a string; nothing here parses or compares it.
        /// </summary>
        public string LowestVersion { get; set; }
        public int ScreenStartNumber { get; set; }
        /// <summary>
        /// Screens, HomeImages and CarouselImages are held per AppId, so each app of the service
        /// has its own set.
        /// </summary>
        public List<ScreenJson> Screens { get; set; }
        public List<HomeImageJson> HomeImages { get; set; }
        public List<CarouselImageJson> CarouselImages { get; set; }
    }

    // ホーム画像
    public class HomeImageJson
    {
        /// <summary>
        /// HomeImageJson and CarouselImageJson have the same four fields but are distinct types, so
        /// one cannot go into the other's list.
        /// </summary>
        public string ImageFilename { get; set; }
        public string SiteUri { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }

    // カルーセル画像
    public class CarouselImageJson
    {
        public string ImageFilename { get; set; }
        public string SiteUri { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }

    // ブログテーマ
    public class BlogThemeJson
    {
        public BlogArticleClass BlogArticleClass { get; set; }
        public string BlogArticleThemeName { get; set; }
    }
}
