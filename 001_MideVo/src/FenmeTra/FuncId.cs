namespace FenmeTra
{
	/// <summary>
	/// 機能ID
	/// </summary>
	public enum FuncId
	{
		/// <summary>
		/// 基本設定
		/// </summary>
		BasicSet = 1,
		/// <summary>
		/// 会員ランク機能
		/// </summary>
		MemberRank = 2,
		/// <summary>
		/// 個人情報項目
		/// </summary>
		ParsonalInfo = 3,
		/// <summary>
		/// ポイント有効期限
		/// </summary>
		PointExpire = 4,
		/// <summary>
		/// 画面課制設定
		/// </summary>
		ScreenCfg = 5,
		/// <summary>
		/// 複数組織運用
		/// </summary>
		MultiOrg = 6,
		/// <summary>
		/// 一括処理機能有無
		/// </summary>
		MassUpdate = 7,
		/// <summary>
		/// 特殊サービス会社
		/// </summary>
		SpecialCompany = 8,
		/// <summary>
		/// 自動ポイント取消設定
		/// </summary>
		PointCalcCfg = 9,
	}
}
