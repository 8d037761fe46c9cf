// Stands in for the Android head's services (002_MideVoDroid/src: PlatformService, Services/BarcodeService,
// PermissionService, GoogleAnalytics, V1UserInfoService in FirebaseMessagingServiceImpl.cs, ImageService)
// and for Android's SharedPreferences, kept as a JSON file beside Application.Properties.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using MideVo.Utilities;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using ZXing;
using ZXing.Common;

namespace MideVo.Host
{
    /// <summary>
    /// SharedPreferences (ファイルに保存)
    /// </summary>
    internal sealed class Prefs
    {
        readonly string path;
        readonly JObject values;

        public Prefs(string path)
        {
            this.path = path;
            values = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
        }

        public T Get<T>(string key, T defaultValue)
        {
            lock (values)
            {
                return values.TryGetValue(key, out var v) ? v.ToObject<T>() : defaultValue;
            }
        }

        public void Put(string key, object value)
        {
            lock (values)
            {
                if (value == null)
                {
                    values.Remove(key);
                }
                else
                {
                    values[key] = JToken.FromObject(value);
                }
                // Each Put rewrites the whole JSON file at once, under the same lock as Get, so a
                // Merge of n keys writes the file n times. Android's SharedPreferences works
                // differently: changes are gathered in an Editor and written only on apply or
                // commit.
                File.WriteAllText(path, values.ToString());
            }
        }

        public void Merge(string file)
        {
            foreach (var p in JObject.Parse(File.ReadAllText(file)).Properties())
            {
                Put(p.Name, p.Value);
            }
        }
    }

    internal sealed class PlatformService : IPlatformService
    {
        readonly MainActivity activity;
        readonly Prefs pref;
        // Window の画面の明るさ (-1: 端末の設定どおり)
        float screenBrightness = -1;

        public PlatformService(MainActivity activity)
        {
            this.activity = activity;
            pref = activity.Prefs;
        }

        //--- 端末の情報
        public string OS => "ANDROID";

        public string AccessToken
        {
            get => pref.Get("PREFKEY_AccessToken", "");
            set => pref.Put("PREFKEY_AccessToken", value);
        }

        public string DeviceToken
        {
            get => pref.Get("PREFKEY_DeviceToken", "");
            set => pref.Put("PREFKEY_DeviceToken", value);
        }

        public bool IsAppBoot
        {
            get
            {
                if (pref.Get("PREFKEY_IS_APP_BOOT", 0) == 0)
                {
                    pref.Put("PREFKEY_IS_APP_BOOT", 1);
                    return true;
                }
                return false;
            }
        }

        public void ClearIsAppBootTrue() => pref.Put("PREFKEY_IS_APP_BOOT", 0);

        public string UidForWebsite => Once("PREFKEY_UID_FOR_WEBSITE", () => Util.GenerateRandomWords(30));

        public string Uuid => Once("PREFKEY_UUID", () => Guid.NewGuid().ToString());

        string Once(string key, Func<string> make)
        {
            var result = pref.Get(key, "");
            if (string.IsNullOrEmpty(result))
            {
                result = make();
                pref.Put(key, result);
            }
            return result;
        }

        public string FolderPath => activity.Session.Options.DataDirectory;

        // インストールされたアプリのバージョン名
        public string AppVersion => Application.Current?.Resources.TryGetValue("AppVersion", out var v) == true ? (string)v : "";

        public string OsName => "Android";

        /// <summary>
        /// This is always "13" in this stub, whatever the host runs; an Android device reports its
        /// own release.
        /// </summary>
        public string OsVersion => "13";

        /// <summary>
        /// This is a fixed model name; an Android device reports its own model.
        /// </summary>
        public string DeviceModel => "sdk_gphone64";

        public string Locale => CultureInfo.CurrentCulture.Name != "" ? CultureInfo.CurrentCulture.Name : "ja-JP";

        public double DisplayWidth => Math.Min(PhoneInfo.Width, PhoneInfo.Height) / PhoneInfo.Density;

        public double DisplayHeight => Math.Max(PhoneInfo.Width, PhoneInfo.Height) / PhoneInfo.Density;

        public int DisplayRealWidth => pref.Get("PREFKEY_DISPLAY_REALWIDTH", 0);

        public int DisplayRealHeight => pref.Get("PREFKEY_DISPLAY_REALHEIGHT", 0);

        public int DeviceMemmory => pref.Get("PREFKEY_DEVICE_MEMORY", 0);

        //--- 他のものを開く (端末が開くものを Log に書く)
        public bool Dial(string number)
        {
            if (!activity.IsInstance)
            {
                return false;
            }
            activity.Session.Launch("tel:" + number);
            return true;
        }

        public bool BrowserOpen(Uri uri)
        {
            if (!activity.IsInstance)
            {
                return false;
            }
            activity.Session.Launch(uri.AbsoluteUri);
            return true;
        }

        //--- 画面の明るさ
        public float Brightness { get; set; }

        public bool ChangeBrightness()
        {
            var current = screenBrightness;
            if (current < 1)
            {
                // 画面を全輝度にする
                BrightnessFull();
                Brightness = current;
            }
            else
            {
                // 最大輝度を戻す
                BrightnessRestore();
                Brightness = 0;
            }
            return true;
        }

        public bool BrightnessFull()
        {
            screenBrightness = 1;
            return true;
        }

        public bool BrightnessRestore()
        {
            screenBrightness = Brightness;
            return true;
        }

        /// <summary>
        /// 「はい・いいえ」アラート (Android と同じく表示したら false を返し、押されたボタンで関数を呼ぶ)
        /// </summary>
        public bool DisplayAlertYesNo(string title, string message, string buttonTitle1, string buttonTitle2,
            DelegateFunc funcTapAlertYes, DelegateFunc funcTapAlertNo)
        {
            if (!activity.IsInstance)
            {
                return false;
            }
            Device.BeginInvokeOnMainThread(async () =>
            {
                var page = activity.Session.TopPage;
                if (page != null && await page.DisplayAlert(title, message, buttonTitle1, buttonTitle2))
                {
                    funcTapAlertYes();
                }
                else if (page != null)
                {
                    funcTapAlertNo();
                }
            });
            return false;
        }

        //--- 他アプリ
        public bool OpenOtherApp(string appFlag, bool isDebug) => OpenOtherApp(appFlag, isDebug, "empty", "empty", "empty", "empty");

        public bool OpenOtherApp(string appFlag, bool isDebug, string accessToken, string memberNumber, string lastName, string firstName)
        {
            var url = new Uri(UrlScheme(appFlag, isDebug) + LinkData("fromA", accessToken, memberNumber, lastName, firstName));
            if (!activity.IsInstance)
            {
                return false;
            }
            activity.Session.Launch(url.AbsoluteUri);
            return true;
        }

        public bool ReOpenOtherApp(string appFlag, bool isDebug, string accessToken, string memberNumber, string lastName, string firstName)
        {
            var data = LinkData("fromB", accessToken, memberNumber, lastName, firstName);
            if (!activity.IsInstanceOtherApp)
            {
                return false;
            }
            // 呼び出し元のアプリへ結果を返して閉じる
            activity.Session.Launch("result to the calling app: " + data);
            activity.Finish();
            if (activity.IsInstance)
            {
                MessagingCenter.Send<string>("", "ClearAllSubscribeMessage");
            }
            return true;
        }

        public bool ReOpenOtherApp(string appFlag, bool isDebug) => ReOpenOtherApp("", isDebug, "empty", "empty", "empty", "empty");

        // from/accessToken/memberNumber/lastName/firstName (空は empty)
        static string LinkData(string from, params string[] values) =>
            from + "/" + string.Join("/", values.Select(v => string.IsNullOrEmpty(v) ? "empty" : v));

        static string UrlScheme(string appFlag, bool isDebug)
        {
            string name = appFlag == "okd" ? "lorlezo-v2" : appFlag == "inte" ? "lorrotix-v2" : null;
            return name == null ? "" : name + (isDebug ? "-debug" : "") + "://app/";
        }

        //--- DebugSetting 専用
        public void DebugForSettingV1Login1(int cardKey, string CardSecret) => SetV1(cardKey, CardSecret, "", "");

        public void DebugForSettingV1Login2(int cardKey, string CardSecret) => SetV1(cardKey, CardSecret, "tester_v1@mail.example", "2413443797891");

        void SetV1(int cardKey, string cardSecret, string mail, string cardNumber)
        {
            pref.Put("PREFKEY_CARD_KEY", cardKey.ToString());
            pref.Put("PREFKEY_CARD_SECRET", cardSecret);
            pref.Put("PREFKEY_MAILADDRESS", mail);
            pref.Put("PREFKEY_PUSH_OK", true);
            pref.Put("PREFKEY_ATTRIBUTE_GENDER", 1);
            pref.Put("PREFKEY_ATTRIBUTE_BIRTH_YEAR", 1970);
            pref.Put("PREFKEY_ATTRIBUTE_BIRTH_MONTH", 12);
            pref.Put("PREFKEY_ATTRIBUTE_PREFECTURE", 31);
            pref.Put("PREFKEY_CARD_NUMBER", cardNumber);
        }

        public void DebugForSettingV1Login3()
        {
            foreach (var key in new[] { "CARD_KEY", "CARD_SECRET", "MAILADDRESS", "PUSH_OK", "ATTRIBUTE_GENDER", "ATTRIBUTE_BIRTH_YEAR",
                "ATTRIBUTE_BIRTH_MONTH", "ATTRIBUTE_PREFECTURE", "CARD_NUMBER" })
            {
                pref.Put("PREFKEY_" + key, null);
            }
        }

        public void CookieInfo()
        {
        }
    }

    /// <summary>
    /// Code 128 のバーコードを PNG で返す
    /// </summary>
    internal sealed class BarcodeService : IBarcodeService
    {
        public Stream ConvertToImageStream(string text, int width = 300, int height = 300)
        {
            var writer = new BarcodeWriterPixelData
            {
                Format = BarcodeFormat.CODE_128,
                Options = new EncodingOptions { Width = width, Height = height, Margin = 1 },
            };
            var image = writer.Write(text);
            var stream = new MemoryStream();
            Png.Write(stream, image.Width, image.Height, image.Pixels);
            stream.Position = 0;
            return stream;
        }
    }

    /// <summary>
    /// PNG (グレースケール 8bit) の書き出し
    /// </summary>
    internal static class Png
    {
        static readonly uint[] Table = Enumerable.Range(0, 256).Select(n =>
        {
            uint c = (uint)n;
            for (int k = 0; k < 8; k++)
            {
                c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c;
        }).ToArray();

        // pixels: BGRA
        public static void Write(Stream output, int width, int height, byte[] pixels)
        {
            output.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var header = new MemoryStream();
            BigEndian(header, (uint)width);
            BigEndian(header, (uint)height);
            header.Write(new byte[] { 8, 0, 0, 0, 0 });
            Chunk(output, "IHDR", header.ToArray());
            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Optimal, true))
            {
                for (int y = 0; y < height; y++)
                {
                    z.WriteByte(0);
                    for (int x = 0; x < width; x++)
                    {
                        z.WriteByte(pixels[(y * width + x) * 4 + 1]);
                    }
                }
            }
            Chunk(output, "IDAT", data.ToArray());
            Chunk(output, "IEND", new byte[0]);
        }

        static void BigEndian(Stream s, uint v) => s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });

        static void Chunk(Stream s, string type, byte[] body)
        {
            var bytes = System.Text.Encoding.ASCII.GetBytes(type).Concat(body).ToArray();
            BigEndian(s, (uint)body.Length);
            s.Write(bytes);
            uint crc = 0xFFFFFFFF;
            foreach (var b in bytes)
            {
                crc = Table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            BigEndian(s, crc ^ 0xFFFFFFFF);
        }
    }

    /// <summary>
    /// 権限はすべて許可済み
    /// </summary>
    internal sealed class PermissionService : IPermissionService
    {
        public async Task RegisterPushNotification() => await Task.Delay(10).ConfigureAwait(false);

        public async Task<bool> AllowedPushPermission()
        {
            await Task.Delay(10).ConfigureAwait(false);
            return true;
        }

        public bool AllowedLocationPermission() => true;

        public bool AllowedPhonePermission() => true;

        public bool AllowedReadContactPermission() => true;

        public bool AllowedReadCalendarsPermission() => true;

        public bool AllowedCameraPermission() => true;

        public bool AllowedReadPhotoLibraryPermission() => true;
    }

    /// <summary>
    /// 解析の送信 (送るものを Log に書く)
    /// </summary>
    internal sealed class GoogleAnalytics : IGoogleAnalytics
    {
        readonly TextWriter log;

        public GoogleAnalytics(TextWriter log)
        {
            this.log = log;
        }

        public void LogEvent(string eventName, Dictionary<string, object> eventParams)
        {
            if (eventName == null || eventParams == null)
            {
                return;
            }
            // 文字列と int だけを送る
            var values = eventParams.Where(p => p.Value.GetType() == typeof(string) || p.Value.GetType() == typeof(int));
            log.WriteLine("ANALYTICS event " + eventName + string.Concat(values.Select(p => " " + p.Key + "=" + p.Value)));
        }

        public void Screen(string screenName)
        {
            if (screenName != null)
            {
                log.WriteLine("ANALYTICS screen " + screenName);
            }
        }
    }

    /// <summary>
    /// 旧版 (V1) の設定 (旧版を入れていた端末の SharedPreferences に残るもの)
    /// </summary>
    internal sealed class V1UserInfoService : IV1UserInfoService
    {
        readonly Prefs pref;

        public V1UserInfoService(Prefs pref)
        {
            this.pref = pref;
        }

        public int CardKey
        {
            get
            {
                string str = pref.Get("PREFKEY_CARD_KEY", "");
                return str == "" ? 0 : int.Parse(str);
            }
        }

        public string CardSecret => pref.Get("PREFKEY_CARD_SECRET", "");

        public string MailAddress => pref.Get("PREFKEY_MAILADDRESS", "");

        public bool PreferenceAvailNotify => pref.Get("PREFKEY_PUSH_OK", false);

        public int Gender => pref.Get("PREFKEY_ATTRIBUTE_GENDER", 0);

        public int BirthYear => pref.Get("PREFKEY_ATTRIBUTE_BIRTH_YEAR", 0);

        public int BirthMonth => pref.Get("PREFKEY_ATTRIBUTE_BIRTH_MONTH", 0);

        public int Prefecture => pref.Get("PREFKEY_ATTRIBUTE_PREFECTURE", 0);

        public string PreferenceFirstLaunch => "";

        public string UpdateCount => "";

        public string CardNumber => pref.Get("PREFKEY_CARD_NUMBER", "");

        public string LatestLoadTiming => "";

        public string LatestLoadDate => "";

        public string LatestLoadAppVersion => "";

        public string ActivationState => "";

        public string MailRegisterDate => "";

        public string AttributeInitialized => "";

        public string MemberNumber => pref.Get("sys_prefkey_member_number", "");
    }

    /// <summary>
    /// 画像の縮小 (Android 版と同じくストリームは返さない)
    /// </summary>
    internal sealed class ImageService : IImageService
    {
        public Stream GetShrinkedStream(string filePath, int width, int height) => null;
    }
}
