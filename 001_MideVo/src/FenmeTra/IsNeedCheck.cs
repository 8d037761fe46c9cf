using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 再鑑の要否フラグ
	/// 画面構成設定画面だけ使用し、それ以外は禁止
	/// </summary>
	public enum IsNeedCheck
	{
		/// <summary>
		/// 未再鑑
		/// </summary>
		[Display(Name = "未再鑑")]
		NotReVerified  = 0,

		/// <summary>
		/// 再鑑済み
		/// </summary>
		[Display(Name = "再鑑済み")]
		ReVerified  = 1,
	}
}
