using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 特殊アプリフラグ
	/// </summary>
	public enum IsSpecialApp
	{
		/// <summary>
		/// 標準アプリ
		/// </summary>
		[Display(Name = "標準アプリ")]
		StandardApp = 0,

		/// <summary>
		/// 特殊アプリ
		/// </summary>
		[Display(Name = "専用アプリ")]
		SpecialApp = 1,
	}
}
