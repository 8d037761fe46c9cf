/*
 * Describes one navigation entry: its screen kind, title, link, browser choice, and the tab and
 * menu state used to draw it. UpdateWithJson fills it from a server reply and falls back to a
 * built-in Japanese title when the server sends none. Icon names come from ScreenIconsManager,
 * built from the ScreenType member name plus a digit for selected or unread state. The extra-menu
 * and settings entries use fixed names instead. IsSameScreenWithOther compares two entries field
 * by field.
 */
using System;
using Prism.Mvvm;
using FenmeTra;
using Xamarin.Forms;

// ナビゲーション制御用のデータスキーマクラス

namespace MideVo.Models
{
    public class CScreen : BindableBase, ICScreen
    {
        private ScreenType _screenType;    // 画面種類
        public ScreenType ScreenType
        {
            get { return _screenType; }
            set { SetProperty(ref _screenType, value); }
        }
        private string _screenName = "";   // 動的メニュー画面名
        public string ScreenName
        {
            get { return _screenName; }
            set { SetProperty(ref _screenName, value); }
        }
        private string _uri = "";  // Uri
        public string Uri
        {
            get { return _uri; }
            set { SetProperty(ref _uri, value); }
        }
        private IsExternalBrowser _isExternalBrowser;  // 外部ブラウザで表示するかどうか
        public IsExternalBrowser IsExternalBrowser
        {
            get { return _isExternalBrowser; }
            set { SetProperty(ref _isExternalBrowser, value); }
        }
        //iOSのみに利用
        private bool _forTabEtc;    // iOS独自のNavigationUIであるその他メニュー用にデータを作成する時はtrue、それ以外はfalse
        public bool ForTabEtc
        {
            get { return _forTabEtc; }
            set { SetProperty(ref _forTabEtc, value); }
        }
        private bool _forSetting;
        public bool ForSetting
        {
            get { return _forSetting; }
            set { SetProperty(ref _forSetting, value); }
        }
        //TAB 選択されているか
        private bool _tabSelected;  // タブで選択されているかどうか
        public bool TabSelected
        {
            get { return _tabSelected; }
            set { SetProperty(ref _tabSelected, value); }
        }
        /// <summary>
        /// Starts without the .png extension, unlike every name SetTabImageFileName assigns.
        /// </summary>
        private string _tabImageFileName = "IconTabEtc0";  // タブのファイル名
        public string TabImageFileName
        {
            get { return _tabImageFileName; }
            set { SetProperty(ref _tabImageFileName, value); }
        }
        public void SetTabImageFileName(bool isOn, int unreadCount)   // タブのファイル名を作成して格納
        {
            string tabImageFilename = "";
            // ForTabEtc is checked before ForSetting, so an entry with both set gets the
            // extra-menu icon.
            if (this.ForTabEtc)  // その他
            {
                tabImageFilename = isOn ? "IconTabEtc1.png" : "IconTabEtc0.png";
            }
            else if (this.ForSetting)
            {
                tabImageFilename = isOn ? "IconMenuConfig1.png" : "IconMenuConfig0.png";
            }
            else
            {
                // unreadCount only affects this branch; the fixed icons ignore it.
                tabImageFilename = ScreenIconsManager.TabIcon(this.ScreenType, isOn, unreadCount);
            }
            if (this.TabImageFileName != tabImageFilename)
            {
                this.TabImageFileName = tabImageFilename;
            }
        }
        private string _menuImageFileName = null;      // カスタムサイドメニュー用のファイル名
        public string MenuImageFileName // カスタムサイドメニュー用のファイル名
        {
            get
            {
                // The name is built on first read and then cached. Later changes to ScreenType,
                // ForTabEtc or ForSetting do not alter it unless null is assigned, which makes the
                // next read build it again. The built name is always the unselected variant.
                if (_menuImageFileName != null)
                {
                    return (_menuImageFileName);
                }
                // nullの時はここで作る
                if (this.ForTabEtc)  // その他
                {
                    this._menuImageFileName = "IconTabEtc0.png";
                }
                else if (this.ForSetting)
                {
                    this._menuImageFileName = "IconMenuConfig0.png";
                }
                else
                {
                    _menuImageFileName = ScreenIconsManager.MenuIcon(this.ScreenType, false);
                }
                return (_menuImageFileName);
            }
            set
            {
                // Assigned directly rather than through SetProperty, so bound views are not
                // notified of this change.
                _menuImageFileName = value;
            }

        }
        private bool _isVisibleArrow;  // 矢印表示（iOSのTabBarSelect時）
        public bool IsVisibleArrow      // 矢印表示（iOSのTabBarSelect時）
        {
            get { return _isVisibleArrow; }
            set { SetProperty(ref _isVisibleArrow, value); }
        }

        // コンストラクタ
        public CScreen()
        {
        }

        // Navigation一覧取得の返信のデータで更新
        public void UpdateWithJson(FenmeTra.ScreenJson json)
        {
            // IsExternalBrowser, ForTabEtc and ForSetting are not set from the reply and keep
            // their current values.
            this.ScreenType = (FenmeTra.ScreenType)json.ScreenType;
            this.Uri = json.Uri;
            // Only null triggers the fallback; an empty string from the server is kept as the
            // title.
            if (json.ScreenName == null)
            {
                ScreenName = ScreenNameWithScreenType(this.ScreenType);
            }
            else
            {
                this.ScreenName = json.ScreenName;
            }
        }
        // ScreenType毎のスクリーンの呼称を返すメソッド
        private string ScreenNameWithScreenType(ScreenType screenType)
        {
            string screenName = "";
            // Screen types with no case here, such as the two version info types, get an empty
            // title.
            switch (screenType)
            {
                case ScreenType.ServiceHome:
                    screenName = "ホーム";
                    break;
                case ScreenType.ServiceMember:
                    screenName = "会員証";
                    break;
                case ScreenType.ServiceArticles:
                    screenName = "ニュース";
                    break;
                case ScreenType.ServiceCoupons:
                    screenName = "クーポン";
                    break;
                case ScreenType.ServiceShops:
                    screenName = "店舗一覧";
                    break;
                case ScreenType.ServiceShop:
                    screenName = "店舗";
                    break;
                case ScreenType.ServiceBlogs:
                    screenName = "ブログ記事一覧";
                    break;
                case ScreenType.WebBlog:
                    screenName = "ブログ";
                    break;
                case ScreenType.WebEvent:
                    screenName = "イベント";
                    break;
                case ScreenType.WebMenu:
                    screenName = "メニュー";
                    break;
                case ScreenType.WebCatalog:
                    screenName = "カタログ";
                    break;
                case ScreenType.WebOnlineShop:
                    screenName = "ショッピング";
                    break;
                case ScreenType.WebResarvation:
                    screenName = "予約";
                    break;
                case ScreenType.WebRecruit:
                    screenName = "採用";
                    break;
                case ScreenType.WebHomePage:
                    screenName = "ホームページ";
                    break;
                case ScreenType.WebSite:
                    screenName = "Webサイト";
                    break;
                case ScreenType.WebInfomation:
                    screenName = "インフォメーション";
                    break;
                case ScreenType.WebRanking:
                    screenName = "ランキング";
                    break;
                case ScreenType.WebFacebook:
                    screenName = "Facebook";
                    break;
                case ScreenType.WebTwitter:
                    screenName = "Twitter";
                    break;
                case ScreenType.WebInstagram:
                    screenName = "Instagram";
                    break;
            }
            return screenName;
        }
        // 自身と他オブジェクトが同じ画面設定かどうかを返却
        public bool IsSameScreenWithOther(CScreen otherScreen)
        {
            // Starts as equal, and any one of the four compared fields differing makes it false.
            // Tab, menu, ForTabEtc and ForSetting state are not compared.
            bool retBool = true;

            if(this.ScreenType != otherScreen.ScreenType)
            {
                retBool = false;
            }
            // Titles are compared as strings, so a fallback title and the same text sent by the
            // server count as equal.
            if(this.ScreenName != otherScreen.ScreenName)
            {
                retBool = false;
            }
            if(this.Uri != otherScreen.Uri)
            {
                retBool = false;
            }
            if(this.IsExternalBrowser != otherScreen.IsExternalBrowser)
            {
                retBool = false;
            }
            // バージョン情報画面は常に同じとみなす
            if((this.ScreenType == ScreenType.LorlezoVersionInfo) ||
                (this.ScreenType == ScreenType.LorrotixVersionInfo))
            {
                // Only this entry's type is looked at, so a version info entry matches any other
                // entry, even one of a different type.
                retBool = true;
            }
            return retBool;
        }
    }

    // Screenのアイコンを管理するクラス
    public class ScreenIconsManager
    {
        // サイドメニュー用のアイコンを返す関数
        public static string MenuIcon(ScreenType screenType, bool isOn)
        {
            // Enum ToString gives the member name. For example, ServiceHome yields
            // IconMenuServiceHome0.png, or IconMenuServiceHome1.png when isOn is true.
            string ss = screenType.ToString();
            string ret = "IconMenu" + ss + "0.png";    // 非選択時の画像名
            if (isOn)
            {
                ret = "IconMenu" + ss + "1.png";     // 選択時の画像名
            }
            return (ret);
        }

        // タブ用のアイコンを返す関数
        public static string TabIcon(ScreenType screenType, bool isOn, int unreadCount)
        {
            string ss = screenType.ToString();
            var normal = "IconTab" + ss + "0.png";    // 通知なしアイコンの画像
            var unread = "IconTab" + ss + "2.png";    // 通知ありアイコンの画像
            if (isOn)
            {
                normal = "IconTab" + ss + "1.png";    // 選択時の通知なしアイコンの画像
                unread = "IconTab" + ss + "3.png";    // 選択時の通知ありアイコンの画像
            }

            string ret = normal;  // 返却する文字列
            // Any positive count picks the unread variant. For example, ServiceCoupons with isOn
            // true gives IconTabServiceCoupons3.png for unreadCount 3, and
            // IconTabServiceCoupons1.png for 0 or below.
            if (unreadCount > 0)
            {
                ret = unread;
            }
            return (ret);
        }
    }
}
