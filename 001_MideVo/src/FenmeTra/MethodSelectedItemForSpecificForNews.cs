using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// ニュース，個別発行配信時における公開方法（個別指定：プッシュあり）
	/// </summary>
	public enum MethodSelectedItemForSpecificForNews
	{
		/// <summary>
		/// 全会員へ公開する（非会員は含まない）
		/// </summary>
		[Display(Name = "全会員へ公開する（非会員は含まない）")]
		AllMembersWithoutNonMember = 1,

		/// <summary>
		/// 公開先を外部ファイルで指定する（非会員は含まない）
		/// </summary>
		[Display(Name = "公開先を外部ファイルで指定する（非会員は含まない）")]
		SelectExternalFileWithoutNonMember = 2,

		/// <summary>
		/// 全会員へ公開する（非会員を含む）
		/// </summary>
		[Display(Name = "全会員へ公開する（非会員を含む）")]
		AllMembersWithNonMember = 3,

		/// <summary>
		/// 公開先を外部ファイルで指定する（非会員を含む）
		/// </summary>
		[Display(Name = "公開先を外部ファイルで指定する（非会員を含む）")]
		SelectExternalFileWithNonMember = 4,
	}

}
