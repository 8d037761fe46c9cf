using System;
using FenmeTra;
using Prism.Mvvm;

namespace MideVo.Models
{
	/// <summary>
	/// ポイント情報クラス
	/// </summary>
	public class CBalance : BindableBase, ICBalance
	{
		#region バインディング用プロパティ
		private DateTime? _expire;
		public DateTime? Expire { get { return _expire; } set { SetProperty(ref _expire, value); } }

		private int _balance;
		public int Balance { get { return _balance; } set { SetProperty(ref _balance, value); } }

		private string _pointName;
		public string PointName { get { return _pointName; } set { SetProperty(ref _pointName, value); } }

		private ExpireType _expireType;
		public ExpireType ExpireType { get { return _expireType; } set { SetProperty(ref _expireType, value); } }
		#endregion

		#region バインディング表示用プロパティ
		/// <summary>
		/// 表示用有効期限(日本時間)
		/// </summary>
		public DateTime? ExpireJpn
		{
			get
			{
				if (Expire == null)
				{
					return null;
				}

				// Expire is treated as UTC and shifted by a fixed nine hours with no daylight
				// saving, so 15:00 becomes 00:00 the next day.
				TimeSpan add9Hour = new TimeSpan(0, 9, 0, 0);
				return Expire + add9Hour;
			}
		}
		/// <summary>
		/// 有効期限文字列
		/// </summary>
		public string ExpireText
		{
			get
			{
				string expireText = "";

				switch (ExpireType)
				{
					case ExpireType.Indefinite:
						expireText = "無期限";
						break;
					case ExpireType.Annual:
						expireText = "";
						break;
					case ExpireType.Monthly:
						expireText = "";
						break;
					case ExpireType.EachTimeExtension:
						expireText = "自動更新";
						break;
					case ExpireType.EachTimeExtensionMonth:
						expireText = "自動更新";
						break;
					case ExpireType.Specify:
						expireText = "";
						break;
				}

				String retStr = "";
				// With no expiry date, only the type text is shown in brackets. Annual, Monthly
				// and Specify then give empty brackets.
				if (ExpireJpn == null)
				{
					retStr = "（" + expireText + "）";
				}
				else
				{
					// The space is added only when there is type text, so the date never ends in a
					// trailing space.
					if (expireText != "") expireText = " " + expireText;
					retStr = ExpireJpn.Value.ToString("（有効期限 yyyy年M月d日" + expireText + "）");
				}
				return retStr;

			}
		}
		#endregion
	}
}
