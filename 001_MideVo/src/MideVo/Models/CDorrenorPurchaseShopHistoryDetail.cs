/*
 * Holds one line of a store purchase copied from the API, plus a quantity label for the detail
 * screen, and can look up product data for that line. UpdateWithJson copies the response fields
 * and then builds ItemCountOnDetailView from ItemCount and ItemMeter.
 * GetLorlezoGoodsForPurchaseHistory is a separate call that fetches products by code through
 * CfHttpClientLorlezoGoods and fills Goods. It returns a Result that separates request errors,
 * empty results and responses of an unexpected type.
 */
namespace MideVo.Models
{
    using FenmeTra;
    using Prism;
    using Prism.Mvvm;
    using System.Linq;
    using System.Threading.Tasks;
    using Xamarin.Essentials;

    /// <summary>
    /// ECの連携履歴 各履歴の詳細クラス
    /// </summary>
    public class CDorrenorPurchaseShopHistoryDetail : BindableBase, ICDorrenorPurchaseShopHistoryDetail
    {
        public CDorrenorPurchaseShopHistoryDetail()
        {
        }

        /// <summary>
        /// Web APIの出荷情報を受け取ってデータ登録
        /// </summary>
        public void UpdateWithJson(FenmeTra.CDorrenorPurchaseDetail r)
        {
            this.SrcKeys = r.SrcKeys;
            this.DetailNumber = r.DetailNumber;
            this.ItemCode = r.ItemCode;
            this.ItemName = r.ItemName;
            this.MakerColor = r.MakerColor;
            this.MakerSize = r.MakerSize;
            this.ItemCount = r.ItemCount;
            this.ItemMeter = r.ItemMeter;
            this.DetailWotax = r.DetailWotax;

            // Called last because the label reads ItemCount and ItemMeter, which are set just
            // above.
            this.SetPropertiesForHistory();
        }

        /// <summary>
        /// 各画面用のプロパティをセットする
        /// </summary>
        public void SetPropertiesForHistory()
        {
            // A zero length gives the count alone, so 3 becomes "3点"; any nonzero length is added
            // in parentheses, so 3 and 1.5 give "3点（1.5m）".
            if (this.ItemMeter == 0)
            {
                this.ItemCountOnDetailView =
                    this.ItemCount.ToString()
                    + "点";
            }
            else
            {
                this.ItemCountOnDetailView =
                    this.ItemCount.ToString()
                    + "点（"
                    + this.ItemMeter.ToString()
                    + "m）";
            }

        }


        /// <summary>
        /// Replaced with a new object at the start of every lookup, so it holds an empty object
        /// whenever a lookup fails.
        /// </summary>
        public CLorlezoGoods Goods { get; set; }

        #region "ECの連携履歴 出荷情報APIレスポンスで取得したプロパティ"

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

        private int _detailNumber;

        public int DetailNumber
        {
            get
            {
                return this._detailNumber;
            }

            set
            {
                this.SetProperty(ref this._detailNumber, value);
            }
        }

        private string _itemCode;

        public string ItemCode
        {
            get
            {
                return this._itemCode;
            }

            set
            {
                this.SetProperty(ref this._itemCode, value);
            }
        }

        private string _itemName;

        public string ItemName
        {
            get
            {
                return this._itemName;
            }

            set
            {
                this.SetProperty(ref this._itemName, value);
            }
        }

        private string _makerColor;

        public string MakerColor
        {
            get
            {
                return this._makerColor;
            }

            set
            {
                this.SetProperty(ref this._makerColor, value);
            }
        }

        private string _makerSize;

        public string MakerSize
        {
            get
            {
                return this._makerSize;
            }

            set
            {
                this.SetProperty(ref this._makerSize, value);
            }
        }

        private int _itemCount;

        public int ItemCount
        {
            get
            {
                return this._itemCount;
            }

            set
            {
                this.SetProperty(ref this._itemCount, value);
            }
        }

        private double _itemMeter;

        public double ItemMeter
        {
            get
            {
                return this._itemMeter;
            }

            set
            {
                this.SetProperty(ref this._itemMeter, value);
            }
        }

        private int _detailWotax;

        public int DetailWotax
        {
            get
            {
                return this._detailWotax;
            }

            set
            {
                this.SetProperty(ref this._detailWotax, value);
            }
        }




        #endregion

        #region "エラー 商品情報プロパティ"

        public async Task<Result> GetLorlezoGoodsForPurchaseHistory(string janCode)
        {
            // Assigned before the request so Goods exists even when the call returns an error.
            this.Goods = new CLorlezoGoods();
            MideVo.Utilities.CfHttpClientLorlezoGoods goodsClient = new MideVo.Utilities.CfHttpClientLorlezoGoods();
            // ConfigureAwait(false) lets the rest of the method run off the calling context; only
            // Goods, which raises no change notification, is filled after this point.
            object response = await goodsClient.Get(janCode).ConfigureAwait(false);

            if (response.GetType().Name == "ErrResponce")
            {
                return ((FenmeTra.ErrResponce)response).result;
            }

            try
            {
                // A response of any other type makes this cast throw, and the catch turns that
                // into HttpStatusErrAndJsonNotFound.
                System.Collections.Generic.List<CLorlezoGoodsRes> responseGoods = (System.Collections.Generic.List<CLorlezoGoodsRes>)response;
                
                // An empty list returns GooodsCountZero and leaves Goods as the fresh empty
                // object.
                if (responseGoods.Count() == 0)
                {
                    return FenmeTra.Result.GooodsCountZero;
                }

                // Every entry is passed in order to the same Goods object rather than to separate
                // ones.
                foreach (CLorlezoGoodsRes g in responseGoods)
                {
                    this.Goods.UpdateWithJson(g);
                }
            }
            catch
            {
                return FenmeTra.Result.HttpStatusErrAndJsonNotFound;
            }

            return FenmeTra.Result.Success;
        }


        #endregion

        #region "詳細画面用プロパティ"
        /// <summary>
        /// Null until SetPropertiesForHistory runs.
        /// </summary>
        private string _itemCountOnDetailView;

        public string ItemCountOnDetailView
        {
            get
            {
                return this._itemCountOnDetailView;
            }

            set
            {
                this.SetProperty(ref this._itemCountOnDetailView, value);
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
