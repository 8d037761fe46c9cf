// Stands in for Android's Xamarin.Forms platform (what Forms.Init sets up on a phone): the platform
// services (main thread, timers, ticker, named font sizes, assemblies), the device info of a phone, the
// system resources and the store that keeps Application.Properties in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MideVo.Host
{
    /// <summary>
    /// Xamarin.Forms のプラットフォームサービス (Android 相当)
    /// </summary>
    internal sealed class FormsPlatform : IPlatformServices
    {
        static readonly HttpClient Http = new HttpClient();
        readonly UiLoop loop;
        readonly HostSession session;

        public FormsPlatform(UiLoop loop, HostSession session)
        {
            this.loop = loop;
            this.session = session;
        }

        public bool IsInvokeRequired => Environment.CurrentManagedThreadId != loop.ThreadId;

        /// <summary>
        /// Always Light, whereas Forms on Android reports the phone's own dark or light setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => loop.Post(_ => action(), null, IsAnimation(action.Method.DeclaringType?.FullName ?? ""));

        // Forms のアニメーションと時計が UI スレッドに回す仕事
        static bool IsAnimation(string type) => type.StartsWith("Xamarin.Forms.AnimationExtensions") || type.StartsWith("Xamarin.Forms.Internals.Ticker");

        public Ticker CreateTicker() => new LoopTicker(loop);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Http.GetStreamAsync(uri, cancellationToken);

        /// <summary>
        /// Throws, whereas Forms on Android hands back a store in the app's isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => session.Launch(uri.AbsoluteUri);

        public void StartTimer(TimeSpan interval, Func<bool> callback) => loop.AddTimer(interval, callback);

        public void QuitApplication() => session.Finished = true;

        /// <summary>
        /// Always gives a zero size, whereas Android measures the native view, so nothing here gets
        /// a native measurement.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);
    }

    /// <summary>
    /// アニメーションの時計: 画面がないので 50ms ごとに進める
    /// </summary>
    internal sealed class LoopTicker : Ticker
    {
        readonly UiLoop loop;
        int generation;

        public LoopTicker(UiLoop loop)
        {
            this.loop = loop;
        }

        protected override void EnableTimer()
        {
            // Ticks every 50 ms on the loop's timer rather than once per display frame as on a
            // phone; DisableTimer bumps generation so an older timer returns false at its next
            // tick, and a disable followed by an enable never leaves two timers signalling.
            int g = ++generation;
            loop.AddTimer(TimeSpan.FromMilliseconds(50), () =>
            {
                if (g != generation)
                {
                    return false;
                }
                SendSignals(-1);
                return true;
            }, true);
        }

        protected override void DisableTimer() => generation++;
    }

    /// <summary>
    /// 端末の画面 (1080x2280, 2.625倍)
    /// </summary>
    internal sealed class PhoneInfo : DeviceInfo
    {
        public const int Width = 1080, Height = 2280;
        public const double Density = 2.625;

        public override Size PixelScreenSize => new Size(Width, Height);

        public override Size ScaledScreenSize => new Size(Width / Density, Height / Density);

        public override double ScalingFactor => Density;
    }

    internal sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// Application.Properties をファイルに保存する (再起動しても残る)
    /// </summary>
    internal sealed class PropertiesStore : IDeserializer
    {
        readonly string path;

        public PropertiesStore(string path)
        {
            this.path = path;
        }

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> properties = new Dictionary<string, object>();
            if (File.Exists(path))
            {
                foreach (var p in JObject.Parse(File.ReadAllText(path)).Properties())
                {
                    properties[p.Name] = p.Value is JValue v ? v.Value : p.Value.ToString();
                }
            }
            return Task.FromResult(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            lock (this)
            {
                File.WriteAllText(path + ".new", JsonConvert.SerializeObject(properties));
                File.Move(path + ".new", path, true);
            }
            return Task.CompletedTask;
        }
    }
}
