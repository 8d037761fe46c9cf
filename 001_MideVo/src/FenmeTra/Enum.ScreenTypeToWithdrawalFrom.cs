/*
 * Declares the system's code tables as enums: app screens for a base service and two brands,
 * service states, billing condition classes, and terminal, user and withdrawal classes. Most
 * members carry a DataAnnotations Display attribute whose Name is the Japanese label. ScreenType
 * also sets GroupName to "1", "2" or "3", splitting its screens into blocks that start at 0, 100
 * and 200. Members with no Display attribute return no attribute from a Display lookup, so code
 * that reads labels must handle that case. Where a member has no explicit number, C# gives it the
 * previous value plus one, so inserting a member moves every later value.
 */
using System.ComponentModel.DataAnnotations;
namespace FenmeTra
{
    // 画面種別
    public enum ScreenType
    {
        // サービスメイン画面
        [Display(Name = "ホーム", GroupName = "1")]
        ServiceHome,
        // 会員証
        [Display(Name = "会員証", GroupName = "1")]
        ServiceMember,
        // ニュース一覧
        [Display(Name = "ニュース", GroupName = "1")]
        ServiceArticles,
        // クーポン一覧
        [Display(Name = "クーポン", GroupName = "1")]
        ServiceCoupons,
        // 店舗一覧
        [Display(Name = "店舗一覧", GroupName = "1")]
        ServiceShops,
        // 店舗
        [Display(Name = "店舗", GroupName = "1")]
        ServiceShop,
        // ブログ一覧
        [Display(Name = "ブログ記事一覧", GroupName = "1")]
        ServiceBlogs,
        // WEBブラウザ呼び出し後の画面(ブログ)
        [Display(Name = "ブログ(Web)", GroupName = "1")]
        WebBlog,
        // WEBブラウザ呼び出し後の画面(イベント)
        [Display(Name = "イベント(Web)", GroupName = "1")]
        WebEvent,
        // WEBブラウザ呼び出し後の画面(メニュー)
        [Display(Name = "メニュー(Web)", GroupName = "1")]
        WebMenu,
        // WEBブラウザ呼び出し後の画面(カタログ)
        [Display(Name = "カタログ(Web)", GroupName = "1")]
        WebCatalog,
        // WEBブラウザ呼び出し後の画面(ショッピング)
        [Display(Name = "ショッピング(Web)", GroupName = "1")]
        WebOnlineShop,
        // WEBブラウザ呼び出し後の画面(予約)
        [Display(Name = "予約(Web)", GroupName = "1")]
        WebResarvation,
        // WEBブラウザ呼び出し後の画面(採用)
        [Display(Name = "採用(Web)", GroupName = "1")]
        WebRecruit,
        // WEBブラウザ呼び出し後の画面(ホームページ)
        [Display(Name = "ホームページ(Web)", GroupName = "1")]
        WebHomePage,
        // WEBブラウザ呼び出し後の画面(Webサイト)
        [Display(Name = "Webサイト(Web)", GroupName = "1")]
        WebSite,
        // WEBブラウザ呼び出し後の画面(インフォメーション)
        [Display(Name = "インフォメーション(Web)", GroupName = "1")]
        WebInfomation,
        // WEBブラウザ呼び出し後の画面(ランキング)
        [Display(Name = "ランキング(Web)", GroupName = "1")]
        WebRanking,
        // WEBブラウザ呼び出し後の画面(Facebook)
        [Display(Name = "Facebook(Web)", GroupName = "1")]
        WebFacebook,
        // WEBブラウザ呼び出し後の画面(Twitter)
        [Display(Name = "Twitter(Web)", GroupName = "1")]
        WebTwitter,
        // WEBブラウザ呼び出し後の画面(Instagram)
        [Display(Name = "Instagram(Web)", GroupName = "1")]
        WebInstagram,

        // ホーム
        [Display(Name = "ホーム", GroupName = "2")]
        LorlezoHome = 100,
        // お知らせ
        [Display(Name = "お知らせ", GroupName = "2")]
        LorlezoNotice,
        // 作る
        [Display(Name = "作る", GroupName = "2")]
        LorlezoCreate,
        // アイテム
        [Display(Name = "アイテム", GroupName = "2")]
        LorlezoItem,
        // クーポン
        [Display(Name = "クーポン", GroupName = "2")]
        LorlezoCoupon,
        // お気に入り
        [Display(Name = "お気に入り", GroupName = "2")]
        LorlezoFavorite,
        // 商品バーコード読み取り
        [Display(Name = "商品バーコード読み取り", GroupName = "2")]
        LorlezoProductBarcodeRead,
        // オフィシャルブログ
        [Display(Name = "オフィシャルブログ", GroupName = "2")]
        LorlezoOfficialBlog,
        // ニュース
        [Display(Name = "ニュース", GroupName = "2")]
        LorlezoNews,
        // Twitter（公式）（外部ブラウザ）
        [Display(Name = "Twitter（公式）（外部ブラウザ）", GroupName = "2")]
        LorlezoOfficialTwitter,
        // Twitter（コスプレ）（外部ブラウザ）
        [Display(Name = "Twitter（コスプレ）（外部ブラウザ）", GroupName = "2")]
        LorlezoCosplayTwitter,
        // Instagram（外部ブラウザ）
        [Display(Name = "Instagram（外部ブラウザ）", GroupName = "2")]
        LorlezoInstagram,
        // Facebook（外部ブラウザ）
        [Display(Name = "Facebook（外部ブラウザ）", GroupName = "2")]
        LorlezoFacebook,
        // YouTube（外部ブラウザ）
        [Display(Name = "YouTube（外部ブラウザ）", GroupName = "2")]
        LorlezoYouTube,
        // 店舗一覧（アプリ内ブラウザ）
        [Display(Name = "店舗一覧（アプリ内ブラウザ）", GroupName = "2")]
        LorlezoShopList,
        // 大口注文（アプリ内ブラウザ）
        [Display(Name = "大口注文（アプリ内ブラウザ）", GroupName = "2")]
        LorlezoLargeOrder,
        // 買い物ガイド（アプリ内ブラウザ）
        [Display(Name = "買い物ガイド（アプリ内ブラウザ）", GroupName = "2")]
        LorlezoShoppingGuide,
        // ブランドトップ（手芸）（アプリ内ブラウザ）
        [Display(Name = "ブランドトップ（手芸）（アプリ内ブラウザ）", GroupName = "2")]
        LorlezoBtHandicraft,
        // ブランドトップ（下着）（アプリ内ブラウザ）
        [Display(Name = "ブランドトップ（下着）（アプリ内ブラウザ）", GroupName = "2")]
        LorlezoBtLingerie,
        // 会社概要（アプリ内ブラウザ）
        [Display(Name = "会社概要（アプリ内ブラウザ）", GroupName = "2")]
        LorlezoCompanyProfile,
        // 採用情報（アプリ内ブラウザ）
        [Display(Name = "採用情報（アプリ内ブラウザ）", GroupName = "2")]
        LorlezoRecruit,
        // アプリの使い方（アプリ内ブラウザ）
        [Display(Name = "アプリの使い方（アプリ内ブラウザ）", GroupName = "2")]
        LorlezoHowToUse,
        // アプリの利用規約（アプリ内ブラウザ）
        [Display(Name = "アプリの利用規約（アプリ内ブラウザ）", GroupName = "2")]
        LorlezoTermsOfApp,
        // プライバシーポリシー（アプリ内ブラウザ）
        [Display(Name = "プライバシーポリシー（アプリ内ブラウザ）", GroupName = "2")]
        LorlezoPrivacyPolicy,
        // お問い合わせ（アプリ内ブラウザ）
        [Display(Name = "お問い合わせ（アプリ内ブラウザ）", GroupName = "2")]
        LorlezoContactUs,
        // バージョン情報
        [Display(Name = "バージョン情報", GroupName = "2")]
        LorlezoVersionInfo,

        // ホーム
        [Display(Name = "ホーム", GroupName = "3")]
        LorrotixHome = 200,
        // コレクション
        [Display(Name = "コレクション", GroupName = "3")]
        LorrotixCollection,
        // ラボ
        [Display(Name = "ラボ", GroupName = "3")]
        LorrotixLab,
        // お知らせ
        [Display(Name = "お知らせ", GroupName = "3")]
        LorrotixNotice,
        // クーポン
        [Display(Name = "クーポン", GroupName = "3")]
        LorrotixCoupon,
        // お気に入り
        [Display(Name = "お気に入り", GroupName = "3")]
        LorrotixFavorite,
        // オフィシャルブログ
        [Display(Name = "オフィシャルブログ", GroupName = "3")]
        LorrotixOfficialBlog,
        // ニュース
        [Display(Name = "ニュース", GroupName = "3")]
        LorrotixNews,
        // ウィークリーランキング（アプリ内ブラウザ）
        [Display(Name = "ウィークリーランキング（アプリ内ブラウザ）", GroupName = "3")]
        LorrotixWeeklyRanking,
        // プライベートカルテ
        [Display(Name = "プライベートカルテ", GroupName = "3")]
        LorrotixPrivateChart,
        // Instagram（外部ブラウザ）
        [Display(Name = "Instagram（外部ブラウザ）", GroupName = "3")]
        LorrotixInstagram,
        // Facebook（外部ブラウザ）
        [Display(Name = "Facebook（外部ブラウザ）", GroupName = "3")]
        LorrotixFacebook,
        // Twitter（サブブランド）（外部ブラウザ）
        [Display(Name = "Twitter（サンプルブランド）（外部ブラウザ）", GroupName = "3")]
        LorrotixGlamorByAnteTwitter,
        // LINE@（サブブランド）（外部ブラウザ）
        [Display(Name = "LINE@（サンプルブランド）（外部ブラウザ）", GroupName = "3")]
        LorrotixGlamorByAnteLine,
        // サイズ一覧（アプリ内ブラウザ）
        [Display(Name = "サイズ一覧（アプリ内ブラウザ）", GroupName = "3")]
        LorrotixSizeList,
        // 正しい付け方（アプリ内ブラウザ）
        [Display(Name = "正しい付け方（アプリ内ブラウザ）", GroupName = "3")]
        LorrotixHowToAttach,
        // お手入れについて（アプリ内ブラウザ）
        [Display(Name = "お手入れについて（アプリ内ブラウザ）", GroupName = "3")]
        LorrotixMaintenance,
        // 正しいサイズの測り方（アプリ内ブラウザ）
        [Display(Name = "正しいサイズの測り方（アプリ内ブラウザ）", GroupName = "3")]
        LorrotixHowToMeasure,
        // アイテムガイド（アプリ内ブラウザ）
        [Display(Name = "アイテムガイド（アプリ内ブラウザ）", GroupName = "3")]
        LorrotixItemGuide,
        // 店舗一覧（アプリ内ブラウザ）
        [Display(Name = "店舗一覧（アプリ内ブラウザ）", GroupName = "3")]
        LorrotixShopList,
        // ブランドトップ（手芸）（アプリ内ブラウザ）
        [Display(Name = "ブランドトップ（手芸）（アプリ内ブラウザ）", GroupName = "3")]
        LorrotixBtHandicraft,
        // ブランドトップ（下着）（アプリ内ブラウザ）
        [Display(Name = "ブランドトップ（下着）（アプリ内ブラウザ）", GroupName = "3")]
        LorrotixBtLingerie,
        // 会社概要（アプリ内ブラウザ）
        [Display(Name = "会社概要（アプリ内ブラウザ）", GroupName = "3")]
        LorrotixCompanyProfile,
        // 採用情報（アプリ内ブラウザ）
        [Display(Name = "採用情報（アプリ内ブラウザ）", GroupName = "3")]
        LorrotixRecruit,
        // アプリの使い方（アプリ内ブラウザ）
        [Display(Name = "アプリの使い方（アプリ内ブラウザ）", GroupName = "3")]
        LorrotixHowToUse,
        // アプリの利用規約（アプリ内ブラウザ）
        [Display(Name = "アプリの利用規約（アプリ内ブラウザ）", GroupName = "3")]
        LorrotixTermsOfApp,
        // プライバシーポリシー（アプリ内ブラウザ）
        [Display(Name = "プライバシーポリシー（アプリ内ブラウザ）", GroupName = "3")]
        LorrotixPrivacyPolicy,
        // お問い合わせ（アプリ内ブラウザ）
        [Display(Name = "お問い合わせ（アプリ内ブラウザ）", GroupName = "3")]
        LorrotixContactUs,
        // バージョン情報
        [Display(Name = "バージョン情報", GroupName = "3")]
        LorrotixVersionInfo,
        // 商品バーコード読み取り
        [Display(Name = "商品バーコード読み取り", GroupName = "3")]
        LorrotixProductBarcodeRead,
        // 以下はアプリ内の判定とトラッキングにだけ使う画面
        Top = 900,
        /// <summary>
        /// The 900 block has explicit values, so adding screens to the earlier blocks leaves it
        /// unchanged. Today the highest implicit value is LorrotixProductBarcodeRead at 229:
        /// LorrotixHome is 200, followed by 29 members that each add one. In the same way
        /// LorlezoVersionInfo ends at 125 and WebInstagram at 20. If the 200 block ever reached
        /// 900, two names would share one value, which C# allows without any warning. None of 900
        /// to 902 has a Display attribute or a GroupName.
        /// </summary>
        LorlezoMember = 901,
        /// <summary>
        /// OtherDetail is pinned to 902 rather than following on from LorlezoMember, so removing or
        /// moving the member above would not change its number.
        /// </summary>
        OtherDetail = 902,
    }

    // サーバー提供機能一覧.サービス再鑑要否
    public enum ServiceIsNeedCheck
    {
        // 再鑑不要
        [Display(Name = "再鑑不要")]
        Unnecessary = 0,
        // 要再鑑
        [Display(Name = "要再鑑")]
        Necessary = 1,
    }

    //サービス状態
    public enum ServiceStatus
    {
        // クレカ受付(稼働)
        [Display(Name = "クレカ受付(稼働)")]
        ActiveCardEntry = 101,
        // NSS入力待ち(稼働)
        [Display(Name = "NSS入力待ち(稼働)")]
        ActiveNSSWaiting = 102,
        // 初回口振待ち(稼働)
        [Display(Name = "初回口振待ち(稼働)")]
        ActiveNSSComplete = 103,
        // エンタープライズ準備中(稼働)
        [Display(Name = "エンタープライズ準備中(稼働)")]
        ActiveEPSettings = 104,
        // 通常運用(稼働)
        [Display(Name = "通常運用(稼働)")]
        Active = 105,
        // 一時停止
        [Display(Name = "一時停止")]
        Pause = 201,
        // 申込受付中(停止)
        [Display(Name = "申込受付中(停止)")]
        ClosedEntry = 301,
        // 口振書類待ち(停止)
        [Display(Name = "口振書類待ち(停止)")]
        ClosedTestimonials = 302,
        // エンタープライズ受付(停止)
        [Display(Name = "エンタープライズ受付(停止)")]
        ClosedEPEntry = 303,
        // エンタープライズ手続中(停止)
        [Display(Name = "エンタープライズ手続中(停止)")]
        ClosedEPInProcess = 304,
        // サービス終了受付(停止)
        [Display(Name = "サービス終了受付(停止)")]
        ClosedAccept = 305,
        // サービス終了(停止)
        [Display(Name = "サービス終了(停止)")]
        Closed = 306,
        // サービス移行(停止)
        [Display(Name = "サービス移行(停止)")]
        ClosedTransferred = 307,
        // 以下は EnumExtend (Setting.cs) が判定に使う状態
        Opened = 401,
        /// <summary>
        /// The status codes group by hundreds. Value / 100 gives 1 for every label marked (稼働), 101
        /// to 105, and 2 for 一時停止 at 201. It gives 3 for every label marked (停止), 301 to 307, and 4
        /// for the unlabelled codes 401 to 409.
        /// </summary>
        BusinessPeriodOutside = 402,
        /// <summary>
        /// BusinessPeriodOutside (402) sits between Opened (401) and NowOpen (403), so an ordered
        /// range test from 401 to 403 would catch all three.
        /// </summary>
        NowOpen = 403,
        NowClosed = 404,
        /// <summary>
        /// LongClosed (405) and NowClosed (404) are distinct values. A switch or equality test on
        /// one never matches the other, so code that treats both as closed must name both.
        /// </summary>
        LongClosed = 405,
        /// <summary>
        /// End (406) and Closed (306) differ by exactly 100, but nothing in the enum links them, so
        /// each must be tested on its own.
        /// </summary>
        End = 406,
        /// <summary>
        /// Stop at 407 is a separate value from Pause at 201 and from every 3xx code. A range test
        /// from 301 to 307 for stopped services therefore does not include it.
        /// </summary>
        Stop = 407,
        InfomationNotPossibleClose = 408,
        /// <summary>
        /// 408 and 409 are the highest ServiceStatus values. A test such as status &gt; 307 covers
        /// them along with every other unlabelled code, because nothing lies between 307 and 401.
        /// </summary>
        InfomationNotPossibleEnd = 409,
    }

    // サービスが動いているV
    public enum ServiceVersion
    {
        // V1
        [Display(Name = "V1から開始したサービス")]
        FromV1 = 1,
        // V2
        [Display(Name = "V2から開始したサービス")]
        FromV2 = 2,
    }

    // 標準収納代行 条件設定分類
    public enum StandardCondition
    {
        // 請求 当月 V1クレカ
        [Display(Name = "請求 当月 V1クレカ")]
        RequestWithV1CreditCurrentMonth = 1,
        // 請求 前月 口振
        [Display(Name = "請求 前月 口振")]
        RequestForDirectDebitLastMonth = 2,
        // 請求 前月 請求書払い
        [Display(Name = "請求 前月 請求書払い")]
        RequestInvoiceLastMonth = 3,
        // 未決済 現在 クレカ
        [Display(Name = "未決済 現在 クレカ")]
        OutstandingCredit = 4,
        // 未入金 前月以前 V1クレカ
        [Display(Name = "未入金 前月以前 V1クレカ")]
        OutstandingV1CreditBeforeLastMonth = 5,
        // 未入金 前々月以前 口振
        [Display(Name = "未入金 前々月以前 口振")]
        OutstandingDirectDebit2MonthsOrEarlier = 6,
        // 未入金 前々月以前 請求書払い
        [Display(Name = "未入金 前々月以前 請求書払い")]
        OutstandingInvoice2MonthsOrEarlier = 7,
    }

    /// <summary>
    /// Active is 0, so default(Status), or a field that is never assigned, reads as 有効. Only an
    /// explicit 1 marks the record as 終了扱い.
    /// </summary>
    public enum Status
    {
        // 有効
        [Display(Name = "有効")]
        Active = 0,
        // 終了扱い
        [Display(Name = "終了扱い")]
        Closed = 1,
    }

    /// <summary>
    /// The member Target shares the enum's name, so it is written Target.Target. Excluded is 0, so
    /// a field that is never assigned counts as 対象外.
    /// </summary>
    public enum Target
    {
        // 対象外
        [Display(Name = "対象外")]
        Excluded = 0,
        // 対象
        [Display(Name = "対象")]
        Target = 1,
    }
    /// <summary>
    /// Values 0 to 3 are explicit. default(TerminalStatus) is NotCertified, so a terminal that is
    /// never given a status reads as 未認証. Closed (3) is the only 終了 state.
    /// </summary>
    public enum TerminalStatus
    {
        // 未認証
        [Display(Name = "未認証")]
        NotCertified = 0,
        // V1移行後未使用
        [Display(Name = "V1移行後未使用")]
        V1UnUse = 1,
        // 認証済み
        [Display(Name = "認証済み")]
        Certified = 2,
        // 終了
        [Display(Name = "終了")]
        Closed = 3
    }

    /// <summary>
    /// Unknown (0) is the default. V1Shop = 1 and V2Shop = 2 hold the same numbers as
    /// ServiceVersion.FromV1 and FromV2, but the two are separate types, so comparing them needs a
    /// cast. ServiceVersion has no member for 0, so Unknown has no counterpart there.
    /// </summary>
    public enum TerminalType
    {
        // 未設定
        [Display(Name = "未設定")]
        Unknown = 0,
        // V1店舗
        [Display(Name = "V1店舗")]
        V1Shop = 1,
        // V2店舗
        [Display(Name = "V2店舗")]
        V2Shop = 2
    }
    /// <summary>
    /// MemberOperation is 0, so an unassigned UseType reads as 会員操作. A shop operation has to be set
    /// to 1 explicitly.
    /// </summary>
    public enum UseType
    {
        // 会員操作
        [Display(Name = "会員操作")]
        MemberOperation = 0,
        // 店舗操作
        [Display(Name = "店舗操作")]
        ShopOperation = 1,
    }

    // 利用者認証タイプ
    public enum UserAuthType
    {
        // 通常
        [Display(Name = "通常")]
        Normal = 0,
        // 会員属性のメールアドレスとパスワード
        [Display(Name = "会員属性のメールアドレスとパスワード")]
        MailAddressAndPassword = 1,
    }

    // ユーザーロール
    // ，区切りで複数権限切り替え(例 1,2,3)
    public enum UserRole
    {
        // CDシステム管理者
        [Display(Name = "CDシステム管理者")]
        System = 1,
        // サービス管理者
        [Display(Name = "サービス管理者")]
        Service = 2,
        // 全体管理者(サービス内)
        [Display(Name = "全体管理者(サービス内)")]
        Grand = 3,
        // 組織管理者
        [Display(Name = "組織管理者")]
        Org = 4,
        // 店舗管理者
        [Display(Name = "店舗管理者")]
        Shop = 5
    }

    // ユーザステータス
    public enum UserStatus
    {
        // アクティブ
        [Display(Name = "アクティブ")]
        Active = 0,
        // メール認証中
        [Display(Name = "メール認証中")]
        MailAuth = 1,
        // 終了
        [Display(Name = "終了")]
        Closed = 2
    }

    // V2エンタープライズ
    public enum V2Enterprise
    {
        /// <summary>
        /// This is the only member and it has no Display attribute, so a Display lookup on it finds
        /// nothing and any label code must handle that case. default(V2Enterprise) is 0, which is
        /// not a named member. A zero value here means the value was not set and should not be read
        /// as Lorlezo. The value 9 is explicit, so adding members before it does not shift it.
        /// </summary>
        Lorlezo = 9,
    }

    // 退会者の区分
    public enum WithdrawalFrom
    {
        // 未退会・不明
        [Display(Name = "未退会・不明")]
        Default = 0,

        // 管理画面から
        [Display(Name = "管理画面から")]
        FromMngScreen = 1,

        // アプリから
        [Display(Name = "アプリから")]
        FromApp = 2,

        // 外部システムから
        [Display(Name = "外部システムから")]
        OtherSystem = 3,
    }
}
