using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 停止フラグ
	/// </summary>
	public enum IsStopped
	{
		/// <summary>
		/// 通常運用中
		/// </summary>
		[Display(Name = "通常運用中")]
		Running = 0,

		/// <summary>
		/// 停止中
		/// </summary>
		[Display(Name = "停止中")]
		Stopped = 1,
	}
}
