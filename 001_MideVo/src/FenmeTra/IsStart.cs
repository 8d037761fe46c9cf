using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 作成タイミング
	/// </summary>
	public enum IsStart
	{
		/// <summary>
		/// 移行時作成
		/// </summary>
		[Display(Name = "移行時作成")]
		NotStart = 0,

		/// <summary>
		/// 運用開始後作成
		/// </summary>
		[Display(Name = "運用開始後作成")]
		Start = 1,
	}
}
