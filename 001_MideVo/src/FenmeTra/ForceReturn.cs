namespace FenmeTra
{
	/// <summary>
	/// 強制返礼フラグ
	/// </summary>
	public enum ForceReturn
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
