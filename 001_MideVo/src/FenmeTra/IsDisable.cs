using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 有効・無効
	/// </summary>
	public enum IsDisable
	{
		/// <summary>
		/// 有効
		/// </summary>
		[Display(Name = "有効")]
		Enable = 0,

		/// <summary>
		/// 無効
		/// </summary>
		[Display(Name = "無効")]
		Disable = 1,
	}
}
