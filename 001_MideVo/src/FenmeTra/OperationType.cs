using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 操作方法
	/// </summary>
	public enum OperationType
	{
		/// <summary>
		/// 販売金額からポイント計算
		/// </summary>
		[Display(Name = "販売金額からポイント計算")]
		PointCalculation = 1,
		/// <summary>
		/// 付与ポイント数を指定
		/// </summary>
		[Display(Name = "付与ポイント数を指定")]
		PointSpecify = 2,
		/// <summary>
		/// 当初消化ポイント参照（金額指定による計算）
		/// </summary>
		[Display(Name = "当初消化ポイント参照（金額指定による計算）")]
		PointCalcTargetUse = 3,

		/// <summary>
		/// 付与ポイント数・タイプを指定
		/// </summary>
		[Display(Name = "付与ポイント数・タイプを指定")]
		PointSpecifyWithType = 4,
		/// <summary>
		/// 期限切れ
		/// </summary>
		[Display(Name = "期限切れ")]
		Expire = 5,
		/// <summary>
		/// 退会
		/// </summary>
		[Display(Name = "退会")]
		Withdrawal = 6,
		/// <summary>
		/// 取消
		/// </summary>
		[Display(Name = "取消")]
		Cancel = 7,
	}
}
