using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 税金計算区分
	/// </summary>
	public enum IsIntax
	{
		/// <summary>
		/// 税別
		/// </summary>
		[Display(Name = "税別")]
		NotInTax = 0,

		/// <summary>
		/// 税込
		/// </summary>
		[Display(Name = "税込")]
		InTax = 1,
	}
}
