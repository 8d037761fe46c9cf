/*
 * Contract for the app-wide state holder, which raises property-change notifications. It carries
 * the user, the list of services and the selected service, articles, coupons, blogs, goods, the
 * member card, purchase history and YouTube playlists. It also declares the operations that fetch
 * and switch them. Members with Newtonsoft.Json's JsonIgnore are marked to stay out of serialized
 * output, so they hold runtime or screen-only state, while the unmarked members make up the
 * serialized snapshot. Most of its Get methods return Task<Result>.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MideVo.Utilities;
using FenmeTra;
using Newtonsoft.Json;
using PanCardView;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace MideVo.Models
{
	public interface IDataManager : INotifyPropertyChanged
	{
        // どのUnityContainerからでも簡単に参照できるようにimplementedしておく
        [JsonIgnore]
        AppConfig AppConfig { get; }

        // User関連項目も引継ぎ、他アプリからコール専用受け渡し、特殊アプリログインなしで利用のフラグ
        [JsonIgnore]
        bool IsSpecialLogin { get; set; }

        // IsSpecialLogin = true 専用コール時、V1会員へ誘導のフラグ
        [JsonIgnore]
        bool IsV1Login { get; set; }

        // IsSpecialLogin = true 専用コール時、V2会員未ログイン (機能の制(不)などを確認する為とは、単純なログインの有無の確認)時のフラグ
        [JsonIgnore]
        bool IsNotLogin { get; set; }

        // パスワード再登録へのコード
        [JsonIgnore]
        string PasswordResetCode { get; set; }

        [JsonIgnore]
        bool IsDisplayAlert { get; set; }

        [JsonIgnore]
        string MessageCurrentNewsZero { get; set; }
        [JsonIgnore]
        bool IsCurrentNewsZero { get; set; }
        [JsonIgnore]
        bool IsCurrentCouponsZero { get; set; }
        [JsonIgnore]
        bool IsCurrentBlogsZero { get; set; }

        // 他アプリの会員をチェックした
        bool IsTrideMemberCheckFromOtherApp { get; set; }

        /// <summary>
        /// Unlike the flags above, these core data members have no JsonIgnore, so they belong to
        /// the serialized state.
        /// </summary>
        CScreen SelectedScreenOnModal { get; set; }
        CShop SelectedShop { get; set; }
        CUser User { get; set; }
        ObservableCollection<CService> Services { get; set; }
        CBalanceInfo BalanceInfo { get; set; }
        List<CArticles> AllArticles { get; set; }
        List<CBlogArticles> AllBlogArticles { get; set; }

        /// <summary>
        /// AllLorlezoGoods is serialized, whereas the history, favorite and display lists below are
        /// marked JsonIgnore.
        /// </summary>
        ObservableCollection<CLorlezoGoods> AllLorlezoGoods { get; set; }

        [JsonIgnore]
        ObservableCollection<CLorlezoGoods> HistoryLorlezoGoods { get; set; }
        [JsonIgnore]
        ObservableCollection<CLorlezoGoods> FavoriteLorlezoGoods { get; set; }
        [JsonIgnore]
        ObservableCollection<CLorlezoGoods> LorlezoGoodsList { get; set; }

        [JsonIgnore]
        ObservableCollection<CScreen> Screens { get; }

        // タブに表示した機能を(臨時に)「その他」メニューにも表示した場合
        [JsonIgnore]
        ObservableCollection<CScreen> ScreensForEtcMenu { get; set; }

        CPopups Popups { get; set; }

        /// <summary>
        /// The selected service object is marked JsonIgnore while SelectedServiceId is not, so only
        /// the id of this pair is part of the serialized state.
        /// </summary>
        [JsonIgnore]
        CService SelectedService { get; set; }

        int SelectedServiceId { get; set; }

        /// <summary>
        /// Nullable, so the absence of a current screen can be held; UpdateCurrentScreenType
        /// accepts the same nullable type and returns a bool.
        /// </summary>
        ScreenType? CurrentScreenType { get; set; }

        // ここから先に表示している記事項目
        CArticles CurrentArticles { get; set; }
        CBlogArticles CurrentBlogArticles { get; set; }

        MenuCategoryType CurrentNewsCategory { get; set; }
        MenuCategoryType CurrentCouponCategory { get; set; }
        BlogArticleClass CurrentBlogArticleClass { get; set; }
        [JsonIgnore]
        MenuCategoryType CurrentMenuCategoryType { get; }

        ObservableCollection<CArticleForList> CurrentArticleList { get; set; }
        ObservableCollection<CArticle> CurrentCouponList { get; set; }
        ObservableCollection<CBlogArticleForList> CurrentBlogList { get; set; }

        bool IsServiceActive { get; set; }

        [JsonIgnore]
        bool IsDownloading { get; set; }

        [JsonIgnore]
        double DisplayWidth { get; set; }
        [JsonIgnore]
        double Latitude { get; set; }
        [JsonIgnore]
        double Longitude { get; set; }

        /// <summary>
        /// Read-only, whereas its blog counterpart IsCurrentBlogTypeFav can be set.
        /// </summary>
        [JsonIgnore]
        bool IsCurrentCatetoryTypeFav { get; }

        [JsonIgnore]
        bool IsCurrentBlogTypeFav { get; set; }
        [JsonIgnore]
        CService TemporaryService { get; set; }

        /// <summary>
        /// The service-select and member-delete screens each get their own id, separate from each
        /// other and from SelectedServiceId.
        /// </summary>
        [JsonIgnore]
        int SelectedServiceIdFromServiceSelectPage { get; set; }
        [JsonIgnore]
        int SelectedServiceIdFromMemberDeletePage { get; set; }

        [JsonIgnore]
        CArticle ArticleForDetailPage { get; set; }
        [JsonIgnore]
        CBlogArticle BlogArticleForDetailPage { get; set; }
        [JsonIgnore]
        CHistoriesList PointHistoriesList { get; set; }

        /// <summary>
        /// Maps an int key to a DateTime and is marked JsonIgnore, so it is not part of the
        /// serialized state.
        /// </summary>
        [JsonIgnore]
        Dictionary<int, DateTime> CouponUsesDict { get; set; }

        [JsonIgnore]
        CMember LorlezoV1Member { get; set; }

        // 現在表示しているカードの内容
        CLorlezoKarte LorlezoKarte { get; set; }
        /// <summary>
        /// Runtime only, unlike LorlezoKarte above, which persists.
        /// </summary>
        [JsonIgnore]
        CLorlezoKarte TemporaryKarte { get; set; }

        // Blogのテーマを危うくなくすため「表示専用文字列」と「真値」を使い分ける
        [JsonIgnore]
        string SelectedBlogThemeOnView { get; set; }
        [JsonIgnore]
        string SelectedBlogThemeHandmade { get; set; }
        [JsonIgnore]
        string SelectedBlogThemeLabo { get; set; }
        [JsonIgnore]
        string SelectedBlogThemeCollection { get; set; }

        // Lorlezoの購入履歴
        CDorrenorPurchaseShopHistory PurchaseShopHistory { get; set; }
        CDorrenorPurchaseEcHistory PurchaseEcHistory { get; set; }

        // YouTubeの再生リスト
        [JsonIgnore]
        CYouTubePlayLists YouTubePlayLists { get; set; }
        [JsonIgnore]
        CYouTubePlayListItems CurrentYouTubePlayList { get; set; }

        /// <summary>
        /// The three optional parameters carry CallerLineNumber, CallerMemberName and
        /// CallerFilePath. When a caller omits them, the compiler fills in the call site's
        /// position, the calling member's name (even though the parameter is named classname) and
        /// the source file path.
        /// </summary>
        Task SaveAsync([CallerLineNumber] int line = 0,
                   [CallerMemberName] string classname = "",
                   [CallerFilePath] string path = "");
        /// <summary>
        /// Load and Clear take the same compiler-filled caller arguments as SaveAsync but run
        /// synchronously.
        /// </summary>
        void Load([CallerLineNumber] int line = 0,
                   [CallerMemberName] string classname = "",
                   [CallerFilePath] string path = "");
        void Clear([CallerLineNumber] int line = 0,
                   [CallerMemberName] string classname = "",
                   [CallerFilePath] string path = "");

        void ChangeCurrentArticles();
        void ChangeCurrentBlogArticles();
        /// <summary>
        /// UpdateAll returns a plain Task, so unlike UpdateSelectedService it gives the caller no
        /// Result to inspect.
        /// </summary>
        Task UpdateAll();
        Task<Result> UpdateSelectedService();
        bool UpdateServiceActiveAndSelectedService(bool isServiceActive, int serviceId);

        bool UpdateCurrentScreenType(ScreenType? screenType);
        void UpdateCurrentMenuCategory(MenuCategoryType categoryType);

        Task<Result> GetServices();

        /// <summary>
        /// The news and coupon variants are synchronous, while the blog variant is awaitable and
        /// takes an isFavorite switch.
        /// </summary>
        void GetNewsWithCurrentArticles();
        void GetCouponsWithCurrentArticles();
        Task GetBlogsWithCurrentArticles(bool isFavorite);
        /// <summary>
        /// Each fetch of news, coupons and blogs takes an isGetLatest flag from the caller and
        /// returns Task&lt;Result&gt;.
        /// </summary>
        Task<Result> GetNews(bool isGetLatest);
        Task<Result> GetCoupons(bool isGetLatest);
        Task<Result> GetBlogs(bool isGetLatest);

        Task<Result> Reminder(string mailAddress);
        Task<Result> ReminderForV1(string mailAddress, OkV1MemberType okV1MemberType);
        /// <summary>
        /// Three ways to look up a service: by numeric id, by a service barcode, or by a card
        /// barcode together with its PIN; each returns Task&lt;Result&gt;.
        /// </summary>
        Task<Result> GetTemporaryServiceWithServiceId(int serviceId);
        Task<Result> GetTemporaryServiceWithServiceBarcode(string serviceBarcode);
        Task<Result> GetTemporaryServiceWithCardBarcodeAndPin(string cardBarcode, string pin);

        Task<Result> GetCouponUses();

        Task<Result> GetLorlezoGoods(string janCode);
        /// <summary>
        /// Takes the list kind as a plain string rather than an enum, so callers must pass a value
        /// the implementation recognizes.
        /// </summary>
        void ChangeLorlezoGoodsList(string type);
        Task DeleteAllHistoryLorlezoGoodsAsync();
        Task DeleteAllFavoriteLorlezoGoodsAsync();
        Task DeleteOneLorlezoGoodsAsync(CLorlezoGoods goods);

        /// <summary>
        /// Synchronous lookup by id that returns the CService itself rather than a Result.
        /// </summary>
        CService GetServiceFromAllServices(int serviceId);
        void forDebug(string text, bool showDetail = false);
    }
}
