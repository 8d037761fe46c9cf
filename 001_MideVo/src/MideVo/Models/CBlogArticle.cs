using MideVo.Utilities;
using FenmeTra;
using Newtonsoft.Json;
using Prism.Mvvm;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

// ブログ記事のデータクラス

namespace MideVo.Models
{
    /// <summary>
    /// One blog article. The list API fills the list fields; GetBlogArticle adds the body (HTML, or
    /// "openurl" to show BlogArticleUrl instead).
    /// </summary>
    public class CBlogArticle : BindableBase, ICBlogArticle
    {
        private int _blogArticleId;
        public int BlogArticleId { get { return _blogArticleId; } set { SetProperty(ref _blogArticleId, value); } }
        private string _blogArticleTitle = "";
        public string BlogArticleTitle { get { return _blogArticleTitle; } set { SetProperty(ref _blogArticleTitle, value); } }
        private string _eyeCatchUrl = "";
        public string EyeCatchUrl { get { return _eyeCatchUrl; } set { SetProperty(ref _eyeCatchUrl, value); } }
        private DateTime? _postAt;
        public DateTime? PostAt
        {
            get { return _postAt; }
            set
            {
                if (SetProperty(ref _postAt, value))
                {
                    RaisePropertyChanged(nameof(PostAtText));
                }
                UpdateNewIconSource();
            }
        }
        private BlogArticleClass _blogArticleClass;
        public BlogArticleClass BlogArticleClass { get { return _blogArticleClass; } set { SetProperty(ref _blogArticleClass, value); } }
        private string _blogArticleThemeName = "";
        public string BlogArticleThemeName { get { return _blogArticleThemeName; } set { SetProperty(ref _blogArticleThemeName, value); } }
        private int _shopId;
        public int ShopId { get { return _shopId; } set { SetProperty(ref _shopId, value); } }
        private string _shopName = "";
        public string ShopName { get { return _shopName; } set { SetProperty(ref _shopName, value); } }
        private string _blogArticleUrl = "";
        public string BlogArticleUrl { get { return _blogArticleUrl; } set { SetProperty(ref _blogArticleUrl, value); } }
        private string _body = "";
        public string Body { get { return _body; } set { SetProperty(ref _body, value); } }
        /// <summary>
        /// False only for the empty right-hand placeholder of an odd list row.
        /// </summary>
        private bool _isVisibleCell = true;
        public bool IsVisibleCell { get { return _isVisibleCell; } set { SetProperty(ref _isVisibleCell, value); } }
        private bool _isUnread;
        public bool IsUnread
        {
            get { return _isUnread; }
            set
            {
                SetProperty(ref _isUnread, value);
                UpdateNewIconSource();
            }
        }
        private bool _isFavorite;
        public bool IsFavorite
        {
            get { return _isFavorite; }
            set
            {
                FavoriteIconSource = value ? "IFavorite1.png" : "IFavorite0.png";
                FavoriteIconSourceWithCircle = value ? "IFavoriteCircle1.png" : "IFavoriteCircle0.png";
                SetProperty(ref _isFavorite, value);
            }
        }

        [JsonIgnore]
        public DateTime? PostAtJpn { get { return PostAt.HasValue ? PostAt.Value + new TimeSpan(9, 0, 0) : (DateTime?)null; } }
        [JsonIgnore]
        public string PostAtText { get { return PostAtJpn.HasValue ? PostAtJpn.Value.ToString("yyyy年M月d日") : ""; } }
        private bool _isLoading;
        [JsonIgnore]
        public bool IsLoading { get { return _isLoading; } set { SetProperty(ref _isLoading, value); } }
        private ImageSource _eyeCatchImageSource = "NoImageEmpty.png";
        [JsonIgnore]
        public ImageSource EyeCatchImageSource { get { return _eyeCatchImageSource; } set { SetProperty(ref _eyeCatchImageSource, value); } }
        private ImageSource _newIconSource = "";
        [JsonIgnore]
        public ImageSource NewIconSource { get { return _newIconSource; } set { SetProperty(ref _newIconSource, value); } }
        private ImageSource _favoriteIconSource = "IFavorite0.png";
        [JsonIgnore]
        public ImageSource FavoriteIconSource { get { return _favoriteIconSource; } set { SetProperty(ref _favoriteIconSource, value); } }
        private ImageSource _favoriteIconSourceWithCircle = "IFavoriteCircle0.png";
        [JsonIgnore]
        public ImageSource FavoriteIconSourceWithCircle { get { return _favoriteIconSourceWithCircle; } set { SetProperty(ref _favoriteIconSourceWithCircle, value); } }
        private ImageSource _logoImageSource = "NoImageEmpty.png";
        [JsonIgnore]
        public ImageSource LogoImageSource { get { return _logoImageSource; } set { SetProperty(ref _logoImageSource, value); } }
        private ImageSource _bannerImageSource = "NoImageEmpty.png";
        [JsonIgnore]
        public ImageSource BannerImageSource { get { return _bannerImageSource; } set { SetProperty(ref _bannerImageSource, value); } }

        // コンストラクタ
        public CBlogArticle()
        {
        }

        // ブログ一覧のレコードで更新
        public void UpdateWithJson(CBlogArticleRes json)
        {
            this.BlogArticleId = json.BlogArticleId;
            this.BlogArticleTitle = json.BlogArticleTitle;
            this.EyeCatchUrl = json.EyeCatchUrl;
            this.PostAt = json.PostAt;
            this.BlogArticleClass = json.BlogArticleClass;
            this.BlogArticleThemeName = json.BlogArticleThemeName;
            this.ShopId = json.ShopId;
            this.ShopName = json.ShopName;
        }

        // ブログ記事取得のデータで更新
        public void UpdateWithJson(CBlogGetIdRes json)
        {
            this.BlogArticleId = json.BlogArticleId;
            this.BlogArticleUrl = json.BlogArticleUrl;
            this.BlogArticleTitle = json.BlogArticleTitle;
            this.EyeCatchUrl = json.EyeCatchUrl;
            this.Body = json.Body;
            this.PostAt = json.PostAt;
            this.BlogArticleClass = json.BlogArticleClass;
            this.ShopId = json.ShopId;
            this.ShopName = json.ShopName;
            this.BlogArticleThemeName = json.BlogArticleThemeName;
        }

        /// <summary>
        /// ブログ記事取得 (GET /c/Blogs/{id}/); a loaded article counts as read.
        /// </summary>
        public async Task<Result> GetBlogArticle(int serviceId, int blogArticleId)
        {
            var http = new CfHttpClientBlog();
            http.Parameter.ServiceId = serviceId;
            http.Parameter.BlogArticleId = blogArticleId;
            var res = await http.Get().ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)res).result;
            }
            UpdateWithJson((CBlogGetIdRes)res);
            IsUnread = false;
            return Result.Success;
        }

        /// <summary>
        /// EyeCatchUrl is a full URL; the file is kept as "blog{id}-name", since many URLs end in
        /// the same name.
        /// </summary>
        public async Task UpdateImageAsync()
        {
            if (string.IsNullOrEmpty(EyeCatchUrl))
            {
                EyeCatchImageSource = "NoImageEmpty.png";
                return;
            }
            IsLoading = true;
            var image = new CfHttpClientForImageDownload("", EyeCatchUrl, "blog" + BlogArticleId.ToString());
            if (!image.DownloadFileExists())
            {
                await image.DownloadFileIfNeedAsync();
            }
            EyeCatchImageSource = image.FilePath;
            IsLoading = false;
        }

        // NEWアイコン:未読で投稿から3日以内
        private void UpdateNewIconSource()
        {
            NewIconSource = (IsUnread && PostAt.HasValue && CfTimer.CheckArticleIsNew(DateTime.UtcNow, PostAt.Value)) ? "INew.png" : "";
        }

        public void UpdateIsFavorite(bool isFavorite)
        {
            IsFavorite = isFavorite;
        }
    }
}
