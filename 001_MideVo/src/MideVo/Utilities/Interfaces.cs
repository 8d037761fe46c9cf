using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MideVo.Utilities
{
    /// <summary>
    /// Callback with no arguments, used for the alert buttons.
    /// </summary>
    public delegate void DelegateFunc();

    public interface IImageService
    {
        /// <summary>
        /// Returns an image stream resized to the given size.
        /// </summary>
        Stream GetShrinkedStream(string filePath, int width, int height);
    }

    public interface IBarcodeService
    {
        /// <summary>
        /// Renders text as a barcode image, 300 by 300 when no size is given.
        /// </summary>
        Stream ConvertToImageStream(string text, int width = 300, int height = 300);
    }

    public interface IGoogleAnalytics
    {
        /// <summary>
        /// Parameter values are object, so each platform converts them.
        /// </summary>
        void LogEvent(string eventName, Dictionary<string, object> eventParams);
        void Screen(string screenName);
    }

    public interface IPermissionService
    {
        /// <summary>
        /// Starts push registration; AllowedPushPermission reports the result asynchronously, while
        /// the other checks are synchronous.
        /// </summary>
        Task RegisterPushNotification();
        Task<bool> AllowedPushPermission();
        bool AllowedLocationPermission();
        bool AllowedPhonePermission();
        bool AllowedReadContactPermission();
        bool AllowedReadCalendarsPermission();
        bool AllowedCameraPermission();
        bool AllowedReadPhotoLibraryPermission();
    }

    
    /// <summary>
    /// Profile read from the old V1 app for migration; some values are strings holding codes.
    /// </summary>
    public interface IV1UserInfoService
    {
        //********* インストール時に取得できる情報 **************

        /// <summary>カードキー(V1機器IDに相当)</summary>
        int CardKey { get; }

        /// <summary>ユーザ情報参照キー</summary>
        string CardSecret { get; }

        /// <summary>登録したメールアドレス</summary>
        string MailAddress { get; }

        /// <summary>お知らせ受信(Y=希望する、N=希望しない)</summary>
        bool PreferenceAvailNotify { get; }

        /// <summary>性別(1=男, 2=女, 3=未回答)</summary>
        int Gender { get; }

        /// <summary>誕生年</summary>
        int BirthYear { get; }

        /// <summary>誕生月</summary>
        int BirthMonth { get; }

        /// <summary>お住まいの都道府県</summary>
        int Prefecture { get; }

        /// <summary> Default "N" On install, automatic update to "Y"</summary>
        string PreferenceFirstLaunch { get; }

        /// <summary>お知らせ取得回数</summary>
        string UpdateCount { get; }


        // ********** 起動時に取得できる情報 ****************

        /// <summary>カード番号(会員証のバーコードに印刷された番号と同一)</summary>
        string CardNumber { get; }
        /// <summary>▲最終起動時間帯 (00=深夜, 01=早朝, 02=昼, 03=夕方, 04=夜)</summary>
        string LatestLoadTiming { get; }
        /// <summary>最終起動日時</summary>
        string LatestLoadDate { get; }
        /// <summary>最終起動アプリバージョン</summary>
        string LatestLoadAppVersion { get; }
        /// <summary>アクティベーション状態 (0=未認証、1=認証済み、2=使用禁止)</summary>
        string ActivationState { get; }
        /// <summary>受信アドレス確認日時</summary>
        string MailRegisterDate { get; }
        /// <summary>アプリ初期化日時 => WebSiteAccess時のAttributeSet(起動3回目以内)</summary>
        string AttributeInitialized { get; }

        // 会員番号(DataManager.User.UserNumber)
        string MemberNumber { get; }
    }

    /// <summary>
    /// Tracking機能で使うEvent名
    /// </summary>
    public enum TrackingEventAction
    {
        /// <summary>
        /// Marks general API calls that are not tracked.
        /// </summary>
        NotEvent,

        // ここからMemberService関連
        /// <summary>
        /// Memberの新規追加
        /// </summary>
        MemberAdd,

        /// <summary>
        /// Memberの変更
        /// </summary>
        MemberEdit,

        /// <summary>
        /// Memberの退会
        /// </summary>
        MemberWithdraw,

        // ここからContetsService関連
        // ContentService使用一般APIは NotEvent => Component
        /// <summary>
        /// そのままの表示ではなく 各ユーザーごとに抜き取って表示 (Articleの詳細画面表示)
        /// </summary>
        ContentView,

        /// <summary>
        /// 抜き取って表示しているコンテンツのお気に入りON
        /// </summary>
        ContentFavoriteOn,

        /// <summary>
        /// お気に入りコンテンツからお気に入りを解除
        /// </summary>
        ContentFavoriteOff,

        /// <summary>
        /// wev表示(なんちゃってブラウザ)で表示
        /// </summary>
        OpenOnWebView,


        /// <summary>
        /// wev表示(なんちゃってブラウザ)からシステムブラウザへ(手動のリンクボタン使用)
        /// </summary>
        OpenOnBrowser,

        // ここからGoodsService関連
        // GoodsService使用一般APIは NotEvent  => Component

        /// <summary>
        /// Goods(商品)のバーコードを読み込み
        /// </summary>
        GoodsBarcodeDidRead,

        /// <summary>
        /// Goods(商品)をFavoriteしたとき
        /// </summary>
        GoodsFavoriteOn,

        /// <summary>
        /// Goods(商品)をFavoriteから外したとき
        /// </summary>
        GoodsFavoriteOff,        

        /// <summary>
        /// 画面表示(イベントではない): 画面表示の送信は NotEvent で渡される
        /// </summary>
        ScreenView = NotEvent,
    }

    /// <summary>
    ///  Tracking機能で使うBoot種類の定義
    /// </summary>
    public enum TrackingBootType
    {
        /// <summary>
        /// App本来の起動
        /// </summary> 
        Boot, // "Boot"

        /// <summary>
        /// Push通知からの起動
        /// </summary>
        Push, // "Push"

        /// <summary>
        /// Scheme通知からの起動
        /// </summary>
        Scheme, // "Scheme"

        /// <summary>
        /// その他からの起動
        /// </summary>
        Other, // "Other"
    }

    /// <summary>
    /// Platform-specific device and app facilities implemented per OS.
    /// </summary>
    public interface IPlatformService
    {
        string OS { get; }

        // AndroidのFireBaseToken
        string AccessToken { get; set; }

        // iOSのApple Push Notification Service (APNS)
        string DeviceToken { get; set; }


        // App内部で使っているAppInstance(GUID)
        bool IsAppBoot { get; }
        /// <summary>
        /// Clears the IsAppBoot flag so later checks see that the launch has already been handled.
        /// </summary>
        void ClearIsAppBootTrue();

        // Webへのアクセス時に自分のAppInstance情報を教える
        string UidForWebsite { get; }

        // App内部へアクセスする時のフォルダー名がプラットフォーム個別のフォルダーに依存している
        string FolderPath { get; }

        //アプリケーションのバージョン情報
        string AppVersion { get; }

        //OSの名前
        string OsName { get; }

        //OSのバージョン情報
        string OsVersion { get; }
        //デバイスのモデル名
        string DeviceModel { get; }

        //デバイスのUUID
        string Uuid { get; }

        //デバイスのロケール情報
        string Locale { get; }

        //デバイスの表示幅
        double DisplayWidth { get; }
        /// <summary>
        /// DisplayWidth and DisplayHeight are doubles; the Real values are ints.
        /// </summary>
        double DisplayHeight { get; }
        int DisplayRealWidth { get; }
        int DisplayRealHeight { get; }

        //デバイスメモリ量
        int DeviceMemmory { get; }

        //デバイスへの電話機能のインターフェイス
        bool Dial(string number);

        //画面の明るさ
        float Brightness { get; set; }
        /// <summary>
        /// Change, full and restore are separate calls, each returning a success flag.
        /// </summary>
        bool ChangeBrightness();
        bool BrightnessFull();
        bool BrightnessRestore();

        //デバイスへのブラウザ起動
        bool BrowserOpen(Uri uriaaa);

        // アラートを表示する
        bool DisplayAlertYesNo(
            string title, string message, string buttonTitle1, string buttonTitle2,
            DelegateFunc funcTapAlertYes, DelegateFunc funcTapAlertNo);

        /// <summary>
        /// Overloads either pass member credentials to the other app or open it without them.
        /// </summary>
        bool OpenOtherApp(string appFlag, bool isDebug);
        bool OpenOtherApp(string appFlag, bool isDebug, string accessToken, string memberNumber, string lastName, string firstName);
        bool ReOpenOtherApp(string appFlag, bool isDebug, string accessToken, string memberNumber, string lastName, string firstName);
        bool ReOpenOtherApp(string appFlag, bool isDebug);
        /// <summary>
        /// Debug-only helpers for setting up V1 login.
        /// </summary>
        void DebugForSettingV1Login1(int cardKey, string CardSecret);
        void DebugForSettingV1Login2(int cardKey, string CardSecret);
        void DebugForSettingV1Login3();
        void CookieInfo();
    }
}
