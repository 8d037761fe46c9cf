using System.ComponentModel.DataAnnotations;

namespace FenmeTra
{
	/// <summary>
	/// 選択対項目
	/// </summary>
	public enum FieldTarget
	{
		/// <summary>
		/// 未選択
		/// </summary>
		[Display(Name = "-- 選択してください --")]
		UnSelected = 0,

		#region 会員の属性

		/// <summary>
		/// 名前
		/// </summary>
		[Display(Name = "名前")]
		Name = 1,
		/// <summary>
		/// 性別
		/// </summary>
		[Display(Name = "性別")]
		Gender = 2,
		/// <summary>
		/// 誕生年月
		/// </summary>
		[Display(Name = "誕生年月")]
		BirthMonth = 3,
		/// <summary>
		/// 誕生日
		/// </summary>
		[Display(Name = "誕生日")]
		Birthday = 4,
		/// <summary>
		/// 住所(都道府県のみ)
		/// </summary>
		[Display(Name = "住所(都道府県のみ)")]
		Pref = 5,
		/// <summary>
		/// 住所(全て)
		/// </summary>
		[Display(Name = "住所(全て)")]
		Address = 6,
		/// <summary>
		/// 電話番号
		/// </summary>
		[Display(Name = "電話番号")]
		Tel = 7,
		/// <summary>
		/// メールアドレス
		/// </summary>
		[Display(Name = "メールアドレス")]
		MailAddress = 8,

		/// <summary>
		/// 汎用項目1
		/// </summary>
		[Display(Name = "汎用項目1")]
		GeneralPurpose1 = 9,
		/// <summary>
		/// 汎用項目2
		/// </summary>
		[Display(Name = "汎用項目2")]
		GeneralPurpose2 = 10,
		/// <summary>
		/// 汎用項目3
		/// </summary>
		[Display(Name = "汎用項目3")]
		GeneralPurpose3 = 11,
		/// <summary>
		/// 汎用項目4
		/// </summary>
		[Display(Name = "汎用項目4")]
		GeneralPurpose4 = 12,
		/// <summary>
		/// 汎用項目5
		/// </summary>
		[Display(Name = "汎用項目5")]
		GeneralPurpose5 = 13,
		/// <summary>
		/// 汎用項目6
		/// </summary>
		[Display(Name = "汎用項目6")]
		GeneralPurpose6 = 14,
		/// <summary>
		/// 汎用項目7
		/// </summary>
		[Display(Name = "汎用項目7")]
		GeneralPurpose7 = 15,
		/// <summary>
		/// 汎用項目8
		/// </summary>
		[Display(Name = "汎用項目8")]
		GeneralPurpose8 = 16,
		/// <summary>
		/// 汎用項目9
		/// </summary>
		[Display(Name = "汎用項目9")]
		GeneralPurpose9 = 17,
		/// <summary>
		/// 汎用項目10
		/// </summary>
		[Display(Name = "汎用項目10")]
		GeneralPurpose10 = 18,

		/// <summary>
		/// 単一選択1
		/// </summary>
		[Display(Name = "単一選択1")]
		SingleSelectionItem1 = 19,
		/// <summary>
		/// 単一選択2
		/// </summary>
		[Display(Name = "単一選択2")]
		SingleSelectionItem2 = 20,
		/// <summary>
		/// 単一選択3
		/// </summary>
		[Display(Name = "単一選択3")]
		SingleSelectionItem3 = 21,
		/// <summary>
		/// 単一選択4
		/// </summary>
		[Display(Name = "単一選択4")]
		SingleSelectionItem4 = 22,
		/// <summary>
		/// 単一選択5
		/// </summary>
		[Display(Name = "単一選択5")]
		SingleSelectionItem5 = 23,
		/// <summary>
		/// 単一選択6
		/// </summary>
		[Display(Name = "単一選択6")]
		SingleSelectionItem6 = 24,
		/// <summary>
		/// 単一選択7
		/// </summary>
		[Display(Name = "単一選択7")]
		SingleSelectionItem7 = 25,
		/// <summary>
		/// 単一選択8
		/// </summary>
		[Display(Name = "単一選択8")]
		SingleSelectionItem8 = 26,
		/// <summary>
		/// 単一選択9
		/// </summary>
		[Display(Name = "単一選択9")]
		SingleSelectionItem9 = 27,
		/// <summary>
		/// 単一選択10
		/// </summary>
		[Display(Name = "単一選択10")]
		SingleSelectionItem10 = 28,

		/// <summary>
		/// 複数選択1
		/// </summary>
		[Display(Name = "複数選択1")]
		MultipleItem1 = 29,
		/// <summary>
		/// 複数選択2
		/// </summary>
		[Display(Name = "複数選択2")]
		MultipleItem2 = 30,
		/// <summary>
		/// 複数選択3
		/// </summary>
		[Display(Name = "複数選択3")]
		MultipleItem3 = 31,
		/// <summary>
		/// 複数選択4
		/// </summary>
		[Display(Name = "複数選択4")]
		MultipleItem4 = 32,
		/// <summary>
		/// 複数選択5
		/// </summary>
		[Display(Name = "複数選択5")]
		MultipleItem5 = 33,
		/// <summary>
		/// 複数選択6
		/// </summary>
		[Display(Name = "複数選択6")]
		MultipleItem6 = 34,
		/// <summary>
		/// 複数選択7
		/// </summary>
		[Display(Name = "複数選択7")]
		MultipleItem7 = 35,
		/// <summary>
		/// 複数選択8
		/// </summary>
		[Display(Name = "複数選択8")]
		MultipleItem8 = 36,
		/// <summary>
		/// 複数選択9
		/// </summary>
		[Display(Name = "複数選択9")]
		MultipleItem9 = 37,
		/// <summary>
		/// 複数選択10
		/// </summary>
		[Display(Name = "複数選択10")]
		MultipleItem10 = 38,

		/// <summary>
		/// 管理者項目1
		/// </summary>
		[Display(Name = "管理者項目1")]
		ControlItem1 = 39,
		/// <summary>
		/// 管理者項目2
		/// </summary>
		[Display(Name = "管理者項目2")]
		ControlItem2 = 40,
		/// <summary>
		/// 管理者項目3
		/// </summary>
		[Display(Name = "管理者項目3")]
		ControlItem3 = 41,
		/// <summary>
		/// 管理者項目4
		/// </summary>
		[Display(Name = "管理者項目4")]
		ControlItem4 = 42,
		/// <summary>
		/// 管理者項目5
		/// </summary>
		[Display(Name = "管理者項目5")]
		ControlItem5 = 43,
		/// <summary>
		/// 管理者項目6
		/// </summary>
		[Display(Name = "管理者項目6")]
		ControlItem6 = 44,
		/// <summary>
		/// 管理者項目7
		/// </summary>
		[Display(Name = "管理者項目7")]
		ControlItem7 = 45,
		/// <summary>
		/// 管理者項目8
		/// </summary>
		[Display(Name = "管理者項目8")]
		ControlItem8 = 46,
		/// <summary>
		/// 管理者項目9
		/// </summary>
		[Display(Name = "管理者項目9")]
		ControlItem9 = 47,
		/// <summary>
		/// 管理者項目10
		/// </summary>
		[Display(Name = "管理者項目10")]
		ControlItem10 = 48,

		#endregion

		// 単一選択1～10 の別名
		A01 = SingleSelectionItem1,
		A02 = SingleSelectionItem2,
		A03 = SingleSelectionItem3,
		A04 = SingleSelectionItem4,
		A05 = SingleSelectionItem5,
		A06 = SingleSelectionItem6,
		A07 = SingleSelectionItem7,
		A08 = SingleSelectionItem8,
		A09 = SingleSelectionItem9,
		A10 = SingleSelectionItem10,
	}
}
