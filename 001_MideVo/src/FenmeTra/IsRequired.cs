using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 必須フラグ
	/// </summary>
	public enum IsRequired
	{
		/// <summary>
		/// 任意
		/// </summary>
		[Display(Name = "任意")]
		Any = 0,

		/// <summary>
		/// 必須
		/// </summary>
		[Display(Name = "必須")]
		Required = 1,
	}
}
