using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// ワンタイムバーコード使用フラグ
	/// </summary>
	public enum IsOneTime
	{
		/// <summary>
		/// 会員番号
		/// </summary>
		[Display(Name = "会員番号")]
		MemberNumber = 0,

		/// <summary>
		/// ワンタイムバーコード
		/// </summary>
		[Display(Name = "ワンタイムバーコード")]
		OneTimeBarcode = 1,
	}
}
