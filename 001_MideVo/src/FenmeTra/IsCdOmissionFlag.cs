using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// CD省略フラグ
	/// </summary>
	public enum IsCdOmissionFlag
	{
		/// <summary>
		/// 非会員向け配信不可
		/// </summary>
		[Display(Name = "非会員向け配信不可")]
		UndeliverableToNonMember = 0,

		/// <summary>
		/// CD省略なし
		/// </summary>
		[Display(Name = "要承認")]
		NoCdOmission = 1,

		/// <summary>
		/// CD省略あり
		/// </summary>
		[Display(Name = "承認不要")]
		CdOmission = 2,
	}
}
