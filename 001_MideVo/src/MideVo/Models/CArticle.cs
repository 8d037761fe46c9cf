/*
 * Hold one news or coupon article as a bindable object filled by the UpdateWithJson overloads. The
 * two list-record overloads copy the list fields, while GetNewsDetail and GetCouponDetail download
 * the detail JSON and copy all of it. Properties marked JsonIgnore are derived for display and
 * left out of serialization. Coupon state runs from a clock held in Now: ResetCouponUsageInfo
 * takes it from the server, UpdateNowCountUp advances it one second per call, and
 * UpdateCouponUsageInfo or UpdateCouponUsageInfoForLorlezo turn Now, AcceptTime, Expire and the
 * coupon codes into used, expired and timer states. UseCouponForLorlezo and UsedCouponForLorlezo
 * send a use to the server and store the AcceptTime it returns.
 */
using MideVo.Utilities;
using FenmeTra;
using Newtonsoft.Json;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

// ニュース・クーポン共通の記事データクラス

namespace MideVo.Models
{
    /// <summary>
    /// One news or coupon article. The list APIs fill the list fields, the S3 detail JSON fills the
    /// rest. Times are UTC; the *Jpn values are +9 h copies used for the display texts.
    /// </summary>
    public class CArticle : BindableBase, ICArticle
    {
        //---------------------------
        // 記事情報 (保存対象)
        //---------------------------
        private int _articleId;
        /// <summary>
        /// Every setter goes through Prism's SetProperty, which assigns the value and raises
        /// PropertyChanged only when it differs from the old one.
        /// </summary>
        public int ArticleId { get { return _articleId; } set { SetProperty(ref _articleId, value); } }
        private string _articleFilename = "";
        /// <summary>
        /// GetNewsDetail and GetCouponDetail download by this name, so a list record must have set
        /// it before either is called.
        /// </summary>
        public string ArticleFilename { get { return _articleFilename; } set { SetProperty(ref _articleFilename, value); } }
        private string _title = "";
        public string Title { get { return _title; } set { SetProperty(ref _title, value); } }
        private string _eyeCatchImage = "";
        public string EyeCatchImage { get { return _eyeCatchImage; } set { SetProperty(ref _eyeCatchImage, value); } }
        private DisplayShopMode _displayShopMode;
        /// <summary>
        /// NoDisplay hides the shop rows of both the coupon and the news layouts; every other value
        /// shows them.
        /// </summary>
        public DisplayShopMode DisplayShopMode { get { return _displayShopMode; } set { SetProperty(ref _displayShopMode, value); } }
        private string _leadText = "";
        public string LeadText { get { return _leadText; } set { SetProperty(ref _leadText, value); } }
        private List<CouponType> _couponTypes = new List<CouponType>();
        /// <summary>
        /// It starts as an empty list, and every UpdateWithJson overload replaces a null list with
        /// an empty one. The Count reads in the list-layout getters and CouponTypeImages therefore
        /// never meet a null from these paths.
        /// </summary>
        public List<CouponType> CouponTypes { get { return _couponTypes; } set { SetProperty(ref _couponTypes, value); } }
        private IsDisplayPrice _isDisplayPrice;
        public IsDisplayPrice IsDisplayPrice { get { return _isDisplayPrice; } set { SetProperty(ref _isDisplayPrice, value); } }
        private int _price;
        public int Price { get { return _price; } set { SetProperty(ref _price, value); } }
        private int _prePrice;
        public int PrePrice { get { return _prePrice; } set { SetProperty(ref _prePrice, value); } }
        private IsTaxInclude _isTaxInclude;
        public IsTaxInclude IsTaxInclude { get { return _isTaxInclude; } set { SetProperty(ref _isTaxInclude, value); } }
        private string _couponSubtitle = "";
        public string CouponSubtitle { get { return _couponSubtitle; } set { SetProperty(ref _couponSubtitle, value); } }
        private DateTime? _expire;
        /// <summary>
        /// UTC, or null for no expiry. With null, ExpireText reads なし and neither usage update
        /// marks the coupon expired.
        /// </summary>
        public DateTime? Expire { get { return _expire; } set { SetProperty(ref _expire, value); } }
        private DateTime _releaseAt;
        public DateTime ReleaseAt
        {
            get { return _releaseAt; }
            set
            {
                // The NEW icon depends on the release time, so it is recomputed on every set, even
                // when SetProperty found no change.
                SetProperty(ref _releaseAt, value);
                UpdateNewIconSource();
            }
        }
        private string _shopName = "";
        public string ShopName { get { return _shopName; } set { SetProperty(ref _shopName, value); } }
        private string _shopInfo1 = "";
        public string ShopInfo1 { get { return _shopInfo1; } set { SetProperty(ref _shopInfo1, value); } }
        private string _shopInfo2 = "";
        public string ShopInfo2 { get { return _shopInfo2; } set { SetProperty(ref _shopInfo2, value); } }
        private string _shopInfo3 = "";
        public string ShopInfo3 { get { return _shopInfo3; } set { SetProperty(ref _shopInfo3, value); } }
        private DateTime? _couponAvailabilityStartAt;
        public DateTime? CouponAvailabilityStartAt { get { return _couponAvailabilityStartAt; } set { SetProperty(ref _couponAvailabilityStartAt, value); } }
        private CouponAvailabilitySelectType _couponAvailabilitySelectType;
        public CouponAvailabilitySelectType CouponAvailabilitySelectType { get { return _couponAvailabilitySelectType; } set { SetProperty(ref _couponAvailabilitySelectType, value); } }
        private DateTime? _acceptTime;
        /// <summary>
        /// The UTC time of the coupon's first use, as returned by the server; both usage updates
        /// treat a value here as a use.
        /// </summary>
        public DateTime? AcceptTime { get { return _acceptTime; } set { SetProperty(ref _acceptTime, value); } }
        /// <summary>
        /// -1 until the detail JSON names the service.
        /// </summary>
        private int _serviceId = -1;
        /// <summary>
        /// Sent as the ServiceId of both coupon PUT requests.
        /// </summary>
        public int ServiceId { get { return _serviceId; } set { SetProperty(ref _serviceId, value); } }
        private int _shopCategoryId;
        public int ShopCategoryId { get { return _shopCategoryId; } set { SetProperty(ref _shopCategoryId, value); } }
        private int _shopId;
        public int ShopId { get { return _shopId; } set { SetProperty(ref _shopId, value); } }
        private ArticleTargetType _articleTargetType;
        public ArticleTargetType ArticleTargetType { get { return _articleTargetType; } set { SetProperty(ref _articleTargetType, value); } }
        private string _webUrl = "";
        public string WebUrl { get { return _webUrl; } set { SetProperty(ref _webUrl, value); } }
        private string _webEyeCatchUrl = "";
        public string WebEyeCatchUrl { get { return _webEyeCatchUrl; } set { SetProperty(ref _webEyeCatchUrl, value); } }
        private string _body = "";
        public string Body { get { return _body; } set { SetProperty(ref _body, value); } }
        private ArticleRange _articleRange;
        /// <summary>
        /// Only ArticleRange.Shop hides the other-shops note in CouponOtherShopMessage.
        /// </summary>
        public ArticleRange ArticleRange { get { return _articleRange; } set { SetProperty(ref _articleRange, value); } }
        private string _couponDesc = "";
        public string CouponDesc { get { return _couponDesc; } set { SetProperty(ref _couponDesc, value); } }
        private IsUseButton _isUseButton;
        public IsUseButton IsUseButton { get { return _isUseButton; } set { SetProperty(ref _isUseButton, value); } }
        private string _howToUse = "";
        public string HowToUse { get { return _howToUse; } set { SetProperty(ref _howToUse, value); } }
        private BarcodeType _barcodeType;
        public BarcodeType BarcodeType { get { return _barcodeType; } set { SetProperty(ref _barcodeType, value); } }
        private string _regiBarcode = "";
        public string RegiBarcode { get { return _regiBarcode; } set { SetProperty(ref _regiBarcode, value); } }
        private string _cautionText = "";
        public string CautionText { get { return _cautionText; } set { SetProperty(ref _cautionText, value); } }
        private string _couponbImage = "";
        public string CouponbImage { get { return _couponbImage; } set { SetProperty(ref _couponbImage, value); } }
        private int _couponbImageWidth;
        public int CouponbImageWidth { get { return _couponbImageWidth; } set { SetProperty(ref _couponbImageWidth, value); } }
        private int _couponbImageHeight;
        public int CouponbImageHeight { get { return _couponbImageHeight; } set { SetProperty(ref _couponbImageHeight, value); } }
        private string _couponbText1 = "";
        public string CouponbText1 { get { return _couponbText1; } set { SetProperty(ref _couponbText1, value); } }
        private string _couponbText2 = "";
        public string CouponbText2 { get { return _couponbText2; } set { SetProperty(ref _couponbText2, value); } }
        /// <summary>
        /// Hours a sale coupon stays usable after its first use; 0 means not a sale coupon.
        /// </summary>
        private int _couponbSaleHour;
        public int CouponbSaleHour { get { return _couponbSaleHour; } set { SetProperty(ref _couponbSaleHour, value); } }
        private string _couponbPosCode = "";
        /// <summary>
        /// Only tested for emptiness, and only when there is an EC code and no sale hours.
        /// </summary>
        public string CouponbPosCode { get { return _couponbPosCode; } set { SetProperty(ref _couponbPosCode, value); } }
        private string _couponbEcCode = "";
        /// <summary>
        /// A non-empty value adds the online-shop side to LorlezoCouponType.
        /// </summary>
        public string CouponbEcCode { get { return _couponbEcCode; } set { SetProperty(ref _couponbEcCode, value); } }
        private string _couponbCond = "";
        public string CouponbCond { get { return _couponbCond; } set { SetProperty(ref _couponbCond, value); } }
        private string _serviceNameAndShopName = "";
        public string ServiceNameAndShopName { get { return _serviceNameAndShopName; } set { SetProperty(ref _serviceNameAndShopName, value); } }
        private string _logoImageFilename = "";
        public string LogoImageFilename { get { return _logoImageFilename; } set { SetProperty(ref _logoImageFilename, value); } }
        private string _bannerImageFilename = "";
        public string BannerImageFilename { get { return _bannerImageFilename; } set { SetProperty(ref _bannerImageFilename, value); } }

        /// <summary>
        /// The flags switch their icons, so a restored article gets its icons back from the flags.
        /// </summary>
        private bool _isUnread;
        public bool IsUnread
        {
            get { return _isUnread; }
            set
            {
                SetProperty(ref _isUnread, value);
                // The same recomputation as ReleaseAt, because the NEW icon needs both the unread
                // flag and the release time.
                UpdateNewIconSource();
            }
        }
        private bool _isFavorite;
        public bool IsFavorite
        {
            get { return _isFavorite; }
            set
            {
                // Both icons are switched before SetProperty, so they follow the value even when
                // the flag itself does not change.
                FavoriteIconSource = value ? "IFavorite1.png" : "IFavorite0.png";
                FavoriteIconSourceWithCircle = value ? "IFavoriteCircle1.png" : "IFavoriteCircle0.png";
                SetProperty(ref _isFavorite, value);
            }
        }
        /// <summary>
        /// Setting it also sets IsCouponAlreadyUsed2, which keeps the two in step; the detail page
        /// may set IsCouponAlreadyUsed2 alone first.
        /// </summary>
        private bool _isCouponAlreadyUsed;
        public bool IsCouponAlreadyUsed
        {
            get { return _isCouponAlreadyUsed; }
            set
            {
                SetProperty(ref _isCouponAlreadyUsed, value);
                IsCouponAlreadyUsed2 = value;
            }
        }
        private bool _isCouponAlreadyUsed2;
        public bool IsCouponAlreadyUsed2 { get { return _isCouponAlreadyUsed2; } set { SetProperty(ref _isCouponAlreadyUsed2, value); } }
        private bool _isCouponAlreadyExpired;
        /// <summary>
        /// Recomputed by each usage update, and never true for a coupon already marked used.
        /// </summary>
        public bool IsCouponAlreadyExpired { get { return _isCouponAlreadyExpired; } set { SetProperty(ref _isCouponAlreadyExpired, value); } }
        private bool _isAcceptUseCoupon;
        /// <summary>
        /// Set true by a successful use request, by any known use time in UpdateCouponUsageInfo,
        /// and while timer B runs. Nothing in this class sets it back to false.
        /// </summary>
        public bool IsAcceptUseCoupon { get { return _isAcceptUseCoupon; } set { SetProperty(ref _isAcceptUseCoupon, value); } }

        //---------------------------
        // 端末で求める値 (保存しない)
        //---------------------------
        /// <summary>
        /// Only an availability start that is set (date, or date and time) can hold the coupon back.
        /// </summary>
        [JsonIgnore]
        public bool IsCouponBeforeAvailabileDate
        {
            get
            {
                // For example, with a start time set but a select type other than OnlyDate or
                // DateAndTime, the coupon is never held back.
                if (CouponAvailabilitySelectType != CouponAvailabilitySelectType.OnlyDate && CouponAvailabilitySelectType != CouponAvailabilitySelectType.DateAndTime)
                {
                    return false;
                }
                // Compares in UTC; until ResetCouponUsageInfo or a usage update sets Now, the
                // device clock is used.
                return CouponAvailabilityStartAt.HasValue && (Now ?? DateTime.UtcNow) < CouponAvailabilityStartAt.Value;
            }
        }
        /// <summary>
        /// Counts ticks since the last ResetCouponUsageInfo: UpdateNowCountUp adds one, and the
        /// reset sets it to 0.
        /// </summary>
        private int _couponTimerCount;
        [JsonIgnore]
        public int CouponTimerCount { get { return _couponTimerCount; } set { SetProperty(ref _couponTimerCount, value); } }
        private string _couponTimerDisplayText = "";
        [JsonIgnore]
        public string CouponTimerDisplayText { get { return _couponTimerDisplayText; } set { SetProperty(ref _couponTimerDisplayText, value); } }
        /// <summary>
        /// Setting Now also sets NowJpn and NowJpnText.
        /// </summary>
        private DateTime? _now;
        [JsonIgnore]
        public DateTime? Now
        {
            get { return _now; }
            set
            {
                SetProperty(ref _now, value);
                // NowJpn and its text are stored rather than computed, so they raise their own
                // change events. IsCouponBeforeAvailabileDate has no field, so its change is
                // raised by hand.
                NowJpn = ToJpn(value);
                NowJpnText = NowJpn.HasValue ? NowJpn.Value.ToString("yyyy年M月d日 H:mm:ss") : "";
                RaisePropertyChanged(nameof(IsCouponBeforeAvailabileDate));
            }
        }
        private DateTime? _nowJpn;
        [JsonIgnore]
        public DateTime? NowJpn { get { return _nowJpn; } set { SetProperty(ref _nowJpn, value); } }
        private string _nowJpnText = "";
        [JsonIgnore]
        public string NowJpnText { get { return _nowJpnText; } set { SetProperty(ref _nowJpnText, value); } }
        [JsonIgnore]
        public DateTime? ReleaseAtJpn { get { return ToJpn(ReleaseAt); } }
        [JsonIgnore]
        public DateTime? ExpireJpn { get { return ToJpn(Expire); } }
        [JsonIgnore]
        public string ExpireText { get { return ExpireJpn.HasValue ? ExpireJpn.Value.ToString("有効期限 : yyyy年M月d日 H:mm まで") : "有効期限 : なし"; } }
        [JsonIgnore]
        public string ExpireTextTypeB { get { return ExpireJpn.HasValue ? ExpireJpn.Value.ToString("yyyy年M月d日 H:mm まで有効") : ""; } }
        private bool _isVisibleOtherText01;
        [JsonIgnore]
        public bool IsVisibleOtherText01 { get { return _isVisibleOtherText01; } set { SetProperty(ref _isVisibleOtherText01, value); } }
        /// <summary>
        /// Height 0, so the row stays hidden until a Lorlezo usage update finds timer B running.
        /// </summary>
        private GridLength _heightOtherText01 = new GridLength(0);
        [JsonIgnore]
        public GridLength HeightOtherText01 { get { return _heightOtherText01; } set { SetProperty(ref _heightOtherText01, value); } }
        [JsonIgnore]
        public DateTime? AcceptTimeJpn { get { return ToJpn(AcceptTime); } }
        private bool _isLoading;
        [JsonIgnore]
        public bool IsLoading { get { return _isLoading; } set { SetProperty(ref _isLoading, value); } }
        /// <summary>
        /// A placeholder until UpdateImageSource replaces it.
        /// </summary>
        private ImageSource _eyeCatchImageSource = "NoImageEmpty.png";
        [JsonIgnore]
        public ImageSource EyeCatchImageSource { get { return _eyeCatchImageSource; } set { SetProperty(ref _eyeCatchImageSource, value); } }
        /// <summary>
        /// The coupon image keeps its aspect ratio at the display width; without a size it is square.
        /// </summary>
        [JsonIgnore]
        public int ImageViewHeight
        {
            get
            {
                // The width comes from the platform service through DependencyService, not from
                // the Prism container.
                double displayWidth = DependencyService.Get<IPlatformService>().DisplayWidth;
                if (CouponbImageWidth <= 0)
                {
                    // Without a width the height equals the display width, which gives a square
                    // and also avoids a division by zero.
                    return (int)displayWidth;
                }
                // For example, a 600 x 400 image on a 375-wide display gives 400 * 375 / 600 =
                // 250; the cast drops any fraction.
                return (int)(CouponbImageHeight * displayWidth / CouponbImageWidth);
            }
        }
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
        // 一覧:サブタイトルか価格のどちらかの行を表示
        [JsonIgnore]
        public GridLength GridHeightSubtitleLabelInListView { get { return IsDisplayPrice == IsDisplayPrice.SubTitle ? GridLength.Auto : new GridLength(0); } }
        [JsonIgnore]
        public GridLength GridHeightPriceLabelInListView { get { return IsDisplayPrice == IsDisplayPrice.Price ? GridLength.Auto : new GridLength(0); } }
        // 一覧:クーポン種別アイコンは1行3つ、最大2行
        [JsonIgnore]
        public GridLength GridHeightCouponTypes { get { return CouponTypes.Count > 0 ? GridLength.Auto : new GridLength(0); } }
        [JsonIgnore]
        public GridLength GridHeightCouponTypesLine0 { get { return new GridLength(CouponTypes.Count > 0 ? 30 : 0); } }
        [JsonIgnore]
        public GridLength GridHeightCouponTypesLine1 { get { return new GridLength(CouponTypes.Count > 3 ? 30 : 0); } }
        [JsonIgnore]
        public string CouponOtherShopMessage { get { return ArticleRange == ArticleRange.Shop ? "" : "※他の店舗でもご利用いただけます"; } }
        [JsonIgnore]
        public GridLength GridHeightCouponShopInfo { get { return DisplayShopMode == DisplayShopMode.NoDisplay ? new GridLength(0) : GridLength.Auto; } }
        [JsonIgnore]
        public GridLength GridHeightNewsShopInfo { get { return DisplayShopMode == DisplayShopMode.NoDisplay ? new GridLength(0) : GridLength.Auto; } }
        /// <summary>
        /// Always six entries, one per icon cell; unused cells are blank.
        /// </summary>
        [JsonIgnore]
        public List<ImageSource> CouponTypeImages
        {
            get
            {
                var images = new List<ImageSource>();
                for (int i = 0; i < 6; i++)
                {
                    // For example, types whose int values are 2 and 5 give CouponType2.png,
                    // CouponType5.png and four empty strings; any type past the sixth is dropped.
                    images.Add(i < CouponTypes.Count ? "CouponType" + (int)CouponTypes[i] + ".png" : "");
                }
                return images;
            }
        }

        //---------------------------
        // クーポン利用 (Lorlezo)
        //---------------------------
        private bool _isTappedUseCoupon;
        [JsonIgnore]
        public bool IsTappedUseCoupon { get { return _isTappedUseCoupon; } set { SetProperty(ref _isTappedUseCoupon, value); } }
        /// <summary>
        /// Set by UpdateCouponUsageInfoForLorlezo; the type-derived flags and texts follow it.
        /// </summary>
        private LorlezoCouponType _lorlezoCouponType;
        [JsonIgnore]
        public LorlezoCouponType LorlezoCouponType
        {
            get { return _lorlezoCouponType; }
            set
            {
                // SetProperty returns true only on a real change, so the six type-derived
                // properties are announced only then.
                if (SetProperty(ref _lorlezoCouponType, value))
                {
                    RaisePropertyChanged(nameof(IsSaleCoupon));
                    RaisePropertyChanged(nameof(IsOnetimeCoupon));
                    RaisePropertyChanged(nameof(IsVisiblePosCouponInfo));
                    RaisePropertyChanged(nameof(IsVisibleEcCouponInfo));
                    RaisePropertyChanged(nameof(CouponUseAttentionText));
                    RaisePropertyChanged(nameof(CouponUsageShopText));
                }
            }
        }
        [JsonIgnore]
        public bool IsSaleCoupon { get { return LorlezoCouponType == LorlezoCouponType.SaleOnly || LorlezoCouponType == LorlezoCouponType.SaleAndEc; } }
        [JsonIgnore]
        public bool IsOnetimeCoupon { get { return LorlezoCouponType == LorlezoCouponType.OnetimeOnly || LorlezoCouponType == LorlezoCouponType.OnetimeAndEc; } }
        // レジ(POS)で使うクーポン:1回のみ利用可・セール
        [JsonIgnore]
        public bool IsVisiblePosCouponInfo { get { return IsSaleCoupon || IsOnetimeCoupon; } }
        // オンラインショップで使うクーポン
        [JsonIgnore]
        public bool IsVisibleEcCouponInfo
        {
            // EcOnly, OnetimeAndEc and SaleAndEc show the EC info. With IsVisiblePosCouponInfo,
            // SaleOnly and OnetimeOnly show POS info only, while OnetimeAndEc and SaleAndEc show
            // both.
            get { return LorlezoCouponType == LorlezoCouponType.EcOnly || LorlezoCouponType == LorlezoCouponType.OnetimeAndEc || LorlezoCouponType == LorlezoCouponType.SaleAndEc; }
        }
        private bool _isVisibleSaleCouponTimerA;
        [JsonIgnore]
        public bool IsVisibleSaleCouponTimerA { get { return _isVisibleSaleCouponTimerA; } set { SetProperty(ref _isVisibleSaleCouponTimerA, value); } }
        private bool _isVisibleSaleCouponTimerB;
        [JsonIgnore]
        public bool IsVisibleSaleCouponTimerB { get { return _isVisibleSaleCouponTimerB; } set { SetProperty(ref _isVisibleSaleCouponTimerB, value); } }
        [JsonIgnore]
        public string CouponUseAttentionText
        {
            get
            {
                if (IsSaleCoupon)
                {
                    // The text embeds CouponbSaleHour; for example, 24 reads as 24時間.
                    return "＊「このクーポンを使う」を押すと、利用できる時間（" + CouponbSaleHour + "時間）のカウントダウンが開始されます。";
                }
                return "＊「このクーポンを使う」を押すと使用済みとなり、ご利用できなくなります。";
            }
        }
        private string _acceptCouponTimeText = "";
        [JsonIgnore]
        public string AcceptCouponTimeText { get { return _acceptCouponTimeText; } set { SetProperty(ref _acceptCouponTimeText, value); } }
        /// <summary>
        /// End of a sale coupon's window in Japan time: first use plus CouponbSaleHour.
        /// </summary>
        [JsonIgnore]
        public DateTime ExpiredCouponTime { get { return AcceptTimeJpn.HasValue ? AcceptTimeJpn.Value.AddHours(CouponbSaleHour) : DateTime.MinValue; } }
        private string _expiredCouponTimeText = "";
        [JsonIgnore]
        public string ExpiredCouponTimeText { get { return _expiredCouponTimeText; } set { SetProperty(ref _expiredCouponTimeText, value); } }
        [JsonIgnore]
        public string CouponUsageShopText
        {
            get
            {
                // OnetimeAndEc and SaleAndEc give the combined text, EcOnly gives the online text,
                // and SaleOnly or OnetimeOnly give the shop text.
                if (IsVisiblePosCouponInfo && IsVisibleEcCouponInfo)
                {
                    return "店舗・オンラインショップでご利用いただけます";
                }
                return IsVisibleEcCouponInfo ? "オンラインショップでご利用いただけます" : "店舗でご利用いただけます";
            }
        }

        // コンストラクタ
        public CArticle()
        {
        }

        // 公開ニュース・クーポン一覧のレコードで更新
        public void UpdateWithJson(CPublicArticleRes json)
        {
            this.ArticleId = json.ArticleId;
            this.ArticleFilename = json.ArticleFilename;
            this.Title = json.Title;
            this.EyeCatchImage = json.EyeCatchImage;
            this.DisplayShopMode = json.DisplayShopMode;
            this.LeadText = json.LeadText;
            this.CouponTypes = json.CouponTypes ?? new List<CouponType>();
            this.IsDisplayPrice = json.IsDisplayPrice;
            this.Price = json.Price;
            this.PrePrice = json.PrePrice;
            this.IsTaxInclude = json.IsTaxInclude;
            this.CouponSubtitle = json.CouponSubtitle;
            this.Expire = json.Expire;
            // A use already known is not cleared by a reply without one.
            if (json.AcceptTime.HasValue)
            {
                this.AcceptTime = json.AcceptTime;
            }
            this.ReleaseAt = json.ReleaseAt;
            this.ShopId = json.ShopId;
            this.ShopName = json.ShopName;
            this.ShopInfo1 = json.ShopInfo1;
            this.ShopInfo2 = json.ShopInfo2;
            this.ShopInfo3 = json.ShopInfo3;
            this.ArticleRange = json.ArticleRange;
        }

        // 会員限定ニュース・クーポン一覧のレコードで更新
        public void UpdateWithJson(CArticleRes json)
        {
            // Unlike the public record, this one carries the coupon-B fields and availability but
            // no shop, range or AcceptTime. Fields it lacks keep their earlier values.
            this.ArticleId = json.ArticleId;
            this.ArticleFilename = json.ArticleFilename;
            this.Title = json.Title;
            this.EyeCatchImage = json.EyeCatchImage;
            this.DisplayShopMode = json.DisplayShopMode;
            this.LeadText = json.LeadText;
            this.CouponTypes = json.CouponTypes ?? new List<CouponType>();
            this.IsDisplayPrice = json.IsDisplayPrice;
            this.Price = json.Price;
            this.PrePrice = json.PrePrice;
            this.IsTaxInclude = json.IsTaxInclude;
            this.CouponSubtitle = json.CouponSubtitle;
            this.CouponbImage = json.CouponbImage;
            this.CouponbImageWidth = json.CouponbImageWidth;
            this.CouponbImageHeight = json.CouponbImageHeight;
            this.CouponbText1 = json.CouponbText1;
            this.CouponbSaleHour = json.CouponbSaleHour;
            this.CouponAvailabilitySelectType = json.CouponAvailabilitySelectType;
            this.CouponAvailabilityStartAt = json.CouponAvailabilityStartAt;
            this.Expire = json.Expire;
            this.ReleaseAt = json.ReleaseAt;
        }

        // ニュース詳細JSONで更新
        public void UpdateWithJson(ArticleNewsJson json)
        {
            this.ArticleId = json.ArticleId;
            this.ServiceId = json.ServiceId;
            this.ShopCategoryId = json.ShopCategoryId;
            this.ShopId = json.ShopId;
            this.ArticleTargetType = json.ArticleTargetType;
            this.ArticleRange = json.ArticleRange;
            this.Title = json.Title;
            this.EyeCatchImage = json.EyeCatchImage;
            this.DisplayShopMode = json.DisplayShopMode;
            this.LeadText = json.LeadText;
            this.ReleaseAt = json.ReleaseAt;
            this.Expire = json.Expire;
            this.ShopName = json.ShopName;
            this.ShopInfo1 = json.ShopInfo1;
            this.ShopInfo2 = json.ShopInfo2;
            this.ShopInfo3 = json.ShopInfo3;
            this.ServiceNameAndShopName = json.ServiceNameAndShopName;
            this.LogoImageFilename = json.LogoImageFilename;
            this.BannerImageFilename = json.BannerImageFilename;
            this.WebUrl = json.WebUrl;
            this.WebEyeCatchUrl = json.WebEyeCatchUrl;
            this.Body = json.Body;
        }

        // クーポン詳細JSONで更新
        public void UpdateWithJson(ArticleCouponJson json)
        {
            // The news overload runs first, so the base fields are set before the coupon fields;
            // the cast only selects that overload.
            UpdateWithJson((ArticleNewsJson)json);
            this.CouponTypes = json.CouponTypes ?? new List<CouponType>();
            this.IsDisplayPrice = json.IsDisplayPrice;
            this.Price = json.Price;
            this.PrePrice = json.PrePrice;
            this.IsTaxInclude = json.IsTaxInclude;
            this.CouponSubtitle = json.CouponSubtitle;
            this.CouponDesc = json.CouponDesc;
            this.IsUseButton = json.IsUseButton;
            this.HowToUse = json.HowToUse;
            this.BarcodeType = json.BarcodeType;
            this.CautionText = json.CautionText;
            this.CouponbImage = json.CouponbImage;
            this.CouponbImageWidth = json.CouponbImageWidth;
            this.CouponbImageHeight = json.CouponbImageHeight;
            this.CouponbText1 = json.CouponbText1;
            this.CouponbText2 = json.CouponbText2;
            this.CouponbSaleHour = json.CouponbSaleHour;
            this.CouponbPosCode = json.CouponbPosCode;
            this.CouponbEcCode = json.CouponbEcCode;
            this.CouponbCond = json.CouponbCond;
            this.CouponAvailabilitySelectType = json.CouponAvailabilitySelectType;
            this.CouponAvailabilityStartAt = json.CouponAvailabilityStartAt;
        }

        /// <summary>
        /// Loads the news detail JSON named by ArticleFilename; a loaded article counts as read.
        /// </summary>
        public async Task<Result> GetNewsDetail()
        {
            var http = new CfHttpClientJsonNewsArticleDetail();
            // ConfigureAwait(false) lets the rest of the method, including the property changes
            // below, run off the UI thread.
            var res = await http.Get(ArticleFilename).ConfigureAwait(false);
            // An error is recognised by the response's runtime type name, and its Result is
            // returned unchanged without touching the article.
            if (res.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)res).result;
            }
            UpdateWithJson((ArticleNewsJson)res);
            // Clearing the flag also clears the NEW icon through UpdateNewIconSource.
            IsUnread = false;
            return Result.Success;
        }

        /// <summary>
        /// Loads the coupon detail JSON named by ArticleFilename; a loaded coupon counts as read.
        /// </summary>
        public async Task<Result> GetCouponDetail()
        {
            var http = new CfHttpClientJsonCouponArticleDetail();
            var res = await http.Get(ArticleFilename).ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)res).result;
            }
            UpdateWithJson((ArticleCouponJson)res);
            IsUnread = false;
            return Result.Success;
        }

        /// <summary>
        /// Takes the current time from the server, so the coupon timers do not depend on the
        /// device clock, and restarts the count.
        /// </summary>
        public async Task<Result> ResetCouponUsageInfo()
        {
            var http = new CfHttpClientNowDateTime();
            var res = await http.Get().ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)res).result;
            }
            // Setting Now also recomputes NowJpn, its text and IsCouponBeforeAvailabileDate.
            Now = ((CNowDateTimeGetRes)res).Now;
            // Restarting the count makes CouponTimerCount measure ticks from this server time.
            CouponTimerCount = 0;
            return Result.Success;
        }

        /// <summary>
        /// 「このクーポンを使う」: the use is sent as tentative (IsTentative 1). The server returns the
        /// first-use time, which starts a sale coupon's window.
        /// </summary>
        public async Task<Result> UseCouponForLorlezo()
        {
            var http = new CfHttpClientCoupon();
            http.Parameter.ServiceId = ServiceId;
            http.Parameter.ArticleId = ArticleId;
            // 1 marks the use as tentative; UsedCouponForLorlezo sends the same request with 0.
            http.Parameter.IsTentative = 1;
            var res = await http.Put().ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)res).result;
            }
            // Set before AcceptTime, so a timer tick in between does not take the tap for an
            // earlier use.
            IsTappedUseCoupon = true;
            // The server's first-use time, from which ExpiredCouponTime counts the sale window.
            AcceptTime = ((CCouponsPutRes)res).AcceptTime;
            // Set only after a successful reply; on an error nothing on the article changes.
            IsAcceptUseCoupon = true;
            return Result.Success;
        }

        /// <summary>
        /// A coupon accepted before (AcceptTime set) is confirmed as used (IsTentative 0). A
        /// one-time coupon is then used; a sale coupon keeps its window.
        /// </summary>
        public async Task<Result> UsedCouponForLorlezo()
        {
            var http = new CfHttpClientCoupon();
            http.Parameter.ServiceId = ServiceId;
            http.Parameter.ArticleId = ArticleId;
            http.Parameter.IsTentative = 0;
            var res = await http.Put().ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                return ((ErrResponce)res).result;
            }
            AcceptTime = ((CCouponsPutRes)res).AcceptTime;
            IsAcceptUseCoupon = true;
            // IsOnetimeCoupon reads the type left by the last UpdateCouponUsageInfoForLorlezo
            // call. The call below then recomputes the type, texts and timers from the new
            // AcceptTime.
            if (IsOnetimeCoupon)
            {
                IsCouponAlreadyUsed = true;
            }
            UpdateCouponUsageInfoForLorlezo();
            return Result.Success;
        }

        // 画像の更新（アイキャッチ、クーポンB型は撮影画像）
        public async Task UpdateImageSource()
        {
            // The S3 base address from the application resources; all three images are fetched
            // from it.
            string baseAddress = (string)Application.Current.Resources["BaseAddressS3"];
            IsLoading = true;
            // A coupon-B image, when present, takes the eye catch's place in EyeCatchImageSource.
            string filename = string.IsNullOrEmpty(CouponbImage) ? EyeCatchImage : CouponbImage;
            // The three downloads run one after another, and IsLoading stays true until the last
            // one finishes.
            EyeCatchImageSource = await DownloadImageAsync(baseAddress, filename);
            LogoImageSource = await DownloadImageAsync(baseAddress, LogoImageFilename);
            BannerImageSource = await DownloadImageAsync(baseAddress, BannerImageFilename);
            IsLoading = false;
        }

        /// <summary>
        /// A file already downloaded is reused; an empty name gives the blank placeholder.
        /// </summary>
        private async Task<ImageSource> DownloadImageAsync(string baseAddress, string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                // A bundled file name, turned into an ImageSource by the implicit conversion from
                // string.
                return "NoImageEmpty.png";
            }
            var image = new CfHttpClientForImageDownload(baseAddress, filename, "");
            if (!image.DownloadFileExists())
            {
                await image.DownloadFileIfNeedAsync();
            }
            // The local path of the downloaded file, converted to a file ImageSource in the same
            // way.
            return image.FilePath;
        }

        // タイマー1回(1秒)分、現在時刻を進める
        public void UpdateNowCountUp()
        {
            // Advances the held time by one second per call; without a held time, it starts from
            // the device clock.
            Now = (Now ?? DateTime.UtcNow).AddSeconds(1);
            CouponTimerCount = CouponTimerCount + 1;
        }

        public void UpdateIsFavorite(bool isFavorite)
        {
            // Goes through the IsFavorite setter so that both icons switch as well.
            IsFavorite = isFavorite;
        }

        /// <summary>
        /// Services other than Lorlezo: a coupon with a use time is used; an unused one past its
        /// expiry is expired.
        /// </summary>
        public void UpdateCouponUsageInfo()
        {
            if (Now == null)
            {
                // The device clock is used when no server time was taken.
                Now = DateTime.UtcNow;
            }
            if (AcceptTime.HasValue)
            {
                IsAcceptUseCoupon = true;
                IsCouponAlreadyUsed = true;
                // Any use time counts as used here, so this path has no timer or tentative state.
                ExpiredCouponTimeText = AcceptTimeJpn.Value.ToString("使用日時 : yyyy年M月d日 H:mm");
            }
            // Used coupons are never expired. For example, an unused coupon with Expire 10:00 and
            // Now 10:00 is expired, because the test is >=.
            IsCouponAlreadyExpired = !IsCouponAlreadyUsed && Expire.HasValue && Now.Value >= Expire.Value;
        }

        /// <summary>
        /// Lorlezo coupons. The type comes from the codes: sale hours make a sale coupon, an EC code
        /// adds the online shop, otherwise it is a one-time coupon. A sale coupon runs timer A
        /// until its first use, then timer B until first use + CouponbSaleHour, and is used after.
        /// A one-time coupon with a use time is used, unless the use was tapped on this screen
        /// (the page marks it used when it closes).
        /// </summary>
        public void UpdateCouponUsageInfoForLorlezo()
        {
            if (Now == null)
            {
                Now = DateTime.UtcNow;
            }
            bool hasEcCode = !string.IsNullOrEmpty(CouponbEcCode);
            // For example, 24 sale hours with an EC code give SaleAndEc, and without one SaleOnly.
            // With 0 sale hours, an EC code and no POS code give EcOnly, both codes give
            // OnetimeAndEc, and no EC code gives OnetimeOnly whatever the POS code is.
            if (CouponbSaleHour > 0)
            {
                LorlezoCouponType = hasEcCode ? LorlezoCouponType.SaleAndEc : LorlezoCouponType.SaleOnly;
            }
            else if (hasEcCode && string.IsNullOrEmpty(CouponbPosCode))
            {
                LorlezoCouponType = LorlezoCouponType.EcOnly;
            }
            else
            {
                LorlezoCouponType = hasEcCode ? LorlezoCouponType.OnetimeAndEc : LorlezoCouponType.OnetimeOnly;
            }

            // Both timer flags start false on each call, and at most one branch below sets one of
            // them.
            bool isTimerA = false;
            bool isTimerB = false;
            if (AcceptTime.HasValue)
            {
                // Set whenever a use time exists, for every coupon type.
                AcceptCouponTimeText = AcceptTimeJpn.Value.ToString("yyyy年M月d日 H:mm");
            }
            // A sale coupon already marked used skips both timers, so they end up hidden.
            if (IsSaleCoupon && !IsCouponAlreadyUsed)
            {
                if (!AcceptTime.HasValue)
                {
                    // Timer A means not yet used, so the text states the full window length
                    // instead of a countdown.
                    isTimerA = true;
                    CouponTimerDisplayText = $"クーポンは初回利用から{CouponbSaleHour}時間利用できます。";
                }
                else
                {
                    ExpiredCouponTimeText = ExpiredCouponTime.ToString("yyyy年M月d日 H:mm");
                    // Both sides are in Japan time, so the fixed offset cancels out.
                    TimeSpan remain = ExpiredCouponTime - NowJpn.Value;
                    // At zero or less the window has closed, and the coupon becomes used rather
                    // than expired.
                    if (remain > TimeSpan.Zero)
                    {
                        isTimerB = true;
                        IsAcceptUseCoupon = true;
                        // Hours are total hours, not wrapped at 24; for example, 26 h 5 min 3 s
                        // left reads 残り 26:05:03.
                        CouponTimerDisplayText = string.Format("残り {0}:{1:00}:{2:00}", (int)remain.TotalHours, remain.Minutes, remain.Seconds);
                    }
                    else
                    {
                        // 利用時間終了
                        IsCouponAlreadyUsed = true;
                    }
                }
            }
            else if (!IsSaleCoupon && AcceptTime.HasValue)
            {
                ExpiredCouponTimeText = AcceptTimeJpn.Value.ToString("使用日時 : yyyy年M月d日 H:mm");
                if (!IsTappedUseCoupon && !IsCouponAlreadyUsed)
                {
                    IsCouponAlreadyUsed = true;
                }
            }
            // Timer visibility is written on every call, so a coupon that has left a timer state
            // hides that timer on the next update.
            IsVisibleSaleCouponTimerA = isTimerA;
            IsVisibleSaleCouponTimerB = isTimerB;
            // 一覧:利用中のセールクーポンに案内文を表示
            IsVisibleOtherText01 = isTimerB;
            HeightOtherText01 = isTimerB ? GridLength.Auto : new GridLength(0);
            // A running timer B keeps the coupon unexpired even past Expire. For example, Expire
            // 12:00 and Now 13:00 with the window still open give not expired.
            IsCouponAlreadyExpired = !IsCouponAlreadyUsed && !isTimerB && Expire.HasValue && Now.Value >= Expire.Value;
        }

        // NEWアイコン:未読で掲載から3日以内
        private void UpdateNewIconSource()
        {
            // Uses the device clock, not Now. IsUnread starts false, so no NEW icon shows until
            // the article is marked unread.
            NewIconSource = (IsUnread && CfTimer.CheckArticleIsNew(DateTime.UtcNow, ReleaseAt)) ? "INew.png" : "";
        }

        // UTC → 日本時間 (+9時間固定)
        private static DateTime? ToJpn(DateTime? utc)
        {
            // A fixed 9 hours with no daylight saving. The result keeps the input's DateTimeKind,
            // and in this class it is only formatted or compared with other Japan-time values.
            return utc.HasValue ? utc.Value + new TimeSpan(9, 0, 0) : (DateTime?)null;
        }
    }
}
