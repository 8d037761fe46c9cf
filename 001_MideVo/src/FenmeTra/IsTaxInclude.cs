using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 税込フラグ
	/// </summary>
	public enum IsTaxInclude
	{
		/// <summary>
		/// 税抜き表示
		/// </summary>
		[Display(Name = "税抜き表示とする")]
		ExcludingTax = 0,

		/// <summary>
		/// 税込み表示
		/// </summary>
		[Display(Name = "税込み表示とする")]
		TaxIncluded = 1,
	}
}
