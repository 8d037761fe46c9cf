// Stands in for the Android head's MainActivity and AndroidInitializer (002_MideVoDroid/src): what OnCreate,
// OnResume, OnNewIntent and OnActivityResult do for the app, and the services the Android head registers
// in Prism's container.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MideVo.Utilities;
using Prism;
using Prism.Ioc;
using Xamarin.Forms;

namespace MideVo.Host
{
    internal sealed class MainActivity
    {
        readonly HostSession session;
        App app;

        /// <summary>通常の起動 (MainActivity.Instance がある)</summary>
        internal bool IsInstance { get; private set; }

        /// <summary>他アプリの URL からの起動 (MainActivity.InstanceOtherApp がある)</summary>
        internal bool IsInstanceOtherApp { get; private set; }

        internal Prefs Prefs { get; }

        internal PlatformService Platform { get; }

        internal HostSession Session => session;

        internal MainActivity(HostSession session)
        {
            this.session = session;
            var o = session.Options;
            Prefs = new Prefs(Path.Combine(o.DataDirectory, "preferences.json"));
            // 旧版を入れていた端末には、その設定が残っている
            if (!string.IsNullOrEmpty(o.V1SettingsFile))
            {
                Prefs.Merge(o.V1SettingsFile);
            }
            Platform = new PlatformService(this);
            DependencyService.RegisterSingleton<IPlatformService>(Platform);
        }

        // Intent.Action が ACTION_VIEW (URL からの起動)
        bool IsActionView => session.Options.UrlInfo != null && session.Options.UrlInfo.Count > 0;

        internal Application OnCreate()
        {
            var o = session.Options;
            // 外部Appからの起動ならばログイン情報受取を行う
            if (IsActionView && o.UrlInfo[0] == "fromA")
            {
                IsInstanceOtherApp = true;
                app = new App(new AndroidInitializer(this));
                session.Attach(app);
                app.OpenForOtherAppPage();
                app.ReturnLoginInfoToOtherApp(o.UrlInfo);
            }
            else
            {
                // A phone reports its own screen size and memory; here they are always 1080x2280
                // pixels and 512.
                Prefs.Put("PREFKEY_DISPLAY_REALWIDTH", PhoneInfo.Width);
                Prefs.Put("PREFKEY_DISPLAY_REALHEIGHT", PhoneInfo.Height);
                Prefs.Put("PREFKEY_DEVICE_MEMORY", 512);
                IsInstance = true;

                // プッシュ通知経由オープンなら、記事IDを合わせて渡す
                var pushInfo = (o.PushInfo ?? new string[0]).Select(s => s ?? "").Concat(Enumerable.Repeat("", 6)).Take(6).ToArray();
                app = new App(new AndroidInitializer(this));
                session.Attach(app);
                app.OpenFirstPage(pushInfo);
            }
            // Forms の OnStart
            app.SendStart();
            return app;
        }

        internal void OnResume()
        {
            // 外部アプリから URL で起動されたのでなければ
            if (!IsActionView)
            {
                RegisterDeviceToken();
                MessagingCenter.Send<string>("", "OpenMainPageOnActivated");
            }
        }

        /// <summary>
        /// デバイストークンを登録する (この端末の通知のトークン)
        /// </summary>
        void RegisterDeviceToken()
        {
            Task.Run(() =>
            {
                var token = Prefs.Get("HOST_PUSH_TOKEN", "");
                if (token == "")
                {
                    // A phone gets its push token from the notification service; this one is a
                    // random 32-hex-digit GUID kept in the preferences file, so it stays the same
                    // while the data folder does.
                    token = Guid.NewGuid().ToString("N");
                    Prefs.Put("HOST_PUSH_TOKEN", token);
                }
                MessagingCenter.Send<string>(token, "RefreshedToken");
            });
        }

        /// <summary>
        /// アプリ起動中に通知タップ
        /// </summary>
        internal void OnNewIntent(string articleId, string articleType, string filename)
        {
            string[] pushInfo = { articleId, "", "", articleType, filename, "" };
            MessagingCenter.Send<string[]>(pushInfo, "OpenArticleDetailOnPush");
        }

        /// <summary>
        /// 相手アプリが結果を返した (OnActivityResult → ReceivedOtherAppInfo): {from, accessToken, memberNumber, lastName, firstName}
        /// </summary>
        internal void OnActivityResult(string[] data)
        {
            if (data.Length == 5 && data[0] == "fromB" && data[2] != "empty")
            {
                MessagingCenter.Send(data, "LoginByOtherAccessToken");
            }
        }

        /// <summary>
        /// Activity を閉じる
        /// </summary>
        internal void Finish() => session.Finished = true;
    }

    internal sealed class AndroidInitializer : IPlatformInitializer
    {
        readonly MainActivity activity;

        public AndroidInitializer(MainActivity activity)
        {
            this.activity = activity;
        }

        public void RegisterTypes(IContainerRegistry container)
        {
            container.RegisterInstance<IPermissionService>(new PermissionService());
            container.RegisterInstance<IPlatformService>(activity.Platform);
            container.RegisterInstance<IBarcodeService>(new BarcodeService());
            container.RegisterInstance<IV1UserInfoService>(new V1UserInfoService(activity.Prefs));
            container.RegisterInstance<IGoogleAnalytics>(new GoogleAnalytics(activity.Session.Log));
            container.RegisterInstance<IImageService>(new ImageService());
        }
    }
}
