using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// ニュース画面で選択されている公開対象
	/// </summary>
	public enum MethodSelectedItemForNews
	{
		/// <summary>
		/// 会員全員に公開(プッシュ通知しない)
		/// </summary>
		[Display(Name = "全員に公開(プッシュなし)")]
		AllMembersWithoutPush = 1,

		/// <summary>
		/// 会員全員に公開(プッシュ通知する)
		/// </summary>
		[Display(Name = "会員に公開(プッシュあり)")]
		AllMembersWithPush = 2,

		/// <summary>
		/// 公開先を絞る(プッシュ通知しない)
		/// </summary>
		[Display(Name = "条件指定で公開(プッシュなし)")]
		MembersMeetConditionsWithoutPush = 4,

		/// <summary>
		/// 公開先を絞る(プッシュ通知する)
		/// </summary>
		[Display(Name = "条件指定で公開(プッシュあり)")]
		MembersMeetConditionsWithPush = 5,
	}
}
