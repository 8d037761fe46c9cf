using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 終了フラグ
	/// </summary>
	public enum IsClosed
	{
		/// <summary>
		/// 有効
		/// </summary>
		[Display(Name = "有効")]
		Effective = 0,

		/// <summary>
		/// 終了
		/// </summary>
		[Display(Name = "終了")]
		End = 1
	}
}
