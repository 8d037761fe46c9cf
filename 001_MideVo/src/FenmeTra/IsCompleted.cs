using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 完成区分
	/// </summary>
	public enum IsCompleted
	{
		/// <summary>
		/// 未完了
		/// </summary>
		[Display(Name = "未完了")]
		Uncompleted = 0,

		/// <summary>
		/// 完了
		/// </summary>
		[Display(Name = "完了")]
		Completed = 1,
	}
}
