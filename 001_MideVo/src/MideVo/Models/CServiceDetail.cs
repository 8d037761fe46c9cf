/*
 * Keeps one service's settings as bindable properties and loads them from a JSON document that
 * GetServiceDetail fetches, with calls spaced at least 60 CfTimer units apart. Each load replaces
 * the category, schema, app and blog theme collections and clears the cached ServiceApp. It then
 * rebuilds ShopGroups from ShopCategorys. ServiceApp, Screens and ScreenStartNumber resolve to the
 * app entry whose AppId matches the configured AppConfig.AppId. The follow methods copy follow
 * flags from the server onto ShopGroups and send back the followed ids, so they only see shops
 * once a load has built ShopGroups. PairPhoto is a plain holder for two photos shown side by side.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using MideVo.Utilities;
using FenmeTra;
using PanCardView.Extensions;
using Prism.Mvvm;
using Xamarin.Forms;

namespace MideVo.Models {
    /// <summary>
    /// Every setter goes through Prism's SetProperty, which stores the value and raises
    /// PropertyChanged only when the new value differs from the current one. Assigning an equal
    /// value therefore notifies nothing.
    /// </summary>
    public class CServiceDetail : BindableBase,ICServiceDetail {
        /// <summary>
        /// Stays -1 until UpdateWithJson copies the server value; every follow request sends
        /// ServiceId as its parameter.
        /// </summary>
        int _serviceId = -1;

        /// <summary>
        /// サービスID
        /// </summary>
        public int ServiceId {
            get => _serviceId;
            set => SetProperty(ref _serviceId, value);
        }

        string _mainPointName = "";

        /// <summary>
        /// メインポイント名
        /// </summary>
        public string MainPointName {
            get => _mainPointName;
            set => SetProperty(ref _mainPointName, value);
        }

        /// <summary>
        /// Starts as Active before the first load; UpdateWithJson always overwrites it.
        /// </summary>
        ServiceStatus _serviceStatus = ServiceStatus.Active;

        public ServiceStatus ServiceStatus {
            get => _serviceStatus;
            set => SetProperty(ref _serviceStatus, value);
        }

        AppTypeForService _appTypeForService;

        /// <summary>
        /// この　appType が対象にしているサービスの形態
        /// </summary>
        public AppTypeForService AppTypeForService {
            get => _appTypeForService;
            set => SetProperty(ref _appTypeForService, value);
        }

        FollowMode _followMode;

        /// <summary>
        /// フォローモード
        /// </summary>
        public FollowMode  FollowMode {
            get => _followMode;
            set => SetProperty(ref _followMode, value);
        }

        /// <summary>
        /// Has no explicit initializer, so it keeps the enum's default value until UpdateWithJson
        /// sets it.
        /// </summary>
        IsEnable _isRankEnable;

        /// <summary>
        /// フォローモードが、ランクアップの場合使用
        /// 各ランクランクアップ内容の使用可否
        ///  初期値は　使用可能
        ///   使用不可に設定された場合、 
        ///    「ユーザーランク」の項目・栄養素スコア内訳の項目・栄養素ランキングの項目・マイページアイコンの条件１・条件２の内容を隠す
        /// </summary>
        public IsEnable IsRankEnable {
            get => _isRankEnable;
            set => SetProperty(ref _isRankEnable, value);
        }

        /// <summary>
        /// バナー画像ファイル名
        /// </summary>
        string _bannerImageFilename = "";

        public string BannerImageFilename {
            get => _bannerImageFilename;
            set => SetProperty(ref _bannerImageFilename, value);
        }

        /// <summary>
        /// ポイントルール内容
        /// </summary>
        string _pointRule = "";

        public string PointRule {
            get => _pointRule;
            set => SetProperty(ref _pointRule, value);
        }


        ///
        /// ランクアップ条件の指定
        ///  ：この選択内容によって、ユーザーランク条件の設定と　ユーザーランクに応じた画像の変更内容の入力が可能になる
        ///   0:ランクアップしない
        ///   1:日単位での指定が可能
        ///   2:週単位での指定が可能
        ///   3:月単位での指定が可能
        ///   4:累計　での指定が可能
        /// 

        RankUnit _rankUnit;

        public RankUnit RankUnit {
            get => _rankUnit;
            set => SetProperty(ref _rankUnit, value);
        }

        RankCount _rankCount;

        public RankCount RankCount {
            get => _rankCount;
            set => SetProperty(ref _rankCount, value);
        }

        RankType _rankType;

        public RankType RankType {
            get => _rankType;
            set => SetProperty(ref _rankType, value);
        }


        /// <summary>
        /// All five rank names start empty and are only filled by UpdateWithJson.
        /// </summary>
        string _rankName1 = "";

        /// <summary>
        /// ランク１の名称
        /// </summary>
        public string RankName1 {
            get => _rankName1;
            set => SetProperty(ref _rankName1, value);
        }

        /// <summary>
        /// ランク２の名称
        /// </summary>
        string _rankName2 = "";

        public string RankName2 {
            get => _rankName2;
            set => SetProperty(ref _rankName2, value);
        }

        /// <summary>
        /// ランク３の名称
        /// </summary>
        string _rankName3 = "";

        public string RankName3 {
            get => _rankName3;
            set => SetProperty(ref _rankName3, value);
        }

        /// <summary>
        /// ランク4の名称
        /// </summary>
        string _rankName4 = "";

        public string RankName4 {
            get => _rankName4;
            set => SetProperty(ref _rankName4, value);
        }

        /// <summary>
        /// ランク5の名称
        /// </summary>
        string _rankName5 = "";

        public string RankName5 {
            get => _rankName5;
            set => SetProperty(ref _rankName5, value);
        }

        ///
        /// 1：	ランク2許容値
        /// ※2：ランク3許容値
        /// ※3：ランク4許容値
        /// ※4：ランク5許容値
        ///  を、それぞれ指定する
        ///     ユーザーランクは、1：5の範囲
        ///
        /// ※　上記の指定に応じて値が必須になったり、必須でなくなったりします（管理側では入力が求められる値は要注意）
        ///////
        int _rankup2;

        /// <summary>
        /// The four Rankup values start at 0 and are copied one-to-one from the JSON fields of the
        /// same name.
        /// </summary>
        public int Rankup2 {
            get => _rankup2;
            set => SetProperty(ref _rankup2, value);
        }

        int _rankup3;

        public int Rankup3 {
            get => _rankup3;
            set => SetProperty(ref _rankup3, value);
        }

        int _rankup4;

        public int Rankup4 {
            get => _rankup4;
            set => SetProperty(ref _rankup4, value);
        }

        int _rankup5;

        public int Rankup5 {
            get => _rankup5;
            set => SetProperty(ref _rankup5, value);
        }

        /// <summary>
        /// Each list property starts as an empty collection rather than null. GetFirstShop, the
        /// lookups and the follow loops can therefore run before any load without a null check.
        /// </summary>
        ObservableCollection<CShopCategory> _shopCategorys = new ObservableCollection<CShopCategory>(); 
        //////////////////////////////////////////////////////////////////////////////
        //
        // ショップカテゴリ
        //  店舗カテゴリーリストです。
        //
        /////////////////////////////////////////////////////////////////////////////////
        public ObservableCollection<CShopCategory> ShopCategorys {
            get => _shopCategorys;
            set => SetProperty(ref _shopCategorys, value);
        }

        /// <summary>
        /// UpdateApps replaces this collection rather than clearing it. Any view bound to the old
        /// instance keeps the old items until it rebinds through PropertyChanged.
        /// </summary>
        ObservableCollection<CServiceApp> _serviceApps = new ObservableCollection<CServiceApp> ();

        /// <summary>
        /// サービスアプリリスト
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<CServiceApp> ServiceApps {
            get => _serviceApps;
            set => SetProperty(ref _serviceApps, value);

        }

        ObservableCollection<CBlogTheme> _blogThemes = new ObservableCollection<CBlogTheme>();

        /// <summary>
        /// ブログテーマリスト
        /// </summary>
        public ObservableCollection<CBlogTheme> BlogThemes {
            get => _blogThemes;
            set => SetProperty(ref _blogThemes, value);
        }


        ObservableCollection<CSchema> _schemas = new ObservableCollection<CSchema>();

        /// <summary>
        /// サービススキーム
        /// </summary>
        public ObservableCollection<CSchema> Schemas {
            get => _schemas;
            set => SetProperty(ref _schemas, value);
        }



        ObservableCollection<CShopGroupForList> _shopGroups = new ObservableCollection<CShopGroupForList>();


        /// <summary>
        /// ショップグループリスト
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<CShopGroupForList> ShopGroups {
            get => _shopGroups;
            set => SetProperty(ref _shopGroups, value);

        }

        /// <summary>
        /// Cache for the ServiceApp getter; null means a lookup is still needed.
        /// </summary>
        CServiceApp _serviceApp;

        /// <summary>
        /// On a cache miss the getter scans ServiceApps in order and caches the first entry whose
        /// AppId equals the configured one. When nothing matches it returns a fresh empty
        /// CServiceApp and caches nothing, so each later read allocates again until a matching
        /// entry exists.
        /// </summary>
        public CServiceApp ServiceApp {
            get {
                if (_serviceApp == null) {
                    var config = new AppConfig ();
                    // The configured AppId is cast to int so it can be compared with the int AppId
                    // of each entry.
                    var appId = (int)config.AppId;
                    foreach (var serviceApp in ServiceApps) {
                        if (appId == serviceApp.AppId) {
                            _serviceApp = serviceApp;
                            break;
                        }
                    }
                }

                if (_serviceApp == null) {
                    return new CServiceApp ();
                }

                return _serviceApp;
            }
            // UpdateWithJson assigns null here, which makes the next read repeat the lookup
            // against the new ServiceApps.
            set => SetProperty (ref _serviceApp,value);
        }

        /// <summary>
        /// Both pass-through properties read ServiceApp, so when no app matches they reflect a new
        /// empty CServiceApp.
        /// </summary>
        public int ScreenStartNumber {
            get => ServiceApp.ScreenStartNumber;
        }

        public ObservableCollection<CScreen> Screens {
            get => ServiceApp.Screens;
        }

        /// <summary>
        /// Holds the time of the last load that succeeded; GetServiceDetail uses it to skip
        /// refetching.
        /// </summary>
        public System.DateTime? LastS3ConnentionTime { get; set; }

        
        public CServiceDetail () {}


        /// <summary>
        /// An empty or null filename returns Success without fetching. The method also returns
        /// Success without a request when a previous load succeeded and CfTimer.CalcTimerCount
        /// gives a value under 60. For example, a value of 59 skips the fetch and a value of 60
        /// fetches again.
        /// </summary>
        public async Task<Result> GetServiceDetail(string jsonFilename) { 
            if (string.IsNullOrEmpty(jsonFilename)) return Result.Success;

            if (LastS3ConnentionTime != null) {
                var diffTime = CfTimer.CalcTimerCount(System.DateTime.Now, (System.DateTime)LastS3ConnentionTime);
                if (diffTime < 60) return Result.Success;
            }
            var cfHttpClient = new CfHttpClientJsonServiceDetail();
            var result = await cfHttpClient.Get(jsonFilename).ConfigureAwait(false);
            // The response type is identified by its name. On an error the server's result is
            // returned, no property changes and the timestamp is not advanced, so the next call
            // fetches again.
            if (result.GetType().Name == "ErrResponce") return ((ErrResponce)result).result;

            var serviceDetailJson = (ServiceDetailJson)result;
            // The order matters: UpdateWithJson must rebuild ShopCategorys before
            // UpdateShopGroupForList reads it, or the groups would mirror the old categories.
            UpdateWithJson(serviceDetailJson);

            UpdateShopGroupForList();
            // Because the await uses ConfigureAwait(false), this code and the property
            // notifications it triggers may run off the calling thread.
            LastS3ConnentionTime = System.DateTime.Now;
            return Result.Success;
        }


        /// <summary>
        /// Copies every scalar field first, then replaces each collection with new objects built
        /// from the JSON. Clearing ServiceApp last drops the cached entry from the previous
        /// ServiceApps so that it is looked up again.
        /// </summary>
        void UpdateWithJson (ServiceDetailJson json)  {
            ServiceId  =  json.ServiceId;
            MainPointName = json.MainPointName;
            ServiceStatus = json.ServiceStatus;
            AppTypeForService = json.AppTypeForService;
            FollowMode = json.FollowMode;
            IsRankEnable = json.IsRankEnable;
            BannerImageFilename = json.BannerImageFilename;
            PointRule = json.PointRule;
            RankUnit = json.RankUnit;
            RankCount = json.RankCount;
            RankType = json.RankType;
            RankName1 = json.RankName1;
            RankName2 = json.RankName2;
            RankName3 = json.RankName3;
            RankName4 = json.RankName4;
            RankName5 = json.RankName5;
            Rankup2 = json.Rankup2;
            Rankup3 = json.Rankup3;
            Rankup4 = json.Rankup4;
            Rankup5 = json.Rankup5;

            UpdateShopCategorys(json.ShopCategorys);
            UpdateSchemes(json.Schemas);
            UpdateApps(json.Apps);
            UpdateBlogThemes(json.BlogThemes);

            ServiceApp = null;

        }

        /// <summary>
        /// Builds the new collection completely before assigning it. Bound views then get one
        /// property change instead of one per added category.
        /// </summary>
        void UpdateShopCategorys (List<ShopCategoryJson> detailShopCategorys) {
            var csc = new ObservableCollection<CShopCategory> ();
            foreach (var json in detailShopCategorys) {
                var csm = new CShopCategory ();
                csm.UpdateWithJson (json);
                csc.Add (csm);
            }
            ShopCategorys = csc;
        }

        /// <summary>
        /// サービススキームのリストを更新する
        /// </summary>
        /// <param name="detailSchemas"></param>
        void UpdateSchemes (List<SchemaJson> detailSchemas) {
            // A null schema list still yields an empty collection, so Schemas never becomes null
            // through this path.
            var css = new ObservableCollection<CSchema> ();

            if (detailSchemas != null) {
                foreach (var json in detailSchemas) {
                    var csm = new CSchema ();
                    csm.UpdateWithJson (json);
                    css.Add (csm);
                }
            }
            Schemas = css;
        }


        /// <summary>
        /// Adds one CServiceApp per JSON entry but fills only the entry whose AppId equals the
        /// configured AppId; the others stay default objects. For example, with AppId 3 and JSON
        /// ids 1 and 3, the result has two items and only the second is populated from JSON.
        /// </summary>
        void UpdateApps(List<AppJson> list) {

            var csas = new ObservableCollection<CServiceApp> ();
            var config = new AppConfig ();
            var appId = (int)config.AppId;
            foreach (var appElement in list) {
                var csa = new CServiceApp();
                if (appId == appElement.AppId) {
                    csa.UpdateWithJson(appElement);
                }
                csas.Add(csa);
            }
            ServiceApps = csas;
        }



        /// <summary>
        /// Builds the themes in JSON order and assigns them in one step.
        /// </summary>
        void UpdateBlogThemes (List<BlogThemeJson> list) {
            var bts = new ObservableCollection<CBlogTheme> ();
            foreach (var json in list) {
                var bt = new CBlogTheme ();
                bt.UpdateWithJson (json);
                bts.Add (bt);
            }
            BlogThemes = bts;
        }


        /// <summary>
        /// Creates one group per category, in category order, named after the category. Only the
        /// group at index 0 gets IsFirstGroup. For example, categories A with two shops and B with
        /// none give two groups: A is marked first and holds two shops, B is empty.
        /// </summary>
        void  UpdateShopGroupForList () {
            var shopGroups = new ObservableCollection<CShopGroupForList> ();

            var cscCount = ShopCategorys.Count;
            for (int i = 0; i < cscCount; i++) {
                var csc = ShopCategorys [i];
                bool isFirstGroup = false;
                if (i == 0) isFirstGroup = true;

                var shopGroup = new CShopGroupForList () { ShopCategory = csc, GroupName = csc.ShopCategoryName, IsFirstGroup = isFirstGroup };
                var shopCount = csc.Shops.Count;
                for (int j = 0; j < shopCount; j++) {
                    // The group holds the same CShop instances as the category. A follow flag set
                    // through ShopGroups is therefore visible through ShopCategorys too.
                    shopGroup.Add (csc.Shops [j]);
                }
                shopGroups.Add (shopGroup);
            }
            ShopGroups = shopGroups;
        }



        /// <summary>
        ///  画面サイズの変更に応じて画像を更新する
        /// </summary>
        /// <param name="displayWidth"></param>
        /// <returns></returns>
        public async Task UpdateHomeImagesAsync (double displayWidth) {

            // Resizes the images one at a time in list order, waiting for each before starting the
            // next.
            foreach (var homeImage in ServiceApp.HomeImages) {
                await homeImage.UpdateImageAsync (displayWidth);
            }
        }




        /// <summary>
        /// カルーセル画像を更新する
        /// </summary>

        public async Task UpdateCarouselImagesAsync () {
            // Refreshes the carousel images one after another, using whatever app entry ServiceApp
            // resolves to at call time.
            foreach (var carouselImage in ServiceApp.CarouselImages) {
                await carouselImage.UpdateImageAsync ();
            }
        }



        /// <summary>
        /// 最初のショップカテゴリの最初のショップ
        /// </summary>
        /// <returns></returns>
        public CShop GetFirstShop () {

            // Only looks at the first category. If that category has no shops, a default CShop is
            // returned even when later categories have shops, so the caller never receives null.
            if (this.ShopCategorys.Count > 0 && this.ShopCategorys[0].Shops.Count > 0) {
                return this.ShopCategorys[0].Shops[0];
            }
            return new CShop ();
        }

        /// <summary>
        /// Searches categories and then their shops in order and returns the first shop with the
        /// id. When no shop matches it returns a new default CShop instead of null.
        /// </summary>
        public CShop GetFirstShopWithShopId (int shopId) {

            foreach (var category in ShopCategorys) {
                foreach (var shop in category.Shops) {
                    if (shop.ShopId == shopId) {
                        return shop;
                    }
                }
            }
            return new CShop ();
        }


        /// <summary>
        /// ショップカテゴリのフォローを取得する
        /// </summary>
        /// <returns></returns>
        public async Task<Result> GetFollowCategories () {
            // Fetches the follow state for this service's categories. For each returned id, the
            // IsFollow value is copied onto the first group whose category has that id.
            var cfHttpClient = new CfHttpClientCategories ();
            cfHttpClient.GetParameter.ServiceId = ServiceId;
            var result = await cfHttpClient.Get().ConfigureAwait (false);
            if (result.GetType ().Name == "ErrResponce") return ((ErrResponce)result).result;

            var cCategoriesGetResList = (List<CCategoriesGetRes>)result;


            for (int i = 0; i < cCategoriesGetResList.Count; i++) {
                var cCategoriesGetRes = cCategoriesGetResList[i];
                var shopCategoryId = cCategoriesGetRes.ShopCategoryId;
                var isFollow = cCategoriesGetRes.IsFollow;

                // An id with no matching group is ignored. Categories absent from the response
                // keep their previous IsFollow value.
                foreach (var shopGroup in ShopGroups) {
                    if (shopGroup.ShopCategory.ShopCategoryId == shopCategoryId) {
                        shopGroup.ShopCategory.IsFollow = isFollow;
                        break;
                    }
                }
            }

            return Result.Success;
        }


        /// <summary>
        /// フォローしているショップカテゴリだけを、サーバに送る
        /// </summary>
        /// <returns></returns>
        public async Task<Result> PutFollowCategories () {

            var shopCategoryIds = new List<int>();
            foreach (var shopGroup in ShopGroups) {
                // Only categories whose flag equals Flg.On are included. The request always
                // carries the full set of followed ids, and the list is empty when none are
                // followed.
                if (shopGroup.ShopCategory.IsFollow == (int) Flg.On) {
                shopCategoryIds.Add (shopGroup.ShopCategory.ShopCategoryId);
                }
            }
            var cfHttpClient = new CfHttpClientCategories ();
            cfHttpClient.PutParameter.ServiceId = ServiceId;
            cfHttpClient.PutParameter.ShopCategoryIds = shopCategoryIds;
            var result = await cfHttpClient.Put().ConfigureAwait (false);
            if (result.GetType ().Name == "ErrResponce") return ((ErrResponce)result).result;

            return Result.Success;

        }

        /// <summary>
        /// ショップのフォローを取得する
        /// </summary>
        /// <returns></returns>
        public async Task<Result> GetFollowShops () {
            // Fetches per-shop follow state and copies it onto every matching shop across all
            // groups.
            var cfHttpClient = new CfHttpClientShops ();
            cfHttpClient.GetParameter.ServiceId = ServiceId;
            var result = await cfHttpClient.Get().ConfigureAwait (false);
            if (result.GetType ().Name == "ErrResponce") return ((ErrResponce)result).result;

            var cShopsGetResList = (List<CShopsGetRes>)result;

            for (int i = 0; i < cShopsGetResList.Count; i++) {
                var cShopsGetRes = cShopsGetResList[i];
                var shopId = cShopsGetRes.ShopId;
                var isFollow = cShopsGetRes.IsFollow;

                foreach (var shopGroup in ShopGroups) {
                    foreach (var shop in shopGroup) {
                        if (shop.ShopId == shopId) {
                            shop.IsFollow = isFollow;
                            // This break only leaves the current group's shop loop, so the search
                            // continues in the remaining groups for the same id.
                            break;
                        }
                    }
                }
            }
            return Result.Success;
        }


        /// <summary>
        /// フォローしているショップだけを、サーバに送る
        /// </summary>
        /// <returns></returns>
        public async Task<Result> PutFollowShops () {
            // Collects the ids of shops whose IsFollow equals Flg.On, group by group. A shop that
            // sits in two groups is added once for each group.
            var shopIds = new List<int>();

            foreach (var shopGroup in ShopGroups) {
                foreach (var shop in shopGroup) {
                    if (shop.IsFollow == (int) Flg.On) {
                    shopIds.Add (shop.ShopId);
                    }
                }
            }
            var cfHttpClient = new CfHttpClientShops ();
            cfHttpClient.PutParameter.ServiceId = ServiceId;
            cfHttpClient.PutParameter.ShopIds = shopIds;
            var result = await cfHttpClient.Put().ConfigureAwait (false);
            // As in the other calls, an error response returns its result, and nothing local
            // changes in either case.
            if (result.GetType ().Name == "ErrResponce") return ((ErrResponce)result).result;
        
            return Result.Success;

        }

    }
    /// <summary>
    /// Pairs two photos, slots 0 and 1, each with an index string, an image source and a height.
    /// There is no logic here, only settable properties.
    /// </summary>
    public class PairPhoto {
        public string Index0 { get; set; }

        public ImageSource Source0 { get; set; }
        public double H0 { get; set; }

        public string Index1 { get; set; }

        public ImageSource Source1 { get; set; }
        public double H1 { get; set; }

    }

}
