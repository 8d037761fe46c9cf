using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// V1から開始したサービスかどうか
	/// </summary>
	public enum IsFromV1
	{
		/// <summary>
		/// 通常
		/// </summary>
		[Display(Name = "通常")]
		Normal = 0,

		/// <summary>
		/// V1から開始したサービス
		/// </summary>
		[Display(Name = "V1から開始したサービス")]
		FromV1 = 1,
	}
}
