/*
 * Implements the shared-code platform interface for Android and registers it with the
 * Xamarin.Forms DependencyService, so shared code can resolve it at run time. Most members read or
 * write the app's default SharedPreferences, and some create and store an identifier the first
 * time it is read. Action methods rely on the static MainActivity.Instance, or on InstanceOtherApp
 * when handing a result back, and return false when that activity is null or IsIntentAvailable
 * finds no handler. OpenOtherApp launches a partner app for a result through a scheme built by
 * UrlScheme, and ReOpenOtherApp sends data back to its caller by finishing with an Ok result. The
 * brightness methods share the Brightness property as the level saved between toggles.
 */
using System;
using System.Linq;
using System.Threading;
using Android;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using Android.Telephony;
using MideVo.Droid;
using Xamarin.Forms;
using DisplayMetrics = Android.Util.DisplayMetrics;


[assembly: Xamarin.Forms.Dependency(typeof(PlatformService))]
namespace MideVo.Droid
{
    /// <summary>
    /// Each property reads its state fresh from Application.Context or preferences on every access,
    /// so the class keeps no cached state apart from Brightness.
    /// </summary>
    class PlatformService : Utilities.IPlatformService
    {

        /// <summary>
        /// Request code passed to StartActivityForResult in OpenOtherApp, so the partner app's
        /// reply reaches MainActivity's OnActivityResult under the value 100.
        /// </summary>
        private const int RequestCode = 100;

        //*****
        #region OS
        public string OS {
            // Upper-case, unlike OsName's "Android", so callers that compare these strings must
            // match the exact casing of the property they read.
            get { return "ANDROID"; }
        }
        #endregion
        #region AccessToken
        public string AccessToken {
            get {
                // Returns an empty string when no token has been stored yet.
                var v = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context).GetString("PREFKEY_AccessToken", "");
                return v;
            }
            set {
                var v = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context).Edit();
                v.PutString("PREFKEY_AccessToken", value);
                // Apply updates the in-memory preferences at once and writes to disk in the
                // background, so a read right after this setter already sees the new token.
                v.Apply();
            }
        }
        #endregion
        #region DeviceToken
        public string DeviceToken {
            get {
                // Returns an empty string when no device token has been stored.
                var v = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context).GetString("PREFKEY_DeviceToken", "");
                return v;
            }
            set {
                var v = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context).Edit();
                v.PutString("PREFKEY_DeviceToken", value);
                v.Apply();
            }
        }
        #endregion
        #region IsAppBoot
        /// <summary>
        /// The getter has a side effect: the first read stores 1 and returns true, and every later
        /// read returns false until ClearIsAppBootTrue resets the flag to 0.
        /// </summary>
        public bool IsAppBoot {
            get {
                ISharedPreferences pref = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context);
                int notFirstBoot = pref.GetInt("PREFKEY_IS_APP_BOOT", 0);
                if (notFirstBoot == 0) {
                    var editor = pref.Edit();
                    editor.PutInt("PREFKEY_IS_APP_BOOT", 1);
                    editor.Apply();
                    return true;
                }
                else {
                    return false;
                }
            }
        }
        /// <summary>
        /// Setting the flag back to 0 makes the next IsAppBoot read return true again, then flip it
        /// to 1.
        /// </summary>
        public void ClearIsAppBootTrue() {
            var editor = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context).Edit();
            editor.PutInt("PREFKEY_IS_APP_BOOT", 0);
            editor.Apply();
        }
        #endregion
        #region UidForWebsite
        /// <summary>
        /// The value is created once with Util.GenerateRandomWords(30) and stored, so it stays the
        /// same across launches until the app's preferences are cleared.
        /// </summary>
        public string UidForWebsite {
            get {
                ISharedPreferences pref = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context);
                string result = pref.GetString("PREFKEY_UID_FOR_WEBSITE", "");

                // A missing key and an empty stored value are treated alike, and both cause a new
                // value to be generated.
                if (string.IsNullOrEmpty(result)) {
                    result = Util.GenerateRandomWords(30);
                    var editor = pref.Edit();
                    editor.PutString("PREFKEY_UID_FOR_WEBSITE", result);
                    editor.Apply();
                }

                return result;
            }
        }
        #endregion
        #region FolderPath
        /// <summary>
        /// On Xamarin.Android the Personal special folder is the app's private files directory.
        /// </summary>
        public string FolderPath {
            get {
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); ;
            }
        }
        #endregion
        #region AppVersion
        public string AppVersion {
            get {
                Context context = global::Android.App.Application.Context;
                // Reads the versionName from this package's manifest, and passes no extra query
                // flags.
                var version = context.PackageManager.GetPackageInfo(context.PackageName, (PackageInfoFlags)0);
                return version.VersionName;
            }
        }
        #endregion
        #region OsName
        public string OsName {
            get { return "Android"; }
        }
        #endregion
        #region OsVersion
        public string OsVersion {
            get {
                return Build.VERSION.Release;
            }
        }
        #endregion
        #region DeviceModel
        public string DeviceModel {
            get {
                return Build.Model;
            }
        }
        #endregion
        #region Uuid
        /// <summary>
        /// The value is created lazily as a GUID string, so it is stable per install only as long
        /// as the preference survives.
        /// </summary>
        public string Uuid {
            get {
                ISharedPreferences pref = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context);
                string result = pref.GetString("PREFKEY_UUID", "");

                if (string.IsNullOrEmpty(result)) {
                    result = System.Guid.NewGuid().ToString();
                    var editor = pref.Edit();
                    editor.PutString("PREFKEY_UUID", result);
                    editor.Apply();
                }

                return result;
            }
        }
        #endregion
        #region Locale
        public string Locale {
            get {
                // Reads the culture name of the calling thread, for example "ja-JP", not the
                // Android system locale object.
                return Thread.CurrentThread.CurrentCulture.ToString();
            }
        }
        #endregion
        #region DisplayWidth
        public double DisplayWidth {
            get {
                DisplayMetrics metrics = Android.App.Application.Context.Resources.DisplayMetrics;
                // Dividing by density gives a size in density-independent units, and taking the
                // smaller side makes the result the same in either orientation; for example
                // 1080x1920 px at density 3.0 gives 360.
                return Math.Min(metrics.WidthPixels, metrics.HeightPixels) / metrics.Density;
            }
        }
        #endregion
        #region DisplayHeight
        public double DisplayHeight {
            get {
                DisplayMetrics metrics = Android.App.Application.Context.Resources.DisplayMetrics;
                // Takes the larger side, so with the same 1080x1920 px at density 3.0 the height
                // is 640 whatever the rotation.
                return Math.Max(metrics.WidthPixels, metrics.HeightPixels) / metrics.Density;
            }
        }
        #endregion
        #region DisplayRealWidth
        public int DisplayRealWidth {
            get {
                // Only reads the stored value, and returns 0 when nothing has been saved under the
                // key.
                var v = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context).GetInt("PREFKEY_DISPLAY_REALWIDTH", 0);
                return v;
            }
        }
        #endregion
        #region DisplayRealHeight
        public int DisplayRealHeight {
            get {
                // Returns 0 when no value has been stored under the key.
                var v = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context).GetInt("PREFKEY_DISPLAY_REALHEIGHT", 0);
                return v;
            }
        }
        #endregion
        #region DeviceMemmory
        public int DeviceMemmory {
            get {
                // Reads a stored value, not a live memory query, and returns 0 when the key is
                // absent.
                var v = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context).GetInt("PREFKEY_DEVICE_MEMORY", 0);
                return v;
            }
        }
        #endregion
        //***********
        #region InquiryPhoneLorlezo
        public bool Dial(String number) {

            // Without the activity there is nothing to start the dialer from, so the call reports
            // failure.
            if (MainActivity.Instance == null)
                return false;

            // ActionDial only opens the dialer with the number filled in; the user must still
            // start the call.
            var intent = new Intent(Intent.ActionDial);
            intent.SetData(Android.Net.Uri.Parse("tel:" + number));

            if (IsIntentAvailable(MainActivity.Instance, intent)) {
                MainActivity.Instance.StartActivity(intent);
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// First looks for any service or activity that can handle the intent, and falls back to
        /// whether the device has telephony hardware.
        /// </summary>
        public static bool IsIntentAvailable(Context context, Intent intent) {
            var packageManager = context.PackageManager;

            // Union removes duplicates across the two queries, but only the presence of any entry
            // matters here.
            var list = packageManager.QueryIntentServices(intent, 0)
                .Union(packageManager.QueryIntentActivities(intent, 0));
            if (list.Any()) {
                return true;
            }

            TelephonyManager manager = TelephonyManager.FromContext(context);
            // A device with a phone radio counts as available even when the queries above found no
            // handler.
            return manager.PhoneType != PhoneType.None;
        }
        #endregion

        //********
        #region Brightness
        public float Brightness {
            get; set;
        }
        /// <summary>
        /// Works as a toggle: for example, at a level of 0.4 the first call sets 1 and saves 0.4,
        /// and the next call restores 0.4 and clears the saved value to 0.
        /// </summary>
        public bool ChangeBrightness() {
            var screenBrightness = ((Xamarin.Forms.Platform.Android.FormsAppCompatActivity)MainActivity.Instance).Window.Attributes.ScreenBrightness;
            // Android uses -1 for "no override, follow the system", which also falls into this
            // branch and is saved, so a restore brings back system-controlled brightness.
            if (screenBrightness < 1) {
                // 画面を全輝度にする
                BrightnessFull();
                Brightness = screenBrightness;
            }
            else {
                // 最大輝度を戻す
                BrightnessRestore();
                // Cleared only after BrightnessRestore has used the saved level, so this order
                // must be kept.
                Brightness = 0;
            }
            return true;
        }
        /// <summary>
        /// The window attributes are read, changed and assigned back, because changing the copy
        /// alone does not update the window.
        /// </summary>
        public bool BrightnessFull() {
            var activity = (Xamarin.Forms.Platform.Android.FormsAppCompatActivity)MainActivity.Instance;
            var attr = activity.Window.Attributes;
            attr.ScreenBrightness = 1;
            activity.Window.Attributes = attr;
            return true;
        }
        /// <summary>
        /// Uses whatever is in Brightness; if nothing was saved, the value 0 is applied.
        /// </summary>
        public bool BrightnessRestore() {
            var activity = (Xamarin.Forms.Platform.Android.FormsAppCompatActivity)MainActivity.Instance;
            var attr = activity.Window.Attributes;
            attr.ScreenBrightness = Brightness;
            activity.Window.Attributes = attr;
            return true;
        }
        #endregion
        #region Browser
        /// <summary>
        /// The link is passed to Android as its absolute form, so a relative Uri cannot be used
        /// here.
        /// </summary>
        public bool BrowserOpen(Uri uri) {

            if (MainActivity.Instance == null)
                return false;

            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri.AbsoluteUri));

            if (IsIntentAvailable(MainActivity.Instance, intent)) {
                // StartActivity can still throw after the availability check, for example when
                // only the telephony fallback made the check pass, so the failure is turned into
                // false.
                try {
                    MainActivity.Instance.StartActivity(intent);
                }
                catch {
                    return false;
                }
                return true;
            }
            else {
                return false;
            }
        }
        #endregion
        #region DisplayAlertYesNo
        /// <summary>
        /// The dialog does not block; the user's choice is reported only through the two callbacks,
        /// not through the return value.
        /// </summary>
        public bool DisplayAlertYesNo(string title, string message, string buttonTitle1
                                , string buttonTitle2, Utilities.DelegateFunc funcTapAlertYes, Utilities.DelegateFunc funcTapAlertNo)
        {
            var activity = MainActivity.Instance;
            if (activity == null)
                return false;

            // 「はい・いいえ」アラートを表示
            Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(activity);
            builder.SetTitle(title);
            builder.SetMessage(message);

            // ボタンが押された際の処理
            builder.SetPositiveButton(buttonTitle2, (evt, args) => {
                funcTapAlertNo(); // 「いいえ」と「はい」のテキスト順番は、「はい」が右列に表示され、 setPositiveButtonのArg0は右列に表示できない
            });

            builder.SetNegativeButton(buttonTitle1, (evt, args) => {
                funcTapAlertYes(); // 「いいえ」と「はい」のテキスト順番は、「はい」が右列に表示され、 SetNegativeButtonのArg0「はい」のための指定
            });

            // Back presses and taps outside are ignored, so the dialog can only close through one
            // of the two callbacks.
            builder.SetCancelable(false);
            builder.Show();

            return false;
        }
        #endregion
        //*********
        #region OpenOtherApp
        public bool OpenOtherApp(string appFlag, bool isDebug){
            // AccessToken, memberNumber, 氏名（姓、名）は、空でもOKとする。
            string accessToken = "empty";
            // These placeholders match what the main overload puts in for empty values.
            string memberNumber = "empty";
            string lastName = "empty";
            string firstName = "empty";
            return OpenOtherApp(appFlag, isDebug, accessToken, memberNumber, lastName, firstName);
        }
        public bool OpenOtherApp(string appFlag, bool isDebug, string accessToken, string memberNumber, string lastName, string firstName)
        {
            // URLスキーム
            // ※from：fromA：AからBへ、fromB：BからAへ
            // ※値が空の場合は、empty
            string from = ("fromA");
            // Empty segments are replaced with "empty" so that the receiver always gets five
            // non-blank path parts.
            accessToken = string.IsNullOrEmpty(accessToken) ? "empty" : accessToken;
            memberNumber = string.IsNullOrEmpty(memberNumber) ? "empty" : memberNumber;
            lastName = string.IsNullOrEmpty(lastName) ? "empty" : lastName;
            firstName = string.IsNullOrEmpty(firstName) ? "empty" : firstName;

            string urlData = from + "/" + accessToken + "/" + memberNumber + "/" + lastName + "/" + firstName;
            // With an unrecognised flag UrlScheme returns "", and the Uri constructor then
            // receives a relative string and throws UriFormatException, which is not caught in
            // this method.
            Uri url = new Uri(UrlScheme(appFlag, isDebug) + urlData);

            if (MainActivity.Instance == null)
              return false;

            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url.AbsoluteUri));

            if (IsIntentAvailable(MainActivity.Instance, intent)) {
                try {
                    // 画面遷移・結果取得(アプリＡに戻るための)
                    MainActivity.Instance.StartActivityForResult(intent, RequestCode);
                }
                catch {
                    return false;
                }
                return true;
            }
            else {
                return false;
            }
        }
        #endregion

        #region ReOpenOtherApp
        /// <summary>
        /// Runs in the app that was launched for a result, and answers its caller through the
        /// Intent result rather than through a URL.
        /// </summary>
        public bool ReOpenOtherApp(string appFlag, bool isDebug, string accessToken, string memberNumber, string lastName, string firstName)
        {
            // URLスキーム
            // ※from：fromA：AからBへ、fromB：BからAへ
            // ※値が空の場合は、empty
            string from = ("fromB");
            accessToken = string.IsNullOrEmpty(accessToken) ? "empty" : accessToken;
            memberNumber = string.IsNullOrEmpty(memberNumber) ? "empty" : memberNumber;
            lastName = string.IsNullOrEmpty(lastName) ? "empty" : lastName;
            firstName = string.IsNullOrEmpty(firstName) ? "empty" : firstName;

            var activityOtherApp = MainActivity.InstanceOtherApp;
            // MainActivityがアプリＡの場合に、アプリＢからのURLスキームでアプリＡを呼び出すとnullになる。
            if (activityOtherApp == null)
              return false;

            // The intent has no data and serves only to carry the extras back to the caller
            // through SetResult.
            var intent = new Intent(Intent.ActionView);

            if (IsIntentAvailable(activityOtherApp, intent)) {
                try {
                    intent.PutExtra("from", from);
                    intent.PutExtra("accessToken", accessToken);
                    intent.PutExtra("memberNumber", memberNumber);
                    intent.PutExtra("lastName", lastName);
                    intent.PutExtra("firstName", firstName);
                    // SetResult must come before Finish, since the caller only receives the result
                    // set when the activity finishes.
                    activityOtherApp.SetResult(Android.App.Result.Ok, intent);
                    activityOtherApp.Finish();

                    // Also closes this app's main activity after telling subscribers, with an
                    // empty sender, to drop their registrations.
                    if (MainActivity.Instance != null) {
                        // アプリAにて未解放のページを解放する。
                        MessagingCenter.Send<string>("", "ClearAllSubscribeMessage");
                        MainActivity.Instance.Finish();
                    }
                }
                catch {
                    // Finishes the other activity even on failure, so it does not stay open
                    // without having sent a result.
                    activityOtherApp.Finish();

                    return false;
                }
                return true;
            }
            else {
                return false;
            }
        }
        /// <summary>
        /// Passes an empty flag, which the main overload does not read.
        /// </summary>
        public bool ReOpenOtherApp(string appFlag, bool isDebug)
        {
            // AccessToken, memberNumber, 氏名（姓、名）は、空でもOKとする。
            string accessToken = "empty";
            string memberNumber = "empty";
            string lastName = "empty";
            string firstName = "empty";
            return ReOpenOtherApp("", isDebug, accessToken, memberNumber, lastName, firstName);
        }
        #endregion

        #region UrlScheme
        /// <summary>
        /// Combines the two known flags with the debug switch to pick one of four schemes; each
        /// ends in "://app/" so the caller's data is appended as the path.
        /// </summary>
        private string UrlScheme(string appFlag, bool isDebug)
        {
            string url = "";

            if (isDebug) {
                if (appFlag == "okd") {
                    url = "lorlezo-v2-debug://app/";
                }
                else if (appFlag == "inte") {
                    url = "lorrotix-v2-debug://app/";
                }
            } else {
                if (appFlag == "okd") {
                    url = "lorlezo-v2://app/";
                } else if (appFlag == "inte") {
                    url = "lorrotix-v2://app/";
                }
            }

            return url;
        }
        #endregion
        //*******ここは、DebugSetting専用に関数を追加している。通常使用されることはない。

        #region DebugSetting
        public void DebugForSettingV1Login1(int cardKey, string CardSecret) 
        {
            // Writes a fixed test profile in one editor, so a single Apply commits every key
            // together.
            var pref = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context);
            var editor = pref.Edit();
            editor.PutString("PREFKEY_CARD_KEY", cardKey.ToString());
            editor.PutString("PREFKEY_CARD_SECRET", CardSecret);
            editor.PutString("PREFKEY_MAILADDRESS", "");
            editor.PutBoolean("PREFKEY_PUSH_OK",true);
            editor.PutInt("PREFKEY_ATTRIBUTE_GENDER",1);
            editor.PutInt("PREFKEY_ATTRIBUTE_BIRTH_YEAR", 1970);
            editor.PutInt("PREFKEY_ATTRIBUTE_BIRTH_MONTH", 12);
            editor.PutInt("PREFKEY_ATTRIBUTE_PREFECTURE", 31);
            editor.PutString("PREFKEY_CARD_NUMBER", "");
            editor.Apply();
        }
        /// <summary>
        /// Same keys as the first debug login; only the mail address and card number have non-empty
        /// values.
        /// </summary>
        public void DebugForSettingV1Login2(int cardKey, string CardSecret) 
        {
            var pref = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context);
            var editor = pref.Edit();
            editor.PutString("PREFKEY_CARD_KEY", cardKey.ToString());
            editor.PutString("PREFKEY_CARD_SECRET", CardSecret);
            editor.PutString("PREFKEY_MAILADDRESS", "tester_v1@mail.example");
            editor.PutBoolean("PREFKEY_PUSH_OK",true);
            editor.PutInt("PREFKEY_ATTRIBUTE_GENDER",1);
            editor.PutInt("PREFKEY_ATTRIBUTE_BIRTH_YEAR", 1970);
            editor.PutInt("PREFKEY_ATTRIBUTE_BIRTH_MONTH", 12);
            editor.PutInt("PREFKEY_ATTRIBUTE_PREFECTURE", 31);
            editor.PutString("PREFKEY_CARD_NUMBER", "2413443797891");
            editor.Apply(); 
        }

        /// <summary>
        /// Removes exactly the nine keys the two debug logins write, so the profile returns to an
        /// unset state.
        /// </summary>
        public void DebugForSettingV1Login3()
        {
            var pref = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context);
            var editor = pref.Edit();
            editor.Remove("PREFKEY_CARD_KEY");
            editor.Remove("PREFKEY_CARD_SECRET");
            editor.Remove("PREFKEY_MAILADDRESS");
            editor.Remove("PREFKEY_PUSH_OK");
            editor.Remove("PREFKEY_ATTRIBUTE_GENDER");
            editor.Remove("PREFKEY_ATTRIBUTE_BIRTH_YEAR");
            editor.Remove("PREFKEY_ATTRIBUTE_BIRTH_MONTH");
            editor.Remove("PREFKEY_ATTRIBUTE_PREFECTURE");
            editor.Remove("PREFKEY_CARD_NUMBER");
            editor.Apply(); 
        }
        #endregion

        //**********
        #region CookieInfo
        public void CookieInfo() {//Androidは、空関数にしている
        }
        #endregion
    }
}
