/*
 * Defines the request and response shapes for the app's user, authentication, service, balance,
 * history, category, shop, barcode, member and news calls. Every ...Param class opens with
 * AppVersion and OsVersion marked Required, and the ...Res classes hold what comes back. Some
 * responses nest lists: a balance holds point types that each hold dated balances, and a history
 * record holds used and expired point records. Each news request and response carries a LastKey
 * string of the same name. The classes hold no logic and share no state, and their Required marks
 * take effect only when DataAnnotations validation runs.
 */
using System;
using System.Collections.Generic;

namespace FenmeTra
{
    //====================================================
    // ユーザ情報登録/users
    //====================================================

    /// <summary>
    /// ユーザ情報登録/users 送信パラメータ
    /// </summary>
    public class CUserPostParam
    {
        //アプリバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public String AppVersion { get; set; }

        //OSバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public String OsVersion { get; set; }

        //パラメータ 1:IOS / 4:ANDROID
        public DeviceType DeviceType { get; set; }

        //デバイストークン値
        public String DeviceToken { get; set; }

        //携帯電話メールアドレス 
        public String MailAddress { get; set; }

        //ログイン暗証番号
        public String V1Password { get; set; }

        //パラメータ  1:男性 / 2:女性 / 9:未選択
        public Gender V1Gender { get; set; }

        //生年
        public int V1BirthYear { get; set; }

        //生月
        public int V1BirthMonth { get; set; }

        //パラメータ  01～47 居住地
        public Pref V1Prefcode { get; set; }

        //パラメータ 1:プッシュ通知ON / 2:プッシュ通知OFF
        public IsDisable V1IsPushDisable { get; set; }

    }

    /// <summary>
    /// ユーザ情報登録/users 返却値
    /// </summary>
    public class CUserPostRes
    {
        //ユーザ番号
        public String UserNumber { get; set; }

        //ユーザ登録用パスワード
        public String Pin { get; set; }

        //アクセストークンとなるUUID
        public String AccessToken { get; set; }

        //カードキー
        public int V1CardKey { get; set; }

        //カードシークレット
        public String V1CardSecret { get; set; }
    }

    /// <summary>
    /// ユーザ情報更新/users
    /// </summary>
    public class CUserPutParam
    {
        //アプリバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public String AppVersion { get; set; }

        //OSバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public String OsVersion { get; set; }

        //デバイストークン値
        public String DeviceToken { get; set; }

        //携帯電話メールアドレス
        public String MailAddress { get; set; }

        //パラメータ 1:プッシュ通知ON / 2:プッシュ通知OFF
        public IsDisable? V1IsPushDisable { get; set; }

        //ログイン暗証番号
        public String V1Password { get; set; }

        // パラメータ  1:男性 / 2:女性 / 9:未選択
        public Gender? V1Gender { get; set; }

        //生年
        public int? V1BirthYear { get; set; }

        // 生月
        public int? V1BirthMonth { get; set; }

        //パラメータ  01～47 居住地
        public Pref? V1Prefcode { get; set; }


    }

    /// <summary>
    /// ユーザ情報削除
    /// </summary>
    public class CUserDeleteParam
    {
        //アプリバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public String AppVersion { get; set; }

        //OSバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public String OsVersion { get; set; }

    }

    //====================================================
    //<-- ユーザ情報登録/users ==========================
    //====================================================

    //====================================================
    // [認証モード]認証/apps
    //====================================================

    /// <summary>
    /// [認証モード]認証/apps　送信パラメータ
    /// </summary>
    public class CAppPostParam
    {
        //アプリバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string AppVersion { get; set; }

        //OSバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string OsVersion { get; set; }

        //認証モードの場合、「ID番号」または「携帯アドレス」 ★=userNumber
        [System.ComponentModel.DataAnnotations.Required]
        public string UserNumberOrMail { get; set; }

        //認証モードの場合、「PIN」または「ログイン暗証番号」 ★=pin
        [System.ComponentModel.DataAnnotations.Required]
        public string PinOrPass { get; set; }

        //パラメータ 1:IOS / 4:ANDROID
        public DeviceType DeviceType { get; set; }

        //デバイストークン
        public string DeviceToken { get; set; }

        // プッシュOn/Offフラグ 1:プッシュ通知ON / 2:プッシュ通知OFF
        public IsDisable V1IsPushDisable { get; set; }


    }

    /// <summary>
    /// [認証モード]認証/apps　戻り値
    /// </summary>
    public class CAppPostRes
    {
        //ユーザ番号
        public string UserNumber { get; set; }

        //pin
        public string Pin { get; set; }

        //アクセストークンとなるUUID
        public string AccessToken { get; set; }

        //v1アプリユーザかどうか 0:初回起動,v2ユーザ 1:v1からの移行ユーザ 
        public IsFromV1 IsFromV1 { get; set; }

        //携帯電話メールアドレス
        public string MailAddress { get; set; }

        //カードキー
        public int V1CardKey { get; set; }

        //カードシークレット
        public string V1CardSecret { get; set; }

        //会員番号
        public string MemberNumber { get; set; }

    }

    //====================================================
    //<-- [認証モード]認証/apps =========================
    //====================================================

    //====================================================
    // サービス情報取得/services
    //====================================================

    /// <summary>
    /// サービス情報取得/services 送信パラメータ
    /// </summary>
    public class CServicesGetParam
    {
        //アプリバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string AppVersion { get; set; }

        //OSバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string OsVersion { get; set; }
    }

    //====================================================
    // サービス情報取得・加盟登録/services/{serviceId}
    //====================================================

    /// <summary>
    /// サービス情報取得/services/{serviceId}  送信パラメータ
    /// </summary>
    public class CServiceGetParam
    {
        //アプリバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string AppVersion { get; set; }

        //OSバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string OsVersion { get; set; }

        //サービスバーコード値 @see cf_sp_apis.xlsx  シート　s_services
        [System.ComponentModel.DataAnnotations.Required]
        public string ServiceBarcode { get; set; }
    }

    /// <summary>
    /// 加盟登録/services/{serviceId}  送信パラメータ
    /// </summary>
    public class CServicePostParam
    {
        //アプリバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string AppVersion { get; set; }

        //OSバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string OsVersion { get; set; }

        //カードバーコード値 @see cf_sp_apis.xlsx  シート　c_cards
        [System.ComponentModel.DataAnnotations.Required]
        public string CardBarcode { get; set; }
        /// <summary>
        /// Unlike CardBarcode, Pin has no Required mark, so DataAnnotations validation accepts a
        /// request without it, and the property then keeps its default of null. As a string it
        /// keeps leading zeros exactly as sent, so "0123" stays four characters where an int would
        /// become 123. Pin is string-typed in every class that carries it: CUserPostRes,
        /// CAppPostRes, CMemberPostRes, CMemberPutParam and CMemberPutRes.
        /// </summary>
        public string Pin { get; set; }
    }

    /// <summary>
    /// サービス情報 取得レコード ・加盟登録
    /// </summary>
    public class CServiceRes
    {
        //サービスID
        public int ServiceId { get; set; }

        //サービス名
        public string ServiceName { get; set; }

        //サービス名称 省略
        public String ShortName { get; set; }

        //キャッチコピー
        public string CatchCopy { get; set; }

        //JSONファイル
        public string JsonFilename { get; set; }

        //シート画像ファイル画像サイズ幅120px,高さ120px
        public string LogoImageFilename { get; set; }

        //状態  1:未登録/2:登録済
        public RegisterStatus RegisterStatus { get; set; }

        //会員番号
        public String MemberNumber { get; set; }

        //プッシュ通知可否 1:可/2:不可
        public IsEnable IsPush { get; set; }
        /// <summary>
        /// LastName and FirstName are plain strings placed between IsPush and PointRule, and they
        /// stay null unless set. The same two names appear in CMemberPostParam, CMemberGetRes and
        /// CMemberPutParam. In those classes the kana forms LastKana and FirstKana accompany them,
        /// but this class carries no kana fields.
        /// </summary>
        public string LastName { get; set; }
        /// <summary>
        /// FirstName follows LastName here, the same order used in every class in this file that
        /// carries both.
        /// </summary>
        public string FirstName { get; set; }

        //ポイントルール
        public string PointRule { get; set; }

        //営業時間
        public string V1BusinessHours { get; set; }

        //電話番号
        public string V1Tel { get; set; }

        //住所
        public string V1Address { get; set; }

        //ホームページURI
        public string V1HpUri { get; set; }

        //店舗写真
        public string V1ShopPhoto { get; set; }

        //店舗写真更新日時
        public DateTime? V1ShopPhotoUpdateAt { get; set; }

        //ロゴ画像更新日時
        public DateTime? V1LogoImageUpdateAt { get; set; }

        //ランキング帯
        //ランキング 単位 回数単位
        public RankUnit RankUnit { get; set; }

        //ランキング 集計回数 年間
        public RankCount RankCount { get; set; }

        //手動更新 デフォルト
        public RankType RankType { get; set; }

        //ランキング 名称１
        public string RankName1 { get; set; }

        //ランキング 名称２
        public string RankName2 { get; set; }

        //ランキング 名称３
        public string RankName3 { get; set; }

        //ランキング 名称４
        public string RankName4 { get; set; }

        //ランキング 名称５
        public string RankName5 { get; set; }

        //ランキング 基準２
        public int Rankup2 { get; set; }

        //ランキング 基準３
        public int Rankup3 { get; set; }

        //ランキング 基準４
        public int Rankup4 { get; set; }

        //ランキング 基準５
        public int Rankup5 { get; set; }
    }

    //====================================================
    // 残高取得/balances
    //====================================================

    /// <summary>
    /// 残高取得/balances  送信パラメータ
    /// </summary>
    public class CBalanceGetParam
    {
        //アプリバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string AppVersion { get; set; }

        //OSバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string OsVersion { get; set; }

        //サービスID
        [System.ComponentModel.DataAnnotations.Required]
        public int ServiceId { get; set; }
    }

    /// <summary>
    /// 残高取得/balances  返却値
    /// </summary>
    public class CBalanceRes
    {
        //トータルポイント
        public int TotalBalance { get; set; }

        //ランク
        public int Rank { get; set; }

        //ランク名
        public string RankName { get; set; }

        //既存_割引用総累計ポイント
        public int DiscTotalPoint { get; set; }

        //既存_割引用総累計金額
        public int DiscTotalAmount { get; set; }

        //既存_割引用総来店回数
        public int DiscOperationCount { get; set; }

        //既存_割引終了日
        public DateTime? DiscExpire { get; set; }

        //既存_前回までの総累計金額
        public int PrevTotalAmount { get; set; }

        //ランクアップ用ポイント
        public int RankupPoint { get; set; }

        //ランクアップ用既存_累計金額
        public int RankupAmount { get; set; }

        //ランクアップ用既存_累計来店回数
        public int RankupOperationCount { get; set; }

        //条件別集計開始日時点ポイント
        public int KeepPoint { get; set; }

        //条件別集計開始日時点既存_累計金額
        public int KeepAmount { get; set; }

        //条件別集計開始日時点既存_累計来店回数
        public int KeepOperationCount { get; set; }

        //ポイント種別
        public List<CBalanceResPointType> PointTypes { get; set; }

        //初来店日
        public DateTime? FirstComingAt { get; set; }
    }

    /// <summary>
    /// サービス情報 取得レコード ・残高取得
    /// </summary>
    public class CBalanceResPointType
    {
        //ポイント種別ID
        public int PointTypeId { get; set; }

        //ポイント種別名
        public string PointName { get; set; }

        //失効タイプ
        public ExpireType ExpireType { get; set; }

        //メインポイントかどうか
        public IsMainPoint IsMainPoint { get; set; }

        //残高
        public int Balance { get; set; }

        //有効期限
        public List<CBalanceResBalance> Balances { get; set; }
    }

    /// <summary>
    /// サービス情報 取得レコード ・残高 
    /// </summary>
    public class CBalanceResBalance
    {
        //有効期日
        public DateTime? Expire { get; set; }

        //残高
        public int Balance { get; set; }
    }
    //====================================================
    // 履歴取得/histories
    //====================================================

    /// <summary>
    /// 履歴取得/histories  送信パラメータ
    /// </summary>
    public class CHistoriesGetParam
    {
        //アプリバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string AppVersion { get; set; }

        //OSバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string OsVersion { get; set; }

        //サービスID
        [System.ComponentModel.DataAnnotations.Required]
        public int ServiceId { get; set; }

        //取得位置
        [System.ComponentModel.DataAnnotations.Required]
        public int StartPos { get; set; }

        //取得件数
        [System.ComponentModel.DataAnnotations.Required]
        public int Count { get; set; }

        //取得日時
        public DateTime? PrevTiming { get; set; }
    }

    /// <summary>
    /// 履歴取得/histories  返却値　履歴レコード
    /// </summary>
    public class CHistoriesGetRes
    {
        //來店日時
        public DateTime ExecutionAt { get; set; }

        //操作種別
        public OperationType OperationType { get; set; }

        //理由
        public string ReasonName { get; set; }

        //短縮店舗名
        public string ShortShopName { get; set; }

        //外税計算後
        public int AmountIntaxForp { get; set; }

        //税抜き
        public int AmountWotaxForp { get; set; }

        //外税計算前
        public int AmountIntaxNotp { get; set; }

        //税込み
        public int AmountWotaxNotp { get; set; }

        //メインポイント ポイント種別名
        public string PointName { get; set; }

        //失効タイプ
        public ExpireType ExpireType { get; set; }

        //有効期限
        public DateTime? Expire { get; set; }

        //メインポイント 来店で付与したポイント
        public int AddPoint { get; set; }

        //ポイント使用レコード
        public List<CUsePointTypeRes> UsePointTypes { get; set; }

        //ポイント失効レコード                                                       
        public List<CExpirePointTypeRes> ExpirePointTypes { get; set; }

    }

    /// <summary>
    /// ポイント使用レコード 項目名を変更する場合キャッシュのクラスの型に注意
    /// </summary>
    public class CUsePointTypeRes
    {
        //ポイント種別
        public string PointName { get; set; }

        //失効タイプ
        public ExpireType ExpireType { get; set; }

        //有効期限
        public DateTime? Expire { get; set; }

        //利用ポイント
        public int UsePoint { get; set; }

    }

    /// <summary>
    /// ポイント失効レコード 項目名を変更する場合キャッシュのクラスの型に注意
    /// </summary>
    public class CExpirePointTypeRes
    {
        //ポイント種別
        public string PointName { get; set; }

        //ポイント
        public int ExpirePoint { get; set; }
    }



    //====================================================
    // カテゴリー情報取得・更新/categories
    //====================================================

    public class CCategoriesGetParam
    {
        //アプリバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string AppVersion { get; set; }

        //OSバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string OsVersion { get; set; }

        //サービスID
        [System.ComponentModel.DataAnnotations.Required]
        public int ServiceId { get; set; }
    }

    /// <summary>
    /// Holds one record per shop category in the categories response. IsFollow is a raw int,
    /// whereas CServiceRes and CMemberPostParam use the IsEnable enum for their flags, so the type
    /// puts no limit on which integers arrive. Follow state is changed through CCategoriesPutParam,
    /// which carries only a list of category ids and no per-record flag. An update therefore sends
    /// the ids to follow and does not toggle a single IsFollow.
    /// </summary>
    public class CCategoriesGetRes
    {
        //店舗カテゴリーID
        public int ShopCategoryId { get; set; }

        //店舗カテゴリー名
        public string ShopCategoryName { get; set; }

        //フォロー状態
        public int IsFollow { get; set; }
    }

    /// <summary>
    /// Sends the category ids to follow for one service. Required on ShopCategoryIds rejects only a
    /// null list, so an empty list passes validation, and so would [3, 3], because List&lt;int&gt;
    /// allows duplicates. Required on the int ServiceId can never fail, because a value type always
    /// has a value; an omitted id deserializes to 0 and still passes. The same holds for every
    /// Required int, double or enum in this file, such as StartPos, Count, Latitude and RegMode.
    /// </summary>
    public class CCategoriesPutParam
    {
        //アプリバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string AppVersion { get; set; }

        //OSバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string OsVersion { get; set; }

        //サービスID
        [System.ComponentModel.DataAnnotations.Required]
        public int ServiceId { get; set; }

        //状態  リスト にあるカテゴリをフォローします
        [System.ComponentModel.DataAnnotations.Required]
        public List<int> ShopCategoryIds { get; set; }
    }

    /// <summary>
    /// Declares no members, so an instance carries no data, and a JSON serializer writes it as an
    /// empty object {}. It serves as the response type for the category update, whose request shape
    /// is CCategoriesPutParam above.
    /// </summary>
    public class CCategoriesPutRes
    {
    }

    //====================================================
    // 参加店舗情報更新/shops
    //====================================================

    public class CShopsGetParam
    {
        //アプリバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string AppVersion { get; set; }

        //OSバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string OsVersion { get; set; }

        //サービスID
        [System.ComponentModel.DataAnnotations.Required]
        public int ServiceId { get; set; }
    }

    /// <summary>
    /// Holds one record per participating shop and mirrors CCategoriesGetRes, with ShopId and
    /// ShopName in place of the category fields. IsFollow is again a plain int with no enum behind
    /// it, so any integer deserializes without complaint. Follow state is changed through
    /// CShopsPutParam, which takes a list of shop ids rather than per-record flags.
    /// </summary>
    public class CShopsGetRes
    {
        //店舗ID
        public int ShopId { get; set; }

        //店舗名
        public string ShopName { get; set; }

        //フォロー状態
        public int IsFollow { get; set; }
    }

    /// <summary>
    /// Sends the list of shop ids to follow for one service, in the same shape as
    /// CCategoriesPutParam. Required on ShopIds rejects only null, so an empty list is accepted,
    /// and the type does not filter duplicate ids. ServiceId is an int, so its Required mark never
    /// fails, and a request that omits it arrives as 0.
    /// </summary>
    public class CShopsPutParam
    {
        //アプリバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string AppVersion { get; set; }

        //OSバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string OsVersion { get; set; }

        //サービスID
        [System.ComponentModel.DataAnnotations.Required]
        public int ServiceId { get; set; }

        //状態  リスト にある店舗をフォローします
        [System.ComponentModel.DataAnnotations.Required]
        public List<int> ShopIds { get; set; }
    }

    //====================================================
    // バーコード情報/barcodes
    //====================================================
    public class CBarcodeRes
    {
        //バーコード値
        public string Barcode { get; set; }
    }

    //====================================================
    // アプリ登録/members
    //====================================================
    public class CMemberPostParam
    {
        //アプリバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string AppVersion { get; set; }

        //OSバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string OsVersion { get; set; }

        //登録モード 1:手入力/2:バーコード読込
        [System.ComponentModel.DataAnnotations.Required]
        public RegMode RegMode { get; set; }


        //サービスバーコード 
        public string ServiceBarcode { get; set; }

        //案内チラシID
        public int ArticleId { get; set; }


        //プッシュ通知可否  1:可能/2:不可
        public IsEnable IsPush { get; set; }

        //姓
        public string LastName { get; set; }

        //名
        public string FirstName { get; set; }

        //姓カナ
        public string LastKana { get; set; }

        //名カナ
        public string FirstKana { get; set; }

        //性別 1:男性/2:女性/9:未選択
        public Gender Gender { get; set; }

        //生年
        public int BirthYear { get; set; }

        //生月
        public int BirthMonth { get; set; }

        //生日
        public int BirthDay { get; set; }

        //TEL
        public string Tel { get; set; }

        //郵便番号
        public string ZipCode { get; set; }

        //都道府県 @see cf_sp_apis.xlsx  シート　m_prefs
        public Pref Pref { get; set; }

        //住所 市区町村
        public string Addr1 { get; set; }

        //住所 番地
        public String Addr2 { get; set; }

        //住所 建物名
        public String Addr3 { get; set; }

        //メールアドレス
        public String MailAddress { get; set; }

        //ログイン暗証番号　数値4桁であること
        public String SpPassword { get; set; }

        //拡張記事2　入力欄
        public String[] Field { get; set; }

        //拡張記事2　単一選択
        public Int32[] SingleSel { get; set; }

        //拡張記事2　複数選択
        public Int32[][] MultiSel { get; set; }

        //オプション1
        public String Option1 { get; set; }

        //オプション2
        public String Option2 { get; set; }
    }

    /// <summary>
    /// Response to member registration. Its first six properties repeat the leading fields of
    /// CServiceRes with the same types: ServiceId, ServiceName, ShortName, CatchCopy, JsonFilename
    /// and LogoImageFilename. The last three, UserNumber, Pin and MemberNumber, match those in
    /// CMemberPutRes. None of the ranking, point-rule or shop fields of CServiceRes appear here.
    /// </summary>
    public class CMemberPostRes
    {
        //サービスID
        public int ServiceId { get; set; }

        //サービス名
        public string ServiceName { get; set; }

        //サービス名称 省略
        public string ShortName { get; set; }

        //キャッチコピー
        public string CatchCopy { get; set; }

        //JSONファイル
        public string JsonFilename { get; set; }

        //シート画像ファイル画像サイズ幅120px,高さ120px
        public string LogoImageFilename { get; set; }

        //ユーザ番号
        public string UserNumber { get; set; }

        //ユーザ登録用パスワード
        public string Pin { get; set; }

        //会員番号
        public string MemberNumber { get; set; }

    }

    //====================================================
    // 会員情報取得/members
    //====================================================
    public class CMemberGetDeleteParam
    {
        //アプリバージョン 
        [System.ComponentModel.DataAnnotations.Required]
        public string AppVersion { get; set; }

        //OSバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string OsVersion { get; set; }

        //サービスID
        public int ServiceId { get; set; }
    }


    /// <summary>
    /// Member details returned by the member lookup. It holds the personal fields of
    /// CMemberPostParam but leaves out SpPassword, Option1, Option2, RegMode, ServiceBarcode,
    /// ArticleId and IsPush, so the login password sent at registration is not part of this record.
    /// The birth date is three separate ints, so the type accepts combinations no DateTime would,
    /// such as BirthMonth 2 with BirthDay 30. MultiSel is jagged, so its inner arrays can differ in
    /// length: [[1, 3], [2]] holds two selections, then one.
    /// </summary>
    public class CMemberGetRes
    {
        //姓
        public string LastName { get; set; }

        //名
        public string FirstName { get; set; }

        //姓カナ
        public string LastKana { get; set; }

        //名カナ
        public string FirstKana { get; set; }

        //性別 1:男性/2:女性/9:未選択
        public Gender Gender { get; set; }

        //生年
        public int BirthYear { get; set; }

        //生月
        public int BirthMonth { get; set; }

        //生日
        public int BirthDay { get; set; }

        //TEL
        public string Tel { get; set; }

        //郵便番号
        public string ZipCode { get; set; }

        //都道府県 
        public Pref Pref { get; set; }

        //住所 市区町村
        public string Addr1 { get; set; }

        //住所 番地
        public string Addr2 { get; set; }

        //住所 建物名
        public string Addr3 { get; set; }

        //メールアドレス
        public string MailAddress { get; set; }

        //拡張記事2　入力欄
        public String[] Field { get; set; }

        //拡張記事2　単一選択
        public Int32[] SingleSel { get; set; }

        //拡張記事2　複数選択
        public Int32[][] MultiSel { get; set; }

    }

    //====================================================
    // 会員情報更新/members
    //====================================================

    public class CMemberPutParam
    {
        //アプリバージョン 
        [System.ComponentModel.DataAnnotations.Required]
        public string AppVersion { get; set; }

        //OSバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string OsVersion { get; set; }

        //サービスID
        [System.ComponentModel.DataAnnotations.Required]
        public int ServiceId { get; set; }

        //カード切り替え元 -->
        //0:通常
        //1:v1ユーザのカード
        //2:v1IdのカードでIDI移行後のカード
        //3:v2Idの別カード
        [System.ComponentModel.DataAnnotations.Required]
        public IsFromCard IsFromCard { get; set; }

        //サービスバーコード
        public string CardBarcode { get; set; }

        //ユーザ登録用パスワード
        public string Pin { get; set; }


        //姓
        public string LastName { get; set; }

        //名
        public string FirstName { get; set; }

        //姓カナ
        public string LastKana { get; set; }

        //名カナ
        public string FirstKana { get; set; }

        //性別 1:男性/2:女性/9:未選択
        [System.ComponentModel.DataAnnotations.Required]
        public Gender Gender { get; set; }

        //生年
        [System.ComponentModel.DataAnnotations.Required]
        public int BirthYear { get; set; }

        //生月
        [System.ComponentModel.DataAnnotations.Required]
        public int BirthMonth { get; set; }

        //生日
        [System.ComponentModel.DataAnnotations.Required]
        public int BirthDay { get; set; }

        //TEL
        public string Tel { get; set; }

        //郵便番号
        public string ZipCode { get; set; }

        //都道府県 @see cf_sp_apis.xlsx  シート　m_prefs
        [System.ComponentModel.DataAnnotations.Required]
        public Pref Pref { get; set; }

        //住所 市区町村
        public string Addr1 { get; set; }

        //住所 番地
        public String Addr2 { get; set; }

        //住所 建物名
        public String Addr3 { get; set; }

        //メールアドレス
        public String MailAddress { get; set; }

        //ログイン暗証番号　数値4桁
        public String SpPassword { get; set; }

        //拡張記事2　入力欄
        [System.ComponentModel.DataAnnotations.Required]
        public String[] Field { get; set; }

        //拡張記事2　単一選択
        [System.ComponentModel.DataAnnotations.Required]
        public Int32[] SingleSel { get; set; }

        //拡張記事2　複数選択
        [System.ComponentModel.DataAnnotations.Required]
        public Int32[][] MultiSel { get; set; }

    }

    /// <summary>
    /// Response to the member update. It holds the same UserNumber, Pin and MemberNumber strings
    /// that end CMemberPostRes, but none of the service fields. All three stay null unless set.
    /// </summary>
    public class CMemberPutRes
    {
        //ユーザ番号
        public string UserNumber { get; set; }

        //ユーザ登録用パスワード
        public string Pin { get; set; }

        //会員番号
        public string MemberNumber { get; set; }

    }

    //====================================================
    // 絞込みなしニュース一覧取得/pub_news
    //====================================================

    /// <summary>
    /// 絞込みなしニュース一覧取得/pub_news  送信パラメータ
    /// </summary>
    public class CPublicNewsGetParam
    {
        //アプリバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string AppVersion { get; set; }

        //OSバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string OsVersion { get; set; }

        //緯度
        [System.ComponentModel.DataAnnotations.Required]
        public double Latitude { get; set; }

        //経度
        [System.ComponentModel.DataAnnotations.Required]
        public double Longitude { get; set; }

        //表示種別
        [System.ComponentModel.DataAnnotations.Required]
        public int ArticleTargetType { get; set; }

        //表示件数
        [System.ComponentModel.DataAnnotations.Required]
        public int Count { get; set; }

        //最終更新時記録キー
        public String LastKey { get; set; }


    }

    /// <summary>
    /// 絞込みなしニュース一覧取得/pub_news  返却値のレコード
    /// </summary>
    public class CPublicNewsGetRes
    {
        //最終更新時記録キー
        public String LastKey { get; set; }

        //記事レコード
        public List<CPublicArticleRes> Articles { get; set; }
    }

    /// <summary>
    /// 絞込みなしニュース一覧取得　記事レコード
    /// </summary>
    public class CPublicArticleRes
    {
        //記事ID
        public int ArticleId { get; set; }

        //記事ファイル
        public string ArticleFilename { get; set; }

        //タイトル
        public string Title { get; set; }

        //画像ファイル 画像260px x 260px
        public string EyeCatchImage { get; set; }

        //店舗方法
        public DisplayShopMode DisplayShopMode { get; set; }

        //リードテキスト
        public string LeadText { get; set; }

        //クーポン種別
        public List<CouponType> CouponTypes { get; set; }

        //価格表示
        public IsDisplayPrice IsDisplayPrice { get; set; }

        //金額
        public int Price { get; set; }

        //旧金額
        public int PrePrice { get; set; }

        //税込み
        public IsTaxInclude IsTaxInclude { get; set; }

        //クーポンサブ見出し
        public string CouponSubtitle { get; set; }

        //有効期限
        public Nullable<DateTime> Expire { get; set; }

        //適用期限
        public Nullable<DateTime> AcceptTime { get; set; }

        //掲載日時
        public DateTime ReleaseAt { get; set; }

        //店舗ID
        public int ShopId { get; set; }

        //ShopName
        public string ShopName { get; set; }

        //店舗情報１
        public string ShopInfo1 { get; set; }

        //店舗情報２
        public string ShopInfo2 { get; set; }

        //店舗情報３
        public string ShopInfo3 { get; set; }

        /// <summary>
        /// ArticleRange exists only on the public news record. CArticleRes, the per-user record,
        /// lacks it, along with AcceptTime, ShopId, ShopName and ShopInfo1 to ShopInfo3. In the
        /// other direction, CArticleRes adds the Couponb image, size, text and availability fields
        /// that this record lacks. Code handling both article lists therefore cannot treat the two
        /// classes as interchangeable.
        /// </summary>
        public ArticleRange ArticleRange { get; set; }

    }

    //====================================================
    // ユーザー毎ニュース一覧取得/news
    //====================================================

    /// <summary>
    /// ユーザー毎ニュース一覧取得/news　送信パラメータ
    /// </summary>
    public class CNewsGetParam
    {
        //アプリバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string AppVersion { get; set; }

        //OSバージョン
        [System.ComponentModel.DataAnnotations.Required]
        public string OsVersion { get; set; }

        //サービスID
        [System.ComponentModel.DataAnnotations.Required]
        public int ServiceId { get; set; }

        //フォロー限定 1:フォローのみ/0:すべて
        [System.ComponentModel.DataAnnotations.Required]
        public int IsFollowOnly { get; set; }

        //表示件数
        [System.ComponentModel.DataAnnotations.Required]
        public int Count { get; set; }

        //最終更新時記録キー
        public string LastKey { get; set; }
    }

    /// <summary>
    /// ユーザー毎ニュース一覧取得/news  返却値
    /// </summary>
    public class CNewsGetRes
    {
        //最終更新時記録キー
        public String LastKey { get; set; }

        //記事レコード
        public List<CArticleRes> Articles { get; set; }
    }

    /// <summary>
    /// ユーザー毎ニュース一覧取得　記事レコード
    /// </summary>
    public class CArticleRes
    {
        //記事ID
        public int ArticleId { get; set; }

        //記事ファイル
        public string ArticleFilename { get; set; }

        //タイトル
        public string Title { get; set; }

        //画像ファイル 画像260px x 260px
        public string EyeCatchImage { get; set; }

        //店舗方法
        public DisplayShopMode DisplayShopMode { get; set; }

        //リードテキスト
        public string LeadText { get; set; }

        //クーポン種別
        public List<CouponType> CouponTypes { get; set; }

        //価格表示
        public IsDisplayPrice IsDisplayPrice { get; set; }

        //金額
        public int Price { get; set; }

        //旧金額
        public int PrePrice { get; set; }

        //税込み
        public IsTaxInclude IsTaxInclude { get; set; }

        //クーポンサブ見出し
        public string CouponSubtitle { get; set; }

        // クーポンb_画像ファイル
        public string CouponbImage { get; set; }

        // 画像幅
        public int CouponbImageWidth { get; set; }

        // 画像高さ
        public int CouponbImageHeight { get; set; }

        // 本文見出し
        public string CouponbText1 { get; set; }

        // クーポン有効時間（分）
        public int CouponbSaleHour { get; set; }

        // クーポン有効期限指定
        public CouponAvailabilitySelectType CouponAvailabilitySelectType { get; set; }

        // クーポン有効開始日
        public DateTime? CouponAvailabilityStartAt { get; set; }

        //有効期限
        public Nullable<DateTime> Expire { get; set; }

        //掲載日時
        public DateTime ReleaseAt { get; set; }
    }
}
