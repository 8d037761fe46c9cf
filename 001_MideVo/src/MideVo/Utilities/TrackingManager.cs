/*
 * Builds analytics records for screen views and user events and posts them to a tracking endpoint.
 * One TrackingManager holds a brand flag, the member number and a boot type. SendTrackingInfo
 * turns a TrackingInfo into a brand-prefixed screen name, an event category and an action label.
 * It copies them into a CLorlezoTrackingParam and queues the HTTP post on the main thread. Labels
 * come from the Japanese constants below, found either from a ScreenType or from a name the caller
 * passes. The two BlogArticleClass helpers map an article class to a ScreenType and to a
 * detail-screen label, and the boot type is reset to "other" after every send.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FenmeTra;
using Xamarin.Forms;

namespace MideVo.Utilities
{
    public class TrackingManager
    {
        /// <summary>
        /// Screen labels sent to the server. Many values repeat across the two brands; the brand is
        /// told apart only by the prefix chosen from IsAppLorrotix, not by which constant is used.
        /// </summary>
        public static readonly string ServiceMember = "会員証";
        public static readonly string WebOnlineShop = "オンラインショップ";

        public static readonly string LorlezoHome = "ホーム";
        public static readonly string LorlezoNotice = "お知らせ";
        public static readonly string LorlezoCreate = "手作りブログ";
        public static readonly string LorlezoItem = "アイテム";
        public static readonly string LorlezoCoupon = "クーポン";
        public static readonly string LorlezoFavorite = "お気に入り";
        public static readonly string LorlezoProductBarcodeRead = "バーコード検索";
        public static readonly string LorlezoOfficialBlog = "オフィシャルブログ";
        public static readonly string LorlezoNews = "ニュース";
        public static readonly string LorlezoOfficialTwitter = "Twitter（公式）";
        public static readonly string LorlezoCosplayTwitter = "Twitter（コスプレ）";
        public static readonly string LorlezoInstagram = "Instagram";
        public static readonly string LorlezoFacebook = "Facebook";
        public static readonly string LorlezoYouTube = "YouTube";
        public static readonly string LorlezoShopList = "店舗一覧";
        public static readonly string LorlezoLargeOrder = "大口注文";
        public static readonly string LorlezoShoppingGuide = "買い物ガイド";
        public static readonly string LorlezoBtHandicraft = "ブランドトップ（手芸）";
        public static readonly string LorlezoBtLingerie = "ブランドトップ（下着）";
        public static readonly string LorlezoCompanyProfile = "会社概要";
        public static readonly string LorlezoRecruit = "採用情報";
        public static readonly string LorlezoHowToUse = "アプリの使い方";
        public static readonly string LorlezoTermsOfApp = "アプリの利用規約";
        public static readonly string LorlezoPrivacyPolicy = "プライバシーポリシー";
        public static readonly string LorlezoContactUs = "お問い合わせ";
        public static readonly string LorlezoVersionInfo = "バージョン情報";

        public static readonly string LorrotixHome = "ホーム";
        public static readonly string LorrotixCollection = "コレクション";
        public static readonly string LorrotixLab = "ラボ";
        public static readonly string LorrotixNotice = "お知らせ";
        public static readonly string LorrotixCoupon = "クーポン";
        public static readonly string LorrotixFavorite = "お気に入り";
        public static readonly string LorrotixOfficialBlog = "オフィシャルブログ";
        public static readonly string LorrotixNews = "ニュース";
        public static readonly string LorrotixWeeklyRanking = "ウィークリーランキング";
        public static readonly string LorrotixPrivateChart = "プライベートカルテ";
        public static readonly string LorrotixInstagram = "Instagram";
        public static readonly string LorrotixFacebook = "Facebook";
        public static readonly string LorrotixGlamorByAnteTwitter = "Twitter（グラマーbyアンテ）";
        public static readonly string LorrotixGlamorByAnteLine = "LINE@（グラマーbyアンテ）";
        public static readonly string LorrotixSizeList = "サイズ一覧";
        public static readonly string LorrotixHowToAttach = "正しい付け方";
        public static readonly string LorrotixMaintenance = "お手入れについて";
        public static readonly string LorrotixHowToMeasure = "正しいサイズの測り方";
        public static readonly string LorrotixItemGuide = "アイテムガイド";
        public static readonly string LorrotixShopList = "店舗一覧";
        public static readonly string LorrotixBtHandicraft = "ブランドトップ（手芸）";
        public static readonly string LorrotixBtLingerie = "ブランドトップ（下着）";
        public static readonly string LorrotixCompanyProfile = "会社概要";
        public static readonly string LorrotixRecruit = "採用情報";
        public static readonly string LorrotixHowToUse = "アプリの使い方";
        public static readonly string LorrotixTermsOfApp = "アプリの利用規約";
        public static readonly string LorrotixPrivacyPolicy = "プライバシーポリシー";
        public static readonly string LorrotixContactUs = "お問い合わせ";
        public static readonly string LorrotixVersionInfo = "バージョン情報";
        public static readonly string LorrotixProductBarcodeRead = "バーコード検索";

        /// <summary>
        /// Labels whose names begin with Other have no case in GetScreenNameFromScreenType, so a
        /// ScreenType never resolves to them. They reach a record only when a caller passes one as
        /// the screen name, or when a method in this class uses the constant directly.
        /// </summary>
        public static readonly string OtherFirst = "初回起動画面";
        public static readonly string OtherMember100 = "会員証（未ログイン）";
        public static readonly string OtherMember200 = "会員証（V1ログイン済み）";
        public static readonly string OtherMember300 = "会員証（V2移行手続き選択）";
        public static readonly string OtherMember301 = "会員証（V2移行手続き.カード会員認証）";
        public static readonly string OtherMember302 = "会員証（V2移行手続き.モバイル会員認証）";
        public static readonly string OtherMember303 = "会員証（V2移行手続き.アプリ会員認証）";
        public static readonly string OtherMember400 = "会員証（V2ログイン）";
        public static readonly string OtherMember500 = "会員情報入力";
        public static readonly string OtherMember501 = "会員情報の設定";
        public static readonly string OtherMember502 = "会員情報入力確認";
        public static readonly string OtherTerm = "規約";

        public static readonly string OtherReminder00 = "パスワードを忘れた場合";
        public static readonly string OtherReminder01 = "パスワードを忘れた場合（メール送信後）";

        public static readonly string OtherCouponDetail = "クーポン詳細";
        public static readonly string OtherNoticeDetail = "お知らせ詳細";
        public static readonly string OtherNewsDetail = "ニュース詳細";
        public static readonly string OthereOfficialBlogDetail = "オフィシャルブログ詳細";
        public static readonly string OtherPopup00 = "ポップアップ（画像タイプ）";
        public static readonly string OtherPopup01 = "ポップアップ（判定期間警告）";
        public static readonly string OtherPointDetail = "ポイント内訳";
        public static readonly string OtherPointHistory = "ポイント履歴";
        public static readonly string OtherPurchaseHistory00 = "購入履歴";

        public static readonly string OtherCreate00 = "手作りブログ";
        public static readonly string OtherCreate01 = "ワークショップ";
        public static readonly string OtherCreate02 = "Lorlezoチャンネル";
        public static readonly string OtherCreate03 = "手作りの教科書";
        public static readonly string OtherCreateDetail = "手作りブログ詳細";

        /// <summary>
        /// The first three labels here become event categories in SendTrackingInfo, with the "手芸:"
        /// prefix added, for the matching store article classes. The three detail labels are what
        /// GetScreenNameWithBlogArticleClass returns for those same classes.
        /// </summary>
        public static readonly string OtherItem00 = "新宿本店";
        public static readonly string OtherItem01 = "町田店";
        public static readonly string OtherItem02 = "バイヤーセレクト";
        public static readonly string OtherItem03 = "オンラインショップ新着";
        public static readonly string OtherItemDetail00 = "新宿本店詳細";
        public static readonly string OtherItemDetail01 = "町田店詳細";
        public static readonly string OtherItemDetail02 = "バイヤーセレクト詳細";

        public static readonly string OtherLabDetail = "ラボ詳細";
        public static readonly string OtherCollectionDetail = "コレクション詳細";

        public static readonly string OtherMemberWithdraw = "退会";

        public static readonly string OtherWebSite00 = "規約";
        public static readonly string OtherWebSite01 = "フォームでの問い合わせ";
        public static readonly string OtherWebSite03 = "よくあるご質問";
        public static readonly string OtherWebSite04 = "アプリの使い方";
        public static readonly string OtherWebSite05 = "オンラインショップをご利用のお客様はこちら";

        public static readonly string OtherWebSite09 = "";

        /// <summary>
        /// Set only by the constructor. It picks the brand prefix, "下着:" when true and "手芸:" when
        /// false, in both GetTrackingScreenName and GetTrackingEventCategoryName.
        /// </summary>
        private bool IsAppLorrotix { get; set; } = false;

        /// <summary>
        /// These public properties hold the last values SendTrackingInfo computed. Each send
        /// overwrites them, so reading them between sends shows the previous record. InternalType
        /// and EventDateTime are not assigned in this class; the send uses a local variable and the
        /// current time instead.
        /// </summary>
        public string InternalType { get; set; }

        public string EventDateTime { get; set; }

        public string ScreenName { get; set; }

        public string LoginUserId { get; set; }

        public string BootType { get; set; }

        public string EventCategory { get; set; }

        public string EventActionName { get; set; }

        public string EventValue { get; set; }

        public IDictionary<string, string> EventMap { get; set; }

        /// <summary>
        /// LoginUserId is stored as given and is sent unchanged as loginUserId on every record
        /// until UpdateMemberNumber replaces it. The boot type starts as "other", the value
        /// SendTrackingInfo tests before promoting it to "boot".
        /// </summary>
        public TrackingManager(bool isAppLorrotix, string MemberNumber)
        {
            IsAppLorrotix = isAppLorrotix;
            LoginUserId = MemberNumber;
            BootType = GetTrackingBootType(TrackingBootType.Other);
        }

        /// <summary>
        /// The value lasts for one send only, because SendTrackingInfo resets BootType to "other"
        /// at its end. For example, ChangeBootType(Push) followed by two sends gives "push" on the
        /// first record and "other" on the second, unless the platform then reports IsAppBoot.
        /// </summary>
        public void ChangeBootType(TrackingBootType bootType)
        {
            BootType = GetTrackingBootType(bootType);
        }

        /// <summary>
        /// Affects only records built after this call. Records already queued keep the member
        /// number copied into their parameter object.
        /// </summary>
        public void UpdateMemberNumber(string MemberNumber)
        {
            LoginUserId = MemberNumber;
        }

        public void SendTrackingInfo(TrackingInfo trackingInfo)
        {
            // The platform service is fetched on every call through the Xamarin.Forms
            // DependencyService rather than cached.
            var platformService = DependencyService.Get<IPlatformService>();
            // Promotion happens only when no other boot type was set. If ChangeBootType(Scheme)
            // ran first, BootType is "scheme", the check fails, and "scheme" is sent even though
            // IsAppBoot is true.
            if(platformService.IsAppBoot && BootType == GetTrackingBootType(TrackingBootType.Other))
            {
                BootType = GetTrackingBootType(TrackingBootType.Boot);
            }
            // A non-empty trackingInfo.ScreenName takes precedence over trackingInfo.ScreenType,
            // so detail screens can report a label from the Other constants.
            ScreenName = GetTrackingScreenName(trackingInfo.ScreenType, trackingInfo.ScreenName);

            // "screenview" or "event" is sent as internalType, and the server tells the two record
            // kinds apart by it.
            var internalType = "screenview";

            // A screen view clears all four event fields. Without this, category, action, value
            // and map from an earlier event call would still sit in the properties and be copied
            // into the screen-view record.
            if (trackingInfo.EventAction == TrackingEventAction.ScreenView)
            {
                EventCategory = null;
                EventActionName = null;
                EventValue = null;
                EventMap = null;
            }
            else
            {
                internalType = "event";
                // The category uses the opposite precedence to the screen name: ScreenType wins
                // whenever it is set, and the passed name is used only when it is null. For
                // example, with IsAppLorrotix false, ScreenType LorlezoItem and ScreenName
                // "新宿本店詳細", the screen is "手芸:新宿本店詳細" and the category starts as "手芸:アイテム".
                EventCategory = GetTrackingEventCategoryName(trackingInfo.ScreenType, trackingInfo.ScreenName);

                // These three store article classes always get the handicraft prefix, whatever
                // IsAppLorrotix says, and any other class keeps the category set above.
                if (trackingInfo.BlogArticleClass !=null)
                {
                    // Continuing that example with article class MainStoreShinjuku, the category
                    // becomes "手芸:新宿本店". This happens even when IsAppLorrotix is true.
                    if(trackingInfo.BlogArticleClass == BlogArticleClass.MainStoreShinjuku)
                    {
                        EventCategory = "手芸:"+OtherItem00;
                    }
                    else if(trackingInfo.BlogArticleClass == BlogArticleClass.MainStoreMachida)
                    {
                        EventCategory = "手芸:" + OtherItem01;
                    }
                    else if(trackingInfo.BlogArticleClass == BlogArticleClass.ItemBuyerSelect)
                    {
                        EventCategory = "手芸:" + OtherItem02;
                    }
                }

                // Runs after the article-class override, so the three member actions replace any
                // category, including a store one, with the fixed "会員操作". That value carries no
                // brand prefix. The other listed actions keep the category and set only the action
                // label.
                switch (trackingInfo.EventAction)
                {
                case TrackingEventAction.MemberAdd:
                    EventCategory = "会員操作";
                    EventActionName = "会員登録";
                    break;
                case TrackingEventAction.MemberEdit:
                    EventCategory = "会員操作";
                    EventActionName = "会員属性変更";
                    break;
                case TrackingEventAction.MemberWithdraw:
                    EventCategory = "会員操作";
                    EventActionName = "退会";
                    break;
                case TrackingEventAction.ContentView:
                    EventActionName = "コンテンツ表示";
                    break;
                case TrackingEventAction.ContentFavoriteOn:
                    EventActionName = "コンテンツお気に入り登録";
                    break;
                case TrackingEventAction.ContentFavoriteOff:
                    EventActionName = "コンテンツお気に入り解除";
                    break;
                case TrackingEventAction.OpenOnWebView:
                    EventActionName = "アプリ内ブラウザ表示";
                    break;
                case TrackingEventAction.OpenOnBrowser:
                    EventActionName = "外部ブラウザ表示";
                    break;
                case TrackingEventAction.GoodsBarcodeDidRead:
                    EventActionName = "商品バーコード読取";
                    break;
                case TrackingEventAction.GoodsFavoriteOn:
                    EventActionName = "商品お気に入り登録";
                    break;
                case TrackingEventAction.GoodsFavoriteOff:
                    EventActionName = "商品お気に入り解除";
                    break;
                default:
                    break;
                }

                // Both are taken from trackingInfo as given, so a null value or map is sent as
                // null. The map is the caller's dictionary reference and is not copied.
                EventValue = trackingInfo.EventValue;
                EventMap = trackingInfo.EventMap;
            }

            // Every field is filled from the current values before the post is queued. The
            // BootType reset at the end of this method therefore cannot change what this record
            // sends.
            var trackingParam = new CLorlezoTrackingParam();
            trackingParam.internalType = internalType;
            // The "o" round-trip format of a UTC DateTime gives an ISO 8601 timestamp ending in
            // "Z". The timestamp is taken when the record is built, not when the post runs.
            trackingParam.eventDateTime = DateTime.UtcNow.ToString("o");
            trackingParam.screenName = ScreenName;
            trackingParam.loginUserId = LoginUserId;
            trackingParam.bootType = BootType;
            trackingParam.eventCategory = EventCategory;
            trackingParam.eventActionName = EventActionName;
            trackingParam.eventValue = EventValue;
            trackingParam.eventMap = EventMap;

            // Each call posts a one-element trackings list. The lambda is only queued on the main
            // thread, so SendTrackingInfo returns before the request starts. The caller cannot
            // await the post or see whether it succeeded.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await new CfHttpClientLorlezoTracking
                {
                    Parameter = {
                        trackings = { trackingParam }
                    }
                }.Post().ConfigureAwait(false);
            });

            // This makes any boot type other than "other" apply to exactly one record. The next
            // send starts from "other" again and can be promoted to "boot" only through the
            // IsAppBoot check.
            BootType = GetTrackingBootType(TrackingBootType.Other);
        }

        /// <summary>
        /// Maps each enum member to its lowercase wire string. An enum value outside the four cases
        /// keeps the initial "other", so the method never returns null.
        /// </summary>
        public string GetTrackingBootType(TrackingBootType bootType)
        {
            var result = "other";
            switch (bootType)
            {
            case TrackingBootType.Boot:
                result = "boot";
                break;
            case TrackingBootType.Push:
                result = "push";
                break;
            case TrackingBootType.Scheme:
                result = "scheme";
                break;
            case TrackingBootType.Other:
                result = "other";
                break;
            }
            return result;
        }

        /// <summary>
        /// A non-empty otherScreenName wins over screenType; otherwise the label comes from the
        /// type. With IsAppLorrotix true and LorlezoHome this gives "下着:ホーム". If both are missing
        /// the result is the bare prefix, such as "手芸:".
        /// </summary>
        public string GetTrackingScreenName(ScreenType? screenType, string otherScreenName)
        {
            var ScreenName = "";
            if (!string.IsNullOrEmpty(otherScreenName))
            {
                ScreenName = otherScreenName;
            }
            else
            {
                ScreenName = GetScreenNameFromScreenType(screenType);
            }

            var BrandName = "手芸:";
            if (IsAppLorrotix)
            {
                BrandName = "下着:";
            }

            return BrandName + ScreenName;
        }

        /// <summary>
        /// Unlike GetTrackingScreenName, an empty or null otherScreenName is used when screenType
        /// is null. Concatenating a null string in C# adds nothing, so null for both arguments
        /// gives just the prefix, such as "手芸:". A non-null screenType with no mapped label gives
        /// the bare prefix too.
        /// </summary>
        public string GetTrackingEventCategoryName(ScreenType? screenType, string otherScreenName)
        {
            var ScreenName = "";
            if (screenType == null)
            {
                ScreenName = otherScreenName;
            }
            else
            {
                ScreenName = GetScreenNameFromScreenType(screenType);
            }

            var BrandName = "手芸:";
            if (IsAppLorrotix)
            {
                BrandName = "下着:";
            }

            return BrandName + ScreenName;
        }

        /// <summary>
        /// Returns "" for a null screenType and for any ScreenType without a case here. Because
        /// Lorlezo and Lorrotix members often share the same text, the returned label alone does
        /// not show which brand's member was passed.
        /// </summary>
        private string GetScreenNameFromScreenType(ScreenType? screenType)
        {
            var ScreenName = "";
            if (screenType != null)
            {
                switch (screenType)
                {
                case ScreenType.ServiceMember:
                    ScreenName = ServiceMember;
                    break;
                case ScreenType.WebOnlineShop:
                    ScreenName = WebOnlineShop;
                    break;

                case ScreenType.LorlezoHome:
                    ScreenName = LorlezoHome;
                    break;
                case ScreenType.LorlezoNotice:
                    ScreenName = LorlezoNotice;
                    break;
                case ScreenType.LorlezoCreate:
                    ScreenName = LorlezoCreate;
                    break;
                case ScreenType.LorlezoItem:
                    ScreenName = LorlezoItem;
                    break;
                case ScreenType.LorlezoCoupon:
                    ScreenName = LorlezoCoupon;
                    break;
                case ScreenType.LorlezoFavorite:
                    ScreenName = LorlezoFavorite;
                    break;
                case ScreenType.LorlezoProductBarcodeRead:
                    ScreenName = LorlezoProductBarcodeRead;
                    break;
                case ScreenType.LorlezoOfficialBlog:
                    ScreenName = LorlezoOfficialBlog;
                    break;
                case ScreenType.LorlezoNews:
                    ScreenName = LorlezoNews;
                    break;
                case ScreenType.LorlezoOfficialTwitter:
                    ScreenName = LorlezoOfficialTwitter;
                    break;
                case ScreenType.LorlezoCosplayTwitter:
                    ScreenName = LorlezoCosplayTwitter;
                    break;
                case ScreenType.LorlezoInstagram:
                    ScreenName = LorlezoInstagram;
                    break;
                case ScreenType.LorlezoFacebook:
                    ScreenName = LorlezoFacebook;
                    break;
                case ScreenType.LorlezoYouTube:
                    ScreenName = LorlezoYouTube;
                    break;
                case ScreenType.LorlezoShopList:
                    ScreenName = LorlezoShopList;
                    break;
                case ScreenType.LorlezoLargeOrder:
                    ScreenName = LorlezoLargeOrder;
                    break;
                case ScreenType.LorlezoShoppingGuide:
                    ScreenName = LorlezoShoppingGuide;
                    break;
                case ScreenType.LorlezoBtHandicraft:
                    ScreenName = LorlezoBtHandicraft;
                    break;
                case ScreenType.LorlezoBtLingerie:
                    ScreenName = LorlezoBtLingerie;
                    break;
                case ScreenType.LorlezoCompanyProfile:
                    ScreenName = LorlezoCompanyProfile;
                    break;
                case ScreenType.LorlezoRecruit:
                    ScreenName = LorlezoRecruit;
                    break;
                case ScreenType.LorlezoHowToUse:
                    ScreenName = LorlezoHowToUse;
                    break;
                case ScreenType.LorlezoTermsOfApp:
                    ScreenName = LorlezoTermsOfApp;
                    break;
                case ScreenType.LorlezoPrivacyPolicy:
                    ScreenName = LorlezoPrivacyPolicy;
                    break;
                case ScreenType.LorlezoContactUs:
                    ScreenName = LorlezoContactUs;
                    break;
                case ScreenType.LorlezoVersionInfo:
                    ScreenName = LorlezoVersionInfo;
                    break;

                case ScreenType.LorrotixHome:
                    ScreenName = LorrotixHome;
                    break;
                case ScreenType.LorrotixCollection:
                    ScreenName = LorrotixCollection;
                    break;
                case ScreenType.LorrotixLab:
                    ScreenName = LorrotixLab;
                    break;
                case ScreenType.LorrotixNotice:
                    ScreenName = LorrotixNotice;
                    break;
                case ScreenType.LorrotixCoupon:
                    ScreenName = LorrotixCoupon;
                    break;
                case ScreenType.LorrotixFavorite:
                    ScreenName = LorrotixFavorite;
                    break;
                case ScreenType.LorrotixOfficialBlog:
                    ScreenName = LorrotixOfficialBlog;
                    break;
                case ScreenType.LorrotixNews:
                    ScreenName = LorrotixNews;
                    break;
                case ScreenType.LorrotixWeeklyRanking:
                    ScreenName = LorrotixWeeklyRanking;
                    break;
                case ScreenType.LorrotixPrivateChart:
                    ScreenName = LorrotixPrivateChart;
                    break;
                case ScreenType.LorrotixInstagram:
                    ScreenName = LorrotixInstagram;
                    break;
                case ScreenType.LorrotixFacebook:
                    ScreenName = LorrotixFacebook;
                    break;
                case ScreenType.LorrotixGlamorByAnteTwitter:
                    ScreenName = LorrotixGlamorByAnteTwitter;
                    break;
                case ScreenType.LorrotixGlamorByAnteLine:
                    ScreenName = LorrotixGlamorByAnteLine;
                    break;
                case ScreenType.LorrotixSizeList:
                    ScreenName = LorrotixSizeList;
                    break;
                case ScreenType.LorrotixHowToAttach:
                    ScreenName = LorrotixHowToAttach;
                    break;
                case ScreenType.LorrotixMaintenance:
                    ScreenName = LorrotixMaintenance;
                    break;
                case ScreenType.LorrotixHowToMeasure:
                    ScreenName = LorrotixHowToMeasure;
                    break;
                case ScreenType.LorrotixItemGuide:
                    ScreenName = LorrotixItemGuide;
                    break;
                case ScreenType.LorrotixShopList:
                    ScreenName = LorrotixShopList;
                    break;
                case ScreenType.LorrotixBtHandicraft:
                    ScreenName = LorrotixBtHandicraft;
                    break;
                case ScreenType.LorrotixBtLingerie:
                    ScreenName = LorrotixBtLingerie;
                    break;
                case ScreenType.LorrotixCompanyProfile:
                    ScreenName = LorrotixCompanyProfile;
                    break;
                case ScreenType.LorrotixRecruit:
                    ScreenName = LorrotixRecruit;
                    break;
                case ScreenType.LorrotixHowToUse:
                    ScreenName = LorrotixHowToUse;
                    break;
                case ScreenType.LorrotixTermsOfApp:
                    ScreenName = LorrotixTermsOfApp;
                    break;
                case ScreenType.LorrotixPrivacyPolicy:
                    ScreenName = LorrotixPrivacyPolicy;
                    break;
                case ScreenType.LorrotixContactUs:
                    ScreenName = LorrotixContactUs;
                    break;
                case ScreenType.LorrotixVersionInfo:
                    ScreenName = LorrotixVersionInfo;
                    break;
                case ScreenType.LorrotixProductBarcodeRead:
                    ScreenName = LorrotixProductBarcodeRead;
                    break;

                default:
                    break;
                }
            }
            return ScreenName;
        }

        /// <summary>
        /// Maps an article class to the list screen it belongs to. All three store classes share
        /// LorlezoItem; only the category override in SendTrackingInfo tells them apart. A class
        /// without a case returns null, and the event category then falls back to the passed screen
        /// name.
        /// </summary>
        public ScreenType? GetScreenTypeWithBlogArticleClass(BlogArticleClass blogArticleClass)
        {
            ScreenType? screenType = null;
            switch (blogArticleClass)
            {
            case BlogArticleClass.Blog:
                screenType = ScreenType.LorlezoOfficialBlog;
                break;
            case BlogArticleClass.MainStoreShinjuku:
                screenType = ScreenType.LorlezoItem;
                break;
            case BlogArticleClass.MainStoreMachida:
                screenType = ScreenType.LorlezoItem;
                break;
            case BlogArticleClass.ItemBuyerSelect:
                screenType = ScreenType.LorlezoItem;
                break;
            case BlogArticleClass.LorlezoNews:
                screenType = ScreenType.LorlezoNews;
                break;
            case BlogArticleClass.OfficialBlog:
                screenType = ScreenType.LorrotixOfficialBlog;
                break;
            case BlogArticleClass.LorrotixNews:
                screenType = ScreenType.LorrotixNews;
                break;
            case BlogArticleClass.HandMade:
                screenType = ScreenType.LorlezoCreate;
                break;
            case BlogArticleClass.Labo:
                screenType = ScreenType.LorrotixLab;
                break;
            case BlogArticleClass.Collection:
                screenType = ScreenType.LorrotixCollection;
                break;
            }
            return screenType;
        }

        /// <summary>
        /// Gives the detail-screen label for an article class, and pairs with
        /// GetScreenTypeWithBlogArticleClass for the same class. Blog and OfficialBlog share one
        /// detail label, as do LorlezoNews and LorrotixNews; the brand shows only through the
        /// prefix. A class without a case returns "", which GetTrackingScreenName treats as
        /// missing, so the ScreenType label is used.
        /// </summary>
        public string GetScreenNameWithBlogArticleClass(BlogArticleClass blogArticleClass)
        {
            var ScreenName = "";
            switch (blogArticleClass)
            {
            case BlogArticleClass.Blog:
                ScreenName = OthereOfficialBlogDetail;
                break;
            case BlogArticleClass.MainStoreShinjuku:
                ScreenName = OtherItemDetail00;
                break;
            case BlogArticleClass.MainStoreMachida:
                ScreenName = OtherItemDetail01;
                break;
            case BlogArticleClass.ItemBuyerSelect:
                ScreenName = OtherItemDetail02;
                break;
            case BlogArticleClass.LorlezoNews:
                ScreenName = OtherNewsDetail;
                break;
            case BlogArticleClass.OfficialBlog:
                ScreenName = OthereOfficialBlogDetail;
                break;
            case BlogArticleClass.LorrotixNews:
                ScreenName = OtherNewsDetail;
                break;
            case BlogArticleClass.HandMade:
                ScreenName = OtherCreateDetail;
                break;
            case BlogArticleClass.Labo:
                ScreenName = OtherLabDetail;
                break;
            case BlogArticleClass.Collection:
                ScreenName = OtherCollectionDetail;
                break;
            }
            return ScreenName;
        }
    }
}
