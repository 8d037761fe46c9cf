/*
 * Holds one product found by its code, together with the view state around it. UpdateWithJson
 * copies the API record and marks the product as viewed. UpdateImageAsync then turns Src_s into a
 * download address and points PhotoImageSource at the local file. IsFavorite updates the favourite
 * icon in its setter, so the icon follows every assignment, including one made by JSON
 * deserialization. A serialized item carries the API fields plus IsHistory, IsFavorite and
 * FavSortNum, and the view properties are skipped.
 */
using MideVo.Utilities;
using FenmeTra;
using Newtonsoft.Json;
using Prism.Mvvm;
using System.Threading.Tasks;
using Xamarin.Forms;

// 商品（商品リーダーの閲覧履歴・お気に入り）のデータクラス

namespace MideVo.Models
{
    /// <summary>
    /// One product found by its JAN code. DataManager keeps it in AllLorlezoGoods while it is in
    /// the history or the favourites.
    /// </summary>
    public class CLorlezoGoods : BindableBase, ICLorlezoGoods
    {
        private string _goods = "";
        public string Goods { get { return _goods; } set { SetProperty(ref _goods, value); } }
        private string _name = "";
        public string Name { get { return _name; } set { SetProperty(ref _name, value); } }
        /// <summary>
        /// An empty value means no photo; a value starting with "http" is used as a full address,
        /// and anything else as a path.
        /// </summary>
        private string _src_s = "";
        public string Src_s { get { return _src_s; } set { SetProperty(ref _src_s, value); } }
        private string _length_multiply_qty = "";
        public string Length_multiply_qty { get { return _length_multiply_qty; } set { SetProperty(ref _length_multiply_qty, value); } }
        private double _original_price;
        public double Original_price { get { return _original_price; } set { SetProperty(ref _original_price, value); } }
        private string _goods_path = "";
        public string Goods_path { get { return _goods_path; } set { SetProperty(ref _goods_path, value); } }
        private bool _isHistory;
        public bool IsHistory { get { return _isHistory; } set { SetProperty(ref _isHistory, value); } }
        private bool _isFavorite;
        public bool IsFavorite
        {
            get { return _isFavorite; }
            set
            {
                // The icon is set before the flag and on every assignment, even when SetProperty
                // then finds the value unchanged.
                FavoriteIconSource = value ? "IFavorite1.png" : "IFavorite0.png";
                SetProperty(ref _isFavorite, value);
            }
        }
        private string _favSortNum = "";
        public string FavSortNum { get { return _favSortNum; } set { SetProperty(ref _favSortNum, value); } }

        [JsonIgnore]
        public string GoodsOnView { get { return "JAN : " + Goods; } }
        // 単価（長さ販売の商品は1m単価）
        [JsonIgnore]
        public string PriceOnView { get { return string.Format("{0:#,0}円", Original_price) + (string.IsNullOrEmpty(Length_multiply_qty) ? "" : " / m"); } }
        /// <summary>
        /// Shown until UpdateImageAsync sets the downloaded file.
        /// </summary>
        private ImageSource _photoImageSource = "NoImageEmpty.png";
        [JsonIgnore]
        public ImageSource PhotoImageSource { get { return _photoImageSource; } set { SetProperty(ref _photoImageSource, value); } }
        private ImageSource _favoriteIconSource = "IFavorite0.png";
        [JsonIgnore]
        public ImageSource FavoriteIconSource { get { return _favoriteIconSource; } set { SetProperty(ref _favoriteIconSource, value); } }

        public CLorlezoGoods()
        {
        }

        /// <summary>
        /// The goods API record. A product looked up counts as viewed, so it is in the history.
        /// </summary>
        public void UpdateWithJson(CLorlezoGoodsRes json)
        {
            this.Goods = json.Goods;
            this.Name = json.Name;
            this.Src_s = json.Src_s;
            this.Length_multiply_qty = json.Length_multiply_qty;
            this.Original_price = json.Original_price;
            this.Goods_path = json.Goods_path;
            // IsFavorite is left alone, so looking up a favourite again keeps it a favourite.
            this.IsHistory = true;
        }

        /// <summary>
        /// Src_s is a full URL, or a path on the goods (EC) server.
        /// </summary>
        public async Task UpdateImageAsync()
        {
            // Null and empty both give the placeholder and skip the download.
            if (string.IsNullOrEmpty(Src_s))
            {
                PhotoImageSource = "NoImageEmpty.png";
                return;
            }
            // For a full URL the base address stays empty and Src_s is the whole address.
            string baseAddress = "";
            string path = Src_s;
            if (!Src_s.StartsWith("http"))
            {
                // Trimming the slash on both sides leaves exactly one slash at the join: a base
                // ending in "/" and the path "/img/a.jpg" give the base followed by "img/a.jpg".
                baseAddress = ((string)Application.Current.Resources["BaseAddressEcbeingApi"]).TrimEnd('/') + "/";
                path = Src_s.TrimStart('/');
            }
            var image = new CfHttpClientForImageDownload(baseAddress, path, "goods" + Goods);
            if (!image.DownloadFileExists())
            {
                await image.DownloadFileIfNeedAsync();
            }
            // FilePath is used without the placeholder fallback that CHomeImage applies.
            PhotoImageSource = image.FilePath;
        }
    }
}
