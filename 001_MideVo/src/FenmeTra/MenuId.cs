namespace FenmeTra
{
	/// <summary>
	/// 端末が管理するMenuIdEnum
	/// </summary>
	public enum MenuId
	{
		/// <summary> 会員検索画面</summary>
		Member = 1010,
		/// <summary> 会員検索（ポイント操作用）画面</summary>
		MemberPointOperation = 1011,
		/// <summary> ポイント履歴画面</summary>
		PointHistory=1020,
		/// <summary> ポイント履歴（ポイント操作用）画面</summary>
		PointHistoryPointOperation=1021,
		/// <summary> 一括処理画面</summary>
		BatchProcessMng=1030,
		/// <summary> 自動ポイント操作設定</summary>
		AutoPointOpeMng=1040,

		/// <summary>ホーム画像設定画面</summary>
		HomeImage = 2010,
		/// <summary> 組織ホームカルーセル画像設定</summary>
		HomeCarouselCfg = 2020,
		/// <summary>RSS連携(ブログ)設定</summary>
		RssBlogCfg = 2030,
		/// <summary>ブログ記事テーマ設定</summary>
		BlogArtclTheme = 2050,
		/// <summary>ニュース管理画面</summary>
		NewsMng = 2060,
		/// <summary>クーポン管理</summary>
		CouponMng = 2070,
		/// <summary>ポップアップ管理</summary>
		PopUpMng = 2080,
		/// <summary>自動発行管理</summary>
		AutoPublishMng = 2090,
		/// <summary>繰り返し発行</summary>
		RepeatMng = 2100,

		/// <summary>組織残高</summary>
		OrgBalance = 3010,
		/// <summary>店舗残高</summary>
		ShopBalance = 3020,

		/// <summary>組織管理</summary>
		OrgMng = 4010,
		/// <summary>店舗管理</summary>
		ShopMng = 4020,
		/// <summary>店舗端末</summary>
		TerminalMng = 4030,
		/// <summary>ユーザーID</summary>
		UserMng = 4040,
		/// <summary>従業員設定</summary>
		StaffMng = 4050,	

		/// <summary>店舗カテゴリ</summary>
		ShopCategory = 4060,

			/// <summary>サービス作成</summary>
		ServiceCfg = 5010,
		/// <summary>ポイント計算方式設定</summary>
		CalcCfg = 5020,
		/// <summary>事由設定</summary>
		ReasonCfg = 5030,
		/// <summary>画像設定</summary>
		ImageCfg = 5040,
		/// <summary>画面構成設定</summary>
		ScreenCfg = 5050,
		/// <summary>ランク設定</summary>
		RankCfg = 5060,
		/// <summary>ポイント設定</summary>
		PointCfg = 5070,
		/// <summary>ポイントパターン</summary>
		PointPtnCfg = 5080,
		/// <summary>会員属性設定</summary>
		ClientAttributeCfg = 5090,
		/// <summary>料金履歴</summary>
		PriceHistory = 5100,

		/// <summary>サービス管理</summary>
		ServiceMng = 9010,
		/// <summary>請求管理</summary>
		BillingMng = 9020,
		/// <summary>非承認管理</summary>
		UnapprovedMng = 9030
	}
}
