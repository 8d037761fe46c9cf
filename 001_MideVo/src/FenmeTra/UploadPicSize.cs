using System;
namespace FenmeTra
{
    //----------------------------------------------------
    // 店舗記事や各種イメージ画像に対する
    // アップロード上限画像サイズ 
    //----------------------------------------------------

    /// <summary>
    /// アップロード時の画像上限サイズ
    /// </summary>
    public class UploadPicSize
    {
        /// <summary>
        /// 共通の【最大】横pixel
        /// </summary>
        public static readonly int MaximumWidth = 750;

        /// <summary>
        /// 共通の【最大】縦pixel
        /// </summary>
        public static readonly int MaximumHeight = 1000;


        /// <summary>
        /// スマホ、管理画面から入稿された記事のサムネイルサイズ - 横pixel
        /// </summary>
        public static readonly int MaximumWidthForThumbnail = 320;

        /// <summary>
        /// スマホ、管理画面から入稿された記事のサムネイルサイズ - 縦pixel
        /// </summary>
        public static readonly int MaximumHeightForThumbnail = 320;


        /// <summary>
        /// スマホ、管理画面から入稿された記事の規定サイズ - 横pixel
        /// </summary>
        public static readonly int MaximumWidthForPopup = 675;

        /// <summary>
        /// スマホ、管理画面から入稿された記事の規定サイズ - 縦pixel
        /// </summary>
        public static readonly int MaximumHeightForPopup = 900;


        /// <summary>
        /// 店舗記事のサイズ - 横pixel
        /// </summary>
        public static readonly int MaximumWidthForShop = 760;

        /// <summary>
        /// 店舗記事のサイズ - 縦pixel
        /// </summary>
        public static readonly int MaximumHeightForShop = 1000;


        /// <summary>
        /// 店舗カテゴリピンの画像サイズ - 横pixel
        /// </summary>
        public static readonly int WidthForShopCategoryPin = 80;

        /// <summary>
        /// 店舗カテゴリピンの画像サイズ - 縦pixel
        /// </summary>
        public static readonly int HeightForShopCategoryPin = 80;


        /// <summary>
        /// スマートフォンアプリのアプリロゴの画像サイズ - 横pixel
        /// </summary>
        public static readonly int WidthForAppLogo = 120;

        /// <summary>
        /// スマートフォンアプリのアプリロゴの画像サイズ - 縦pixel
        /// </summary>
        public static readonly int HeightForAppLogo = 120;


        /// <summary>
        /// スマートフォンアプリのアプリバナーのサイズ - 横pixel
        /// </summary>
        public static readonly int WidthForAppBanner = 600;

        /// <summary>
        /// スマートフォンアプリのアプリバナーのサイズ - 縦pixel
        /// </summary>
        public static readonly int HeightForAppBanner = 88;


        /// <summary>
        /// 申請モード画像（フィールド画像）サイズ - 横pixel
        /// </summary>
        public static readonly int WidthForV1AppLogo = 120;

        /// <summary>
        /// 申請モード画像（フィールド画像）サイズ - 縦pixel
        /// </summary>
        public static readonly int HeightForV1AppLogo = 120;


        /// <summary>
        /// 申請モード画像（店舗記事）サイズ - 横pixel
        /// </summary>
        public static readonly int WidthForV1ShopImage = 640;

        /// <summary>
        /// 申請モード画像（店舗記事）サイズ - 縦pixel
        /// </summary>
        public static readonly int HeightForV1ShopImage = 480;


        /// <summary>
        /// ホーム画像のサイズ - 横pixel
        /// </summary>
        public static readonly int MaximumWidthForHomeImage = 760;

        /// <summary>
        /// ホーム画像のサイズ - 縦pixel
        /// </summary>
        public static readonly int MaximumHeightForHomeImage = 1000;


        /// <summary>
        /// ホームカルーセル画像のサイズ - 横pixel
        /// </summary>
        public static readonly int MaximumWidthForHomeCarouselImage = 1125;

        /// <summary>
        /// ホームカルーセル画像のサイズ - 縦pixel
        /// </summary>
        public static readonly int MaximumHeightForHomeCarouselImage = 844;


        /// <summary>
        /// クーポン保存済み画像のサイズ - 横pixel
        /// </summary>
        public static readonly int WidthForV2CouponImage = 600;

        /// <summary>
        /// クーポン保存済み画像のサイズ - 縦pixel
        /// </summary>
        public static readonly int HeightForV2CouponImage = 600;


        /// <summary>
        /// 規定記事Bサイズ(フィード画像）サイズ - 横pixel
        /// </summary>
        public static readonly int WidthForCouponbImage = 600;

        /// <summary>
        /// 規定記事Bサイズ(フィード画像）サイズ - 縦pixel
        /// </summary>
        public static readonly int HeightForCouponbImage = 600;

    }

    /// <summary>
    /// スクリーンショットの上限設定
    /// 各アプリが任意で指定する、利用者が利用可能なスクリーンショット数の 上限値を記載してください。 
    /// （上記画像サイズは5枚を上限とするものであり5枚が必須ではありません。必要な枚数を指定してください）
    /// </summary>
    public class ScreenStartPage
    {
        /// <summary>
        /// スクリーンショットの最大数 Max5
        /// </summary>
        public static readonly int MaximumPageNumber = 5;
    }

    /// <summary>
    /// Settings shared by batch processing.
    /// </summary>
    public class BatchSetting
    {
        /// <summary>
        /// バッチ出力ファイルの拡張子
        /// </summary>
        public static readonly string BatchOutputFileExtension = ".txt";
    }

    /// <summary>
    /// アプリ種別 を定数管理するクラス
    /// </summary>
    class AppGroupName
    {
        /// <summary>
        /// App type codes are kept as strings, so ids are compared by their decimal text form.
        /// </summary>
        public const string Standard = "1";
        /// <summary>
        /// Group apps, matched through the Lorlezos list below.
        /// </summary>
        public const string Lorlezo = "2";
        /// <summary>
        /// Also counted as a group app by isLorlezo.
        /// </summary>
        public const string Lorrotix = "3";
    }

    /// <summary>
    /// アプリ種別 を制御するクラス
    /// </summary>
    class AppGroups
    {

        /// <summary>
        /// スタンダードアプリ
        /// </summary>
        /// <returns>The standard.</returns>
        /// <param name="appId">App identifier.</param>
        public bool isStandard(int appId)
        {
            // Formats the id as plain decimal text, so 1 matches Standard while 01 or a negative
            // value never does.
            return String.Format("{0}", appId).Equals(AppGroupName.Standard);
        }

        /// <summary>
        /// グループアプリ一覧
        /// </summary>
        public System.Collections.Generic.List<string> Lorlezos = new System.Collections.Generic.List<string>()
        {
            AppGroupName.Lorlezo,
            AppGroupName.Lorrotix,
        };


        /// <summary>
        /// グループアプリ
        /// </summary>
        /// <returns>The lorlezo.</returns>
        /// <param name="appId">App identifier.</param>
        public bool isLorlezo(int appId)
        {
            // True only for ids whose text is in Lorlezos, which means 2 or 3 as long as the list
            // is not modified.
            return Lorlezos.Contains(String.Format("{0}", appId));
        }

    }
}
