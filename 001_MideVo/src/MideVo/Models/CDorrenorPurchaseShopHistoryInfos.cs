/*
 * Holds one in-store purchase from the API and derives the strings and flags that list and detail
 * screens bind to. UpdateWithJson copies the response fields and then calls
 * SetPropertiesForHistory to build the date, shop and title lines and the nonzero-amount flags. It
 * then appends one CDorrenorPurchaseShopHistoryDetail per response line to PurchaseDetails.
 * CDorrenorPurchaseShopHistory compares SrcKeys to drop duplicate purchases. Displayed times come
 * from PurcheseAtJpn, which moves the stored time forward by nine hours.
 */
namespace MideVo.Models
{
    using System;
    using System.Collections.ObjectModel;
    using Prism;
    using FenmeTra;
    using Prism.Mvvm;

    /// <summary>
    /// ECの連携履歴 各履歴の詳細クラス
    /// </summary>
    public class CDorrenorPurchaseShopHistoryInfos : BindableBase, ICDorrenorPurchaseShopHistoryInfos
    {
        public CDorrenorPurchaseShopHistoryInfos()
        {
        }

        /// <summary>
        /// Web APIの出荷情報を受け取ってデータ登録
        /// </summary>
        public void UpdateWithJson(FenmeTra.CDorrenorPurchase r)
        {
            // Fields are copied as they arrive, with no validation or trimming.
            this.SrcKeys = r.SrcKeys;
            this.ShopName = r.ShopName;
            this.PurcheseAt = r.PurcheseAt;
            this.TrnMode = r.TrnMode;
            this.Receipt = r.Receipt;
            this.ItemTotal = r.ItemTotal;
            this.Reduction = r.Reduction;
            this.AmountWotax = r.AmountWotax;
            this.AmountIntax = r.AmountIntax;
            this.UsePoint = r.UsePoint;
            this.AmountPay = r.AmountPay;

            // Runs before the detail loop and reads only the fields copied above, so the title and
            // flags do not depend on the detail lines.
            this.SetPropertiesForHistory();

            // Details are appended to the collection created at construction, so calling
            // UpdateWithJson twice on one instance adds every line twice.
            foreach (FenmeTra.CDorrenorPurchaseDetail d in r.PurchaseDetails)
            {
                CDorrenorPurchaseShopHistoryDetail data = new CDorrenorPurchaseShopHistoryDetail();
                data.UpdateWithJson(d);
                this.PurchaseDetails.Add(data);
            }
        }

        /// <summary>
        /// 各画面用のプロパティをセットする
        /// </summary>
        public void SetPropertiesForHistory()
        {
            // Value cannot throw because PurcheseAtJpn is always computed from the non-nullable
            // PurcheseAt; the pattern leaves month, day and hour unpadded and pads minutes.
            this.DateOnView = this.PurcheseAtJpn.Value.ToString("yyyy年M月d日 H:mm");

            // Reuses the already formatted DateOnView, so the list and detail views show the same
            // time text.
            this.DateOnDetailView = "日時 : " + this.DateOnView;
            this.ShopNameOnDetailView = "店舗 : " + this.ShopName;

            // Only TrnMode 2 gets the return wording; every other value, 0 included, gets the
            // plain title.
            if (this.TrnMode == 2)
            {
                this.HistoryTitleOnDetailView = "店舗でのご購入（返品）";
            }
            else
            {
                this.HistoryTitleOnDetailView = "店舗でのご購入";
            }

            // Each flag becomes true only for a nonzero amount, negative amounts included; a zero
            // leaves a new instance's flag false.
            if (this.ItemTotal != 0)
            {
                this.HasValueItemTotal = true;
            }

            if (this.Reduction != 0)
            {
                this.HasValueReduction = true;
            }

            if (this.AmountWotax != 0)
            {
                this.HasValueAmountWotax = true;
            }

            if (this.AmountIntax != 0)
            {
                this.HasValueAmountIntax = true;
            }

            if (this.UsePoint != 0)
            {
                this.HasValueUsePoint = true;
            }

            if (this.AmountPay != 0)
            {
                this.HasValueAmountPay = true;
            }
        }

        #region "コレクションクラスプロパティ"

        /// <summary>
        /// Created at construction so UpdateWithJson can append at once without a null check.
        /// </summary>
        private ObservableCollection<CDorrenorPurchaseShopHistoryDetail> _purchaseDetails = new ObservableCollection<CDorrenorPurchaseShopHistoryDetail>();

        public ObservableCollection<CDorrenorPurchaseShopHistoryDetail> PurchaseDetails
        {
            get
            {
                return this._purchaseDetails;
            }

            set
            {
                this.SetProperty(ref this._purchaseDetails, value);
            }
        }


        #endregion

        #region "出荷情報レスポンスで取得したプロパティ"

        private string _srcKeys;

        public string SrcKeys
        {
            get
            {
                return this._srcKeys;
            }

            set
            {
                this.SetProperty(ref this._srcKeys, value);
            }
        }

        private string _shopName;

        public string ShopName
        {
            get
            {
                return this._shopName;
            }

            set
            {
                this.SetProperty(ref this._shopName, value);
            }
        }

        /// <summary>
        /// Non-nullable, so PurcheseAtJpn and the display date always have a value to format.
        /// </summary>
        private DateTime _purcheseAt;

        public DateTime PurcheseAt
        {
            get
            {
                return this._purcheseAt;
            }

            set
            {
                this.SetProperty(ref this._purcheseAt, value);
            }
        }

        /// <summary>
        /// Compared with 2 in SetPropertiesForHistory to choose between the return title and the
        /// plain title.
        /// </summary>
        private int _trnMode;

        public int TrnMode
        {
            get
            {
                return this._trnMode;
            }

            set
            {
                this.SetProperty(ref this._trnMode, value);
            }
        }

        private string _receipt;

        public string Receipt
        {
            get
            {
                return this._receipt;
            }

            set
            {
                this.SetProperty(ref this._receipt, value);
            }
        }

        private int _itemTotal;

        public int ItemTotal
        {
            get
            {
                return this._itemTotal;
            }

            set
            {
                this.SetProperty(ref this._itemTotal, value);
            }
        }

        private int _reduction;

        public int Reduction
        {
            get
            {
                return this._reduction;
            }

            set
            {
                this.SetProperty(ref this._reduction, value);
            }
        }

        private int _amountWotax;

        public int AmountWotax
        {
            get
            {
                return this._amountWotax;
            }

            set
            {
                this.SetProperty(ref this._amountWotax, value);
            }
        }

        private int _amountIntax;

        public int AmountIntax
        {
            get
            {
                return this._amountIntax;
            }

            set
            {
                this.SetProperty(ref this._amountIntax, value);
            }
        }

        private int _usePoint;

        public int UsePoint
        {
            get
            {
                return this._usePoint;
            }

            set
            {
                this.SetProperty(ref this._usePoint, value);
            }
        }

        private int _amountPay;

        public int AmountPay
        {
            get
            {
                return this._amountPay;
            }

            set
            {
                this.SetProperty(ref this._amountPay, value);
            }
        }

        /// <summary>
        /// Adds a fixed nine hours on every read, so a stored time of 1:05 displays as 10:05 and a
        /// stored 20:30 rolls over to 5:30 on the next day; it is typed as nullable but always has
        /// a value.
        /// </summary>
        public DateTime? PurcheseAtJpn
        {
            get
            {
                TimeSpan Iso = new TimeSpan(0, 9, 0, 0);
                return this.PurcheseAt + Iso;
            }
        }

        /// <summary>
        /// Set once by SetPropertiesForHistory and reused to build DateOnDetailView.
        /// </summary>
        private string _dateOnView = "";

        public string DateOnView
        {
            get
            {
                return this._dateOnView;
            }

            set
            {
                this.SetProperty(ref this._dateOnView, value);
            }
        }

        private string _dateOnDetailView = "";

        public string DateOnDetailView
        {
            get
            {
                return this._dateOnDetailView;
            }

            set
            {
                this.SetProperty(ref this._dateOnDetailView, value);
            }
        }

        private string _shopNameOnDetailView = "";

        public string ShopNameOnDetailView
        {
            get
            {
                return this._shopNameOnDetailView;
            }

            set
            {
                this.SetProperty(ref this._shopNameOnDetailView, value);
            }
        }

        /// <summary>
        /// Empty until SetPropertiesForHistory sets one of the two titles.
        /// </summary>
        private string _historyTitleOnDetailView = "";

        public string HistoryTitleOnDetailView
        {
            get
            {
                return this._historyTitleOnDetailView;
            }

            set
            {
                this.SetProperty(ref this._historyTitleOnDetailView, value);
            }
        }

        #endregion

        #region HasValueプロパティ

        private bool _hasValueItemTotal;

        public bool HasValueItemTotal
        {
            get
            {
                return this._hasValueItemTotal;
            }

            set
            {
                this.SetProperty(ref this._hasValueItemTotal, value);
            }
        }

        private bool _hasValueReduction;

        public bool HasValueReduction
        {
            get
            {
                return this._hasValueReduction;
            }

            set
            {
                this.SetProperty(ref this._hasValueReduction, value);
            }
        }

        private bool _hasValueAmountWotax;

        public bool HasValueAmountWotax
        {
            get
            {
                return this._hasValueAmountWotax;
            }

            set
            {
                this.SetProperty(ref this._hasValueAmountWotax, value);
            }
        }

        private bool _hasValueAmountIntax;

        public bool HasValueAmountIntax
        {
            get
            {
                return this._hasValueAmountIntax;
            }

            set
            {
                this.SetProperty(ref this._hasValueAmountIntax, value);
            }
        }

        private bool _hasValueUsePoint;

        public bool HasValueUsePoint
        {
            get
            {
                return this._hasValueUsePoint;
            }

            set
            {
                this.SetProperty(ref this._hasValueUsePoint, value);
            }
        }

        private bool _hasValueAmountPay;

        public bool HasValueAmountPay
        {
            get
            {
                return this._hasValueAmountPay;
            }

            set
            {
                this.SetProperty(ref this._hasValueAmountPay, value);
            }
        }

        #endregion




        /// <summary>
        /// ログ出力用
        /// </summary>
        public void Log()
        {
        }
    }
}
