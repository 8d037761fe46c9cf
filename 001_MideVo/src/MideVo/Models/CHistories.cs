/*
 * Represents one point-history record and builds the texts that the history list shows.
 * UpdateWithJson copies a CHistoriesGetRes field by field and assigns the two point-type lists by
 * reference, so they are shared with the response object. The derived properties are computed on
 * each read and raise no change notice of their own, so a view shows new values only when it reads
 * them again, for example when a new list of records is bound. They are excluded from JSON, so a
 * serialized record holds only the API fields.
 */
using FenmeTra;
using Newtonsoft.Json;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace MideVo.Models
{
    /// <summary>
    /// One record of the point history (the fields of CHistoriesGetRes) with its display texts.
    /// </summary>
    public class CHistories : BindableBase, ICHistories
    {
        private DateTime _executionAt;
        /// <summary>
        /// Stored as received; ExecutionAtJpn adds a fixed nine hours for display and ignores the
        /// DateTime Kind.
        /// </summary>
        public DateTime ExecutionAt { get { return _executionAt; } set { SetProperty(ref _executionAt, value); } }
        private OperationType _operationType;
        public OperationType OperationType { get { return _operationType; } set { SetProperty(ref _operationType, value); } }
        private string _reasonName = "";
        public string ReasonName { get { return _reasonName; } set { SetProperty(ref _reasonName, value); } }
        private string _shortShopName = "";
        public string ShortShopName { get { return _shortShopName; } set { SetProperty(ref _shortShopName, value); } }
        private int _amountIntaxForp;
        public int AmountIntaxForp { get { return _amountIntaxForp; } set { SetProperty(ref _amountIntaxForp, value); } }
        private int _amountWotaxForp;
        public int AmountWotaxForp { get { return _amountWotaxForp; } set { SetProperty(ref _amountWotaxForp, value); } }
        private int _amountIntaxNotp;
        public int AmountIntaxNotp { get { return _amountIntaxNotp; } set { SetProperty(ref _amountIntaxNotp, value); } }
        private int _amountWotaxNotp;
        public int AmountWotaxNotp { get { return _amountWotaxNotp; } set { SetProperty(ref _amountWotaxNotp, value); } }
        private string _pointName = "";
        public string PointName { get { return _pointName; } set { SetProperty(ref _pointName, value); } }
        private ExpireType _expireType;
        public ExpireType ExpireType { get { return _expireType; } set { SetProperty(ref _expireType, value); } }
        private DateTime? _expire;
        public DateTime? Expire { get { return _expire; } set { SetProperty(ref _expire, value); } }
        private int _addPoint;
        public int AddPoint { get { return _addPoint; } set { SetProperty(ref _addPoint, value); } }
        /// <summary>
        /// Both lists start empty, but UpdateWithJson can set them to null from the response;
        /// DetailText treats a null list as empty.
        /// </summary>
        private List<CUsePointTypeRes> _usePointTypes = new List<CUsePointTypeRes>();
        public List<CUsePointTypeRes> UsePointTypes { get { return _usePointTypes; } set { SetProperty(ref _usePointTypes, value); } }
        private List<CExpirePointTypeRes> _expirePointTypes = new List<CExpirePointTypeRes>();
        public List<CExpirePointTypeRes> ExpirePointTypes { get { return _expirePointTypes; } set { SetProperty(ref _expirePointTypes, value); } }

        // オペレーション種別ごとのアイコン
        [JsonIgnore]
        public ImageSource HistoryTypeImageSource { get { return "IHistory" + (int)OperationType + ".png"; } }
        /// <summary>
        /// Adds a fixed nine hours, so a stored 15:30 becomes 0:30 on the following day, and the
        /// date text moves with it.
        /// </summary>
        [JsonIgnore]
        public DateTime ExecutionAtJpn { get { return ExecutionAt + new TimeSpan(9, 0, 0); } }
        /// <summary>
        /// The date and the shop name are joined by an ideographic space (U+3000); the format has
        /// no leading zeros, so five past nine shows as "9:05".
        /// </summary>
        [JsonIgnore]
        public string ExecutionAtAndShopName { get { return ExecutionAtJpn.ToString("yyyy年M月d日 H:mm") + "\u3000" + ShortShopName; } }
        /// <summary>
        /// The reason, the purchase amount (tax included) when there is one, then one line per
        /// point given, used or expired.
        /// </summary>
        [JsonIgnore]
        public string DetailText
        {
            get
            {
                var lines = new List<string>();
                lines.Add(ReasonName);
                // Only the tax-included amounts count. For example, 1000 + 500 gives "お買上げ金額
                // 1,500円", and 0 + 0 adds no line.
                int amount = AmountIntaxForp + AmountIntaxNotp;
                if (amount != 0)
                {
                    lines.Add(string.Format("お買上げ金額 {0:#,0}円", amount));
                }
                if (AddPoint != 0)
                {
                    // The two-section format shows a sign either way: 120 gives "+120pt" and -30
                    // gives "-30pt"; zero is already excluded by the check above.
                    lines.Add(string.Format("{0} {1:+#,0;-#,0}pt", PointName, AddPoint));
                }
                // Each entry adds a line, even when its point amount is 0.
                foreach (CUsePointTypeRes use in UsePointTypes ?? new List<CUsePointTypeRes>())
                {
                    lines.Add(string.Format("{0} {1:#,0}pt 利用", use.PointName, use.UsePoint));
                }
                foreach (CExpirePointTypeRes expire in ExpirePointTypes ?? new List<CExpirePointTypeRes>())
                {
                    lines.Add(string.Format("{0} {1:#,0}pt 失効", expire.PointName, expire.ExpirePoint));
                }
                // Lines are joined with "\n" and no trailing newline; the reason is always the
                // first line, so a null or empty ReasonName gives an empty first line.
                return string.Join("\n", lines);
            }
        }

        public CHistories()
        {
        }

        // 履歴取得の返信のデータで更新
        public void UpdateWithJson(CHistoriesGetRes json)
        {
            // Every field is overwritten, nulls included, so the "" defaults of the string
            // properties do not survive a response that carries null.
            this.ExecutionAt = json.ExecutionAt;
            this.OperationType = json.OperationType;
            this.ReasonName = json.ReasonName;
            this.ShortShopName = json.ShortShopName;
            this.AmountIntaxForp = json.AmountIntaxForp;
            this.AmountWotaxForp = json.AmountWotaxForp;
            this.AmountIntaxNotp = json.AmountIntaxNotp;
            this.AmountWotaxNotp = json.AmountWotaxNotp;
            this.PointName = json.PointName;
            this.ExpireType = json.ExpireType;
            this.Expire = json.Expire;
            this.AddPoint = json.AddPoint;
            this.UsePointTypes = json.UsePointTypes;
            this.ExpirePointTypes = json.ExpirePointTypes;
        }
    }
}
