/*
 * Holds one line item of an online-store order and derives its display texts. UpdateWithJson
 * copies every field of the API record and then calls SetPropertiesForHistory, so after it runs
 * the texts match the data. If the raw properties are instead set one by one,
 * SetPropertiesForHistory has to be called afterwards, or the texts keep their old values (empty
 * strings at first). Each setter goes through SetProperty, so bound views update field by field.
 */
namespace MideVo.Models
{
    using Newtonsoft.Json;
    using Prism.Mvvm;

    /// <summary>
    /// ECの購入履歴 各商品の明細クラス
    /// </summary>
    public class CDorrenorPurchaseEcHistoryDetail : BindableBase, ICDorrenorPurchaseEcHistoryDetail
    {
        public CDorrenorPurchaseEcHistoryDetail()
        {
        }

        /// <summary>
        /// Web APIの明細を受け取ってデータ登録
        /// </summary>
        public void UpdateWithJson(FenmeTra.DorrenorECSalesListDetail r)
        {
            // The snake_case fields of the API record are mapped one to one, with no conversion or
            // null checks, so strings come across as they are, null included.
            this.Goods = r.goods;
            this.Name = r.name;
            this.VariationName1 = r.variation_name1;
            this.VariationName2 = r.variation_name2;
            this.Qty = r.qty;
            this.LengthM = r.length_m;
            this.LengthCm = r.length_cm;
            this.InputQty = r.input_qty;
            this.LengthMultiplyQty = r.length_multiply_qty;
            this.Price = r.price;
            this.Amt = r.amt;
            this.GoodsPath = r.goods_path;

            // Must run after the copies above, because it reads Qty, LengthM and the two variation
            // names.
            this.SetPropertiesForHistory();
        }

        /// <summary>
        /// 詳細画面用のプロパティをセットする。A length of 0 shows pieces only, as in the store
        /// history: 3 and 1.5 give "3点（1.5m）"; an empty variation shows "-".
        /// </summary>
        public void SetPropertiesForHistory()
        {
            // This is an exact comparison on a double, so any nonzero length, however small, takes
            // the length branch.
            if (this.LengthM == 0)
            {
                this.QtyOnView = this.Qty.ToString() + "点";
            }
            else
            {
                // LengthM is formatted with the current culture's default number format, and
                // LengthCm and InputQty play no part in the text.
                this.QtyOnView = this.Qty.ToString() + "点（" + this.LengthM.ToString() + "m）";
            }
            // Null counts as empty here too, so a missing variation also shows "-".
            this.VariationName1OnView = string.IsNullOrEmpty(this.VariationName1) ? "-" : this.VariationName1;
            this.VariationName2OnView = string.IsNullOrEmpty(this.VariationName2) ? "-" : this.VariationName2;
        }

        #region "ECの購入履歴APIレスポンスで取得したプロパティ"
        private string _goods;
        public string Goods { get { return this._goods; } set { this.SetProperty(ref this._goods, value); } }
        private string _name;
        public string Name { get { return this._name; } set { this.SetProperty(ref this._name, value); } }
        private string _variationName1;
        public string VariationName1 { get { return this._variationName1; } set { this.SetProperty(ref this._variationName1, value); } }
        private string _variationName2;
        public string VariationName2 { get { return this._variationName2; } set { this.SetProperty(ref this._variationName2, value); } }
        private int _qty;
        public int Qty { get { return this._qty; } set { this.SetProperty(ref this._qty, value); } }
        private double _lengthM;
        public double LengthM { get { return this._lengthM; } set { this.SetProperty(ref this._lengthM, value); } }
        private int _lengthCm;
        public int LengthCm { get { return this._lengthCm; } set { this.SetProperty(ref this._lengthCm, value); } }
        private int _inputQty;
        public int InputQty { get { return this._inputQty; } set { this.SetProperty(ref this._inputQty, value); } }
        /// <summary>
        /// Unlike the numeric length fields, this one is a string and is copied as is.
        /// </summary>
        private string _lengthMultiplyQty;
        public string LengthMultiplyQty { get { return this._lengthMultiplyQty; } set { this.SetProperty(ref this._lengthMultiplyQty, value); } }
        private int _price;
        public int Price { get { return this._price; } set { this.SetProperty(ref this._price, value); } }
        private int _amt;
        public int Amt { get { return this._amt; } set { this.SetProperty(ref this._amt, value); } }
        private string _goodsPath;
        public string GoodsPath { get { return this._goodsPath; } set { this.SetProperty(ref this._goodsPath, value); } }
        #endregion

        #region "詳細画面用プロパティ"
        /// <summary>
        /// The view texts are skipped by JSON serialization, so a deserialized item shows empty
        /// texts until SetPropertiesForHistory runs.
        /// </summary>
        private string _qtyOnView = "";
        [JsonIgnore]
        public string QtyOnView { get { return this._qtyOnView; } set { this.SetProperty(ref this._qtyOnView, value); } }
        private string _variationName1OnView = "";
        [JsonIgnore]
        public string VariationName1OnView { get { return this._variationName1OnView; } set { this.SetProperty(ref this._variationName1OnView, value); } }
        private string _variationName2OnView = "";
        [JsonIgnore]
        public string VariationName2OnView { get { return this._variationName2OnView; } set { this.SetProperty(ref this._variationName2OnView, value); } }
        #endregion
    }
}
