using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 機能ごとのコード
	/// </summary>
	public enum FunctionUnit
	{
		#region 従来機能

		#region List

		/// <summary>
		/// ポイントタイプ設定
		/// </summary>
		[Display(Name = "ポイントタイプ設定")]
		PointSetting = 0,

		/// <summary>
		/// ランク設定
		/// </summary>
		[Display(Name = "ランク設定")]
		RankSetting = 1,

		/// <summary>
		/// 会員属性設定
		/// </summary>
		[Display(Name = "会員属性設定")]
		ClientAttributeControl = 2,

		/// <summary>
		/// ポイントパターン設定
		/// </summary>
		[Display(Name = "ポイントパターン設定")]
		PointPattern = 3,

		/// <summary>
		/// 店舗管理
		/// </summary>
		[Display(Name = "店舗管理")]
		Shop = 4,

		/// <summary>
		/// 請求管理
		/// </summary>
		[Display(Name = "請求管理")]
		Billing = 5,

		/// <summary>
		/// ホーム画像設定
		/// </summary>
		[Display(Name = "ホーム画像設定")]
		HomeImage = 6,

		/// <summary>
		/// RSS連携
		/// </summary>
		[Display(Name = "RSS連携(ブログ)")]
		Blog = 7,

		/// <summary>
		/// RSS連携
		/// </summary>
		[Display(Name = "RSS連携(ブログ記事)")]
		BlogArticle = 8,

		/// <summary>
		/// サービス変更(管理者)
		/// </summary>
		[Display(Name = "サービス変更(管理者)")]
		ServiceEditAdmin = 9,

		/// <summary>
		/// ニュース管理
		/// </summary>
		[Display(Name = "ニュース管理")]
		NewsMng = 10,

		/// <summary>
		/// 会員退会
		/// </summary>
		[Display(Name = "会員退会")]
		MemberWithdraw = 11,

		/// <summary>
		/// 会員情報変更
		/// </summary>
		[Display(Name = "会員情報変更")]
		MemberEdit = 12,

		/// <summary>
		/// クーポン管理
		/// </summary>
		[Display(Name = "クーポン管理")]
		CouponMng = 13,

		#endregion

		/// <summary>
		/// 会員情報CSVダウンロード
		/// </summary>
		[Display(Name = "会員情報CSVダウンロード")]
		MemberCsvDownload = 14,

		/// <summary>
		/// 履歴CSVダウンロード
		/// </summary>
		[Display(Name = "ポイント履歴CSVダウンロード")]
		PointHistoryCsvDownload = 15,

		/// <summary>
		/// 履歴取消
		/// </summary>
		[Display(Name = "ポイント履歴取消")]
		PointHistoryCancel = 16,

		#region List

		/// <summary>
		/// ポップアップ管理
		/// </summary>
		[Display(Name = "ポップアップ管理")]
		PopUpMng = 17,

		/// <summary>
		/// 自動発行管理
		/// </summary>
		[Display(Name = "自動発行管理")]
		AutoPublish = 18,

		/// <summary>
		/// 自動発行用記事
		/// </summary>
		[Display(Name = "自動発行用記事")]
		ArticleForAutoPublish = 19,

		/// <summary>
		/// 組織
		/// </summary>
		[Display(Name = "組織")]
		Org = 20,

		/// <summary>
		/// 店舗画像設定
		/// </summary>
		[Display(Name = "店舗画像")]
		ShopImage = 21,

		/// <summary>
		/// 店舗端末
		/// </summary>
		[Display(Name = "店舗端末")]
		Terminal = 22,

		/// <summary>
		/// 店舗カテゴリ
		/// </summary>
		[Display(Name = "店舗カテゴリ")]
		ShopCategory = 23,

		/// <summary>
		/// 従業員
		/// </summary>
		[Display(Name = "従業員")]
		Staff = 24,

		/// <summary>
		/// 画像設定
		/// </summary>
		[Display(Name = "画像設定")]
		ImageCfg = 25,

		/// <summary>
		/// ビジネスユーザー
		/// </summary>
		[Display(Name = "ビジネスユーザー")]
		BizUser = 26,

		/// <summary>
		/// 画面構成設定
		/// </summary>
		[Display(Name = "画面構成設定")]
		Screens = 27,

		/// <summary>
		/// ポイント計算方式設定
		/// </summary>
		[Display(Name = "計算方式設定")]
		CalcCfg = 28,

		/// <summary>
		/// サービス設定
		/// </summary>
		[Display(Name = "サービス設定")]
		ServiceMng = 29,

		/// <summary>
		/// ホーム画像(カルーセル)設定
		/// </summary>
		[Display(Name = "ホームカルーセル画像")]
		HomeCarouselCfg = 30,

		/// <summary>
		/// ブログ記事テーマ設定
		/// </summary>
		[Display(Name = "ブログ記事テーマ")]
		BlogArtclThemeCfg = 31,

		/// <summary>
		/// 事由設定
		/// </summary>
		[Display(Name = "事由設定")]
		ReasonCfg = 32,

		#endregion

		/// <summary>
		/// 一括処理
		/// </summary>
		[Display(Name = "一括処理")]
		BatchProcessMng = 33,

		/// <summary>
		/// 自動ポイント操作設定
		/// </summary>
		[Display(Name = "自動ポイント操作設定")]
		AutoPointOpeMng = 34,

		/// <summary>
		/// 会員取引停止
		/// </summary>
		[Display(Name = "会員取引停止")]
		MemberStopTransaction = 35,

		/// <summary>
		/// 繰り返し発行
		/// </summary>
		[Display(Name = "繰り返し発行")]
		RepeatMng = 36,

		#endregion

		#region V2新機能

		/// <summary>
		/// プッシュ通知
		/// </summary>
		[Display(Name = "プッシュ通知")]
		PushNotification = 37,

		/// <summary>
		/// ニューステスト送信
		/// </summary>
		[Display(Name = "ニューステスト送信")]
		NewsMngTestPush = 38,

		/// <summary>
		/// クーポンテスト送信
		/// </summary>
		[Display(Name = "クーポンテスト送信")]
		CouponMngTestPush = 39,

		/// <summary>
		/// 自動発行記事テスト送信
		/// </summary>
		[Display(Name = "自動発行記事テスト送信")]
		AutoPublishArticleTestPush = 40,

		/// <summary>
		/// 会員詳細
		/// </summary>
		[Display(Name = "会員詳細")]
		MemberDetail = 41,

		/// <summary>
		/// 会員詳細ポイント操作
		/// </summary>
		[Display(Name = "会員詳細ポイント操作")]
		MemberDetailPointExecute = 42,

		/// <summary>
		/// ポイント履歴
		/// </summary>
		[Display(Name = "ポイント履歴")]
		PointHistory = 43,

		/// <summary>
		/// ポイント履歴ポイント操作
		/// </summary>
		[Display(Name = "ポイント履歴ポイント操作")]
		PointHistoryPointExecute = 44,

		#endregion
	}
}
