using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 外部ブラウザ使用有無
	/// </summary>
	public enum IsExternalBrowser
	{
		/// <summary>
		/// 外部ブラウザを使用しない
		/// </summary>
		[Display(Name = "外部ブラウザを使用しない")]
		NotUse = 0,

		/// <summary>
		/// 外部ブラウザを使用する
		/// </summary>
		[Display(Name = "外部ブラウザを使用する")]
		Use = 1,
	}
}
