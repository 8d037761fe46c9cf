using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 可能不可能フラグ
	/// </summary>
	public enum IsAvailable
	{
		/// <summary>
		/// 不可能
		/// </summary>
		[Display(Name = "不可能")]
		Disavailable = 0,

		/// <summary>
		/// 可能
		/// </summary>
		[Display(Name = "可能")]
		Available = 1,
	}
}
