namespace FenmeTra
{
	/// <summary>
	/// リコール
	/// </summary>
	public enum IsRecall
	{
		/// <summary>
		/// 初回
		/// </summary>
		First = 0,

		/// <summary>
		/// リコール
		/// </summary>
		Recall = 1
	}
}
