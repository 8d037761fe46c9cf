using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// アプリ会員メール認証済フラグ
	/// </summary>
	public enum IsV1MailAuthenticated
	{
		/// <summary>
		/// 未認証
		/// </summary>
		[Display(Name = "未認証")]
		NotCertified = 0,

		/// <summary>
		/// 認証済み
		/// </summary>
		[Display(Name = "認証済み")]
		Certified = 1,
	}
}
