// Stands in for the app's server (main API, S3 file store, goods, tracking and YouTube APIs):
// the in-memory store it answers from, seeded from seed.json. Records reuse the FenmeTra DTOs
// where one exists, so the shapes the app reads cannot drift.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenmeTra;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MideVo.ApiServer
{
    //---------------
    // records
    //---------------
    /// <summary>X-App-Key → the kind of app; a special app's members join SpecialServiceId.</summary>
    public class AppRec
    {
        public string AppKey;
        public int AppType, SpecialServiceId;
    }

    public class Shop
    {
        public int ShopId, ShopImageWidth = 600, ShopImageHeight = 400, ZoomLevel = 16;
        public string ShopName = "", ShortShopName = "", ShopInfo1 = "", ShopInfo2 = "", ShopInfo3 = "", ShopImageFilename = "",
            Address = "", Access = "", InnerMapFilename = "", Tel = "", BusinessHours = "", Holiday = "", HpUri = "", ShopMessage = "";
        public double Latitude, Longitude, CenterLatitude, CenterLongitude;
        public JArray ShopImages = new JArray();
    }

    public class ShopCategory
    {
        public int ShopCategoryId;
        public string ShopCategoryName = "";
        public List<Shop> Shops = new List<Shop>();
    }

    /// <summary>The service as GET /c/Services/ and its S3 detail JSON (ServiceDetailJson) show it.</summary>
    public class Service
    {
        public int ServiceId, ServiceStatus = 105, AppTypeForService = 1, FollowMode, IsRankEnable, RankUnit, RankCount, RankType, Rankup2, Rankup3, Rankup4, Rankup5;
        public string ServiceName = "", ShortName = "", CatchCopy = "", LogoImageFilename = "", BannerImageFilename = "", MainPointName = "", PointRule = "",
            RankName1 = "", RankName2 = "", RankName3 = "", RankName4 = "", RankName5 = "";
        public string JsonFilename => "service" + ServiceId + ".json";
        public List<string> ServiceBarcodes = new List<string>();
        public List<ShopCategory> ShopCategorys = new List<ShopCategory>();
        public JArray Schemas, Apps = new JArray(), BlogThemes = new JArray();
    }

    /// <summary>A physical member card; UserNumber is the app user it was moved to.</summary>
    public class Card
    {
        public string CardBarcode, Pin = "", UserNumber = "";
        public int ServiceId;
    }

    /// <summary>An app user. The PUT /c/User/ body fills the inherited fields; V1Password is the mail sign-in password;
    /// CardChecked is the card last found with its PIN (POST /c/Service/), which a registration then takes over;
    /// ServiceChecked the service last opened (GET /c/Services/{id}/), which a registration from the standard app joins.</summary>
    public class User : CUserPutParam
    {
        public string UserNumber, Pin, Token = "", ResetCode = "", V1CardSecret = "", CardChecked = "";
        public DeviceType DeviceType;
        public int IsFromV1, V1CardKey, ServiceChecked;
        public bool Deleted;
    }

    /// <summary>A user's membership of one service, with its profile (the inherited fields), follows, coupon uses, points and purchases.</summary>
    public class Member : CMemberGetRes
    {
        public int ServiceId, RegisterStatus, RegMode, IsPush;
        public string UserNumber, MemberNumber = "", SpPassword = "", Option1 = "", Option2 = "";
        public bool Withdrawn;
        public List<int> ShopIds = new List<int>(), CategoryIds = new List<int>();
        public List<CCouponUseRes> CouponUses = new List<CCouponUseRes>();
        public CBalanceRes Balance;
        public List<CHistoriesGetRes> Histories = new List<CHistoriesGetRes>();
        public List<CDorrenorPurchase> Purchases = new List<CDorrenorPurchase>();
        public List<DorrenorECSalesList> EcOrders = new List<DorrenorECSalesList>();
    }

    /// <summary>A legacy (V1) account with its profile; MigratedBy is the user whose membership took it over.</summary>
    public class V1Account : COkV1AuthPostRes
    {
        public string CardNumber = "", Password = "", CardSecret = "", MigratedBy = "", ResetCode = "";
        public int CardKey, ServiceId;
    }

    /// <summary>A news or coupon article: its list fields, and the rest of what its S3 JSON holds.</summary>
    public class Article : CArticleRes
    {
        public int ServiceId, ShopId, ShopCategoryId, ArticleTargetType, ArticleRange, IsUseButton, BarcodeType;
        public bool IsCoupon;
        public string Body = "", WebUrl = "", WebEyeCatchUrl = "", CouponDesc = "", HowToUse = "", CautionText = "", CouponbText2 = "",
            CouponbPosCode = "", CouponbEcCode = "", CouponbCond = "", ShopName = "", ShopInfo1 = "", ShopInfo2 = "", ShopInfo3 = "",
            LogoImageFilename = "", BannerImageFilename = "", ServiceNameAndShopName = "";
    }

    public class Popup : CPopupGetRes
    {
        public int ServiceId;
    }

    public class Blog : CBlogGetIdRes
    {
        public int ServiceId;
    }

    public class Goods
    {
        public string Jan;
        public CLorlezoGoodsRes Item;
    }

    public class Playlist
    {
        public string Id, ChannelId, Title;
        public DateTime PublishedAt;
        public List<Video> Items = new List<Video>();
    }

    public class Video
    {
        public string VideoId, Title;
    }

    public class OneTimeBarcode
    {
        public string Barcode, MemberNumber;
        public int ServiceId, ArticleId;
        public DateTime ExpireAt;
    }

    //---------------
    // store
    //---------------
    public class Store
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Utc };

        // seeded
        public List<AppRec> Apps = new List<AppRec>();
        public List<Service> Services = new List<Service>();
        public List<Card> Cards = new List<Card>();
        public List<User> Users = new List<User>();
        public List<Member> Members = new List<Member>();
        public List<V1Account> V1Accounts = new List<V1Account>();
        public List<Article> Articles = new List<Article>();
        public List<Popup> Popups = new List<Popup>();
        public List<Blog> Blogs = new List<Blog>();
        public List<Goods> Goods = new List<Goods>();
        public List<Playlist> Playlists = new List<Playlist>();
        public Dictionary<string, string> WebPages = new Dictionary<string, string>();
        // kept while running
        public Dictionary<string, string> Tokens = new Dictionary<string, string>();    // token → UserNumber (old tokens stay, to answer OtherLogin)
        public List<OneTimeBarcode> Barcodes = new List<OneTimeBarcode>();
        public List<JObject> TrackingEvents = new List<JObject>();

        private readonly Random random = new Random();
        [JsonIgnore] public string StatePath;     // where Save writes the store (null: nowhere)

        public static Store Load(string path)
        {
            var s = JsonConvert.DeserializeObject<Store>(File.ReadAllText(path), Settings);
            foreach (var shop in s.Services.SelectMany(v => v.ShopCategorys).SelectMany(c => c.Shops))
            {
                if (shop.CenterLatitude == 0 && shop.CenterLongitude == 0)
                {
                    shop.CenterLatitude = shop.Latitude;
                    shop.CenterLongitude = shop.Longitude;
                }
            }
            // 記事: ファイル名・範囲・店舗とサービスの表示項目をストアから埋める
            foreach (var a in s.Articles)
            {
                var svc = s.Service(a.ServiceId);
                var shop = s.Shop(a.ShopId);
                a.ArticleFilename = "article" + a.ArticleId + ".json";
                a.ArticleRange = (int)(a.ShopId > 0 ? FenmeTra.ArticleRange.Shop : a.ShopCategoryId > 0 ? FenmeTra.ArticleRange.ShopCategory : FenmeTra.ArticleRange.Service);
                a.LogoImageFilename = svc.LogoImageFilename;
                a.BannerImageFilename = svc.BannerImageFilename;
                a.ShopName = shop?.ShopName ?? "";
                a.ShopInfo1 = shop?.ShopInfo1 ?? "";
                a.ShopInfo2 = shop?.ShopInfo2 ?? "";
                a.ShopInfo3 = shop?.ShopInfo3 ?? "";
                a.ServiceNameAndShopName = svc.ServiceName + (shop == null ? "" : " " + shop.ShopName);
            }
            foreach (var b in s.Blogs)
            {
                b.ShopName = s.Shop(b.ShopId)?.ShopName ?? "";
            }
            // The seed gives only the values it needs; the DTOs' other texts go out as "" rather than null.
            Blank<CMemberGetRes>(s.Members);
            Blank<CArticleRes>(s.Articles);
            Blank<CBlogGetIdRes>(s.Blogs);
            Blank<CLorlezoGoodsRes>(s.Goods.Select(g => g.Item));
            Blank<CDorrenorPurchase>(s.Members.SelectMany(m => m.Purchases));
            Blank<CDorrenorPurchaseDetail>(s.Members.SelectMany(m => m.Purchases).SelectMany(p => p.PurchaseDetails));
            Blank<DorrenorECSalesList>(s.Members.SelectMany(m => m.EcOrders));
            Blank<DorrenorECSalesListDetail>(s.Members.SelectMany(m => m.EcOrders).SelectMany(o => o.detail));
            return s;
        }

        /// <summary>Writes the whole store to StatePath, which Load then reads as it reads seed.json.</summary>
        public void Save()
        {
            if (StatePath != null)
            {
                File.WriteAllText(StatePath + ".tmp", JsonConvert.SerializeObject(this, Settings));
                File.Move(StatePath + ".tmp", StatePath, true);
            }
        }

        private static void Blank<T>(IEnumerable<T> records)
        {
            var texts = typeof(T).GetProperties().Where(p => p.PropertyType == typeof(string) && p.CanWrite).ToList();
            foreach (var r in records)
            {
                texts.Where(p => p.GetValue(r) == null).ToList().ForEach(p => p.SetValue(r, ""));
            }
        }

        //---------------
        // look-ups
        //---------------
        public Service Service(int id) => Services.Find(v => v.ServiceId == id);
        public IEnumerable<Shop> ShopsOf(int serviceId) => Service(serviceId)?.ShopCategorys.SelectMany(c => c.Shops) ?? Enumerable.Empty<Shop>();
        public Shop Shop(int id) => Services.SelectMany(v => v.ShopCategorys).SelectMany(c => c.Shops).FirstOrDefault(sh => sh.ShopId == id);
        public ShopCategory CategoryOfShop(int shopId) => Services.SelectMany(v => v.ShopCategorys).FirstOrDefault(c => c.Shops.Any(sh => sh.ShopId == shopId));
        public User User(string userNumber) => Users.Find(u => u.UserNumber == userNumber && !u.Deleted);
        public Member Member(User u, int serviceId) => Members.Find(m => m.UserNumber == u.UserNumber && m.ServiceId == serviceId && !m.Withdrawn);

        /// <summary>The user with this mail address, also found through a membership's mail address.</summary>
        public User UserByMail(string mail)
        {
            if (string.IsNullOrEmpty(mail))
            {
                return null;
            }
            return Users.Find(u => !u.Deleted && SameMail(u.MailAddress, mail))
                ?? Members.Where(m => !m.Withdrawn && SameMail(m.MailAddress, mail)).Select(m => User(m.UserNumber)).FirstOrDefault(u => u != null);
        }

        public static bool SameMail(string a, string b) => !string.IsNullOrEmpty(a) && string.Equals(a.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

        /// <summary>The V1 account that these credentials open (mode: RegMode 3 mail + password, 4 card number + password, 5 card key + secret).</summary>
        public V1Account V1(RegMode mode, string id, string secret)
        {
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(secret))
            {
                return null;
            }
            return V1Accounts.Find(v =>
                mode == RegMode.RegByMigrationMailPass ? SameMail(v.MailAddress, id) && v.Password == secret
                : mode == RegMode.RegByMigrationCardNumPass ? v.CardNumber == id.Trim() && v.Password == secret
                : mode == RegMode.RegByMigrationCardKeySecret && v.CardKey.ToString() == id.Trim() && v.CardSecret == secret);
        }

        //---------------
        // numbers and tokens
        //---------------
        public string Digits(int n) => string.Concat(Enumerable.Range(0, n).Select(_ => (char)('0' + random.Next(10))));

        public string NewUserNumber() => ((Users.Select(u => long.TryParse(u.UserNumber, out var n) ? n : 0).DefaultIfEmpty(100000000000).Max()) + 1).ToString("D12");

        /// <summary>16 digits: "6", the service id in 3 digits, then a running number.</summary>
        public string NewMemberNumber(int serviceId)
        {
            for (long n = Members.Count + 1; ; n++)
            {
                string number = "6" + serviceId.ToString("D3") + n.ToString("D12");
                if (!Members.Any(m => m.MemberNumber == number) && !Cards.Any(c => c.CardBarcode == number))
                {
                    return number;
                }
            }
        }

        /// <summary>Issues the user's one live token; the one before it then answers OtherLogin.</summary>
        public string SignIn(User u)
        {
            u.Token = Guid.NewGuid().ToString("N");
            Tokens[u.Token] = u.UserNumber;
            return u.Token;
        }
    }
}
