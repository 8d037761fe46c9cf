using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 処理状態
	/// </summary>
	public enum IsPushed
	{
		/// <summary>
		/// 未処理
		/// </summary>
		[Display(Name = "未処理")]
		Untreated = 0,

		/// <summary>
		/// 処理済み
		/// </summary>
		[Display(Name = "処理済み")]
		Processed = 1,
	}
}
