/*
 * Holds one online-shop order from the sales API and turns its raw fields into the strings and
 * flags that list and detail screens bind to. UpdateWithJson copies each response field, then
 * calls SetPropertiesForHistory, then builds one detail object per response line and appends it to
 * PurchaseDetails. SetPropertiesForHistory derives a status label and date, a title, order id and
 * order date lines, a ship date line and nonzero-amount flags. It branches first on
 * StoreAcceptance, then on either which dates are filled or the AcceptanceStatus code. Every
 * property raises change notification through BindableBase.SetProperty, so bound views refresh as
 * the fields are filled.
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
    public class CDorrenorPurchaseEcHistoryInfos : BindableBase, ICDorrenorPurchaseEcHistoryInfos
    {
        /// <summary>
        /// Does nothing, so an instance keeps its field defaults until UpdateWithJson is called.
        /// </summary>
        public CDorrenorPurchaseEcHistoryInfos()
        {
        }

        /// <summary>
        /// Web APIの出荷情報を受け取ってデータ登録
        /// </summary>
        public void UpdateWithJson(FenmeTra.DorrenorECSalesList r)
        {
            // Fields are copied one to one with no checks, so a null date in the response stays
            // null and later drives which status is chosen.
            this.OrderId = r.order_id;
            this.Customer3 = r.customer3;
            this.OrderDt = r.order_dt;
            this.VerifyDt = r.verify_dt;
            this.RshipDt = r.rship_dt;
            this.ShipDt = r.ship_dt;
            this.CancelDt = r.cancel_dt;
            this.ReturnDt = r.return_dt;
            this.Subtotal = r.subtotal;
            this.Postage = r.postage;
            this.Charge = r.charge;
            this.CouponDiscount = r.coupon_discount;
            this.PointOut = r.point_out;
            this.PromotionDiscount = r.promotion_discount;
            this.Total = r.total;
            this.Method = r.method;
            this.TimeSpec = r.time_spec;
            this.Comment = r.comment;
            this.String1 = r.string1;
            this.String2 = r.string2;
            this.String3 = r.string3;
            this.String4 = r.string4;
            this.StoreAcceptance = r.store_acceptance;
            this.AcceptanceStatus = r.acceptance_status;
            this.StoreArrivalDt = r.store_arrival_dt;
            this.StoreDeliveryDt = r.store_delivery_dt;

            // Runs after the copy because every derived view property reads the fields set above;
            // running it first would format the defaults, such as an OrderDt of DateTime.MinValue.
            this.SetPropertiesForHistory();

            // Each response line becomes its own detail object appended to PurchaseDetails;
            // nothing clears the collection first, so a second call on the same instance adds the
            // lines again.
            foreach (FenmeTra.DorrenorECSalesListDetail d in r.detail)
            {
                // The detail object fills itself from the response line before it is added, so
                // views bound to the collection see a filled item.
                CDorrenorPurchaseEcHistoryDetail data = new CDorrenorPurchaseEcHistoryDetail();
                data.UpdateWithJson(d);
                this.PurchaseDetails.Add(data);
            }
        }

        /// <summary>
        /// 各画面用のプロパティをセットする
        /// </summary>
        public void SetPropertiesForHistory()
        {
            // These stay null and empty when no branch below matches, which leaves DateOnView at
            // its previous value and sets StatusOnView to an empty string.
            DateTime? useStateUpdateDate = null;
            string useState = "";
            // Only the exact string "0" takes the date-driven path; any other value, null
            // included, goes to the AcceptanceStatus switch.
            if (this.StoreAcceptance == "0")
            {
                // The checks run from the latest stage backward, so the first filled date wins;
                // for example, an order with both ShipDt and ReturnDt set shows the return label
                // and the return date.
                if (this.ReturnDt.HasValue)
                {
                    useStateUpdateDate = this.ReturnDtJpn;
                    useState = this.StatusReturn;
                }
                else if (this.CancelDt.HasValue)
                {
                    useStateUpdateDate = this.CancelDtJpn;
                    useState = this.StatusCancel;
                }
                else if (this.ShipDt.HasValue)
                {
                    useStateUpdateDate = this.ShipDtJpn;
                    useState = this.StatusShip;
                }
                else
                {
                    // With no return, cancel or ship date, the order date and the StatucOrder
                    // label are used, so this path always yields a status.
                    useStateUpdateDate = this.OrderDtJpn;
                    useState = this.StatucOrder;
                }
            }
            else
            {
                // Here the status comes from the code value rather than from which dates exist; a
                // code other than "0" to "4" matches no case and leaves both locals at their
                // initial values.
                switch (this.AcceptanceStatus)
                {
                    case "0":
                        useStateUpdateDate = this.OrderDtJpn;
                        useState = this.StatusNotArrived;
                        break;
                    case "1":
                        useStateUpdateDate = this.StoreArrivalDtJpn;
                        useState = this.StatusArrived;
                        break;
                    case "2":
                        useStateUpdateDate = this.StoreDeliveryDtJpn;
                        useState = this.StatusDelivered;
                        break;
                    case "3":
                        // The date is read from the matching field even when that field is null,
                        // in which case the label still changes but DateOnView keeps its previous
                        // text.
                        useStateUpdateDate = this.CancelDtJpn;
                        useState = this.StatusCancel;
                        break;
                    case "4":
                        useStateUpdateDate = this.ReturnDtJpn;
                        useState = this.StatusReturn;
                        break;
                }
            }

            // Value is read only when a date was found, which covers the null cases above.
            if (useStateUpdateDate.HasValue)
            {
                // Month, day and hour are not zero-padded while minutes are, so a time of 9 hours
                // 7 minutes renders as "9:07".
                this.DateOnView = useStateUpdateDate.Value.ToString("yyyy年M月d日 H:mm");
            }

            this.StatusOnView = useState;


            // The title is chosen by a separate test on "1", so a StoreAcceptance that is neither
            // "0" nor "1" gets a status from the switch but the plain online-shop title; within
            // "1", Method "S" picks the store-payment wording and any other method the
            // store-pickup wording.
            if (this.StoreAcceptance == "1")
            {
                if (this.Method == "S")
                {
                    this.HistoryTitleOnDetailView = "オンラインショップ（店舗支払）でのご購入（" + this.StatusOnView + "）";
                }
                else
                {
                    this.HistoryTitleOnDetailView = "オンラインショップ（店舗受取）でのご購入（" + this.StatusOnView + "）";
                }
            }
            else
            {
                this.HistoryTitleOnDetailView = "オンラインショップでのご購入（" + this.StatusOnView + "）";
            }

            // OrderId is concatenated as it is, so a null id produces just the label.
            this.OrderIdOnDetailView = "オーダーID : " + this.OrderId;
            // OrderDt is non-nullable, so OrderDtJpn always has a value and reading Value here
            // cannot throw; the label text is part of the format string around the date pattern.
            this.OrderDateOnDetailView = this.OrderDtJpn.Value.ToString("注文日 : yyyy年M月d日");

            // Without a ship date, ShipDateOnDetailView keeps its initial empty string.
            if (this.ShipDt != null)
            {
                this.ShipDateOnDetailView = this.ShipDtJpn.Value.ToString("出荷日 : yyyy年M月d日");
            }

            // Each flag becomes true when its amount is nonzero, negative amounts included; a zero
            // amount leaves the flag as it was, which is false on a new instance.
            if (this.Subtotal != 0)
            {
                this.HasValueSubtotal = true;
            }

            if (this.Postage != 0)
            {
                this.HasValuePostage = true;
            }

            if (this.Charge != 0)
            {
                this.HasValueCharge = true;
            }

            if (this.CouponDiscount != 0)
            {
                this.HasValueCouponDiscount = true;
            }

            if (this.PromotionDiscount != 0)
            {
                this.HasValuePromotionDiscount = true;
            }

            if (this.PointOut != 0)
            {
                this.HasValuePointOut = true;
            }
        }

        #region "コレクションクラスプロパティ"

        /// <summary>
        /// Created at construction so UpdateWithJson can append without a null check; the setter
        /// replaces the whole collection and notifies.
        /// </summary>
        private ObservableCollection<CDorrenorPurchaseEcHistoryDetail> _purchaseDetails = new ObservableCollection<CDorrenorPurchaseEcHistoryDetail>();

        public ObservableCollection<CDorrenorPurchaseEcHistoryDetail> PurchaseDetails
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

        private string _orderId;

        public string OrderId
        {
            get
            {
                return this._orderId;
            }

            set
            {
                this.SetProperty(ref this._orderId, value);
            }
        }

        private string _customer3;

        public string Customer3
        {
            get
            {
                return this._customer3;
            }

            set
            {
                this.SetProperty(ref this._customer3, value);
            }
        }

        /// <summary>
        /// The only non-nullable response date, which is why the order date line and the fallback
        /// status date can always be formatted.
        /// </summary>
        private DateTime _orderDt;

        public DateTime OrderDt
        {
            get
            {
                return this._orderDt;
            }

            set
            {
                this.SetProperty(ref this._orderDt, value);
            }
        }

        private DateTime? _verifyDt;

        public DateTime? VerifyDt
        {
            get
            {
                return this._verifyDt;
            }

            set
            {
                this.SetProperty(ref this._verifyDt, value);
            }
        }

        private DateTime? _rshipDt;

        public DateTime? RshipDt
        {
            get
            {
                return this._rshipDt;
            }

            set
            {
                this.SetProperty(ref this._rshipDt, value);
            }
        }

        private DateTime? _shipDt;

        public DateTime? ShipDt
        {
            get
            {
                return this._shipDt;
            }

            set
            {
                this.SetProperty(ref this._shipDt, value);
            }
        }

        private DateTime? _cancelDt;

        public DateTime? CancelDt
        {
            get
            {
                return this._cancelDt;
            }

            set
            {
                this.SetProperty(ref this._cancelDt, value);
            }
        }

        private DateTime? _returnDt;

        public DateTime? ReturnDt
        {
            get
            {
                return this._returnDt;
            }

            set
            {
                this.SetProperty(ref this._returnDt, value);
            }
        }

        private int _subtotal;

        public int Subtotal
        {
            get
            {
                return this._subtotal;
            }

            set
            {
                this.SetProperty(ref this._subtotal, value);
            }
        }

        private int _postage;

        public int Postage
        {
            get
            {
                return this._postage;
            }

            set
            {
                this.SetProperty(ref this._postage, value);
            }
        }

        private int _charge;

        public int Charge
        {
            get
            {
                return this._charge;
            }

            set
            {
                this.SetProperty(ref this._charge, value);
            }
        }

        private int _couponDiscount;

        public int CouponDiscount
        {
            get
            {
                return this._couponDiscount;
            }

            set
            {
                this.SetProperty(ref this._couponDiscount, value);
            }
        }

        private int _pointOut;

        public int PointOut
        {
            get
            {
                return this._pointOut;
            }

            set
            {
                this.SetProperty(ref this._pointOut, value);
            }
        }

        private int _promotionDiscount;

        public int PromotionDiscount
        {
            get
            {
                return this._promotionDiscount;
            }

            set
            {
                this.SetProperty(ref this._promotionDiscount, value);
            }
        }

        private int _total;

        public int Total
        {
            get
            {
                return this._total;
            }

            set
            {
                this.SetProperty(ref this._total, value);
            }
        }

        private string _method;

        public string Method
        {
            get
            {
                return this._method;
            }

            set
            {
                this.SetProperty(ref this._method, value);
            }
        }

        private string _timeSpec;

        public string TimeSpec
        {
            get
            {
                return this._timeSpec;
            }

            set
            {
                this.SetProperty(ref this._timeSpec, value);
            }
        }

        private string _comment;

        public string Comment
        {
            get
            {
                return this._comment;
            }

            set
            {
                this.SetProperty(ref this._comment, value);
            }
        }

        private string _string1;

        public string String1
        {
            get
            {
                return this._string1;
            }

            set
            {
                this.SetProperty(ref this._string1, value);
            }
        }

        private string _string2;

        public string String2
        {
            get
            {
                return this._string2;
            }

            set
            {
                this.SetProperty(ref this._string2, value);
            }
        }

        private string _string3;

        public string String3
        {
            get
            {
                return this._string3;
            }

            set
            {
                this.SetProperty(ref this._string3, value);
            }
        }

        private string _string4;

        public string String4
        {
            get
            {
                return this._string4;
            }

            set
            {
                this.SetProperty(ref this._string4, value);
            }
        }

        /// <summary>
        /// Kept as a string code; "0" selects the date-driven status in SetPropertiesForHistory and
        /// "1" selects the store titles.
        /// </summary>
        private string _storeAcceptance;

        public string StoreAcceptance
        {
            get
            {
                return this._storeAcceptance;
            }

            set
            {
                this.SetProperty(ref this._storeAcceptance, value);
            }
        }

        /// <summary>
        /// Consulted only when StoreAcceptance is not "0"; "0" to "4" map to the not-arrived,
        /// arrived, delivered, cancel and return labels.
        /// </summary>
        private string _acceptanceStatus;

        public string AcceptanceStatus
        {
            get
            {
                return this._acceptanceStatus;
            }

            set
            {
                this.SetProperty(ref this._acceptanceStatus, value);
            }
        }

        private DateTime? _storeArrivalDt;

        public DateTime? StoreArrivalDt
        {
            get
            {
                return this._storeArrivalDt;
            }

            set
            {
                this.SetProperty(ref this._storeArrivalDt, value);
            }
        }

        private DateTime? _storeDeliveryDt;

        public DateTime? StoreDeliveryDt
        {
            get
            {
                return this._storeDeliveryDt;
            }

            set
            {
                this.SetProperty(ref this._storeDeliveryDt, value);
            }
        }

        /// <summary>
        /// These getters return the stored dates unchanged, with no offset applied, unlike
        /// PurcheseAtJpn on the store purchase class, which adds nine hours; OrderDtJpn only lifts
        /// the non-nullable OrderDt to a nullable value.
        /// </summary>
        public DateTime? OrderDtJpn { get => this.OrderDt; }
        public DateTime? VerifyDtJpn { get => this.VerifyDt ?? null; }
        public DateTime? RshipDtJpn { get => this.RshipDt ?? null; }
        public DateTime? ShipDtJpn { get => this.ShipDt ?? null; }
        public DateTime? CancelDtJpn { get => this.CancelDt ?? null; }
        public DateTime? ReturnDtJpn { get => this.ReturnDt ?? null; }
        public DateTime? StoreArrivalDtJpn { get => this.StoreArrivalDt ?? null; }
        public DateTime? StoreDeliveryDtJpn { get => this.StoreDeliveryDt ?? null; }

        #endregion "出荷情報レスポンスで取得したプロパティ"

        #region "一覧画面用プロパティ"

        /// <summary>
        /// Readonly instance fields holding the labels copied into StatusOnView and embedded in
        /// HistoryTitleOnDetailView.
        /// </summary>
        public readonly string StatucOrder = "出荷準備中";
        public readonly string StatusShip = "出荷済み";
        public readonly string StatusCancel = "キャンセル";
        public readonly string StatusReturn = "返品";
        public readonly string StatusNotArrived = "店舗未到着";
        public readonly string StatusArrived = "店舗到着済み";
        public readonly string StatusDelivered = "受け渡し済み";

        /// <summary>
        /// Starts empty and keeps its last text when SetPropertiesForHistory finds no status date.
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

        /// <summary>
        /// Set on every SetPropertiesForHistory run, to an empty string when no status case
        /// matched.
        /// </summary>
        private string _statusOnView = "";

        public string StatusOnView
        {
            get
            {
                return this._statusOnView;
            }

            set
            {
                this.SetProperty(ref this._statusOnView, value);
            }
        }

        #endregion

        #region "詳細画面用プロパティ"

        /// <summary>
        /// The initial title has no status suffix; SetPropertiesForHistory always replaces it with
        /// one of three titles that carry the status in parentheses.
        /// </summary>
        private string _historyTitleOnDetailView = "オンラインショップでのご購入";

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

        /// <summary>
        /// Empty until SetPropertiesForHistory prefixes the order id with its label.
        /// </summary>
        private string _orderIdOnDetailView = "";

        public string OrderIdOnDetailView
        {
            get
            {
                return this._orderIdOnDetailView;
            }

            set
            {
                this.SetProperty(ref this._orderIdOnDetailView, value);
            }
        }

        private string _orderDateOnDetailView = "";

        public string OrderDateOnDetailView
        {
            get
            {
                return this._orderDateOnDetailView;
            }

            set
            {
                this.SetProperty(ref this._orderDateOnDetailView, value);
            }
        }

        private string _shipDateOnDetailView = "";

        public string ShipDateOnDetailView
        {
            get
            {
                return this._shipDateOnDetailView;
            }

            set
            {
                this.SetProperty(ref this._shipDateOnDetailView, value);
            }
        }

        private bool _hasValueSubtotal;

        public bool HasValueSubtotal
        {
            get
            {
                return this._hasValueSubtotal;
            }

            set
            {
                this.SetProperty(ref this._hasValueSubtotal, value);
            }
        }

        private bool _hasValuePostage;

        public bool HasValuePostage
        {
            get
            {
                return this._hasValuePostage;
            }

            set
            {
                this.SetProperty(ref this._hasValuePostage, value);
            }
        }

        private bool _hasValueCharge;

        public bool HasValueCharge
        {
            get
            {
                return this._hasValueCharge;
            }

            set
            {
                this.SetProperty(ref this._hasValueCharge, value);
            }
        }

        private bool _hasValueCouponDiscount;

        public bool HasValueCouponDiscount
        {
            get
            {
                return this._hasValueCouponDiscount;
            }

            set
            {
                this.SetProperty(ref this._hasValueCouponDiscount, value);
            }
        }

        private bool _hasValuePromotionDiscount;

        public bool HasValuePromotionDiscount
        {
            get
            {
                return this._hasValuePromotionDiscount;
            }

            set
            {
                this.SetProperty(ref this._hasValuePromotionDiscount, value);
            }
        }

        private bool _hasValuePointOut;

        public bool HasValuePointOut
        {
            get
            {
                return this._hasValuePointOut;
            }

            set
            {
                this.SetProperty(ref this._hasValuePointOut, value);
            }
        }

        private bool _hasValueTotal;

        public bool HasValueTotal
        {
            get
            {
                return this._hasValueTotal;
            }

            set
            {
                this.SetProperty(ref this._hasValueTotal, value);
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
