/*
 * Holds a member's point balance and rank state as a bindable model and turns it into display text
 * for the views. GetBalanceInfo fetches a balance response and copies it into the properties and
 * point type lists. It then calls UpdateOtherInfo to build the rank graph values, titles and
 * visibility flags, and UpdateDetailList to flatten the per-type balances and append a total row.
 * UpdateOtherInfoForLorlezo is a separate public step that fills the rank-period and popup texts
 * from DiscExpire and clears the cached LorlezoRankList strings. Several read-only properties
 * derive expiry and warranty state from DiscExpire on each read, and all state lives in instance
 * properties shared by these methods.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Prism.Mvvm;
using MideVo.Utilities;
using FenmeTra;
using System;
using Xamarin.Forms;

namespace MideVo.Models
{
    /// <summary>
    /// Every settable property follows one pattern: a backing field plus a setter that calls
    /// Prism's SetProperty, which stores the value and raises PropertyChanged only when it differs
    /// from the stored one. For list properties that comparison is by reference, so items added to
    /// an existing list raise nothing; the methods below assign freshly built lists instead.
    /// </summary>
    public class CBalanceInfo : BindableBase, ICBalanceInfo
    {
        public int TotalBalance { 
            get { return _totalBalance; }
            set { SetProperty(ref _totalBalance, value); }
        }
        int _totalBalance = 0;

        public int Rank { 
            get { return _rank; }
            set { SetProperty(ref _rank, value); }
        }
        int _rank = 0;

        public string RankName { 
            get { return _rankName; }
            set { SetProperty(ref _rankName, value); }
        }
        string _rankName;

        public int DiscTotalPoint { 
            get { return _discTotalPoint; }
            set { SetProperty(ref _discTotalPoint, value); }
        }
        int _discTotalPoint = 0;

        public int DiscTotalAmount { 
            get { return _discTotalAmount; }
            set { SetProperty(ref _discTotalAmount, value); }
        }
        int _discTotalAmount = 0;

        public int DiscOperationCount { 
            get { return _discOperationCount; }
            set { SetProperty(ref _discOperationCount, value); }
        }
        int _discOperationCount = 0;

        public DateTime? DiscExpire {
            get { return _discExpire; }
            set { SetProperty(ref _discExpire, value); }
        }
        DateTime? _discExpire = null;

        /// <summary>
        /// Computed on each read by adding a nine-hour offset to DiscExpire, so a value at 15:00
        /// becomes 00:00 of the next day; it is null when DiscExpire is null. Setting DiscExpire
        /// raises no change notification for this property.
        /// </summary>
        public DateTime? DiscExpireJpn {
            get {
               var jpn = new System.TimeSpan(9, 0, 0);
               return (this.DiscExpire != null) ? (DateTime) this.DiscExpire + jpn : (DateTime?) null;
            }
        }

        public int PrevTotalAmount { 
            get { return _prevTotalAmount; }
            set { SetProperty(ref _prevTotalAmount, value); }
        }
        int _prevTotalAmount = 0;

        public int RankupPoint { 
            get { return _rankupPoint; }
            set { SetProperty(ref _rankupPoint, value); }
        }
        int _rankupPoint = 0;

        public int RankupAmount { 
            get { return _rankupAmount; }
            set { SetProperty(ref _rankupAmount, value); }
        }
        int _rankupAmount = 0;

        public int RankupOperationCount { 
            get { return _rankupOperationCount; }
            set { SetProperty(ref _rankupOperationCount, value); }
        }
        int _rankupOperationCount = 0;

        public int KeepPoint { 
            get { return _keepPoint; }
            set { SetProperty(ref _keepPoint, value); }
        }
        int _keepPoint = 0;

        public int KeepAmount { 
            get { return _keepAmount; }
            set { SetProperty(ref _keepAmount, value); }
        }
        int _keepAmount = 0;

        public int KeepOperationCount { 
            get { return _keepOperationCount; }
            set { SetProperty(ref _keepOperationCount, value); }
        }
        int _keepOperationCount = 0;

        public DateTime? FirstComingAt { 
            get { return _firstComingAt; }
            set { SetProperty(ref _firstComingAt, value); }
        }
        DateTime? _firstComingAt = null;

        public List<CPointType> PointTypes { 
            get { return _pointTypes; }
            set { SetProperty(ref _pointTypes, value); }
        }
        /// <summary>
        /// Starts as an empty list so UpdateDetailList can iterate it even when GetBalanceInfo
        /// fails before any response has been copied in.
        /// </summary>
        List<CPointType> _pointTypes = new List<CPointType>();

        public ImageSource RankImage {
            get { return _rankImage; }
            set { SetProperty(ref _rankImage, value); }
        }
        /// <summary>
        /// A string assigned to ImageSource goes through the Xamarin.Forms implicit conversion into
        /// a file image source, so the default names an image file.
        /// </summary>
        ImageSource _rankImage = "NoImageEmpty.png";

        public string ExpireOnView {
            get { return _expireOnView; }
            set { SetProperty(ref _expireOnView, value); }
        }
        string _expireOnView = "";

        public string LastUpdateYear {
            get { return _lastUpdateYear; }
            set { SetProperty(ref _lastUpdateYear, value); }
        }
        string _lastUpdateYear = "";

        public string LastUpdateMonth {
            get { return _lastUpdateMonth; }
            set { SetProperty(ref _lastUpdateMonth, value); }
        }
        string _lastUpdateMonth = "";

        public string GraphTitle {
            get { return _graphTitle; }
            set { SetProperty(ref _graphTitle, value); }
        }
        string _graphTitle = "";

        public string GraphTitleForLorlezo {
            get { return _graphTitleForLorlezo; }
            set { SetProperty(ref _graphTitleForLorlezo, value); }
        }
        string _graphTitleForLorlezo = "";

        public string NoGraphTitleForLorlezo {
            get { return _noGraphTitleForLorlezo; }
            set { SetProperty(ref _noGraphTitleForLorlezo, value); }
        }
        string _noGraphTitleForLorlezo = "";

        public string RankupDiscTotalOnView {
            get { return _rankupDiscTotalOnView; }
            set { SetProperty(ref _rankupDiscTotalOnView, value); }
        }
        string _rankupDiscTotalOnView = "";

        public string RankupNessesaryOnView {
            get { return _rankupNessesaryOnView; }
            set { SetProperty(ref _rankupNessesaryOnView, value); }
        }
        string _rankupNessesaryOnView = "";

        public string RankupNextOnView {
            get { return _rankupNextOnView; }
            set { SetProperty(ref _rankupNextOnView, value); }
        }
        string _rankupNextOnView = "";

        public string RankupPrevTotalAmountOnView {
            get { return _rankupPrevTotalAmountOnView; }
            set { SetProperty(ref _rankupPrevTotalAmountOnView, value); }
        }
        string _rankupPrevTotalAmountOnView = "";

        public int TotalValue {
            get { return _totalValue; }
            set { SetProperty(ref _totalValue, value); }
        }
        int _totalValue = 0;

        public int MaxValue {
            get { return _maxValue; }
            set { SetProperty(ref _maxValue, value); }
        }
        int _maxValue = 0;

        public List<CBalance> DetailList {
            get { return _detailList; }
            set { SetProperty(ref _detailList, value); }
        }
        List<CBalance> _detailList = new List<CBalance>();

        public List<CPointType> DetailList2 {
            get { return _detailList2; }
            set { SetProperty(ref _detailList2, value); }
        }
        List<CPointType> _detailList2 = new List<CPointType>();

        public int TotalPointOnView { 
            get { return _totalPointOnView; }
            set { SetProperty(ref _totalPointOnView, value); }
        }
        int _totalPointOnView = 0;

        /**
        * 有効期限報告時刻のチェック用
        */
        public System.DateTime LatestDiscExprireCheckDate {
            get { return _latestDiscExprireCheckDate; }
            set { SetProperty(ref _latestDiscExprireCheckDate, value); }
        }
        /// <summary>
        /// Read and written only through this property; nothing in this class changes it from the
        /// value parsed at construction.
        /// </summary>
        System.DateTime _latestDiscExprireCheckDate = System.DateTime.Parse("1970/01/01");

        /**
        * ポップアップ表示用
        */
        public string ExpireDetailOnPopup {
            get { return _expireDetailOnPopup; }
            set { SetProperty(ref _expireDetailOnPopup, value); }
        }
        string _expireDetailOnPopup = "";

        public string RankupDiscTotalOnPopup {
            get { return _rankupDiscTotalOnPopup; }
            set { SetProperty(ref _rankupDiscTotalOnPopup, value); }
        }
        string _rankupDiscTotalOnPopup = "";

        public string RuleTextOnPopup {
            get { return _ruleTextOnPopup; }
            set { SetProperty(ref _ruleTextOnPopup, value); }
        }
        string _ruleTextOnPopup = "";

        public string LorlezoRankListA {
            get {
                // The text is built once from DiscTotalAmount and cached in the backing field;
                // later reads return the cache until UpdateOtherInfoForLorlezo or a caller sets
                // the property back to null.
                if(this._lorlezoRankListA != null) return this._lorlezoRankListA;

                var s = " 達成済み";
                // Remaining amount to 100,000: with DiscTotalAmount 30,000, n is 70,000 and the
                // text becomes " 70,000円", with the separator taken from the current culture. At
                // 100,000 or more n is not positive and the 達成済み text stays.
                var n = 100000 - this.DiscTotalAmount;
                if(n > 0) s = $" {n:#,0}円";

                this._lorlezoRankListA = s;
                return s;
            }
            set { SetProperty(ref _lorlezoRankListA, value); }
        }
        string _lorlezoRankListA;

        public string LorlezoRankListB {
            get {
                if(this._lorlezoRankListB != null) return this._lorlezoRankListB;

                var s = " 達成済み";
                // Same caching and formatting as LorlezoRankListA against 200,000; DiscTotalAmount
                // 250,000 gives n of -50,000 and the 達成済み text.
                var n = 200000 - this.DiscTotalAmount;
                if(n > 0) s = $" {n:#,0}円";

                this._lorlezoRankListB = s;
                return s;
            }
            set { SetProperty(ref _lorlezoRankListB, value); }
        }
        string _lorlezoRankListB;

        public string LorlezoRankListC {
            get {
                if(this._lorlezoRankListC != null) return this._lorlezoRankListC;

                var s = " 達成済み";
                // Same pattern against 500,000; DiscTotalAmount 120,000 leaves 380,000, shown as "
                // 380,000円".
                var n = 500000 - this.DiscTotalAmount;
                if(n > 0) s = $" {n:#,0}円";

                this._lorlezoRankListC = s;
                return s;
            }
            set { SetProperty(ref _lorlezoRankListC, value); }
        }
        string _lorlezoRankListC;

        public bool IsVisibleGraphTitle {
            get { return _isVisibleGraphTitle; }
            set { SetProperty(ref _isVisibleGraphTitle, value); }
        }
        bool _isVisibleGraphTitle = false;

        public bool IsVisibleNoGraphTitle0 {
            get { return _isVisibleNoGraphTitle0; }
            set { SetProperty(ref _isVisibleNoGraphTitle0, value); }
        }
        bool _isVisibleNoGraphTitle0 = false;

        public bool IsVisibleNoGraphTitle1 {
            get { return _isVisibleNoGraphTitle1; }
            set { SetProperty(ref _isVisibleNoGraphTitle1, value); }
        }
        bool _isVisibleNoGraphTitle1 = false;

        public bool IsLorlezoExpired {
            get {
               if (this.DiscExpire == null) return false;
               var nowDate = DateTime.UtcNow;
               var disExpireDate = (DateTime) this.DiscExpire;
               // Compares whole months only, ignoring day and time. With DiscExpire in March and
               // the current UTC date in April of the same year, year is 0 and month is -1, so the
               // sum is -1 and the result is true. Any day in March itself gives 0 and false.
               var year = 12 * (disExpireDate.Year - nowDate.Year);
               var month = disExpireDate.Month - nowDate.Month;
               return (year + month < 0) ? true : false;
            }
        }
        public bool IsLorlezoWarrantyExpired {
            get {
               // With no warranty date the warranty counts as expired, unlike IsLorlezoExpired,
               // which returns false when DiscExpire is null.
               if (this.DiscWarrantyExpire == null) return true;
               var nowDate = DateTime.UtcNow;
               var warrantyDate = (DateTime) this.DiscWarrantyExpire;
               // Uses the same whole-month comparison as IsLorlezoExpired, against the warranty
               // end instead of DiscExpire.
               var year = 12 * (warrantyDate.Year - nowDate.Year);
               var month = warrantyDate.Month - nowDate.Month;
               return (year + month < 0) ? true : false;
            }
        }

        public DateTime? DiscWarrantyExpire {
            get {
               if (DiscExpire == null) return null;
               var lastDate = (DateTime) this.DiscExpire;
               // The warranty end is twelve months after DiscExpire, moved to the last day of that
               // month at midnight. An expiry on the 15th of a February gives the 28th or 29th of
               // the next February, depending on the leap year. The time of day and DateTimeKind
               // of DiscExpire are not carried over.
               var warrantyDate =  lastDate.AddMonths(12);
               var warrantyDay = System.DateTime.DaysInMonth(warrantyDate.Year, warrantyDate.Month);
               return new DateTime(warrantyDate.Year, warrantyDate.Month, warrantyDay);
            }
        }

        /**
        * 明細リストを更新する
        */
        private void UpdateDetailList()
        {
            // Rebuilds both lists from PointTypes in their order. DetailList gets every CBalance
            // of every type, DetailList2 gets the types themselves, and TotalPointOnView sums each
            // type's own Balance, not the flattened CBalance entries. With two types of Balance
            // 300 and 200, the total row shows 500.
            var detailList = new List<CBalance>();
            var detailList2 = new List<CPointType>();
            int totalPointOnView = 0;
            for (var i = 0; i < PointTypes.Count; i++)
            {
                var pt = PointTypes[i];
                detailList2.Add(pt);
                totalPointOnView += pt.Balance;

                foreach (var bl in pt.Balances)
                {
                    detailList.Add(bl);
                }
            }
            this.DetailList = detailList;

            // 合計を表示するためのダミーレコードを追加しておく
            var dmyRank = new CPointType();
            // The total row is appended only to DetailList2, as its last entry, with PointTypeId
            // -1 and an empty Balances list, so it adds nothing to DetailList.
            dmyRank.PointName = "合計";
            dmyRank.Balance = totalPointOnView;
            dmyRank.PointTypeId = -1;
            dmyRank.IsMainPoint = IsMainPoint.Target;
            dmyRank.Balances = new List<CBalance>();
            detailList2.Add(dmyRank);

            // Each list is assigned once, complete, so each raises a single change notification.
            this.DetailList2 = detailList2;
            this.TotalPointOnView = totalPointOnView;
        }

        /**
        * ランク情報等を更新する
        */
        private void UpdateOtherInfo(RankType rankType)
        {
            // Reads LastUpdateYear as left by the previous successful GetBalanceInfo, because that
            // method sets it only after calling this one. On the first call it is empty, so the
            // title carries no year.
            if (this.LastUpdateYear != "") {
                this.GraphTitle = this.LastUpdateYear + "年 ランク状況";
            } else {
                this.GraphTitle = "ランク状況";
            }

            if (this.DiscExpire == null)
            {
                ExpireOnView = "";
            }
            else
            {
                // The cast holds because DiscExpire was checked for null just above.
                var disExpireDate = (DateTime) this.DiscExpireJpn;
                ExpireOnView = disExpireDate.ToString("有効期限 : yyyy年M月d日");
                // The format string contains GraphTitle, so any y, M or d letters in it would be
                // read as date format specifiers. GraphTitleForLorlezo is left unchanged when
                // DiscExpire is null.
                GraphTitleForLorlezo = disExpireDate.ToString(this.GraphTitle + "（判定期間 : yyyy年M月d日）");
            }

            // 常設タイトルを定義する
            this.NoGraphTitleForLorlezo = "";
            // Records which of the non-empty messages was chosen, for the visibility flags below.
            var isWarrantyDays = false;
            // Picks the standing message. A missing FirstComingAt gives the first-purchase text.
            // An expired or missing DiscExpire gives the period-ended text, or the warranty text
            // with its end date while the warranty still runs and Rank is not 1. Otherwise the
            // message stays empty.
            if (this.FirstComingAt == null) {
                // 購入履歴が存在しない場合
                this.NoGraphTitleForLorlezo = "初めてのご購入よりランク判定期間が始まります。";

            }
            else if (this.IsLorlezoExpired || this.DiscExpire == null) {
                // FirstComingAtは存在するが、期限切れ状態の場合
                if (this.IsLorlezoWarrantyExpired || this.Rank == 1) {
                    // Rank 1 takes the period-ended text even while the warranty runs, so
                    // isWarrantyDays stays false for it.
                    this.NoGraphTitleForLorlezo = "前回のランク判定期間は満了しました。\n次回のご購入から新たなランク判定期間が始まります。";
                } else {
                    isWarrantyDays = true;
                    // IsLorlezoWarrantyExpired returns true when DiscExpire is null, so this
                    // branch is reached only with DiscExpire set and DiscWarrantyExpire non-null.
                    var warrantyDate = (DateTime) this.DiscWarrantyExpire;
                    this.NoGraphTitleForLorlezo = $"現在、ランクの保証期間です。\n{warrantyDate.Year}年{warrantyDate.Month}月{warrantyDate.Day}日までのご購入で、現在のランクを維持できます。";
                }
            }

            // Three display states: an empty message shows only the graph title; the warranty
            // message shows the graph title with IsVisibleNoGraphTitle1; any other message shows
            // only IsVisibleNoGraphTitle0.
            if (string.IsNullOrEmpty(this.NoGraphTitleForLorlezo)) {
                this.IsVisibleGraphTitle = true;
                this.IsVisibleNoGraphTitle0 = false;
                this.IsVisibleNoGraphTitle1 = false;
            } else if (isWarrantyDays) {
                this.IsVisibleGraphTitle = true;
                this.IsVisibleNoGraphTitle0 = false;
                this.IsVisibleNoGraphTitle1 = true;
            } else {
                this.IsVisibleGraphTitle = false;
                this.IsVisibleNoGraphTitle0 = true;
                this.IsVisibleNoGraphTitle1 = false;
            }

            int maxValue = 0;
            int totalValue = 0;
            int pointNecessary = 0;
            string formatMaxText = "";
            string formatTotalText = "";
            string formatPointText = "";

            // A positive value in any Keep field selects the keep-rank targets and texts;
            // otherwise the rank-up fields are used. In both cases the bar maximum is the current
            // total plus the remaining amount.
            if (this.KeepPoint > 0 || this.KeepAmount > 0 || this.KeepOperationCount > 0)
            {
                // A rankType not listed here leaves the three values at 0 and the three formats
                // empty.
                switch (rankType)
                {
                    case RankType.AcquisitionPoint:
                         // DiscTotalPoint 40 with KeepPoint 60 gives MaxValue 100, TotalValue 40
                         // and a remaining figure of 60.
                         maxValue = this.DiscTotalPoint + this.KeepPoint;
                         totalValue = this.DiscTotalPoint;
                         pointNecessary = this.KeepPoint;
                         formatMaxText = "現ランク維持条件 {0:#,0}↓";
                         formatTotalText = "累計購入ポイント\r\n{0:#,0}";
                         formatPointText = "達成まで {0:#,0}";
                         break;
                    case RankType.SalesAmount:
                         maxValue = this.DiscTotalAmount + this.KeepAmount;
                         totalValue = this.DiscTotalAmount;
                         pointNecessary = this.KeepAmount;
                         formatMaxText = "現ランク維持条件 {0:#,0}円↓";
                         formatTotalText = "年間累計購入金額\r\n{0:#,0}円";
                         formatPointText = "達成まで {0:#,0}円";
                         break;
                    case RankType.Frequency:
                         maxValue = this.DiscOperationCount + this.KeepOperationCount;
                         totalValue = this.DiscOperationCount;
                         pointNecessary = this.KeepOperationCount;
                         formatMaxText = "現ランク維持条件 {0:#,0}回↓";
                         formatTotalText = "累計購入回数\r\n{0:#,0}回";
                         formatPointText = "達成まで {0:#,0}回";
                         break;
                }
            }
            else
            {
                switch (rankType)
                {
                    case RankType.AcquisitionPoint:
                         maxValue = this.DiscTotalPoint + this.RankupPoint;
                         totalValue = this.DiscTotalPoint;
                         pointNecessary = this.RankupPoint;
                         formatMaxText = "ランクアップ条件 {0:#,0}↓";
                         formatTotalText = "累計購入ポイント\r\n{0:#,0}";
                         formatPointText = "達成まで {0:#,0}";
                         break;
                    case RankType.SalesAmount:
                         // DiscTotalAmount 80,000 with every Keep field 0 and RankupAmount 20,000
                         // gives MaxValue 100,000, TotalValue 80,000 and a remaining text of
                         // 20,000円.
                         maxValue = this.DiscTotalAmount + this.RankupAmount;
                         totalValue = this.DiscTotalAmount;
                         pointNecessary = this.RankupAmount;
                         formatMaxText = "ランクアップ条件 {0:#,0}円↓";
                         formatTotalText = "年間累計購入金額\r\n{0:#,0}円";
                         formatPointText = "達成まで {0:#,0}円";
                         break;
                    case RankType.Frequency:
                         maxValue = this.DiscOperationCount + this.RankupOperationCount;
                         totalValue = this.DiscOperationCount;
                         pointNecessary = this.RankupOperationCount;
                         formatMaxText = "ランクアップ条件 {0:#,0}回↓";
                         formatTotalText = "累計購入回数\r\n{0:#,0}回";
                         formatPointText = "達成まで {0:#,0}回";
                         break;
                }
            }

            // With RankType.None the graph values and rank-up texts are left as an earlier call
            // set them.
            if (rankType != RankType.None) {
                this.MaxValue = maxValue;
                this.TotalValue = totalValue;

                // All six targets at zero selects the fixed 最高ランク達成済み text and clears the
                // necessary text, while the running total is still formatted.
                if (this.RankupPoint == 0 && this.RankupAmount == 0 && this.RankupOperationCount == 0 && this.KeepPoint == 0 && this.KeepAmount == 0 && this.KeepOperationCount == 0)
                {
                    this.RankupNessesaryOnView = "";
                    this.RankupDiscTotalOnView = string.Format(formatTotalText, totalValue);
                    this.RankupNextOnView = "最高ランク達成済み";
                }
                else
                {
                    this.RankupNessesaryOnView = string.Format(formatMaxText, maxValue);
                    this.RankupDiscTotalOnView = string.Format(formatTotalText, totalValue);
                    this.RankupNextOnView = string.Format(formatPointText, pointNecessary);
                }
                // Set for every rankType other than None, independent of the Keep or rank-up
                // branch.
                this.RankupPrevTotalAmountOnView = string.Format("※前年の累計購入金額  {0:#,0}円", this.PrevTotalAmount);
            }
        }

        /// <summary>
        /// Fills the rank-period line and three popup texts from DiscExpire. It writes
        /// ExpireOnView, which UpdateOtherInfo also sets, so whichever of the two runs last decides
        /// that text.
        /// </summary>
        public void UpdateOtherInfoForLorlezo(RankType rankType) {
           // The "checking" text is shown until DiscExpire is known. The early return also leaves
           // the LorlezoRankList caches untouched.
           if (DiscExpire == null) {
                ExpireOnView = "ランク判定期間 : 確認中...";
                ExpireDetailOnPopup = "";
                RuleTextOnPopup = "";
                RankupDiscTotalOnPopup = "";
                return;
           } else {
               var nowDate = DateTime.UtcNow;
               // The texts branch on whether CfTimer.CalcTimerCount, given the current UTC time
               // and DiscExpire, returns a positive count. Both branches show the same
               // ExpireOnView line.
               var timer = CfTimer.CalcTimerCount(nowDate, (DateTime) DiscExpire);

               var disExpireDate = (DateTime) DiscExpireJpn;
               if (timer > 0) {
                   ExpireOnView = disExpireDate.ToString("ランク判定期間 : yyyy年M月d日まで");
                   ExpireDetailOnPopup = "ランク判定期間終了後、一年以内にお買い物いただくと会員を継続できます。（累計購入金額はリセットされます）";
                   RuleTextOnPopup = "※ランク判定期間は初回購入日または更新日から一年後の同月末日です。";
                   // DiscTotalAmount is formatted with a thousands separator, so 123456 shows as
                   // 123,456.
                   RankupDiscTotalOnPopup = $"前年度の累計購入金額 {DiscTotalAmount:#,0}円";
               } else {
                   ExpireOnView = disExpireDate.ToString("ランク判定期間 : yyyy年M月d日まで");
                   // M in this format string is replaced by the month of the shifted expiry; the
                   // other characters are Japanese text and pass through unchanged.
                   ExpireDetailOnPopup = disExpireDate.ToString("お客様のランク判定期間はM月末までとなっております。ランクは今年度の累計購入金額に応じて決定します。");
                   RuleTextOnPopup = "※ランク判定期間は初回購入日または更新日から一年後の同月末日です。\n※ランク判定期間終了後、一年以内にお買い物いただくと会員を継続できます。（累計購入金額はリセットされます）";
                   RankupDiscTotalOnPopup = $"今年度の累計購入金額 {DiscTotalAmount:#,0}円";
               }
		    }
            // Setting these to null makes each LorlezoRankList getter rebuild its text from the
            // current DiscTotalAmount on the next read. Without this, the first cached text stays
            // after DiscTotalAmount changes.
            LorlezoRankListA = null;
            LorlezoRankListB = null;
            LorlezoRankListC = null;
        }

        /**
        * ポイント残高情報を取得する
        */
        public async Task<Result> GetBalanceInfo(int serviceId, RankType rankType)
        {
            // Fetches the balance for serviceId, copies the response into this model and rebuilds
            // the derived texts and lists. It returns the error's result on failure and
            // Result.Success otherwise.
            var client = new CfHttpClientBalance();
            client.Parameter.ServiceId = serviceId;
            // Because of ConfigureAwait(false), the code after this await, including every
            // property set and its PropertyChanged event, may run on a thread other than the
            // caller's.
            var response = await client.Get().ConfigureAwait(false);
            // Failure is recognised by the runtime type name of the response. On failure the model
            // keeps its existing values, and the derived texts and lists are rebuilt from them
            // before the error's result is returned.
            if (response.GetType().Name == "ErrResponce")
            {
                this.UpdateOtherInfo(rankType);
                this.UpdateDetailList();
                return ((ErrResponce)response).result;
            }
            var res = (CBalanceRes)response;

            var pointTypesRes = res.PointTypes;
            var pointTypes = new List<CPointType>();
            // Each response point type becomes a CPointType. Each of its balances becomes a
            // CBalance that also carries the type's PointName and ExpireType, so the flattened
            // DetailList rows keep that information.
            for (int i = 0; i < pointTypesRes.Count; i++)
            {
                var pointTypeRes = pointTypesRes[i];

                var balancesRes = pointTypeRes.Balances;
                var balances = new List<CBalance>();
                for (int j = 0; j < balancesRes.Count; j++)
                {
                    var balanceRes = balancesRes[j];

                    var balance = new CBalance();
                    balance.Expire = balanceRes.Expire;
                    balance.Balance = balanceRes.Balance;
                    balance.PointName = pointTypeRes.PointName;
                    balance.ExpireType = pointTypeRes.ExpireType;
                    balances.Add(balance);
                }

                var pt = new CPointType();
                pt.PointTypeId = pointTypeRes.PointTypeId;
                pt.PointName = pointTypeRes.PointName;
                pt.ExpireType = pointTypeRes.ExpireType;
                pt.IsMainPoint = pointTypeRes.IsMainPoint;
                pt.Balance = pointTypeRes.Balance;
                pt.Balances = balances;

                pointTypes.Add(pt);
            }

            // All response fields are copied before UpdateOtherInfo and UpdateDetailList run,
            // because both read these properties; calling them earlier would build texts from the
            // previous values.
            this.TotalBalance           = res.TotalBalance;
            this.Rank                   = res.Rank;
            this.RankName               = res.RankName;
            this.DiscTotalPoint         = res.DiscTotalPoint;
            this.DiscTotalAmount        = res.DiscTotalAmount;
            this.DiscOperationCount     = res.DiscOperationCount;
            // DiscExpireJpn, IsLorlezoExpired and DiscWarrantyExpire are computed from this value
            // on their next read.
            this.DiscExpire             = res.DiscExpire;
            this.PrevTotalAmount        = res.PrevTotalAmount;
            this.RankupPoint            = res.RankupPoint;
            this.RankupAmount           = res.RankupAmount;
            this.RankupOperationCount   = res.RankupOperationCount;
            this.KeepPoint              = res.KeepPoint;
            this.KeepAmount             = res.KeepAmount;
            this.KeepOperationCount     = res.KeepOperationCount;
            this.FirstComingAt          = res.FirstComingAt;
            this.PointTypes             = pointTypes;

            this.UpdateOtherInfo(rankType);
            this.UpdateDetailList();

            // Local time is used here, while the expiry checks use UTC. The year is stored as four
            // digits and the month as two zero-padded digits, so March is "03".
            var dt = System.DateTime.Now;
            this.LastUpdateYear = dt.ToString("yyyy");
            this.LastUpdateMonth = dt.ToString("MM");

            return Result.Success;
        }
    }
}
