namespace FenmeTra
{
	/// <summary>
	/// 強制利用時の返礼フラグ
	/// </summary>
	public enum ForceUse
	{
		/// <summary>
		/// 不承認
		/// </summary>
		Disapproval = 0,
		/// <summary>
		/// 承認
		/// </summary>
		Approve = 1,
	}
}
