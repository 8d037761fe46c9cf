using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 業種
	/// </summary>
	public enum Industry
	{
		/// <summary>
		/// 飲食
		/// </summary>
		[Display(Name = "飲食")]
		FoodServices = 1,

		/// <summary>
		/// 宿泊
		/// </summary>
		[Display(Name = "宿泊")]
		Accommodations = 2,

		/// <summary>
		/// 卸売･小売
		/// </summary>
		[Display(Name = "卸売・小売")]
		RetailBusiness = 3,

		/// <summary>
		/// レジャー
		/// </summary>
		[Display(Name = "レジャー")]
		Leisure = 4,

		/// <summary>
		/// 公共
		/// </summary>
		[Display(Name = "公共")]
		PublicService = 5,

		/// <summary>
		/// 教育
		/// </summary>
		[Display(Name = "教育")]
		Education = 6,

		/// <summary>
		/// 金融・保険
		/// </summary>
		[Display(Name = "金融・保険")]
		FinanceAndInsurance = 7,

		/// <summary>
		/// 運輸
		/// </summary>
		[Display(Name = "運輸")]
		Transport = 8,

		/// <summary>
		/// 不動産
		/// </summary>
		[Display(Name = "不動産")]
		RealEstate = 9,

		/// <summary>
		/// 医療・福祉
		/// </summary>
		[Display(Name = "医療・福祉")]
		MedicalAndWelfare = 10,

		/// <summary>
		/// 情報通信
		/// </summary>
		[Display(Name = "情報通信")]
		Telecommunications = 11,

		/// <summary>
		/// サービス
		/// </summary>
		[Display(Name = "サービス")]
		ServiceIndustry = 12,

		/// <summary>
		/// その他
		/// </summary>
		[Display(Name = "その他")]
		Etc = 99,
	}
}
