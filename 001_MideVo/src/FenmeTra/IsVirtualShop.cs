using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 仮想店舗フラグ
	/// </summary>
	public enum IsVirtualShop
	{
		/// <summary>
		/// 通常
		/// </summary>
		[Display(Name = "通常")]
		RealShop = 0,

		/// <summary>
		/// 仮想店舗
		/// </summary>
		[Display(Name = "仮想店舗")]
		VirtualShop = 1,
	}
}
