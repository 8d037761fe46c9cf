using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// メインポイントの判定対象可否区分
	/// </summary>
	public enum IsMainPoint
	{
		/// <summary>
		/// 判定対象外
		/// </summary>
		[Display(Name = "判定対象外")]
		NotCoverd = 0,

		/// <summary>
		/// 判定対象
		/// </summary>
		[Display(Name = "判定対象")]
		Target = 1,
	}
}
