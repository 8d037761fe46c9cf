/*
 * Runs the app's single Android activity and picks one of two startup paths. A URL-scheme link
 * whose first path segment is "fromA" loads the Prism App straight into the page used for other
 * apps and passes it the link's path segments. A normal launch records display and memory values
 * in shared preferences, initializes the platform libraries, creates the notification channel and
 * opens the first page with any push-notification extras. Later events reach the shared code
 * through MessagingCenter messages. These include returning from another app via OnActivityResult,
 * each resume, and taps on notifications while the app is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidResult = Android.App.Result;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Essentials;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Firebase.Iid;

using Xamarin.Forms.Platform.Android;

using Xamarin.Forms.GoogleMaps.Android;

using Plugin.Permissions;
using ZXing.Net.Mobile.Android;
using Android.Content.PM;
using Android.Preferences;
using Android.Graphics;

using Android.Text;

using Prism.Ioc;
using Android.Util;
using Android.Net;
using Android.Content.Res;

namespace MideVo.Droid
{
    /// <summary>
    /// Portrait-only launcher activity that handles screen-size and orientation changes itself. The
    /// intent filter lets browsable VIEW links matching the resource-defined scheme and host open
    /// this activity.
    /// </summary>
    [Activity(
        Label = "@string/app_name",
        Theme = "@style/splashscreen",
        Icon = "@mipmap/ic_launcher",
        RoundIcon = "@mipmap/ic_launcher_round",
        MainLauncher = true,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
        ScreenOrientation = ScreenOrientation.Portrait
    )]
    [IntentFilter(
        new[] { Intent.ActionView },
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "@string/data_scheme",
        DataHost = "@string/data_host"
    )]
    public class MainActivity :
        Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        // Set only on the normal launch path.
        internal static MainActivity Instance { get; private set; }

        // Set only on the URL-scheme launch path, so at most one of the two static properties is
        // assigned in a given OnCreate.
        internal static MainActivity InstanceOtherApp { get; private set; }

        /// <summary>
        /// アプリケーションのインスタンス(Prismライブラリ用に使用)
        /// </summary>
        private App PrismApp = null;
        // Set by OnActivityResult, which Android calls before OnResume when returning from another
        // activity, then read and cleared in OnResume.
        private bool DidOnActivityResult;

        // ReceivedOtherAppInfo only handles results carrying this code, so whatever starts the
        // other app for a result must use 100.
        const int RequestCode = 100;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // 起動したアクティビティがすでに存在していたらアクティビティを終了する
            if (!this.IsTaskRoot)
            {
                Intent intent = Intent;
                if (intent.HasCategory(Intent.CategoryLauncher) && Intent.ActionMain.Equals(intent.Action))
                {
                    this.Finish();
                    return;
                }
            }

            // アプリ起動時の通知有無
            string[] pushInfo = { "", "", "", "", "", "" };

            // 外部Appからの起動ならばログイン情報受取を行う
            if (this.IsReceivedUrlScheme())
            {
                // Read before LoadApplication so the path segments can be handed to the App right
                // after it loads.
                List<string> linkInfoList = this.ReceivedUrlInfo();

                InstanceOtherApp = this;
                Xamarin.Forms.Forms.Init(this, bundle);

                this.PrismApp = new App(new AndroidInitializer());
                LoadApplication(PrismApp);

                // These App calls only work after LoadApplication has run.
                PrismApp.OpenForOtherAppPage();
                PrismApp.ReturnLoginInfoToOtherApp(linkInfoList);
            }
            else
            {
                ISharedPreferences pref = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
                Android.Graphics.Point displaySize = new Android.Graphics.Point();
                // GetRealSize reports the full physical display in pixels, including system bars.
                this.WindowManager.DefaultDisplay.GetRealSize(displaySize);
                ISharedPreferencesEditor editor = pref.Edit();
                editor.PutInt("PREFKEY_DISPLAY_REALWIDTH", displaySize.X);
                editor.PutInt("PREFKEY_DISPLAY_REALHEIGHT", displaySize.Y);
                editor.Apply();

                // デバイスメモリをつっこむ
                ActivityManager am = GetSystemService(Context.ActivityService) as ActivityManager;
                int limitMemory = am.LargeMemoryClass;
                int memoryClass = am.MemoryClass;
                editor.PutInt("PREFKEY_DEVICE_MEMORY", limitMemory);

                editor.Apply();

                // Tab and toolbar layouts must be assigned before LoadApplication creates the
                // Forms pages.
                FormsAppCompatActivity.TabLayoutResource = Resource.Layout.Tabbar;
                FormsAppCompatActivity.ToolbarResource = Resource.Layout.Toolbar;

                Instance = this;

                Xamarin.Forms.Forms.Init(this, bundle);
                Xamarin.Essentials.Platform.Init(this, bundle);
                CrossCurrentActivity.Current.Init(this, bundle);
                // The singleton receives the Firebase Analytics instance and this activity, which
                // the analytics service reads later.
                Services.GoogleAnalyticsSingleton.GetInstance.Analytics = Firebase.Analytics.FirebaseAnalytics.GetInstance(this);
                Services.GoogleAnalyticsSingleton.GetInstance.Activity = this;
                Xamarin.FormsGoogleMaps.Init(this, bundle);
                Xamarin.FormsGoogleMapsBindings.Init();

                // 通知 - チャンネル登録
                CreateNotificationChannel();

                // push用１７項目 プッシュ通知content_dataを使用
                Intent intent = this.Intent;
                // Missing extras become empty strings, so pushInfo never contains null; cmd and
                // url are always empty on this path.
                if (intent != null)
                {
                    string cmd = "";
                    string url = "";

                    string articleId = intent.GetStringExtra("articleid") ?? "";
                    string articleType = intent.GetStringExtra("articletype") ?? "";
                    string filename = intent.GetStringExtra("filename") ?? "";
                    string expire = intent.GetStringExtra("expire") ?? "";

                    pushInfo = new[] { articleId, cmd, url, articleType, filename, expire };
                }

                ZXing.Net.Mobile.Forms.Android.Platform.Init();

                // Replaces the splash theme declared on the activity before the Forms UI is shown.
                this.SetTheme(Resource.Style.MainTheme);

                this.PrismApp = new App(new AndroidInitializer());
                LoadApplication(PrismApp);

                // プッシュ通知経由オープンなら、記事IDを合わせて渡す
                PrismApp.OpenFirstPage(pushInfo);
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // OnActivityResultが実行されず、外部アプリから戻ってきた場合処理
            if (!Android.Content.Intent.ActionView.Equals(this.Intent.Action) && DidOnActivityResult == false)
            {
                this.RegisterDeviceToken();
                Xamarin.Forms.MessagingCenter.Send<string>("", "OpenMainPageOnActivated");
            }

            // Cleared so the next ordinary resume runs the block above.
            DidOnActivityResult = false;
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override void OnActivityResult(int requestCode, AndroidResult resultCode, Intent data)
        {
            // Must be set before OnResume runs, so the resume that follows this callback skips
            // token registration and main-page navigation.
            DidOnActivityResult = true;

            // 外部アプリの戻り対応
            this.ReceivedOtherAppInfo(requestCode, data);
        }

        /// <summary>
        /// デバイストークンを登録する.
        /// </summary>
        public void RegisterDeviceToken()
        {
            // Runs on a background thread. The token can be null or empty before Firebase has
            // issued one, in which case no message is sent, but the topic subscription is still
            // made.
            Task.Run(() => {
                var token = FirebaseInstanceId.Instance.Token;
                if (!string.IsNullOrEmpty(token))
                {
                    // The token itself is the message sender, and subscribers read it from the
                    // sender argument.
                    Xamarin.Forms.MessagingCenter.Send<string>(token, "RefreshedToken");
                }

                Firebase.Messaging.FirebaseMessaging.Instance.SubscribeToTopic("all");
            });
        }

        /// <summary>
        /// 外部Appからの起動かどうかを判断する
        /// </summary>
        /// <returns>true:外部Appからの起動.</returns>
        public bool IsReceivedUrlScheme()
        {
            bool isFromOtherApp = false;

            // Uses the intent the activity was created with.
            string action = this.Intent.Action;

            // selfからの起動かを判定
            if (Android.Content.Intent.ActionView.Equals(action))
            {
                Android.Net.Uri uri = this.Intent.Data;

                if (uri != null)
                {
                    // 外部アプリ通知
                    List<string> pathSegments = uri.PathSegments.ToList<string>();

                    if (pathSegments.Count() > 0)
                    {
                        // Example: a link with path "/fromA/x/y" has segments ["fromA","x","y"],
                        // so this returns true; an empty path returns false.
                        if (pathSegments[0] == "fromA")
                        {
                            // OpenUrl受信
                            isFromOtherApp = true;
                        }
                    }
                }
            }

            return isFromOtherApp;
        }

        /// <summary>
        /// 外部Appから起動した時のURL情報を取得する処理
        /// </summary>
        /// <returns>URL情報.</returns>
        public List<string> ReceivedUrlInfo()
        {
            List<string> linkInfoList = null;

            {
                string action = this.Intent.Action;
                if (Android.Content.Intent.ActionView.Equals(action))
                {
                    Android.Net.Uri uri = this.Intent.Data;

                    if (uri != null)
                    {
                        // 各値を取り出して格納しておく
                        linkInfoList = uri.PathSegments.ToList<string>();
                    }
                }
            }

            return linkInfoList;
        }

        /// <summary>
        /// 外部アプリからの起動元より受け取った結果を解析する
        /// </summary>
        /// <param name="requestCode">Request code.</param>
        /// <param name="data">Data.</param>
        public void ReceivedOtherAppInfo(int requestCode, Intent data)
        {
            // Results with another request code, or with no data intent, are ignored.
            if (requestCode == RequestCode && data != null)
            {
                List<string> linkInfoList = new List<string>();
                // Missing extras are added as null entries, which makes the "fromB" check fail
                // when "from" is absent.
                linkInfoList.Add(data.GetStringExtra("from"));
                linkInfoList.Add(data.GetStringExtra("accessToken"));
                linkInfoList.Add(data.GetStringExtra("memberNumber"));
                linkInfoList.Add(data.GetStringExtra("lastName"));
                linkInfoList.Add(data.GetStringExtra("firstName"));

                if (linkInfoList.Count() == 5)
                {
                    if (linkInfoList[0] == "fromB")
                    {
                        string from = linkInfoList[0];
                        string accessToken = linkInfoList[1];
                        string memberNumber = linkInfoList[2];
                        string lastName = linkInfoList[3];
                        string firstName = linkInfoList[4];

                        // A member number equal to the literal "empty" sends no login message.
                        if (memberNumber != "empty")
                        {
                            // MessagingCenterで登録したメソッドを実行.
                            Xamarin.Forms.MessagingCenter.Send(
                                new string[] { from, accessToken, memberNumber, lastName, firstName }
                                , "LoginByOtherAccessToken"
                            );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// OnRequestPermissionsResult.
        /// </summary>
        /// <param name="requestCode">Request code.</param>
        /// <param name="permissions">Permissions.</param>
        /// <param name="grantResults">Grant results.</param>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Permission results go to both permission plugins and then to the base handler.
            PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// 通知用のチャンネルを生成する.
        /// </summary>
        private void CreateNotificationChannel()
        {
            // APIが26以上.
            if ((int)Android.OS.Build.VERSION.SdkInt < 26)
            {
                return;
            }

            NotificationChannel channel = new NotificationChannel(
                                                NotificationDef.CHANNEL_ID, // チャンネルID
                                                NotificationDef.CHANNEL_NAME, // チャンネル名
                                                NotificationImportance.High) // 重要度
                                                {
                                                    Description = NotificationDef.CHANNEL_DESCRIPTION, // チャンネルの説明.
                                                };

            var manager = (NotificationManager)GetSystemService(NotificationService);
            manager.CreateNotificationChannel(channel);
        }

        /// <summary>
        /// アプリ起動中に通知タップイベント
        /// Intent:通知の情報
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            // Handles notification taps while the activity is already running. Only
            // base.OnNewIntent is called here, so the Intent property checked in OnResume still
            // holds the launch intent.
            base.OnNewIntent(intent);

            // プッシュ通知経由オープンなら、記事IDを合わせて渡す
            string title = "";
            string text = "";

            string articleId = intent.GetStringExtra("articleid") ?? "";
            string articleType = intent.GetStringExtra("articletype") ?? "";
            string filename = intent.GetStringExtra("filename") ?? "";
            string expire = intent.GetStringExtra("expire") ?? "";

            // Same slot positions as at launch, with empty title and text occupying the cmd and
            // url slots.
            string[] pushInfo = { articleId, title, text, articleType, filename, expire };

            Xamarin.Forms.MessagingCenter.Send<string[]>(pushInfo, "OpenArticleDetailOnPush");
        }
    }
}
