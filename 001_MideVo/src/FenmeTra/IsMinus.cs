using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// マイナス許可区分
	/// </summary>
	public enum IsMinus
	{
		/// <summary>
		/// 許容しない
		/// </summary>
		[Display(Name = "許容しない")]
		NotTolerate = 0,

		/// <summary>
		/// マイナス許可
		/// </summary>
		[Display(Name = "マイナス許可")]
		MinusPermission = 1,
	}
}
