using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// カード移行フラグ
	/// </summary>
	public enum IsFromCard
	{
		/// <summary>
		/// 通常更新
		/// </summary>
		[Display(Name = "通常更新")]
		NormalUpdate = 0,

		/// <summary>
		/// カード移行
		/// </summary>
		[Display(Name = "カード移行")]
		FromCard = 1,
	}
}
