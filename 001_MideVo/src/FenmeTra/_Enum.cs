using System;
using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
   #region データベース項目

   /// <summary>
   ///状態
   /// </summary>
   public enum ExternalStatus
   {
      /// <summary>
      ///未認証
      /// </summary>
      [Display(Name = "未認証")]
      NotCertified = 0,

      /// <summary>
      ///認証済み
      /// </summary>
      [Display(Name = "認証済み")]
      Certified = 1,

      /// <summary>
      ///終了
      /// </summary>
      [Display(Name = "終了")]
      Closed = 2
   }
   /// <summary>
   /// Members start at 1, so default(AutoArticleInArticleIndex), which is 0, matches no named
   /// member and is neither NotInclude nor Include. Check for that case wherever the value may
   /// never have been set.
   /// </summary>
   public enum AutoArticleInArticleIndex
   {

      /// <summary>
      ///含まない
      /// </summary>
      [Display(Name = "含まない")]
      NotInclude = 1,

      /// <summary>
      ///含む
      /// </summary>
      [Display(Name = "含む")]
      Include = 2
   }

   /// <summary>
   ///外部加盟システム
   /// </summary>
   public enum ExternalId
   {
      /// <summary>
      ///標準の端末
      /// </summary>
      [Display(Name = "標準の端末")]
      Normal = 1,

      /// <summary>
      ///富士通POS
      /// </summary>
      [Display(Name = "ミドリヤ富士通POS")]
      LorlezoFujitsuPOS = 2,

      /// <summary>
      ///ecbeing
      /// </summary>
      [Display(Name = "ミドリヤecbeing")]
      LorlezoEcBeing = 3
   }

   /// <summary>
   ///クーポン有効期限指定タイプ
   /// </summary>
   public enum ExpireType
   {
      /// <summary>
      ///無期限
      /// </summary>
      [Display(Name = "無期限")]
      Indefinite = 0,  // CF-40組み込み時、画面連動するために追加

      /// <summary>
      ///都度延長(付与/消化で延長)
      /// </summary>
      [Display(Name = "都度延長(付与/消化で延長)")]
      EachTimeExtension = 1,  // CF-40組み込み時、画面連動するために追加

      /// <summary>
      ///月単位都度延長(付与/消化で延長)
      /// </summary>
      [Display(Name = "月単位都度延長(付与/消化で延長)")]
      EachTimeExtensionMonth = 2,  // CF-40組み込み時、画面連動するために追加

      /// <summary>
      ///年次期限
      /// </summary>
      [Display(Name = "年次期限")]
      Annual = 3,  // CF-40組み込み時、画面連動するために追加

      /// <summary>
      ///月次期限
      /// </summary>
      [Display(Name = "月次期限")]
      Monthly = 4,  // CF-40組み込み時、画面連動するために追加

      /// <summary>
      ///付与時指定
      /// </summary>
      [Display(Name = "付与時指定")]
      Specify = 5  // CF-40で追加
   }


   /// <summary>
   ///クーポン利用可能タイプ
   /// </summary>
   public enum CouponAvailableShop
   {
      /// <summary>
      ///全店で利用可
      /// </summary>
      [Display(Name = "全店で利用可")]
      All = 1,

      /// <summary>
      ///店舗限定
      /// </summary>
      [Display(Name = "店舗限定")]
      StoreOnly = 2,

      /// <summary>
      ///オンラインショップ限定
      /// </summary>
      [Display(Name = "オンラインショップ限定")]
      OnlineShopOnly = 3
   }

   /// <summary>
   ///クーポン分類フラグ
   /// </summary>
   public enum CouponType
   {
      /// <summary>
      ///特別価格
      /// </summary>
      [Display(Name = "特別価格")]
      SpecialPrice = 0,

      /// <summary>
      ///特別フェア
      /// </summary>
      [Display(Name = "特別フェア")]
      SpecialFair = 1,

      /// <summary>
      ///プレゼント
      /// </summary>
      [Display(Name = "プレゼント")]
      Present = 2,

      /// <summary>
      ///レディースデー
      /// </summary>
      [Display(Name = "レディースデー")]
      LadiesDay = 3,

      /// <summary>
      ///サンプル4
      /// </summary>
      [Display(Name = "サンプル4")]
      Sample4 = 4,

      /// <summary>
      ///サンプル5
      /// </summary>
      [Display(Name = "サンプル5")]
      Sample5 = 5,

      /// <summary>
      ///サンプル6
      /// </summary>
      [Display(Name = "サンプル6")]
      Sample6 = 6,

      /// <summary>
      ///サンプル7
      /// </summary>
      [Display(Name = "サンプル7")]
      Sample7 = 7,

      /// <summary>
      ///サンプル8
      /// </summary>
      [Display(Name = "サンプル8")]
      Sample8 = 8,

      /// <summary>
      ///サンプル9
      /// </summary>
      [Display(Name = "サンプル9")]
      Sample9 = 9,

      /// <summary>
      ///サンプル10
      /// </summary>
      [Display(Name = "サンプル10")]
      Sample10 = 10,

      /// <summary>
      ///サンプル11
      /// </summary>
      [Display(Name = "サンプル11")]
      Sample11 = 11,

      /// <summary>
      ///サンプル12
      /// </summary>
      [Display(Name = "サンプル12")]
      Sample12 = 12,

      /// <summary>
      ///サンプル13
      /// </summary>
      [Display(Name = "サンプル13")]
      Sample13 = 13,

      /// <summary>
      ///サンプル14
      /// </summary>
      [Display(Name = "サンプル14")]
      Sample14 = 14,

      /// <summary>
      ///サンプル15
      /// </summary>
      [Display(Name = "サンプル15")]
      Sample15 = 15,

      /// <summary>
      ///サンプル16
      /// </summary>
      [Display(Name = "サンプル16")]
      Sample16 = 16,

      /// <summary>
      ///サンプル17
      /// </summary>
      [Display(Name = "サンプル17")]
      Sample17 = 17,

      /// <summary>
      ///サンプル18
      /// </summary>
      [Display(Name = "サンプル18")]
      Sample18 = 18,

      /// <summary>
      ///サンプル19
      /// </summary>
      [Display(Name = "サンプル19")]
      Sample19 = 19,

      /// <summary>
      ///サンプル20
      /// </summary>
      [Display(Name = "サンプル20")]
      Sample20 = 20,

      /// <summary>
      ///サンプル21
      /// </summary>
      [Display(Name = "サンプル21")]
      Sample21 = 21,

      /// <summary>
      ///サンプル22
      /// </summary>
      [Display(Name = "サンプル22")]
      Sample22 = 22,

      /// <summary>
      ///サンプル23
      /// </summary>
      [Display(Name = "サンプル23")]
      Sample23 = 23,

      /// <summary>
      ///サンプル24
      /// </summary>
      [Display(Name = "サンプル24")]
      Sample24 = 24,

      /// <summary>
      ///サンプル25
      /// </summary>
      [Display(Name = "サンプル25")]
      Sample25 = 25,

      /// <summary>
      ///サンプル26
      /// </summary>
      [Display(Name = "サンプル26")]
      Sample26 = 26,

      /// <summary>
      ///サンプル27
      /// </summary>
      [Display(Name = "サンプル27")]
      Sample27 = 27,

      /// <summary>
      ///サンプル28
      /// </summary>
      [Display(Name = "サンプル28")]
      Sample28 = 28,

      /// <summary>
      ///サンプル29
      /// </summary>
      [Display(Name = "サンプル29")]
      Sample29 = 29,

      /// <summary>
      ///サンプル30
      /// </summary>
      [Display(Name = "サンプル30")]
      Sample30 = 30
   }

   /// <summary>
   ///記事タイプ(記事の更新内容、新旧アプリの表示可否)
   /// </summary>
   public enum ArticleType
   {
      /// <summary>
      ///旧アプリニュース
      /// </summary>
      /// <remarks>
      ///旧アプリにニュースで表示、フォーマットが通常記事(旧アプリでWEB、ブログはないため)
      ///</remarks>
      [Display(Name = "旧アプリニュース")]
      V1News = 0,

      /// <summary>
      ///新旧アプリ両対応ニュース
      /// </summary>
      /// <remarks>
      ///両方のアプリにニュースで表示、フォーマットが通常記事(旧アプリでWEB、ブログはないため)
      ///</remarks>
      [Display(Name = "新旧アプリ両対応ニュース")]
      MultiNews = 1,

      /// <summary>
      ///通常ニュース
      /// </summary>
      /// <remarks>
      ///旧アプリには表示しない、フォーマット:通常記事
      ///</remarks>
      [Display(Name = "通常ニュース")]
      NormalNews = 2,

      /// <summary>
      ///Webページニュース
      /// </summary>
      /// <remarks>
      ///旧アプリには表示しない、フォーマット:Web
      ///</remarks>
      [Display(Name = "Webページニュース")]
      WebNews = 3,

      /// <summary>
      ///ブログ連携ニュース
      /// </summary>
      /// <remarks>
      ///旧アプリには表示しない、フォーマット:ブログ連携
      ///</remarks>
      [Display(Name = "ブログ連携ニュース")]
      BlogNews = 4,

      /// <summary>
      ///旧アプリクーポン
      /// </summary>
      /// <remarks>
      ///旧アプリにクーポン表示しか表示しない、フォーマット：通常記事
      ///</remarks>
      [Display(Name = "旧アプリクーポン")]
      V1Coupon = 5,

      /// <summary>
      ///新旧アプリ両クーポン
      /// </summary>
      /// <remarks>
      ///旧アプリと、新アプリにクーポンに表示、フォーマット:通常記事
      ///</remarks>
      [Display(Name = "新旧アプリ両クーポン")]
      BothCoupon = 6,

      /// <summary>
      ///通常クーポン
      /// </summary>
      /// <remarks>
      ///新アプリのクーポンに表示(CF-24改修時に1から変更)
      ///</remarks>
      [Display(Name = "通常クーポン")]
      V2Coupon = 7,

      /// <summary>
      ///ポップアップ
      /// </summary>
      /// <remarks>
      ///ポップアップ用
      ///</remarks>
      [Display(Name = "ポップアップ")]
      PopUp = 8,

      /// <summary>
      ///通常クーポンTypeB
      /// </summary>
      /// <remarks>
      ///新アプリのクーポンに表示
      ///</remarks>
      [Display(Name = "通常クーポンTypeB")]
      V2CouponB = 9,
   }

   /// <summary>
   ///記事タイプ Enum For クーポン(旧アプリで参照しているので記事タイプとは別途定義と20170411の会議で決定）
   /// </summary>
   public enum ArticleTypeForCoupon
   {
      /// <summary>
      ///旧アプリクーポン
      /// </summary>
      /// <remarks>
      ///旧アプリにクーポン表示しか表示しない、フォーマット：通常記事
      ///</remarks>
      [Display(Name = "旧アプリクーポン")]
      V1Coupon = 5,

      /// <summary>
      ///新旧アプリ両クーポン
      /// </summary>
      /// <remarks>
      ///旧アプリと、新アプリにクーポンに表示、フォーマット:通常記事
      ///</remarks>
      [Display(Name = "新旧アプリ両クーポン")]
      BothCoupon = 6,

      /// <summary>
      ///通常クーポン
      /// </summary>
      /// <remarks>
      ///新アプリのクーポンに表示(CF-24改修時に1から変更)
      ///</remarks>
      [Display(Name = "通常クーポン")]
      V2Coupon = 7,
   }

   /// <summary>
   ///記事タイプ Enum For ニュース(旧アプリで参照しているので記事タイプとは別途定義と20170411の会議で決定）
   /// </summary>
   public enum ArticleTypeFromV1
   {
      /// <summary>
      ///旧アプリニュース
      /// </summary>
      /// <remarks>
      ///旧アプリにニュースで表示、フォーマットが通常記事(旧アプリでWEB、ブログはないため)
      ///</remarks>
      [Display(Name = "旧アプリニュース")]
      V1News = 0,

      /// <summary>
      ///新旧アプリ両対応ニュース
      /// </summary>
      /// <remarks>
      ///両方のアプリにニュースで表示、フォーマットが通常記事(旧アプリでWEB、ブログはないため)
      ///</remarks>
      [Display(Name = "新旧アプリ両対応ニュース")]
      MultiNews = 1,

      /// <summary>
      ///通常ニュース
      /// </summary>
      /// <remarks>
      ///旧アプリには表示しない、フォーマット:通常記事
      ///</remarks>
      [Display(Name = "通常ニュース")]
      NormalNews = 2,

      /// <summary>
      ///Webページニュース
      /// </summary>
      /// <remarks>
      ///旧アプリには表示しない、フォーマット:Web
      ///</remarks>
      [Display(Name = "Webページニュース")]
      WebNews = 3,

      /// <summary>
      ///ブログ連携ニュース
      /// </summary>
      /// <remarks>
      ///旧アプリには表示しない、フォーマット:ブログ連携
      ///</remarks>
      [Display(Name = "ブログ連携ニュース")]
      BlogNews = 4,
   }

   /// <summary>
   ///記事タイプ Enum For 自動配信記事のニュース(旧アプリで参照しているので記事タイプとは別途定義と20170411の会議で決定）
   /// </summary>
   public enum ArticleTypeFromV1ForAuto
   {
      /// <summary>
      ///旧アプリニュース
      /// </summary>
      /// <remarks>
      ///旧アプリにニュースで表示、フォーマットが通常記事(旧アプリでWEB、ブログはないため)
      ///</remarks>
      [Display(Name = "旧アプリニュース")]
      V1News = 0,

      /// <summary>
      ///新旧アプリ両対応ニュース
      /// </summary>
      /// <remarks>
      ///両方のアプリにニュースで表示、フォーマットが通常記事(旧アプリでWEB、ブログはないため)
      ///</remarks>
      [Display(Name = "新旧アプリ両対応ニュース")]
      MultiNews = 1,

      /// <summary>
      ///通常ニュース
      /// </summary>
      /// <remarks>
      ///旧アプリには表示しない、フォーマット:通常記事
      ///</remarks>
      [Display(Name = "通常ニュース")]
      NormalNews = 2,

      /// <summary>
      ///旧アプリクーポン
      /// </summary>
      /// <remarks>
      ///旧アプリにクーポン表示しか表示しない、フォーマット：通常記事
      ///</remarks>
      [Display(Name = "旧アプリ向けクーポン")]
      V1Coupon = 5,

      /// <summary>
      ///新旧アプリ両クーポン
      /// </summary>
      /// <remarks>
      ///旧アプリと、新アプリにクーポンに表示、フォーマット:通常記事
      ///</remarks>
      [Display(Name = "新旧アプリクーポン")]
      BothCoupon = 6,

      /// <summary>
      ///通常クーポン
      /// </summary>
      /// <remarks>
      ///新アプリのクーポンに表示(CF-24改修時に1から変更)
      ///</remarks>
      [Display(Name = "通常クーポン")]
      V2Coupon = 7,
   }

   /// <summary>
   ///記事タイプ Enum For ニュース(V2アプリのみ参照）
   /// </summary>
   public enum ArticleTypeFromV2
   {
      /// <summary>
      ///通常ニュース
      /// </summary>
      /// <remarks>
      ///旧アプリには表示しない、フォーマット:通常記事
      ///</remarks>
      [Display(Name = "通常ニュース")]
      NormalNews = 2,

      /// <summary>
      ///Webページニュース
      /// </summary>
      /// <remarks>
      ///旧アプリには表示しない、フォーマット:Web
      ///</remarks>
      [Display(Name = "Webページニュース")]
      WebNews = 3,

      /// <summary>
      ///ブログ連携ニュース
      /// </summary>
      /// <remarks>
      ///旧アプリには表示しない、フォーマット:ブログ連携
      ///</remarks>
      [Display(Name = "ブログ連携ニュース")]
      BlogNews = 4
   }

   /// <summary>
   ///記事タイプ Enum For 自動配信記事のニュース(V2アプリのみ参照）
   /// </summary>
   public enum ArticleTypeFromV2ForAuto
   {
      /// <summary>
      ///通常ニュース
      /// </summary>
      /// <remarks>
      ///旧アプリには表示しない、フォーマット:通常記事
      ///</remarks>
      [Display(Name = "通常ニュース")]
      NormalNews = 2,

      /// <summary>
      ///通常クーポン
      /// </summary>
      /// <remarks>
      ///新アプリのクーポンに表示(CF-24改修時に1から変更)
      ///</remarks>
      [Display(Name = "通常クーポン")]
      V2Coupon = 7,
   }

   /// <summary>
   ///言語バージョン出しわけルール(CF-24で画面のみ表示対応して、V1版はCF-42で保存対応)
   /// </summary>
   public enum ArticleVersionForPush
   {
      /// <summary>
      ///V1
      /// </summary>
      [Display(Name = "V1")]
      V1 = 1,

      /// <summary>
      ///V2
      /// </summary>
      [Display(Name = "V2")]
      V2 = 2,

      /// <summary>
      ///両方
      /// </summary>
      [Display(Name = "両方")]
      Both = 3
   }

   /// <summary>
   ///自動配信ルール(設定)
   /// </summary>
   public enum AutoPublishSetting
   {
      /// <summary>
      ///なし
      /// </summary>
      [Display(Name = "なし")]
      None = 0,

      /// <summary>
      ///記事未登録
      /// </summary>
      [Display(Name = "記事未登録")]
      Unregistered = 1,

      /// <summary>
      ///あり
      /// </summary>
      [Display(Name = "あり")]
      Exist = 2
   }

   /// <summary>
   /// The number in each label runs one ahead of the value for the first eight members (label "1:"
   /// is value 0, "8:" is value 7). Value 8 is not used, so from RankFrom1To2 on the label number
   /// equals the value ("9:" is 9). Keep labels and values as they are, because changing a value
   /// changes the meaning of any number already read back into this enum.
   /// </summary>
   public enum AutoPublishType
   {
      /// <summary>
      ///1:お客様アプリからの店舗登録時
      /// </summary>
      [Display(Name = "1:お客様アプリからの店舗登録時")]
      RegisterFromApp = 0,

      /// <summary>
      ///2:初回来店の翌日
      /// </summary>
      [Display(Name = "2:初回来店の翌日")]
      DayAfterFirstVisit = 1,

      /// <summary>
      ///3:再来店の翌日
      /// </summary>
      [Display(Name = "3:再来店の翌日")]
      DayAfterRetVisit = 2,

      /// <summary>
      ///4:来店からn日経過(1)
      /// </summary>
      [Display(Name = "4:来店からn日経過(1)")]
      NDaysPassed1 = 3,

      /// <summary>
      ///5:来店からn日経過(2)
      /// </summary>
      [Display(Name = "5:来店からn日経過(2)")]
      NDaysPassed2 = 4,

      /// <summary>
      ///6:来店からn日経過(3)
      /// </summary>
      [Display(Name = "6:来店からn日経過(3)")]
      NDaysPassed3 = 5,

      /// <summary>
      ///7:来店からn日経過(4)
      /// </summary>
      [Display(Name = "7:来店からn日経過(4)")]
      NDaysPassed4 = 6,

      /// <summary>
      ///8:来店からn日経過(5)
      /// </summary>
      [Display(Name = "8:来店からn日経過(5)")]
      NDaysPassed5 = 7,

      /// <summary>
      ///9:ランクアップ（1から2）
      /// </summary>
      [Display(Name = "9:ランクアップ（1から2）")]
      RankFrom1To2 = 9,

      /// <summary>
      ///10:ランクアップ（2から3）
      /// </summary>
      [Display(Name = "10:ランクアップ（2から3）")]
      RankFrom2To3 = 10,

      /// <summary>
      ///11:ランクアップ（3から4）
      /// </summary>
      [Display(Name = "11:ランクアップ（3から4）")]
      RankFrom3To4 = 11,

      /// <summary>
      ///12:ランクアップ（4から5）
      /// </summary>
      [Display(Name = "12:ランクアップ（4から5）")]
      RankFrom4To5 = 12
   }
   #endregion



   #region 機能独自
   /// <summary>
   ///記事対象のタイプ
   /// </summary>
   public enum ArticleTargetType
   {
      /// <summary>
      ///グルメ
      /// </summary>
      [Display(Name = "グルメ")]
      Gourmet = 1,

      /// <summary>
      ///ショップ
      /// </summary>
      [Display(Name = "ショップ")]
      Shop = 2,

      /// <summary>
      ///サービス
      /// </summary>
      [Display(Name = "サービス")]
      Service = 3
   }


   /// <summary>
   ///記事対象の範囲
   /// </summary>
   public enum ArticleRange
   {
      /// <summary>
      ///サービス全体
      /// </summary>
      [Display(Name = "サービス全体")]
      Service = 0,

      /// <summary>
      ///店舗カテゴリ
      /// </summary>
      [Display(Name = "店舗カテゴリ")]
      ShopCategory = 1,

      /// <summary>
      ///複数店舗
      /// </summary>
      [Display(Name = "複数店舗")]
      MultipleStores = 2,

      /// <summary>
      ///単一店舗
      /// </summary>
      [Display(Name = "単一店舗")]
      Shop = 3
   }

   /// <summary>
   ///ポップアップの送信状況
   /// </summary>
   public enum ArticleToStatus
   {
      /// <summary>
      ///未処理
      /// </summary>
      [Display(Name = "未処理")]
      Untreated = 0,

      /// <summary>
      ///処理中
      /// </summary>
      [Display(Name = "処理中")]
      processing = 1,

      /// <summary>
      ///エラー中断
      /// </summary>
      [Display(Name = "エラー中断")]
      InterruptedDueToError = 2,

      /// <summary>
      ///完了
      /// </summary>
      [Display(Name = "完了")]
      Done = 3,

      /// <summary>
      ///プッシュ上限超過
      /// </summary>
      [Display(Name = "プッシュ上限超過")]
      PushUpperLimitOver = 4
   }

   /// <summary>
   ///ファイルダウンロード区分
   /// </summary>
   public enum DownloadFileType
   {
      /// <summary>
      ///入力ファイル
      /// </summary>
      [Display(Name = "入力ファイル")]
      Input = 0,

      /// <summary>
      ///出力ファイル
      /// </summary>
      [Display(Name = "出力ファイル")]
      Output = 1
   }

   /// <summary>
   ///バッチ処理のステータス
   /// </summary>
   public enum BatchStatus
   {
      /// <summary>
      ///処理準備の中断
      /// </summary>
      [Display(Name = "処理準備の中断")]
      InterruptedPreparation = 0,

      /// <summary>
      ///処理開始待ち
      /// </summary>
      [Display(Name = "処理開始待ち")]
      WaitForExecution = 1,

      /// <summary>
      ///DB登録中
      /// </summary>
      [Display(Name = "DB登録中")]
      DataRegistering = 2,

      /// <summary>
      ///DB登録の中断
      /// </summary>
      [Display(Name = "DB登録の中断")]
      InterruptedDataRegistering = 3,

      /// <summary>
      ///処理実行待ち
      /// </summary>
      [Display(Name = "処理実行待ち")]
      WaitForRetry = 4,

      /// <summary>
      ///処理実行中
      /// </summary>
      [Display(Name = "処理実行中")]
      Executing = 5,

      /// <summary>
      ///処理実行の中断
      /// </summary>
      [Display(Name = "処理実行の中断")]
      InterruptedExecuting = 6,

      /// <summary>
      ///結果出力中
      /// </summary>
      [Display(Name = "結果出力中")]
      ResultWriting = 7,

      /// <summary>
      ///結果出力の中断
      /// </summary>
      [Display(Name = "結果出力の中断")]
      InterruptedResultWriting = 8,

      /// <summary>
      ///完了
      /// </summary>
      [Display(Name = "完了")]
      Finish = 9
   }

   /// <summary>
   ///一括コンプリート・失効概要ファイルCSVファイル
   /// </summary>
   public enum ComlpleteLapseProcessFuncList
   {
      /// <summary>
      ///一括ポイント操作
      /// </summary>
      [Display(Name = "一括ポイント操作")]
      LumpingPointDataOperation = 1001,

      /// <summary>
      ///b-dash連携ポイント操作
      /// </summary>
      [Display(Name = "b-dash連携ポイント操作")]
      DeliveryPointOperationFromBDash = 1003,

      /// <summary>
      ///ECBeing連携ポイント操作
      /// </summary>
      [Display(Name = "ECBeing連携ポイント操作")]
      DeliveryPointOperationFromECBeing = 1004,

      /// <summary>
      ///発行先抽出条件
      /// </summary>
      [Display(Name = "発行先抽出条件")]
      ConditionalPhrase = 1007,

      /// <summary>
      ///発行先設定(b-dash)
      /// </summary>
      [Display(Name = "発行先設定(b-dash)")]
      SetMemberFromBDashData = 1008
   }

   /// <summary>
   ///実行間隔
   /// </summary>
   public enum ExecutionInterval
   {
      /// <summary>
      ///毎日
      /// </summary>
      [Display(Name = "毎日")]
      Daily = 0,

      /// <summary>
      ///毎月
      /// </summary>
      [Display(Name = "毎月")]
      Monthly
   }
   #endregion



   #region 汎用
   /// <summary>
   //バーコード値の先頭識別符号
   /// </summary>
   public enum BarcodeLead
   {

      /// <summary>
      //未定義
      /// </summary>
      Unknown = 0,

      /// <summary>
      //V1アプリプリペイドバーコード先頭
      /// </summary>
      // XCARD-20はVer.2資源番号移送システム標準に従いV1専用気前込みバーコードを導入する
      V1Shop = 240,  // XCARD-100では、店舗IDを定義するバーコードであることを明確化するためV1Shopに名称変更した

      /// <summary>
      //V1残高アプリ通常バーコード
      /// </summary>
      // XCARD-20はVer.2資源番号移送システム標準に従いV1専用気前込みバーコードを導入する
      V1App = 241,  // XCARD-100では、お客様アプリバーコードであることを明確化するためV1Appに名称変更した

      /// <summary>
      //V1物理カード会員IDバーコード
      /// </summary>
      // XCARD-20はVer.2資源番号移送システム標準に従いV1専用気前込みバーコードを導入する
      V1Card = 243,  // XCARD-100では、物理カードであることを明確化するためV1Cardに名称変更した

      /// <summary>
      //WEB2CD変換モードにおけるシステム内部的なバーコードタイプ定義
      /// </summary>
      Unused = 2, // XCARD-20ではV1WebApp(cardfeel/mcplus共用)を定義しそれに置き換える WEB2CD変換モードの場合にはシステム内部的に利用するため値を削除できない

      /// <summary>
      //V2お客様アプリ会員バーコード
      /// </summary>
      V2Member = 5,
      // 1.CF-12で追加

      /// <summary>
      //V2物理カード会員バーコード
      /// </summary>
      // 物理会員カードと同じ仕様
      V2Card = 6, 

      /// <summary>
      //V2ワンタイムバーコード
      /// </summary>
      V2OneTime = 7,
      // 1.CF-12で追加

      /// <summary>
      //V2クーポンバーコード
      /// </summary>
      V2Coupon = 8,
      // 1.CF-20で追加
      // 2.クーポンに紐づいています

      /// <summary>
      //V2サービスバーコード
      /// </summary>
      V2Service = 911,
      // 1.CF-12で追加

      /// <summary>
      //V2チェック係バーコード
      /// </summary>
      V2Employee = 912
      // 1.CF-12で追加
   }


   /// <summary>
   ///バーコードルール
   /// </summary>
   public enum BarcodeRule
   {
      /// <summary>
      //システムユニーク(標準)
      /// </summary>
      [Display(Name = "システムユニーク(標準)")]
      SystemUnique = 0,

      /// <summary>
      //サービスユニーク13桁
      /// </summary>
      [Display(Name = "サービスユニーク13桁")]
      ServiceUnique13 = 1
   }


   /// <summary>
   ///バーコード種別
   /// </summary>
   public enum BarcodeType
   {
      /// <summary>
      //0 非表示
      /// </summary>
      [Display(Name = "表示なし")]
      DoNotDisplay = 0,

      /// <summary>
      //1 Cardfeelバーコード(バーコードチェックシステム用)
      /// </summary>
      [Display(Name = "Cardfeelバーコード")]
      BarcodeForCardfeel = 1,

      /// <summary>
      //2 レジ用バーコード(レジ用バーコード)
      /// </summary>
      [Display(Name = "レジ用バーコード")]
      BarcodeForCashRegister = 2
   }
   /// <summary>
   ///機能名
   /// </summary>
   public enum BatchFunction
   {
      /// <summary>
      //1.標準ポイント操作
      /// </summary>
      [Display(Name = "標準ポイント操作")]
      NormalPointOperation = 1,

      /// <summary>
      //2.b-dashセグメントファイルでのポイント操作
      /// </summary>
      [Display(Name = "b-dashセグメントファイルでのポイント操作")]
      PointOperationByBdash = 2,

      /// <summary>
      //3.ec-being連携ファイルでのポイント操作
      /// </summary>
      [Display(Name = "ec-being連携ファイルでのポイント操作")]
      PointOperationByEcBeing = 3,

      /// <summary>
      //4.会員属性
      /// </summary>
      [Display(Name = "会員属性")]
      ClientAttribute = 4
   }
   /// <summary>
   /// Members start at 1, so 0 (the default) is neither NotClear nor Cleared.
   /// </summary>
   public enum ClearingPayment
   {
      /// <summary>
      //未
      /// </summary>
      [Display(Name = "未")]
      NotClear = 1,

      /// <summary>
      //済
      /// </summary>
      [Display(Name = "済")]
      Cleared = 2
   }
   /// <summary>
   ///sim区分
   /// </summary>
   public enum DeviceType
   {
      /// <summary>
      //物理カード
      /// </summary>
      [Display(Name = "物理カード")]
      Physical = 1,

      /// <summary>
      //iOSアプリ
      /// </summary>
      [Display(Name = "iOSアプリ")]
      IosApp = 2,

      /// <summary>
      //Androidアプリ
      /// </summary>
      [Display(Name = "Androidアプリ")]
      AndroidApp = 3
   }

   /// <summary>
   ///共通クーポンの店舗での使用方法Enum For 記事
   /// </summary>
   public enum DisplayShopMode
   {
      /// <summary>
      //ニュース、クーポンの下部に店舗を表示しない
      /// </summary>
      [Display(Name = "店舗表示なし")]
      NoDisplay = 0,

      /// <summary>
      //ニュースの下部に店舗を表示する
      /// </summary>
      [Display(Name = "記事の下部に店舗を表示する")]
      Store = 1,

      /// <summary>
      //ニュース、クーポンの下部に店舗と店舗地図を表示する
      /// </summary>
      [Display(Name = "記事の下部に店舗と店舗地図を表示する")]
      StoreAndMap = 2
   }
   /// <summary>
   ///共通クーポンの店舗での使用方法Enum For クーポン
   /// </summary>
   public enum DisplayShopModeSelectedItemForCoupon
   {
      /// <summary>
      //店舗を表示しない(クーポン専用)
      /// </summary>
      [Display(Name = "店舗を表示しない")]
      NoDisplay = 0,

      /// <summary>
      //クーポンの下部に店舗と店舗地図を表示する(クーポン専用)
      /// </summary>
      [Display(Name = "クーポンの下部に店舗と店舗地図を表示する")]
      StoreAndMap = 2
   }
   /// <summary>
   ///共通クーポンの店舗での使用方法Enum For ニュース
   /// </summary>
   public enum DisplayShopModeSelectedItemForNews
   {
      /// <summary>
      //店舗を表示しない(ニュース専用)
      /// </summary>
      [Display(Name = "店舗を表示しない")]
      NoDisplay = 0,

      /// <summary>
      //ニュースの下部に店舗を表示する(ニュース専用)
      /// </summary>
      [Display(Name = "ニュースの下部に店舗を表示する")]
      Store = 1
   }
   /// <summary>
   /// Values rise with visibility: 0 is shown nowhere, 1 only in the management screen, and 2 in
   /// both the management screen and the app. Disable is the default because its value is 0.
   /// </summary>
   public enum EnableMode
   {
      /// <summary>
      //無効(アプリも管理画面も非表示)
      /// </summary>
      [Display(Name = "無効(アプリも管理画面も非表示)")]
      Disable = 0,

      /// <summary>
      //管理画面のみ有効(管理画面に表示、アプリは非表示)
      /// </summary>
      [Display(Name = "管理画面のみ有効(管理画面に表示、アプリは非表示)")]
      MngScreenOnly = 1,

      /// <summary>
      //有効(管理画面もアプリも表示)
      /// </summary>
      [Display(Name = "有効(管理画面もアプリも表示)")]
      Enable = 2
   }
   /// <summary>
   /// Running is 0, so a field that was never assigned reads as Running, not as Success or Error.
   /// </summary>
   public enum ExecutionStatus
   {
      /// <summary>
      //実行中
      /// </summary>
      [Display(Name = "実行中")]
      Running = 0,

      /// <summary>
      //正常終了
      /// </summary>
      [Display(Name = "正常終了")]
      Success = 1,

      /// <summary>
      //エラー
      /// </summary>
      [Display(Name = "エラー")]
      Error = 2
   }
   /// <summary>
   ///ニュース、クーポンの有効期限の指定方法Enum
   /// </summary>
   public enum ExpireDateSelectItemForCoupon
   {
      /// <summary>
      //期限を指定する（日付のみ）
      /// </summary>
      [Display(Name = "期限を指定する（日付のみ）")]
      OnlyDate = 1,

      /// <summary>
      //期限を指定する（日付＋時刻）
      /// </summary>
      [Display(Name = "期限を指定する（日付＋時刻）")]
      DateAndTime = 2
   }
   /// <summary>
   ///ニュース、ポップアップの有効期限の指定方法Enum
   /// </summary>
   public enum ExpireDateSelectItemForNews
   {
      /// <summary>
      //期限を指定する（日付のみ）
      /// </summary>
      [Display(Name = "期限を指定する（日付のみ）")]
      OnlyDate = 1,

      /// <summary>
      //期限を指定する（日付＋時刻）
      /// </summary>
      [Display(Name = "期限を指定する（日付＋時刻）")]
      DateAndTime = 2
   }

   /// <summary>
   ///ニュース、ポップアップの有効期限の指定方法Enum
   /// </summary>
   public enum ExpireDateSelectItemForPopUp
   {
      /// <summary>
      //期限を指定する（日付のみ）
      /// </summary>
      [Display(Name = "期限を指定する（日付のみ）")]
      OnlyDate = 1,

      /// <summary>
      //期限を指定する（日付＋時刻）
      /// </summary>
      [Display(Name = "期限を指定する（日付＋時刻）")]
      DateAndTime = 2
   }
   /// <summary>
   /// NotSpecified is 0 and is therefore the default. OnlyDate is 2 and DateAndTime is 3 here,
   /// while the ExpireDateSelectItem enums use 1 and 2 for the same names. Do not convert between
   /// these enums by number.
   /// </summary>
   public enum CouponAvailabilitySelectType
   {
      /// <summary>
      //指定しない
      /// </summary>
      [Display(Name = "指定しない")]
      NotSpecified = 0,

      /// <summary>
      //即時
      /// </summary>
      [Display(Name = "即時")]
      Immediately = 1,

      /// <summary>
      //開始日を指定する（日付のみ）
      /// </summary>
      [Display(Name = "開始日を指定する（日付のみ）")]
      OnlyDate = 2,

      /// <summary>
      //開始日を指定する（日付＋時刻）
      /// </summary>
      [Display(Name = "開始日を指定する（日付＋時刻）")]
      DateAndTime = 3
   }


   #region お客様アプリ決済用
   /// <summary>
   ///クレジットカード項目
   /// </summary>
   public enum CreditCardBrand
   {
      /// <summary>
      //クレジットカード未登録
      /// </summary>
      [Display(Name = "クレジットカード未登録")]
      NotRegist = 0,

      /// <summary>
      //VISA
      /// </summary>
      [Display(Name = "VISA")]
      VISA = 1,

      /// <summary>
      //MasterCard
      /// </summary>
      [Display(Name = "MasterCard")]
      MasterCard = 2,

      /// <summary>
      //JCB
      /// </summary>
      [Display(Name = "JCB")]
      JCB = 3,

      /// <summary>
      //AmericanExpress
      /// </summary>
      [Display(Name = "AmericanExpress")]
      AmericanExpress = 4,

      /// <summary>
      //DinersClub
      /// </summary>
      [Display(Name = "DinersClub")]
      DinersClub = 5
   }

   /// <summary>
   ///入金ステータス
   /// </summary>
   public enum BillingStatus
   {
      /// <summary>
      //請求
      /// </summary>
      [Display(Name = "請求")]
      Request = 0,

      /// <summary>
      //失敗
      /// </summary>
      [Display(Name = "決済失敗(クレカ)")]
      Failed = 1,

      /// <summary>
      //取引取消
      /// </summary>
      [Display(Name = "請求取消")]
      Withdrawal = 2,

      /// <summary>
      //確定済
      /// </summary>
      [Display(Name = "入金済")]
      Confirmed = 3
   }
   #endregion


   #region BASE連携のブログ記事_実データの記事分類(buhin_muryoなどから変更)マスタ
   /// <summary>
   ///ブログ記事分類
   /// </summary>
   public enum BlogArticleClass
   {
      /// <summary>
      //通常
      /// </summary>
      [Display(Name = "通常")]
      Normal = 0,

      /// <summary>
      //ブログ
      /// </summary>
      [Display(Name = "ブログ")]
      Blog = 1,

      /// <summary>
      //アイテム新宿本店
      /// </summary>
      [Display(Name = "アイテム新宿本店")]
      MainStoreShinjuku = 2,

      /// <summary>
      //アイテムバイヤーセレクト(新たに追加されたパターン)
      /// </summary>
      [Display(Name = "アイテムバイヤーセレクト")]
      ItemBuyerSelect = 3,

      /// <summary>
      //てづくり
      /// </summary>
      [Display(Name = "てづくり")]
      HandMade = 4,

      /// <summary>
      //ニュース
      /// </summary>
      [Display(Name = "ニュース")]
      LorlezoNews = 5,

      /// <summary>
      //アイテム町田本店(新たに追加されたパターン)
      /// </summary>
      [Display(Name = "アイテム町田本店")]
      MainStoreMachida = 6,

      /// <summary>
      //オフィシャルブログ
      /// </summary>
      [Display(Name = "オフィシャルブログ")]
      OfficialBlog = 101,

      /// <summary>
      //コレクション
      /// </summary>
      [Display(Name = "コレクション")]
      Collection = 102,

      /// <summary>
      //ニュース
      /// </summary>
      [Display(Name = "ニュース")]
      LorrotixNews = 103,

      /// <summary>
      //ラボ
      /// </summary>
      [Display(Name = "ラボ")]
      Labo = 104
   }
   #endregion


   #region CFカード認可申請情報
   /// <summary>
   ///CFカード認可申請ステータス
   /// </summary>
   public enum CdAuthorizer
   {
      /// <summary>
      //未承認
      /// </summary>
      [Display(Name = "未承認")]
      Unapproved = 0,

      /// <summary>
      //承認済み
      /// </summary>
      [Display(Name = "承認済み")]
      Approved = 1,

      /// <summary>
      //却下
      /// </summary>
      [Display(Name = "却下")]
      Reject = 2
   }
   #endregion



   #endregion
}
