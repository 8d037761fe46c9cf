using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// ポイント操作で従業員IDを登録するかフラグ
	/// </summary>
	public enum IsRegEmployee
	{
		/// <summary>
		/// ポイント操作で従業員IDを登録しない
		/// </summary>
		[Display(Name = "ポイント操作で従業員IDを登録しない")]
		NotRegAtPointOperation = 0,

		/// <summary>
		/// ポイント操作で従業員IDを登録する
		/// </summary>
		[Display(Name = "ポイント操作で従業員IDを登録する")]
		RegAtPointOperation = 1,
	}
}
