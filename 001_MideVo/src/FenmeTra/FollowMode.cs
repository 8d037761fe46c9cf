using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// フォローモード
	/// </summary>
	public enum FollowMode
	{
		/// <summary>
		/// フォロー機能なし
		/// </summary>
		[Display(Name = "フォロー機能なし")]
		None = 0,

		/// <summary>
		/// 店舗
		/// </summary>
		[Display(Name = "店舗フォロー")]
		ShopFollow = 1,

		/// <summary>
		/// 店舗カテゴリ―
		/// </summary>
		[Display(Name = "店舗カテゴリ―フォロー")]
		CategolyFollow = 2,

		/// <summary>
		/// 店舗と店舗カテゴリ―
		/// </summary>
		[Display(Name = "すべてフォロー")]
		FollowAll = 3,
	}
}
