using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 価格の表記有無
	/// </summary>
	public enum IsDisplayPrice
	{
		/// <summary>
		/// サブタイトルを表記する
		/// </summary>
		[Display(Name = "タイトル下に価格を表記せずサブタイトルを表記する")]
		SubTitle = 0,

		/// <summary>
		/// タイトル下に価格を表記する
		/// </summary>
		[Display(Name = "タイトル下に価格を表記する")]
		Price = 1,
	}
}
