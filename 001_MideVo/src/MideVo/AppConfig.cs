/*
 * Reads the app's build settings from the Xamarin.Forms application resource dictionary on first
 * access, caches each one in a private field, and exposes them as typed properties. Integer
 * settings use -1 and string settings use null to mean "not loaded yet". On the first get the
 * resource is cast and stored, and later gets return the stored value. AppId, UserAuthType and
 * SpecialBunnerImage check AppType first: when it is not SpecialApp they store a fixed default and
 * never read their own resource. The Is... flags combine these cached values, and Debug alone is
 * looked up again on every call.
 */
using Xamarin.Forms;
using Unity;
using Prism;
using Prism.Unity;
using FenmeTra;

namespace MideVo {
    /////////////////////////
    // アプリケーション 設定
    /////////////////////////
    public class AppConfig {
        /// <summary>
        /// -1 means not loaded yet. A resource value below zero also passes the &lt; 0 test, so it
        /// would be read again on every access and never cached.
        /// </summary>
        private int _appType = -1;

        private int _specialServiceId = -1;

        private int _appId = -1;

        private int _userAuthType = -1;

        /// <summary>
        /// null means not loaded. If the resource itself holds null, the cast keeps the field null
        /// and the lookup repeats on each access.
        /// </summary>
        private string _appVersion;

        private string _specialBunnerImage;

        private string _tel1;
        private string _tel2;

        /// <summary>
        /// Ten independent URL slots, each filled on first use from the resource of the same name
        /// (WebURL0 to WebURL9).
        /// </summary>
        private string _webURL0;
        private string _webURL1;
        private string _webURL2;
        private string _webURL3;
        private string _webURL4;
        private string _webURL5;
        private string _webURL6;
        private string _webURL7;
        private string _webURL8;
        private string _webURL9;

        // 専用サービスのカスタムではないか？
        public bool IsServiceNoCustomize {
            get {
                // Exact negation of IsServiceLorlezo, so reading it triggers the same lazy loads.
                return !IsServiceLorlezo;
            }
        }

        // 専用サービスのカスタムか？
        public bool IsServiceLorlezo {
            get {
                // && short-circuits, so SpecialServiceId and its resource are read only when
                // AppType is SpecialApp; both conditions must hold to return true.
                if (AppType == AppTypeForService.SpecialApp && SpecialServiceId == SpecialServiceId.ServiceLorlezo) {
                    return true;
                }
                return false;
            }

        }

        // アプリIDの判定
        public bool IsAppLorlezo {
            get {
                // For a non-special app AppId is forced to 1, so the result then depends only on
                // which AppId member has the value 1.
                if (AppId != AppId.AppLorlezo) {
                    return false;
                }
                return true;
            }
        }

        // アプリIDの判定
        public bool IsAppLorrotix {
            get {
                if (AppId != AppId.AppLorrotix) {
                    return false;
                }
                return true;
            }
        }

        public bool Debug {
            get {
                // Not cached: the resource is looked up and unboxed on every call. It must be
                // stored as a boxed int or the cast throws, and only exactly 1 counts as true.
                if (1 == (int)Application.Current.Resources["Debug"]) {
                    return true;
                }
                return false;
            }
        }

        public string AppVersion {
            get {
                if(_appVersion == null) {
                    _appVersion = (string)Application.Current.Resources["AppVersion"];
                }
                return _appVersion;
            }
        }

        public AppTypeForService AppType {
            get {
                // Unboxing with (int) requires the resource to be stored as an int; any other
                // numeric type throws InvalidCastException.
                if (_appType < 0) {
                    _appType = (int)Application.Current.Resources["AppType"];
                }
                return (AppTypeForService)_appType;
            }
        }

        public SpecialServiceId SpecialServiceId {
            get {
                if (_specialServiceId < 0) {
                    _specialServiceId = (int)Application.Current.Resources["SpecialServiceId"];
                }
                return (SpecialServiceId)_specialServiceId;
            }
        }

        public AppId AppId {
            get {
                if (_appId < 0) {
                    // Reading AppType here may itself load the AppType resource first. Non-special
                    // apps never read the AppId resource and get 1.
                    if (AppType != AppTypeForService.SpecialApp) {
                        _appId = 1;
                    } else {
                        _appId = (int)Application.Current.Resources["AppId"];
                    }
                }
                return (AppId)_appId;
            }
        }


        public UserAuthType UserAuthType {
            get {
                if (_userAuthType < 0) {
                    // Non-special apps get 0 without reading the UserAuthType resource; only
                    // SpecialApp builds look that key up.
                    if (AppType != AppTypeForService.SpecialApp) {
                        _userAuthType = 0;
                    } else {
                        _userAuthType = (int)Application.Current.Resources["UserAuthType"];
                    }
                }
                return (UserAuthType)_userAuthType;
            }
        }

        public string SpecialBunnerImage {
            get {
                if (_specialBunnerImage == null) {
                    // Non-special apps cache an empty string, which is non-null, so this branch
                    // runs once. SpecialApp builds read the image resource instead.
                    if (AppType != AppTypeForService.SpecialApp) {
                        _specialBunnerImage = "";
                    } else {
                        _specialBunnerImage = (string)Application.Current.Resources["SpecialBunnerImage"];
                    }
                }
                return _specialBunnerImage;
            }
        }

        public string Tel1 {
            get {
                // Tel1 and Tel2 are read for every app type, with no default.
                if (_tel1 == null) {
                    _tel1 = (string)Application.Current.Resources["Tel1"];
                }
                return _tel1;
            }
        }

        public string Tel2 {
            get {
                if (_tel2 == null) {
                    _tel2 = (string)Application.Current.Resources["Tel2"];
                }
                return _tel2;
            }
        }

        public string WebURL0 {
            get {
                if (_webURL0 == null) {
                    _webURL0 = (string)Application.Current.Resources["WebURL0"];
                }
                return _webURL0;
            }
        }

        public string WebURL1 {
            get {
                if (_webURL1 == null) {
                    _webURL1 = (string)Application.Current.Resources["WebURL1"];
                }
                return _webURL1;
            }
        }

        public string WebURL2 {
            get {
                if (_webURL2 == null) {
                    _webURL2 = (string)Application.Current.Resources["WebURL2"];
                }
                return _webURL2;
            }
        }

        public string WebURL3 {
            get {
                if (_webURL3 == null) {
                    _webURL3 = (string)Application.Current.Resources["WebURL3"];
                }
                return _webURL3;
            }
        }

        public string WebURL4 {
            get {
                if (_webURL4 == null) {
                    _webURL4 = (string)Application.Current.Resources["WebURL4"];
                }
                return _webURL4;
            }
        }

        public string WebURL5 {
            get {
                if (_webURL5 == null) {
                    _webURL5 = (string)Application.Current.Resources["WebURL5"];
                }
                return _webURL5;
            }
        }

        public string WebURL6 {
            get {
                if (_webURL6 == null) {
                    _webURL6 = (string)Application.Current.Resources["WebURL6"];
                }
                return _webURL6;
            }
        }

        public string WebURL7 {
            get {
                if (_webURL7 == null) {
                    _webURL7 = (string)Application.Current.Resources["WebURL7"];
                }
                return _webURL7;
            }
        }

        public string WebURL8 {
            get {
                if (_webURL8 == null) {
                    _webURL8 = (string)Application.Current.Resources["WebURL8"];
                }
                return _webURL8;
            }
        }

        public string WebURL9 {
            get {
                if (_webURL9 == null) {
                    _webURL9 = (string)Application.Current.Resources["WebURL9"];
                }
                return _webURL9;
            }
        }
    }
}
