using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 使っておくボタン有無
	/// </summary>
	public enum IsUseButton
	{
		/// <summary>
		/// クーポンを使うボタン非表示
		/// </summary>
		[Display(Name = "クーポンを使うボタン非表示")]
		Hidden = 0,

		/// <summary>
		/// クーポンを使うボタンを表示
		/// </summary>
		[Display(Name = "クーポンを使うボタンを表示")]
		Display = 1,
	}
}
