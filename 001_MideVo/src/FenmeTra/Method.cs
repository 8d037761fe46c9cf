using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 配信方法
	/// </summary>
	public enum Method
	{
		/// <summary>
		/// 会員全員に公開(プッシュ通知しない)
		/// </summary>
		[Display(Name = "会員全員に公開(プッシュ通知しない)")]
		AllMembersWithoutPush = 1,

		/// <summary>
		/// 会員全員に公開(プッシュ通知する)
		/// </summary>
		[Display(Name = "会員全員に公開(プッシュ通知する)")]
		AllMembersWithPush = 2,

		/// <summary>
		/// 会員全員に公開(プッシュ通知先の条件を指定)
		/// </summary>
		[Display(Name = "会員全員に公開(プッシュ通知先の条件を指定)")]
		ConditionsForPushingAllMembers = 3,

		/// <summary>
		/// 公開先を絞る(プッシュ通知しない)
		/// </summary>
		[Display(Name = "公開先を絞る(プッシュ通知しない)")]
		MembersMeetConditionsWithoutPush = 4,

		/// <summary>
		/// 公開先を絞る(プッシュ通知する)
		/// </summary>
		[Display(Name = "公開先を絞る(プッシュ通知する)")]
		MembersMeetConditionsWithPush = 5,

		/// <summary>
		/// 自動発行で個別公開（プッシュあり）
		/// </summary>
		[Display(Name = "自動発行で個別公開（プッシュあり）")]
		AutomaticallyWithPush = 6,
	}
}
