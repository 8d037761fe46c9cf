using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// カード会員、モバイル会員、アプリ会員からどの会員か判定する 
	/// </summary>
	public enum OkV1MemberType
	{
		/// <summary>
		/// カード会員
		/// </summary>
		[Display(Name = "カード会員")]
		CardMember = 1,

		/// <summary>
		/// モバイル会員
		/// </summary>
		[Display(Name = "モバイル会員")]
		MobileMember = 2,

		/// <summary>
		/// アプリ会員
		/// </summary>
		[Display(Name = "アプリ会員")]
		AppMember = 3,
	}
}
