/*
 * Holds the app's shared session state as one bindable object: the signed-in user, the list of
 * services and which one is selected, per-service news, coupon and blog caches, the scanned goods
 * list, and flags that pages bind to. Several views are derived lazily from other members and are
 * rebuilt only after being set to null: SelectedService comes from SelectedServiceId and Services,
 * ScreensForEtcMenu from the selected service, and HistoryLorlezoGoods and FavoriteLorlezoGoods
 * from AllLorlezoGoods. Changes to their sources must therefore be followed by that reset. Fetch
 * methods call the service, article and HTTP client types, then copy results into the Current*
 * lists and set the matching *Zero flags. The news and blog methods work on the buckets that
 * ChangeCurrentArticles and ChangeCurrentBlogArticles pick, and UpdateAll runs both after the
 * active flag or the selected service changes. SaveAsync and Load write and restore a chosen
 * subset of members under one storage key.
 */
using MideVo.Utilities;
using FenmeTra;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MideVo.Models
{
    /// <summary>
    /// Every setter goes through BindableBase.SetProperty, which raises PropertyChanged only when
    /// the new value differs from the stored one. Assigning null to a lazily built member that is
    /// already null therefore raises nothing, but it still clears the cache.
    /// </summary>
    public class DataManager : BindableBase, IDataManager, INotifyPropertyChanged
    {
        /// <summary>
        /// Created once at construction and exposed without a setter. Every branch here that
        /// depends on IsServiceLorlezo, AppType or SpecialServiceId reads this same instance for
        /// the lifetime of the object.
        /// </summary>
        private AppConfig _appConfig = new AppConfig();
        public AppConfig AppConfig
        {
            get { return _appConfig; }
        }

        private bool _isSpecialLogin;
        public bool IsSpecialLogin
        {
            get { return _isSpecialLogin; }
            set
            {
                SetProperty(ref _isSpecialLogin, value);
            }
        }

        /// <summary>
        /// Filled by Reminder and ReminderForV1 from a successful server reply. On an error reply
        /// it keeps whatever value it had before.
        /// </summary>
        private string _passwordResetCode;
        public string PasswordResetCode
        {
            get { return _passwordResetCode; }
            set
            {
                SetProperty(ref _passwordResetCode, value);
            }
        }

        private bool _isDisplayAlert;
        public bool IsDisplayAlert
        {
            get
            {
                return _isDisplayAlert;
            }
            set
            {
                SetProperty(ref _isDisplayAlert, value);
            }
        }

        /// <summary>
        /// Wording shown when the news list comes back empty. GetNews picks the text according to
        /// AppConfig.IsServiceLorlezo, so it is meaningful only while IsCurrentNewsZero is true.
        /// </summary>
        private string _messageCurrentNewsZero = "";
        public string MessageCurrentNewsZero
        {
            get { return _messageCurrentNewsZero; }
            set
            {
                SetProperty(ref _messageCurrentNewsZero, value);
            }
        }
                
        /// <summary>
        /// Recomputed at the end of every GetNews call. It is true when CurrentArticleList is null
        /// or has no items, including the case where the request failed and left the list null.
        /// </summary>
        private bool _isCurrentNewsZero;
        public bool IsCurrentNewsZero
        {
            get
            {
                return _isCurrentNewsZero;
            }
            set
            {
                SetProperty(ref _isCurrentNewsZero, value);
            }
        }

        /// <summary>
        /// Recomputed at the end of every GetCoupons call. It is true when CurrentCouponList is
        /// null or empty.
        /// </summary>
        private bool _isCurrentCouponsZero;
        public bool IsCurrentCouponsZero
        {
            get
            {
                return _isCurrentCouponsZero;
            }
            set
            {
                SetProperty(ref _isCurrentCouponsZero, value);
            }
        }

        /// <summary>
        /// Recomputed at the end of every GetBlogs call from the count of CurrentBlogList.
        /// </summary>
        private bool _isCurrentBlogsZero;
        public bool IsCurrentBlogsZero
        {
            get
            {
                return _isCurrentBlogsZero;
            }
            set
            {
                SetProperty(ref _isCurrentBlogsZero, value);
            }
        }

        private bool _isV1Login;
        public bool IsV1Login
        {
            get { return _isV1Login; }
            set
            {
                SetProperty(ref _isV1Login, value);
            }
        }

        private bool _isNotLogin;
        public bool IsNotLogin
        {
            get { return _isNotLogin; }
            set
            {
                SetProperty(ref _isNotLogin, value);
            }
        }

        private bool _isTrideMemberCheckFromOtherApp;
        public bool IsTrideMemberCheckFromOtherApp
        {
            get { return _isTrideMemberCheckFromOtherApp; }
            set
            {
                SetProperty(ref _isTrideMemberCheckFromOtherApp, value);
            }
        }

        /// <summary>
        /// Replaced as a whole by Load with the saved user, and reset to a new empty CUser by
        /// Clear.
        /// </summary>
        private CUser _user = new CUser();
        public CUser User
        {
            get { return _user; }
            set
            {
                SetProperty(ref _user, value);
            }
        }

        /// <summary>
        /// Plain auto-properties that raise no change notification. Load restores
        /// SelectedScreenOnModal from storage, while Clear resets neither of them.
        /// </summary>
        public CScreen SelectedScreenOnModal { get; set; }
        public CShop SelectedShop { get; set; }

        /// <summary>
        /// Master list of known services, and every id lookup in this class scans it:
        /// SelectedService, GetServiceFromAllServices, UpdateSelectedService,
        /// UpdateServiceActiveAndSelectedService and the temporary-service merge. GetServices adds
        /// to it and updates its entries in place.
        /// </summary>
        private ObservableCollection<CService> _services = new ObservableCollection<CService>();
        public ObservableCollection<CService> Services
        {
            get
            { return _services; }
            set
            { SetProperty(ref _services, value); }
        }

        /// <summary>
        /// While a service is active, this returns the selected service's own screen collection, so
        /// edits made through it change that service.
        /// </summary>
        public ObservableCollection<CScreen> Screens
        {
            get
            {
                if (IsServiceActive)
                {
                    return SelectedService.ServiceDetail.Screens;
                }
                else
                {
                    // With no active service, a new two-entry list of news and coupon screens is
                    // built on every read. Any change made to the returned collection is lost on
                    // the next read.
                    return new ObservableCollection<CScreen>
                    {
                        new CScreen{ScreenType = FenmeTra.ScreenType.ServiceArticles  , ScreenName="ニュース", Uri = ""},
                        new CScreen{ScreenType = FenmeTra.ScreenType.ServiceCoupons, ScreenName="クーポン", Uri = ""}
                    };
                }
            }
        }

        /// <summary>
        /// Cache for the extra-menu entries. A null value means rebuild on the next read, and
        /// UpdateAll, UpdateSelectedService and Clear set it to null for exactly that reason.
        /// </summary>
        private ObservableCollection<CScreen> _screensForEtcMenu;
        public ObservableCollection<CScreen> ScreensForEtcMenu
        {
            get
            {
                if (_screensForEtcMenu != null)
                {
                    return _screensForEtcMenu;
                }
                // The list is assembled in a fixed order: the service's screens first, then the
                // per-service settings entry, then the app settings entry.
                var screensForEtcMenu = new ObservableCollection<CScreen>();
                if (IsServiceActive)
                {
                    // The server's screen objects are added as the same instances, so the icon and
                    // name edits below also change them inside
                    // SelectedService.ServiceDetail.Screens.
                    foreach (CScreen screen in SelectedService.ServiceDetail.Screens)
                    {
                        screensForEtcMenu.Add(screen);
                        // Lorlezo screens not meant for the "etc" tab get the shared menu icon.
                        // Version-info screens also get the running app version added to their
                        // name.
                        if (AppConfig.IsServiceLorlezo && screen.ForTabEtc == false)
                        {
                            screen.MenuImageFileName = @"IconMenuLorlezoEtcForAll.png";
                            if ((screen.ScreenType == FenmeTra.ScreenType.LorlezoVersionInfo) || (screen.ScreenType == FenmeTra.ScreenType.LorrotixVersionInfo))
                            {
                                var version = DependencyService.Get<IPlatformService>().AppVersion;
                                // The name is assigned rather than appended, so rebuilding the
                                // menu several times does not pile up version strings. The Uri is
                                // also replaced so the entry routes to the version-info page.
                                screen.ScreenName = "バージョン情報\u3000\u3000\u3000Version : " + version;
                                screen.Uri = "lorlezoVersionInfo";
                            }
                        }
                    }
                    // Outside Lorlezo, a per-service settings entry is added after the
                    // server-supplied screens.
                    if (AppConfig.IsServiceLorlezo == false)
                    {
                        var screen = new CScreen
                        {
                            ForSetting = true,
                            ScreenType = FenmeTra.ScreenType.ServiceHome,
                            ScreenName = SelectedService.ShortName + @"の情報と設定",
                            Uri = @"settingService",
                            MenuImageFileName = @"IconMenuConfig0.png",
                            IsVisibleArrow = true
                        };
                        screensForEtcMenu.Add(screen);
                    }
                }
                // The app-level entry is added whether or not a service is active. For example, a
                // non-Lorlezo app with an active service that has three screens gets 3 + 1 service
                // entry + 1 app entry = 5 items. With no active service it gets just the app
                // entry, and a Lorlezo app with three screens gets only those 3.
                if (AppConfig.IsServiceLorlezo == false)
                {
                    var screen = new CScreen
                    {
                        ForSetting = true,
                        ScreenType = FenmeTra.ScreenType.ServiceHome,
                        ScreenName = @"アプリの情報と設定",
                        Uri = @"settingApp",
                        MenuImageFileName = @"IconMenuConfig0.png",
                        IsVisibleArrow = true
                    };
                    screensForEtcMenu.Add(screen);
                }
                // The result is cached, and later changes to the selected service are not picked
                // up until the property is set to null again.
                _screensForEtcMenu = screensForEtcMenu;
                return _screensForEtcMenu;
            }
            set
            {
                SetProperty(ref _screensForEtcMenu, value);
            }
        }

        private CPopups _popups = new CPopups();

        public CPopups Popups
        {
            get { return _popups; }
            set
            {
                SetProperty(ref _popups, value);
            }
        }

        private CBalanceInfo _balanceInfo = new CBalanceInfo();
        public CBalanceInfo BalanceInfo
        {
            get { return _balanceInfo; }
            set
            {
                SetProperty(ref _balanceInfo, value);
            }
        }

        /// <summary>
        /// Holds one CArticles bucket per ServiceId, plus a bucket with id -1 for public content
        /// shown while no service is active. ChangeCurrentArticles finds a bucket or appends a new
        /// one, so there is at most one bucket per id.
        /// </summary>
        private List<CArticles> _allArticles = new List<CArticles>();
        public List<CArticles> AllArticles
        {
            get { return _allArticles; }
            set
            {
                SetProperty(ref _allArticles, value);
            }
        }

        /// <summary>
        /// Holds one CBlogArticles bucket per ServiceId. Unlike the news buckets, no -1 bucket is
        /// ever created, because the inactive case uses a throwaway object.
        /// </summary>
        private List<CBlogArticles> _allBlogArticles = new List<CBlogArticles>();
        public List<CBlogArticles> AllBlogArticles
        {
            get { return _allBlogArticles; }
            set
            {
                SetProperty(ref _allBlogArticles, value);
            }
        }

        /// <summary>
        /// Master list of scanned goods. The history and favorite views are filtered from it, and
        /// the delete methods remove an item from it only once both its IsHistory and IsFavorite
        /// flags are false.
        /// </summary>
        private ObservableCollection<CLorlezoGoods> _allLorlezoGoods = new ObservableCollection<CLorlezoGoods>();
        public ObservableCollection<CLorlezoGoods> AllLorlezoGoods
        {
            get { return _allLorlezoGoods; }
            set
            {
                SetProperty(ref _allLorlezoGoods, value);
            }
        }

        /// <summary>
        /// Lazy subset of AllLorlezoGoods holding items flagged IsHistory. Set it to null to
        /// rebuild it from AllLorlezoGoods on the next read.
        /// </summary>
        private ObservableCollection<CLorlezoGoods> _historyLorlezoGoods;
        public ObservableCollection<CLorlezoGoods> HistoryLorlezoGoods
        {
            get 
            {
                // The filter runs only while the field is null. An item whose IsHistory flag
                // changes is therefore not added or removed here until someone sets the property
                // to null.
                if (_historyLorlezoGoods == null)
                {
                    _historyLorlezoGoods = new ObservableCollection<CLorlezoGoods>();
                    foreach (var goods in AllLorlezoGoods)
                    {
                        if (goods.IsHistory)
                        {
                            _historyLorlezoGoods.Add(goods);
                        }
                    }
                }
                return _historyLorlezoGoods;
            }
            set
            {
                SetProperty(ref _historyLorlezoGoods, value);
            }
        }

        /// <summary>
        /// Lazily built favorite subset of AllLorlezoGoods, sorted by FavSortNum. Setting it to
        /// null forces a rebuild on the next read.
        /// </summary>
        private ObservableCollection<CLorlezoGoods> _favoriteLorlezoGoods;

        public ObservableCollection<CLorlezoGoods> FavoriteLorlezoGoods
        {
            get 
            {
                if (_favoriteLorlezoGoods == null)
                {
                    _favoriteLorlezoGoods = new ObservableCollection<CLorlezoGoods>();
                    foreach (var goods in AllLorlezoGoods)
                    {
                        if (goods.IsFavorite)
                        {
                            _favoriteLorlezoGoods.Add(goods);
                        }
                    }
                    // The sort is descending, so favorites with FavSortNum 2, 7 and 5 end up
                    // ordered 7, 5, 2. Because OrderByDescending is stable, items with equal
                    // numbers keep their order from AllLorlezoGoods.
                    _favoriteLorlezoGoods = new ObservableCollection<CLorlezoGoods>(_favoriteLorlezoGoods.OrderByDescending(n => n.FavSortNum));
                }
                return _favoriteLorlezoGoods; 
            }
            set
            {
                SetProperty(ref _favoriteLorlezoGoods, value); 
            }
        }

        /// <summary>
        /// Refers to whichever subset ChangeLorlezoGoodsList picked, as the same instance. Items
        /// GetLorlezoGoods inserts into HistoryLorlezoGoods appear here too, as long as that
        /// instance has not been replaced.
        /// </summary>
        private ObservableCollection<CLorlezoGoods> _lorlezoGoodsList = new ObservableCollection<CLorlezoGoods>();
        public ObservableCollection<CLorlezoGoods> LorlezoGoodsList
        {
            get { return _lorlezoGoodsList; }
            set
            {
                SetProperty(ref _lorlezoGoodsList, value);
            }
        }
        /// <summary>
        /// Points at one of the AllArticles buckets once ChangeCurrentArticles has run. The news
        /// and coupon methods both read from and fill this object.
        /// </summary>
        private CArticles _currentArticles = new CArticles();
        public CArticles CurrentArticles
        {
            get { return _currentArticles; }
            set
            {
                SetProperty(ref _currentArticles, value);
            }
        }

        /// <summary>
        /// Points at a bucket from AllBlogArticles while a service is active. Otherwise it is a
        /// fresh object that is not stored anywhere, so blogs loaded into it are dropped on the
        /// next switch.
        /// </summary>
        private CBlogArticles _currentBlogArticles = new CBlogArticles();
        public CBlogArticles CurrentBlogArticles
        {
            get { return _currentBlogArticles; }
            set
            {
                SetProperty(ref _currentBlogArticles, value);
            }
        }

        /// <summary>
        /// Cache for the service matching SelectedServiceId. Setting it to null makes the next read
        /// search Services again.
        /// </summary>
        private CService _selectedService;
        public CService SelectedService
        {
            get
            {
                if (_selectedService == null)
                {

                    // If no service has SelectedServiceId, the getter caches and returns an empty
                    // CService instead of null. For example, with SelectedServiceId 5 and services
                    // 3 and 5 it returns the entry with id 5; with SelectedServiceId 9 it returns
                    // the empty object until the cache is reset.
                    var serviceTemp = new CService();
                    foreach (var service in Services)
                    {
                        if (service.ServiceId == SelectedServiceId)
                        {
                            serviceTemp = service;
                            break;
                        }
                    }

                    _selectedService = serviceTemp;
                }

                return _selectedService;
            }
            set
            {
                SetProperty(ref _selectedService, value);
            }
        }

        /// <summary>
        /// A value of -1 means no service has been chosen, and Clear restores it. Changing this id
        /// does not reset the SelectedService cache by itself, so the code that changes it also
        /// sets SelectedService to null, as UpdateServiceActiveAndSelectedService and Clear do.
        /// </summary>
        private int _selectedServiceId = -1;
        public int SelectedServiceId
        {
            get { return _selectedServiceId; }
            set
            {
                SetProperty(ref _selectedServiceId, value);
            }
        }

        /// <summary>
        /// Remembers the last category picked on the news screen. CurrentMenuCategoryType reads it
        /// while CurrentScreenType is ServiceArticles, and UpdateCurrentMenuCategory writes it.
        /// </summary>
        private MenuCategoryType _currentNewsCategory;
        public MenuCategoryType CurrentNewsCategory
        {
            get { return _currentNewsCategory; }
            set
            {
                SetProperty(ref _currentNewsCategory, value);
            }
        }

        /// <summary>
        /// Remembers the last category picked on the coupon screen, used while CurrentScreenType is
        /// ServiceCoupons.
        /// </summary>
        private MenuCategoryType _currentCouponCategory;
        public MenuCategoryType CurrentCouponCategory
        {
            get { return _currentCouponCategory; }
            set
            {
                SetProperty(ref _currentCouponCategory, value);
            }
        }

        private BlogArticleClass _currentBlogArticleClass;
        public BlogArticleClass CurrentBlogArticleClass
        {
            get => _currentBlogArticleClass;
            set
            {
                SetProperty(ref _currentBlogArticleClass, value);
            }
        }

        /// <summary>
        /// UpdateCurrentMenuCategory can set this list to null to force a reload. GetNews checks
        /// for null before setting IsCurrentNewsZero.
        /// </summary>
        private ObservableCollection<CArticleForList> _currentArticleList = new ObservableCollection<CArticleForList>();
        public ObservableCollection<CArticleForList> CurrentArticleList
        {
            get { return _currentArticleList; }
            set
            {
                SetProperty(ref _currentArticleList, value);
            }
        }

        private ObservableCollection<CArticle> _currentCouponList = new ObservableCollection<CArticle>();
        public ObservableCollection<CArticle> CurrentCouponList
        {
            get { return _currentCouponList; }
            set
            {
                SetProperty(ref _currentCouponList, value);
            }
        }

        private ObservableCollection<CBlogArticleForList> _currentBlogList = new ObservableCollection<CBlogArticleForList>();
        public ObservableCollection<CBlogArticleForList> CurrentBlogList
        {
            get { return _currentBlogList; }
            set
            {
                SetProperty(ref _currentBlogList, value);
            }
        }

        /// <summary>
        /// Nullable, and Clear sets it to null. With null, CurrentMenuCategoryType falls to
        /// NewlyALL and UpdateCurrentMenuCategory changes nothing.
        /// </summary>
        private ScreenType? _currentScreenType;
        public ScreenType? CurrentScreenType
        {
            get { return _currentScreenType; }
            set
            {
                SetProperty(ref _currentScreenType, value);
            }
        }

        /// <summary>
        /// News and coupon screens use their own remembered category. Lorlezo and Lorrotix
        /// notice/coupon screens always use ServiceAll. Every other screen falls back to NewlyALL.
        /// </summary>
        public MenuCategoryType CurrentMenuCategoryType
        {
            get
            {
                // NewlyALL is the result for any screen type the switch does not list, including
                // null.
                var currentMenuCategoryType = MenuCategoryType.NewlyALL;
                switch (CurrentScreenType)
                {
                    case FenmeTra.ScreenType.ServiceArticles:
                        currentMenuCategoryType = CurrentNewsCategory;
                        break;
                    case FenmeTra.ScreenType.ServiceCoupons:
                        currentMenuCategoryType = CurrentCouponCategory;
                        break;
                    case FenmeTra.ScreenType.LorlezoNotice:
                        currentMenuCategoryType = MenuCategoryType.ServiceAll;
                        break;
                    case FenmeTra.ScreenType.LorlezoCoupon:
                        currentMenuCategoryType = MenuCategoryType.ServiceAll;
                        break;
                    case FenmeTra.ScreenType.LorrotixNotice:
                        currentMenuCategoryType = MenuCategoryType.ServiceAll;
                        break;
                    case FenmeTra.ScreenType.LorrotixCoupon:
                        currentMenuCategoryType = MenuCategoryType.ServiceAll;
                        break;
                    default:
                        break;
                }
                return currentMenuCategoryType;
            }
        }

        /// <summary>
        /// True only for NewlyFav and ServiceFav, which CurrentMenuCategoryType can return only on
        /// the news and coupon screens, since the other cases are fixed. When it is true, GetNews
        /// and GetCoupons show the stored favorites instead of calling the server.
        /// </summary>
        public bool IsCurrentCatetoryTypeFav
        {
            get
            {
                if (CurrentMenuCategoryType == MenuCategoryType.NewlyFav || CurrentMenuCategoryType == MenuCategoryType.ServiceFav)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Blog counterpart of the favorite check. It is a stored flag set from outside rather than
        /// derived from a category, and GetBlogs reads it to skip the server call.
        /// </summary>
        private bool _isCurrentBlogTypeFav;
        public bool IsCurrentBlogTypeFav
        {
            get { return _isCurrentBlogTypeFav; }
            set
            {
                SetProperty(ref _isCurrentBlogTypeFav, value);
            }
        }

        private bool _isServiceActive = false;
        public bool IsServiceActive
        {
            get
            {
                // In any app type other than StandardApp, a service is always treated as active
                // and the stored flag is ignored, though the setter still stores and notifies.
                if(AppConfig.AppType != AppTypeForService.StandardApp)
                {
                    return true;
                }
                return _isServiceActive;
            }
            set
            {
                SetProperty(ref _isServiceActive, value);
            }
        }

        private bool _isDownloading;
        public bool IsDownloading
        {
            get { return _isDownloading; }
            set
            {
                SetProperty(ref _isDownloading, value);
            }
        }

        /// <summary>
        /// Passed to UpdateHomeImagesAsync in UpdateSelectedService. It stays 0.0 until something
        /// sets it.
        /// </summary>
        private double _displayWidth = 0.0;
        public double DisplayWidth
        {
            get { return _displayWidth; }
            set
            {
                SetProperty(ref _displayWidth, value);
            }
        }

        /// <summary>
        /// Latitude and longitude are sent only with the public news and coupon requests made while
        /// no service is active. They default to 0.0 and are restored by Load.
        /// </summary>
        private double _latitude = 0.0;
        public double Latitude
        {
            get { return _latitude; }
            set
            {
                SetProperty(ref _latitude, value);
            }
        }

        private double _longitude = 0.0;
        public double Longitude
        {
            get { return _longitude; }
            set
            {
                SetProperty(ref _longitude, value);
            }
        }
        

        /// <summary>
        /// Holds a service fetched by one of the GetTemporaryService* methods, kept apart from
        /// Services. It is assigned only after both the lookup and the detail fetch succeed, and
        /// Clear does not reset it.
        /// </summary>
        private CService _temporaryService = null;
        public CService TemporaryService
        {
            get { return _temporaryService; }
            set
            {
                SetProperty(ref _temporaryService, value);
            }
        }

        private int _selectedServiceIdFromServiceSelectPage = -1;
        public int SelectedServiceIdFromServiceSelectPage
        {
            get { return _selectedServiceIdFromServiceSelectPage; }
            set
            {
                SetProperty(ref _selectedServiceIdFromServiceSelectPage, value);
            }
        }

        private int _selectedServiceIdFromMemberDeletePage = -1;
        public int SelectedServiceIdFromMemberDeletePage
        {
            get { return _selectedServiceIdFromMemberDeletePage; }
            set
            {
                SetProperty(ref _selectedServiceIdFromMemberDeletePage, value);
            }
        }

        private CArticle _articleForDetailPage = new CArticle();
        public CArticle ArticleForDetailPage
        {
            get { return _articleForDetailPage; }
            set
            {
                SetProperty(ref _articleForDetailPage, value);
            }
        }
        
        private CBlogArticle _blogArticleForDetailPage = new CBlogArticle();
        public CBlogArticle BlogArticleForDetailPage
        {
            get { return _blogArticleForDetailPage; }
            set
            {
                SetProperty(ref _blogArticleForDetailPage, value);
            }
        }

        private CHistoriesList _pointHistoriesList = new CHistoriesList();
        public CHistoriesList PointHistoriesList
        {
            get { return _pointHistoriesList; }
            set
            {
                SetProperty(ref _pointHistoriesList, value);
            }
        }

        /// <summary>
        /// Maps a coupon's ArticleId to the time it was accepted. GetCouponUses replaces the whole
        /// dictionary, and GetCoupons passes it to UpdateCouponUses before building the coupon
        /// list.
        /// </summary>
        private Dictionary<int, DateTime> _couponUsesDict = new Dictionary<int, DateTime>();
        public Dictionary<int, DateTime> CouponUsesDict
        {
            get { return _couponUsesDict; }
            set
            {
                SetProperty(ref _couponUsesDict, value);
            }
        }

        /// <summary>
        /// Set from outside this class. Neither Load nor Clear touches it.
        /// </summary>
        private CMember _lorlezoV1Member;
        public CMember LorlezoV1Member
        {
            get { return _lorlezoV1Member; }
            set
            {
                SetProperty(ref _lorlezoV1Member, value);
            }
        }

        private CLorlezoKarte _lorlezoKarte= new CLorlezoKarte();
        public CLorlezoKarte LorlezoKarte
        {
            get { return _lorlezoKarte; }
            set
            {
                SetProperty(ref _lorlezoKarte, value);
            }
        }

        private CLorlezoKarte _temporaryKarte = new CLorlezoKarte();
        public CLorlezoKarte TemporaryKarte
        {
            get { return _temporaryKarte; }
            set
            {
                SetProperty(ref _temporaryKarte, value);
            }
        }

        private string _selectedBlogThemeOnView;
        public string SelectedBlogThemeOnView
        {
            get {
                // The getter never returns null, because a null field is reported as an empty
                // string. GetBlogTheme stores null for blog classes it does not handle.
                if(_selectedBlogThemeOnView!=null) {
                    return _selectedBlogThemeOnView;
                } else {
                    return "";
                }
            }
            set
            {
                SetProperty(ref _selectedBlogThemeOnView, value);
            }
        }

        private string _selectedBlogThemeHandmade;
        public string SelectedBlogThemeHandmade
        {
            get { return _selectedBlogThemeHandmade; }
            set
            {
                SetProperty(ref _selectedBlogThemeHandmade, value);
            }
        }

        private string _selectedBlogThemeLabo;
        public string SelectedBlogThemeLabo
        {
            get { return _selectedBlogThemeLabo; }
            set
            {
                SetProperty(ref _selectedBlogThemeLabo, value);
            }
        }

        private string _selectedBlogThemeCollection;
        public string SelectedBlogThemeCollection
        {
            get { return _selectedBlogThemeCollection; }
            set
            {
                SetProperty(ref _selectedBlogThemeCollection, value);
            }
        }

        private CDorrenorPurchaseShopHistory _purchaseShopHistory;
        public CDorrenorPurchaseShopHistory PurchaseShopHistory
        {
            get { return _purchaseShopHistory; }
            set
            {
                SetProperty(ref _purchaseShopHistory, value);
            }
        }

        private CDorrenorPurchaseEcHistory _purchaseEcHistory;
        public CDorrenorPurchaseEcHistory PurchaseEcHistory
        {
            get { return _purchaseEcHistory; }
            set
            {
                SetProperty(ref _purchaseEcHistory, value);
            }
        }

        private CYouTubePlayLists _youTubePlayLists = new CYouTubePlayLists();
        public CYouTubePlayLists YouTubePlayLists
        {
            get { return _youTubePlayLists; }
            set
            {
                SetProperty(ref _youTubePlayLists, value);
            }
        }
        
        private CYouTubePlayListItems _currentYouTubePlayList;
        public CYouTubePlayListItems CurrentYouTubePlayList
        {
            get { return _currentYouTubePlayList; }
            set
            {
                SetProperty(ref _currentYouTubePlayList, value);
            }
        }
        
        /// <summary>
        /// DataManagerの情報をAppPropaertiesに保存
        /// </summary>
        /// <returns></returns>
        public async Task SaveAsync([System.Runtime.CompilerServices.CallerLineNumber]int line = 0, [System.Runtime.CompilerServices.CallerMemberName]string classname = "", [System.Runtime.CompilerServices.CallerFilePath]string path = "")
        {
            // Load reads back from the same key. Only the members that Load copies come back,
            // whatever else the stored object contains.
            await Util.SaveAsync(this, "DataManager");
        }
        public void Load([System.Runtime.CompilerServices.CallerLineNumber]int line = 0, [System.Runtime.CompilerServices.CallerMemberName]string classname = "", [System.Runtime.CompilerServices.CallerFilePath]string path = "")
        {
            // If nothing was saved under the key, the method returns early and leaves the current
            // state as it is.
            var dataManager = Util.Load<DataManager>("DataManager");
            if (dataManager == null)
            {
                return;
            }

            // Only the members listed below are restored. The history and favorite subsets,
            // ScreensForEtcMenu and the cached SelectedService are not copied, and the subsets are
            // rebuilt from AllLorlezoGoods when their field is null.
            IsTrideMemberCheckFromOtherApp = dataManager.IsTrideMemberCheckFromOtherApp;
            SelectedScreenOnModal = dataManager.SelectedScreenOnModal;
            User = dataManager.User;
            Services = dataManager.Services;
            BalanceInfo = dataManager.BalanceInfo;
            Popups = dataManager.Popups;
            AllArticles = dataManager.AllArticles;
            AllBlogArticles = dataManager.AllBlogArticles;
            SelectedServiceId = dataManager.SelectedServiceId;
            CurrentNewsCategory = dataManager.CurrentNewsCategory;
            CurrentCouponCategory = dataManager.CurrentCouponCategory;
            CurrentArticleList = dataManager.CurrentArticleList;
            CurrentCouponList = dataManager.CurrentCouponList;
            IsServiceActive = dataManager.IsServiceActive;
            CurrentScreenType = dataManager.CurrentScreenType;
            Latitude = dataManager.Latitude;
            Longitude = dataManager.Longitude;

            AllLorlezoGoods = dataManager.AllLorlezoGoods;
            LorlezoKarte = dataManager.LorlezoKarte;

            // This loop has to come after Services is replaced, so that image sources are rebuilt
            // on the restored service objects rather than on the old ones.
            foreach (var service in Services)
            {
                service.UpdateLogoImageSource();
                service.UpdateBannerImageSource();
            }
        }

        public void Clear([System.Runtime.CompilerServices.CallerLineNumber]int line = 0, [System.Runtime.CompilerServices.CallerMemberName]string classname = "", [System.Runtime.CompilerServices.CallerFilePath]string path = "")
        {
            // Resets user data, fetched content and login flags. AppConfig, TemporaryService,
            // CouponUsesDict, location and the blog theme selections are left untouched.
            User = new CUser();
            Services = new ObservableCollection<CService>();
            BalanceInfo = new CBalanceInfo();
            Popups = new CPopups();
            AllArticles = new List<CArticles>();
            AllBlogArticles = new List<CBlogArticles>();
            CurrentArticleList = new ObservableCollection<CArticleForList>();
            CurrentCouponList = new ObservableCollection<CArticle>();
            AllLorlezoGoods = new ObservableCollection<CLorlezoGoods>();
            // Setting these to null clears their caches, so the next reads rebuild them from the
            // now-empty goods list and service.
            HistoryLorlezoGoods = null;
            FavoriteLorlezoGoods = null;
            ScreensForEtcMenu = null;
            LorlezoKarte = new CLorlezoKarte();

            IsSpecialLogin = false;
            IsV1Login = false;
            IsNotLogin = false;

            // The id is reset before the cache is cleared, so the next read of SelectedService
            // finds no match among the empty Services and returns an empty CService.
            SelectedServiceId = -1;
            SelectedService = null;

            CurrentScreenType = null;

        }

        public async Task<Result> GetTemporaryServiceWithServiceId(int serviceId)
        {
            // The service is fetched into a new object rather than an entry of Services. The
            // shared list changes only through the merge inside GetTemporaryService.
            var tempService = new CService();

            var result = await tempService.GetServiceWithServiceId(serviceId, true).ConfigureAwait(false);
            if (result == Result.Success)
            {
                result = await GetTemporaryService(tempService).ConfigureAwait(false);
            }

            return result;
        }

        public async Task<Result> GetTemporaryServiceWithServiceBarcode(string serviceBarcode)
        {
            var tempService = new CService();

            // Same flow as the id-based lookup, but the service is found by its barcode.
            var result = await tempService.GetServiceWithServiceBarcode(serviceBarcode).ConfigureAwait(false);
            if (result == Result.Success)
            {
                result = await GetTemporaryService(tempService).ConfigureAwait(false);
            }

            return result;
        }

        public async Task<Result> GetTemporaryServiceWithCardBarcodeAndPin(string cardBarcode, string pin)
        {
            var tempService = new CService();

            // Same flow, but the service is resolved from a member card barcode and PIN.
            var result = await tempService.GetServiceWithCardBarcodeAndPin(cardBarcode, pin).ConfigureAwait(false);
            if (result == Result.Success)
            {
                result = await GetTemporaryService(tempService).ConfigureAwait(false);
            }

            return result;
        }

        private async Task<Result> GetTemporaryService(CService tempService)
        {
            // An entry in Services with the same id is updated and saved before the detail
            // request. That update stays even if the detail fetch then fails.
            await UpdateServiceWithTemporaryService(tempService);

            var result = await GetTemporaryDetailService(tempService).ConfigureAwait(false);

            // TemporaryService keeps its previous value unless the detail fetch succeeds.
            if (result == Result.Success)
            {
                TemporaryService = tempService;
                // The member record is given the service's id, so code that reads
                // TemporaryService.Member can tell which service it belongs to.
                TemporaryService.Member.ServiceId = TemporaryService.ServiceId;
            }

            return result;

        }

        private async Task UpdateServiceWithTemporaryService(CService tempService)
        {
            // Looks for the first service with the same id, and only a match triggers
            // UpdateWithService and one save. When there is no match, nothing is written.
            foreach (var service in Services)
            {
                if (service.ServiceId == tempService.ServiceId)
                {
                    service.UpdateWithService(tempService);
                    await SaveAsync();
                    break;
                }
            }
        }

        /// <summary>
        /// Fetches detail into the temporary object itself. The Services list is not touched here.
        /// </summary>
        private async Task<Result> GetTemporaryDetailService(CService tempService)
        {
            return await tempService.GetServiceDetail().ConfigureAwait(false);
        }
        

        public void ChangeCurrentArticles()
        {
            forDebug("[ DataManager ] ChangeCurrentArticles() 処理開始 serviceId : " + SelectedServiceId, false);
            // Picks the bucket key: the selected id while a service is active, otherwise -1, the
            // shared bucket for public content.
            var serviceId = SelectedServiceId;

            if (!IsServiceActive)
            {
                serviceId = -1;
            }
            var existArticle = false;
            foreach (var articles in AllArticles)
            {
                if (serviceId == articles.ServiceId)
                {
                    existArticle = true;
                    CurrentArticles = articles;
                    break;
                }
            }
            // If no bucket has that key, an empty one is appended and used, so later calls find
            // it. For example, switching to service 7 for the first time adds a bucket with
            // ServiceId 7.
            if (!existArticle)
            {

                var newServiceArticles = new CArticles();
                newServiceArticles.ServiceId = serviceId;
                AllArticles.Add(newServiceArticles);
                CurrentArticles = newServiceArticles;
            }
            CurrentArticles.IsServiceActive = IsServiceActive;
            // FollowMode is read from SelectedService even when no service is active, in which
            // case the value comes from whatever SelectedService resolves to.
            CurrentArticles.FollowMode = SelectedService.ServiceDetail.FollowMode;

            forDebug("[ DataManager ] ChangeCurrentArticles() 処理完了", false);
        }

        public void ChangeCurrentBlogArticles()
        {
            // With no active service, blogs get a new empty object that is not added to
            // AllBlogArticles.
            if (!IsServiceActive)
            {
                CurrentBlogArticles = new CBlogArticles();
                return;
            }
            var serviceId = SelectedServiceId;
            var existArticle = false;
            foreach (var articles in AllBlogArticles)
            {
                if (serviceId == articles.ServiceId)
                {
                    existArticle = true;
                    CurrentBlogArticles = articles;
                    break;
                }
            }
            if (!existArticle)
            {
                var newServiceArticles = new CBlogArticles();
                newServiceArticles.ServiceId = serviceId;
                AllBlogArticles.Add(newServiceArticles);
                CurrentBlogArticles = newServiceArticles;
            }
        }

        public async Task UpdateAll()
        {
            forDebug("[ DataManager ] UpdateAll() 処理開始前", false);
            // The menu cache is dropped first, so it is rebuilt for the newly selected service the
            // next time it is read.
            ScreensForEtcMenu = null;

            ChangeCurrentArticles();
            ChangeCurrentBlogArticles();

            await Task.Delay(10).ConfigureAwait(false);
        }

        /// <summary>
        /// SelectedServiceIdのサービスを更新(前回使用したサービスの詳細情報の場合のみ
        /// </summary>
        /// <returns>通信結果</returns>

        public async Task<Result> UpdateSelectedService()
        {
            forDebug("[ DataManager ] UpdateSelectedService()", false);

            // The result stays NotExecute if no entry in Services has SelectedServiceId, and then
            // nothing below runs.
            var result = Result.NotExecute;

            foreach (var service in Services)
            {
                if (service.ServiceId == SelectedServiceId)
                {
                    result = await service.GetServiceDetail().ConfigureAwait(false);
                    // Detail for the matching entry has just changed, so the menu cache is cleared
                    // to pick up the new screen list.
                    ScreensForEtcMenu = null;
                    break;
                }
            }

            if (result == Result.Success)
            {
                await SaveAsync();

                // Clearing the cache makes the reads below look the service up again in Services,
                // which returns the entry that was just refreshed.
                SelectedService = null;

                //アプリバージョンのチェック
                var version = DependencyService.Get<IPlatformService>().AppVersion;
                // The running app version is checked against the service's app information. The
                // images are loaded after it, in this order: home images sized by DisplayWidth,
                // then carousel images, then the top images for CurrentScreenType.
                SelectedService.ServiceDetail.ServiceApp.VersionChkeck(version);

                //ホーム画像を読み込む
                await SelectedService.ServiceDetail.UpdateHomeImagesAsync(DisplayWidth);

                //カルーセル画像を読み込む
                await SelectedService.ServiceDetail.UpdateCarouselImagesAsync();

                //アプリのトップ画像を読み込む
                SelectedService.ServiceDetail.ServiceApp.LoadImagesOnHome(CurrentScreenType);
            }

            return result;

        }

        public bool UpdateServiceActiveAndSelectedService(bool isServiceActive, int serviceId)
        {
            forDebug("[ DataManager ] UpdateServiceActiveAndSelectedService()", false);
            bool isChanged = false;

            // Returns true when either the active flag or the selected service id changed.
            bool changeActive = false;
            if (IsServiceActive != isServiceActive)
            {
                changeActive = true;
                IsServiceActive = isServiceActive;
            }

            bool changeSerivce = false;
            // A negative id means the selected service should be kept. Only ids of 0 and above are
            // considered.
            if (serviceId > -1)
            {
                if (serviceId != SelectedServiceId)
                {
                    // The change flag is set before the id is looked up. For example, with
                    // SelectedServiceId 3 and a requested id of 9 that is not in Services, the
                    // method returns true while SelectedServiceId stays 3.
                    changeSerivce = true;
                    foreach (var service in Services)
                    {
                        if (serviceId == service.ServiceId)
                        {
                            SelectedServiceId = serviceId;
                            // The id changed, so the cached SelectedService is cleared and the
                            // next read resolves the new one.
                            SelectedService = null;
                            break;
                        }
                    }
                }
            }

            // Both operands are bools, so the non-short-circuit OR gives the same result as the ||
            // operator.
            if (changeActive | changeSerivce)
            {
                isChanged = true;
            }

            forDebug("[ DataManager ] UpdateServiceActiveAndSelectedService() 処理完了", false);

            return isChanged;
        }

        public bool UpdateCurrentScreenType(ScreenType? screenType)
        {
            var ret = false;
            // Nothing happens when the screen type has not changed, so the remembered categories
            // survive a revisit of the same screen.
            if (CurrentScreenType != screenType)
            {
                CurrentScreenType = screenType;
                
                if (IsServiceActive)
                {
                    var menuCategoryType = MenuCategoryType.ServiceAll;
                    // The default category for an active service follows its follow mode. Shop
                    // follow maps to ServiceFollowShop, category follow to ServiceFollowCategory,
                    // and anything else to ServiceAll.
                    switch (SelectedService.ServiceDetail.FollowMode)
                    {
                        case FollowMode.ShopFollow:
                            menuCategoryType = MenuCategoryType.ServiceFollowShop;
                            break;
                        case FollowMode.CategolyFollow:
                            menuCategoryType = MenuCategoryType.ServiceFollowCategory;
                            break;
                        default:
                            break;
                    }
                    // CurrentScreenType has already been updated by this point, which matters
                    // because UpdateCurrentMenuCategory decides which remembered category to
                    // change from it.
                    UpdateCurrentMenuCategory(menuCategoryType);
                }
                else
                {
                    UpdateCurrentMenuCategory(MenuCategoryType.NewlyALL);
                }
                ret = true;
            }
            return ret;
        }

        public void UpdateCurrentMenuCategory(MenuCategoryType menuCategoryType)
        {
            forDebug("[ DataManager ] UpdateCurrentMenuCategory() menuCategoryType: " + CurrentNewsCategory + " -> " + menuCategoryType, false);
            // Only the news and coupon screens keep a category. On any other screen the call
            // changes nothing.
            if (CurrentScreenType == FenmeTra.ScreenType.ServiceArticles)
            {
                if (CurrentNewsCategory != menuCategoryType)
                {
                    CurrentNewsCategory = menuCategoryType;
                    // The list is set to null only when the category actually changes, which marks
                    // it for reload. GetNews treats null as an empty list.
                    CurrentArticleList = null;
                }
            }
            else if (CurrentScreenType == FenmeTra.ScreenType.ServiceCoupons)
            {
                if (CurrentCouponCategory != menuCategoryType)
                {
                    CurrentCouponCategory = menuCategoryType;
                    CurrentCouponList = null;
                }
            }
        }

        public void GetNewsWithCurrentArticles()
        {
            // Rebuilds the list from data already held in CurrentArticles for the current
            // category, without making a network call.
            CurrentArticleList = CurrentArticles.GetNewsArticleList(CurrentMenuCategoryType);
        }

        public void GetCouponsWithCurrentArticles()
        {
            // Same as the news version, but builds the coupon list from data already held.
            CurrentCouponList = CurrentArticles.GetCouponsArticleList(CurrentMenuCategoryType);
        }

        public async Task GetBlogsWithCurrentArticles(bool isFavorite)
        {
            // The list is emptied first, and GetBlogTheme is called here only to refresh
            // SelectedBlogThemeOnView, since its return value is not used. The list is then
            // rebuilt from the stored blogs without calling the server.
            CurrentBlogList = new ObservableCollection<CBlogArticleForList>();
            GetBlogTheme();
            await Task.Delay(50);
            CurrentBlogList = CurrentBlogArticles.GetBlogArticleList(CurrentBlogArticleClass, isFavorite);
        }

        public async Task<Result> GetNews(bool isGetLatest)
        {
            var result = Result.Success;
            // The favorite categories use the locally stored favorites and skip the request, so
            // the result stays Success.
            if (IsCurrentCatetoryTypeFav)
            {
                CurrentArticleList = CurrentArticles.NewsFavorite.ArticleList;
            }
            else
            {
                // With no active service, the public endpoint is used with the stored location.
                // Otherwise the request is made for the selected service's bucket.
                if (!IsServiceActive)
                {
                    result = await CurrentArticles.GetPublicNews(CurrentMenuCategoryType, isGetLatest, Latitude, Longitude).ConfigureAwait(false);
                }
                else
                {
                    result = await CurrentArticles.GetNews(CurrentMenuCategoryType, isGetLatest).ConfigureAwait(false);
                }

                // When the request fails, the list is not rebuilt, so the zero check below looks
                // at whatever list was there before, possibly null.
                if (result == Result.Success)
                {
                    CurrentArticleList = CurrentArticles.GetNewsArticleList(CurrentMenuCategoryType);
                }
            }
            if (CurrentArticleList != null && CurrentArticleList.Count > 0)
            {
                IsCurrentNewsZero = false;
            }
            else
            {
                IsCurrentNewsZero = true;
                if(AppConfig.IsServiceLorlezo)
                {
                    MessageCurrentNewsZero = "お知らせはありません。";
                }
                else
                {
                    MessageCurrentNewsZero = "ニュースはありません。";
                }

            }
            return result;
        }

        public async Task<Result> GetCoupons(bool isGetLatest)
        {
            var result = Result.Success;
            // Coupon counterpart of GetNews: favorites come from the stored list, with no request.
            if (IsCurrentCatetoryTypeFav)
            {
                CurrentCouponList = CurrentArticles.CouponsFavorite.Articles;
            }
            else
            {
                if (!IsServiceActive)
                {
                    result = await CurrentArticles.GetPublicCoupons(CurrentMenuCategoryType, isGetLatest, Latitude, Longitude).ConfigureAwait(false);
                }
                else
                {
                    result = await CurrentArticles.GetCoupons(CurrentMenuCategoryType, isGetLatest).ConfigureAwait(false);
                }

                if (result == Result.Success)
                {
                    // Use times from CouponUsesDict are applied before the list is built, so the
                    // coupons show whatever GetCouponUses last stored.
                    CurrentArticles.UpdateCouponUses(CouponUsesDict, AppConfig.IsServiceLorlezo);
                    CurrentCouponList = CurrentArticles.GetCouponsArticleList(CurrentMenuCategoryType);
                    forDebug("[ DataManager ] GetCoupons() +++++++++++++++++++++++++++++++++++++++++++ CurrentMenuCategoryType : " + CurrentMenuCategoryType, false);
                    forDebug("[ DataManager ] GetCoupons() +++++++++++++++++++++++++++++++++++++++++++ CurrentCouponList.Count() : " + CurrentCouponList.Count(), false);
                }
            }

            if (CurrentCouponList != null && CurrentCouponList.Count > 0)
            {
                IsCurrentCouponsZero = false;
            }
            else
            {
                IsCurrentCouponsZero = true;
            }
            return result;
        }

        public async Task<Result> GetCouponUses()
        {
            var serviceId = SelectedServiceId;
            // Asks the server for the selected service's coupon uses.
            var http = new CfHttpClientCouponUses { Parameter = { ServiceId = serviceId } };
            var res = await http.Get().ConfigureAwait(false);
            // An error reply is recognized by the name of its runtime type, and its result code is
            // returned while CouponUsesDict stays as it was.
            if (res.GetType().Name == "ErrResponce")
            {
                var eres = (ErrResponce)res;
                return eres.result;
            }
            var lres = (CCouponUsesGetRes)res;
            var couponUses = lres.CouponUses;
            var dict = new Dictionary<int, DateTime>();
            foreach (var use in couponUses)
            {
                // When one ArticleId appears more than once, the first use in the reply is kept
                // and later ones are ignored.
                if (!dict.ContainsKey(use.ArticleId))
                {
                    dict.Add(use.ArticleId, use.AcceptTime);
                }
            }

            // The dictionary is replaced as a whole only after the full reply has been read.
            CouponUsesDict = dict;

            return Result.Success;
        }

        public async Task<Result> GetBlogs(bool isGetLatest)
        {
            Result result = Result.Success;
            // A refresh starts from an empty list, so on failure the zero flag below reports no
            // blogs rather than the old ones.
            if (isGetLatest)
            {
                CurrentBlogList = new ObservableCollection<CBlogArticleForList>();
            }
            // The favorite view is built from locally stored blogs and makes no server call.
            if (IsCurrentBlogTypeFav)
            {
                CurrentBlogList = CurrentBlogArticles.GetBlogArticleList(CurrentBlogArticleClass, true);
                forDebug("[ DataManager ] GetBlogs() +++++++++++++++++++++++++++++++++++++++++++ お気に入りなのでAPI呼び出しなし", false);
            }
            else
            {
                forDebug("[ DataManager ] GetBlogs() +++++++++++++++++++++++++++++++++++++++++++", false);
                forDebug("[ DataManager ] GetBlogs() +++++++++++++++++++++++++++++++++++++++++++" + SelectedBlogThemeCollection, false);
                var blogArticleClass = CurrentBlogArticleClass;
                forDebug("[ DataManager ] GetBlogs() +++++++++++++++++++++++++++++++++++++++++++ blogArticleClass : " + blogArticleClass, false);
                // The request carries the theme for the current class, where "All" has already
                // been turned into an empty string, and the call also refreshes the on-screen
                // label.
                var theme = GetBlogTheme();
                result = await CurrentBlogArticles.GetBlogs(blogArticleClass, theme, isGetLatest).ConfigureAwait(false);
                if (result == Result.Success)
                {
                    CurrentBlogList = CurrentBlogArticles.GetBlogArticleList(blogArticleClass, false);
                }
            }

            if (CurrentBlogList.Count > 0)
            {
                IsCurrentBlogsZero = false;
            }
            else
            {
                IsCurrentBlogsZero = true;
            }
            return result;
        }

        private string GetBlogTheme()
        {
            // Returns the theme to request for the current blog class and sets
            // SelectedBlogThemeOnView to the label shown for it. A class other than the three
            // handled here returns an empty string and stores a null label, which the getter
            // reports as empty.
            var blogArticleClass = CurrentBlogArticleClass;

            var ret = "";
            string blogThemeOnView = null;
            if (blogArticleClass == BlogArticleClass.HandMade)
            {
                // For HandMade and Labo the label is always the fixed placeholder, whichever theme
                // is selected, while the returned value is the stored selection and may be null.
                ret = SelectedBlogThemeHandmade;
                blogThemeOnView = "アイテム選択 ▼";
            }
            else if (blogArticleClass == BlogArticleClass.Labo)
            {
                ret = SelectedBlogThemeLabo;
                blogThemeOnView = "カテゴリ選択 ▼";
            }
            else if (blogArticleClass == BlogArticleClass.Collection)
            {
                ret = SelectedBlogThemeCollection;
                blogThemeOnView = SelectedBlogThemeCollection;
                // For Collection, the label shows the selected brand. When nothing is selected or
                // the selection is "All", the placeholder label is shown instead. For example,
                // "All" gives the placeholder label and an empty return value.
                if (string.IsNullOrEmpty(SelectedBlogThemeCollection) || ret == "All")
                {
                    blogThemeOnView = "ブランド選択 ▼";
                }
            }
            SelectedBlogThemeOnView = blogThemeOnView;
            // "All" is sent as an empty string, for any class that stored it.
            if (ret == "All")
            {
                ret = "";
            }

            return ret;
        }
        
        /// <summary>
        /// Any value other than "favorite" shows history. The subset is rebuilt from
        /// AllLorlezoGoods before it is shown.
        /// </summary>
        public void ChangeLorlezoGoodsList(string type)
        {
            // Nulling the subset and then reading it in the next line rebuilds it from
            // AllLorlezoGoods right away, so LorlezoGoodsList gets a fresh filtered list.
            if ("favorite" == type)
            {
                FavoriteLorlezoGoods = null;
                LorlezoGoodsList = FavoriteLorlezoGoods;
            }
            else
            { 
                HistoryLorlezoGoods = null;
                LorlezoGoodsList = HistoryLorlezoGoods;
            }
        }

        public async Task DeleteAllHistoryLorlezoGoodsAsync()
        {
            HistoryLorlezoGoods = null;
            // The loop walks backwards so that removing an item does not shift the items still to
            // be visited.
            for (int i = AllLorlezoGoods.Count() - 1; 0 <= i; i--)
            {
                var goods = AllLorlezoGoods[i];
                goods.IsHistory = false;
                // Since IsHistory was just cleared, only items that are not favorites are removed.
                // For example, with the goods [history only, history and favorite, favorite only],
                // only the first is removed and the other two stay as favorites.
                if (!goods.IsHistory && !goods.IsFavorite)
                {
                    AllLorlezoGoods.Remove(goods);
                }
            }

            await SaveAsync();
        }

        public async Task DeleteAllFavoriteLorlezoGoodsAsync()
        {
            FavoriteLorlezoGoods = null;
            // Mirror of the history delete: each item loses its favorite flag, and items that are
            // not in the history are removed.
            for (int i = AllLorlezoGoods.Count() - 1; 0 <= i; i--)
            {
                var goods = AllLorlezoGoods[i];
                goods.IsFavorite = false; 
                if (!goods.IsHistory && !goods.IsFavorite)
                {
                    AllLorlezoGoods.Remove(goods);
                }
            }

            await SaveAsync();
        }

        /// <summary>
        /// The item is dropped from AllLorlezoGoods only when both flags are already cleared. Both
        /// subsets are then invalidated and rebuilt on their next read.
        /// </summary>
        public async Task DeleteOneLorlezoGoodsAsync(CLorlezoGoods goods)
        {
            // The item is removed only if the caller has already cleared both flags. Otherwise it
            // stays in AllLorlezoGoods and just drops out of whichever subset no longer matches on
            // rebuild.
            if (!goods.IsHistory && !goods.IsFavorite)
            {
                AllLorlezoGoods.Remove(goods);
            }

            HistoryLorlezoGoods = null;
            FavoriteLorlezoGoods = null;

            await SaveAsync();
        }

        /// <summary>
        /// サービス情報をAPIから受け取り更新する
        /// </summary>
        /// <returns></returns>
        public async Task<Result> GetServices()
        {
            forDebug("[ DataManager ] GetServices() サービス一覧（専用アプリは個別サービス）をAPIで取得（取得済みサービスは更新）", false);
            var ret = Result.Success;
            // Lorlezo and dedicated apps fetch only their one fixed service. The standard app
            // fetches the full list and merges it by id.
            if (AppConfig.IsServiceLorlezo || AppConfig.AppType != AppTypeForService.StandardApp)
            {
                // Dedicated and Lorlezo apps use the fixed SpecialServiceId from AppConfig.
                int serviceId = (int)AppConfig.SpecialServiceId;
             
                var service = GetServiceFromAllServices(serviceId);

                var add = false;
                // A ServiceId of -1 on the returned object is read as "not in Services yet", so
                // the object is appended only after a successful fetch.
                if (-1 == service.ServiceId)
                {
                    add = true;
                }
                // An existing entry is refreshed in place, so references already held elsewhere,
                // such as a cached SelectedService, see the new data.
                ret = await service.GetServiceWithServiceId(serviceId, true).ConfigureAwait(false);
                if (add && ret == Result.Success)
                {
                    Services.Add(service);
                }
            }
            else
            {
                var http = new CfHttpClientServices();
                var res = await http.Get().ConfigureAwait(false);
                // In the standard app, an error reply ends the method before any service is
                // touched.
                if (res.GetType().Name == "ErrResponce")
                {
                    var eres = (ErrResponce)res;
                    return eres.result;
                }
                List<CServiceRes> services = (List<CServiceRes>)res;

                for (int i = 0; i < services.Count; i++)
                {
                    var reqService = services[i];
                    int serviceId = reqService.ServiceId;

                    // Each service in the reply is matched to an existing entry by id. Entries
                    // that are missing from the reply are left in Services as they are.
                    var service = GetServiceFromAllServices(serviceId);

                    var add = false;
                    if (-1 == service.ServiceId)
                    {
                        add = true;
                    }

                    // The data is copied in before the decision to add, so new and existing
                    // entries are filled the same way.
                    service.UpdateWithJson(reqService);

                    // ret is not reassigned in this branch, so every new service from the reply is
                    // appended.
                    if (add && ret == Result.Success)
                    {
                        Services.Add(service);
                    }
                }
            }
            return ret;
        }

        public async Task<Result> Reminder(string mailAddress)
        {
            // Sends the mail address, and on success stores the returned reset code in
            // PasswordResetCode.
            var http = new CfHttpClientUserNumberPin { Parameter = { MailAddress = mailAddress } };

            var res = await http.Post().ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                var eres = (ErrResponce)res;
                return eres.result;
            }
            var lres = (CUserNumberPinPostRes)res;
            PasswordResetCode = lres.PasswordResetCode;

            return Result.Success;
        }

        public async Task<Result> ReminderForV1(string mailAddress, OkV1MemberType okV1MemberType)
        {
            // Same flow as Reminder, but the request also carries the member type.
            var http = new CfHttpClientOkV1Reset { Parameter = { MailAddress = mailAddress, OkV1MemberType = okV1MemberType } };

            var res = await http.Post().ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                var eres = (ErrResponce)res;
                return eres.result;
            }
            var lres = (COkV1ResetPostRes)res;
            PasswordResetCode = lres.PasswordResetCode;

            return Result.Success;
        }

        public CService GetServiceFromAllServices(int serviceId)
        {
            // Returns an empty CService that is not part of Services when no entry matches. The
            // loop does not stop at the first match, so if two entries share an id, the later one
            // is returned.
            CService ret = new CService();
            foreach (var service in Services)
            {
                if (service.ServiceId == serviceId)
                {
                    ret = service;
                }
            }

            return ret;
        }

        public async Task<Result> GetLorlezoGoods(string janCode)
        {
            var http = new CfHttpClientLorlezoGoods();
            // Looks up goods by the scanned code. An error reply returns its result code and
            // leaves the goods lists unchanged.
            var res = await http.Get(janCode).ConfigureAwait(false);
            if (res.GetType().Name == "ErrResponce")
            {
                var eres = (ErrResponce)res;
                return eres.result;
            }
            try
            {
                List<CLorlezoGoodsRes> goodsList = (List<CLorlezoGoodsRes>)res;
                // An empty reply is reported with its own result code instead of Success, and
                // nothing is added.
                if (goodsList.Count() == 0)
                {
                    return FenmeTra.Result.GooodsCountZero;
                }
                foreach (CLorlezoGoodsRes reqGoods in goodsList)
                {
                    // Each goods item is filled from the reply and its image is loaded before it
                    // is inserted, so the image is ready when the item appears in a list.
                    var goods = new CLorlezoGoods();
                    goods.UpdateWithJson(reqGoods);
                    await goods.UpdateImageAsync();
                    // Newest scans go first. Each item is added to both the master list and the
                    // history subset, which reading HistoryLorlezoGoods builds first if needed.
                    AllLorlezoGoods.Insert(0, goods);
                    // Because each item is inserted at index 0, a reply of [A, B] ends up at the
                    // front as B, A.
                    HistoryLorlezoGoods.Insert(0, goods);
                }
            }
            catch
            {
                // Any exception, whether a failed cast or an error while building an item, returns
                // this code. Items inserted before the exception stay in both lists.
                return FenmeTra.Result.HttpStatusErrAndJsonNotFound;
            }

            return Result.Success;
        }

        public void forDebug(string text, bool showDetail = false)
        {
            // The text is not used, and with showDetail false, as in every call in this class, the
            // method returns right away.
            if (showDetail == false)
            {
                return;
            }
            else 
            {
                foreach (CBlogArticle article in CurrentBlogArticles.BlogsFavorite.Articles)
                {
                }
            }
        }
    }
}
