using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 性別の種類
	/// </summary>
	public enum Gender
	{
		/// <summary>
		/// 未入力
		/// </summary>
		[Display(Name = "未入力")]
		Unknown = 0,

		/// <summary>
		/// 男性
		/// </summary>
		[Display(Name = "男性")]
		Man = 1,

		/// <summary>
		/// 女性
		/// </summary>
		[Display(Name = "女性")]
		Woman = 2,
	}
}
