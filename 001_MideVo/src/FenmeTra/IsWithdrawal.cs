using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 退会フラグ
	/// </summary>
	public enum IsWithdrawal
	{
		/// <summary>
		/// メンバー
		/// </summary>
		[Display(Name = "メンバー")]
		Member = 0,
		/// <summary>
		/// 退会済み
		/// </summary>
		[Display(Name = "退会済み")]
		Withdrawal = 1,
	}
}
