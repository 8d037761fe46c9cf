// Stands in for the app's server (main API, S3 file store, goods, tracking and YouTube APIs):
// its start (in-process for tests and stubs/start alike), the per-call plumbing and Main.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using FenmeTra;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MideVo.ApiServer
{
    /// <summary>A started server. Store is what it answers from and what it stored; the server locks it
    /// for each call, so a reader running beside the app takes lock (Store) too.</summary>
    public class RunningApiServer : IDisposable
    {
        public int Port { get; internal set; }
        public Store Store { get; internal set; }
        internal WebApplication App;

        public Task StopAsync() => App.StopAsync();

        public void Dispose()
        {
            StopAsync().GetAwaiter().GetResult();
            ((IDisposable)App).Dispose();
        }
    }

    public static class ApiServerHost
    {
        /// <summary>Starts the server on 127.0.0.1:port (0 = a free port), seeded from seedPath (default: seed.json beside the assembly),
        /// or from statePath where that file exists; with statePath, each call writes the store back to it.</summary>
        public static RunningApiServer Start(int port = 5080, string seedPath = null, string statePath = null)
        {
            var store = Store.Load(statePath != null && File.Exists(statePath) ? statePath : seedPath ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
            store.StatePath = statePath;
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseKestrel(o => o.Listen(IPAddress.Loopback, port));
            var app = builder.Build();
            Api.Map(app, store);
            Files.Map(app, store);
            app.StartAsync().GetAwaiter().GetResult();
            string address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            return new RunningApiServer { Port = new Uri(address).Port, Store = store, App = app };
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            int i = Array.IndexOf(args, "--port");
            int port = i >= 0 && i + 1 < args.Length ? int.Parse(args[i + 1]) : 5080;
            int j = Array.IndexOf(args, "--state");
            using (var server = ApiServerHost.Start(port, null, j >= 0 && j + 1 < args.Length ? args[j + 1] : null))
            {
                Console.WriteLine($"listening on http://127.0.0.1:{server.Port}");
                server.App.WaitForShutdown();
            }
        }
    }

    //---------------
    // one call
    //---------------
    /// <summary>An answer of the server's own: a business error (403xx) with its HTTP status.</summary>
    public class ApiError : Exception
    {
        public Result Result;
        public int Status;

        public ApiError(Result result, int status = 400) : base(result.ToString())
        {
            Result = result;
            Status = status;
        }
    }

    /// <summary>A non-JSON answer (an image or a web page).</summary>
    public class Raw
    {
        public string Type;
        public byte[] Data;
    }

    public class Call
    {
        private static readonly CultureInfo[] Cultures = { CultureInfo.InvariantCulture, new CultureInfo("ja-JP"), new CultureInfo("en-US"), new CultureInfo("de-DE") };

        public HttpContext Http;
        public Store S;
        public AppRec App;      // from X-App-Key (null where the call carries none)
        public User User;       // from the bearer token (null when anonymous)
        public string Body;
        public DateTime Now = DateTime.UtcNow;

        public static void Map(WebApplication app, Store store, string method, string path, bool anonymous, bool keyed, Func<Call, object> answer)
        {
            app.MapMethods(path, new[] { method }, async (HttpContext http) =>
            {
                var call = new Call { Http = http, S = store, Body = await new StreamReader(http.Request.Body).ReadToEndAsync() };
                object result;
                int status = 200;
                lock (store)
                {
                    try
                    {
                        call.Authorize(anonymous, keyed);
                        result = answer(call);
                    }
                    catch (Exception e) when (e is ApiError || e is JsonException)
                    {
                        var error = e as ApiError ?? new ApiError(Result.ParamInvalid);
                        status = error.Status;
                        result = new ErrResponce { result = error.Result, message = error.Message };
                    }
                    store.Save();
                }
                await call.Write(status, result);
            });
        }

        private void Authorize(bool anonymous, bool keyed)
        {
            if (keyed)
            {
                string key = Http.Request.Headers["X-App-Key"];
                App = S.Apps.Find(a => a.AppKey == key) ?? throw new ApiError(Result.AppKeyInvalid, 403);
            }
            string auth = Http.Request.Headers["Authorization"];
            string token = auth != null && auth.StartsWith("Bearer ") ? auth.Substring(7).Trim() : "";
            Result failure = Result.TokenInvalid;
            if (token != "" && token != "dummy" && S.Tokens.TryGetValue(token, out var number))
            {
                var user = S.User(number);
                if (user != null && user.Token == token)
                {
                    User = user;
                }
                else if (user != null)
                {
                    failure = Result.OtherLogin;
                }
            }
            if (User == null && !anonymous)
            {
                throw new ApiError(failure, 401);
            }
        }

        private async Task Write(int status, object result)
        {
            Http.Response.StatusCode = status;
            if (result is Raw raw)
            {
                Http.Response.ContentType = raw.Type;
                await Http.Response.Body.WriteAsync(raw.Data);
                return;
            }
            // The store keeps its links as "/web/..." and "/s3/..."; they go out as this server's full addresses.
            var json = JToken.FromObject(result, JsonSerializer.Create(Store.Settings));
            string root = Http.Request.Scheme + "://" + Http.Request.Host;
            foreach (var v in ((JContainer)json).Descendants().OfType<JValue>().Where(v => v.Value is string s && (s.StartsWith("/web/") || s.StartsWith("/s3/"))).ToList())
            {
                v.Value = root + v.Value;
            }
            Http.Response.ContentType = "application/json; charset=utf-8";
            await Http.Response.WriteAsync(json.ToString(Formatting.None));
        }

        //---------------
        // request values (lenient: a missing or odd value is its default)
        //---------------
        public T Read<T>() => JsonConvert.DeserializeObject<T>(Body, Store.Settings) ?? throw new ApiError(Result.ParamInvalid);

        /// <summary>Copies the body's non-null fields onto a stored record.</summary>
        public void Fill(object target) => JsonConvert.PopulateObject(Body, target, new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
        });

        public string Q(string key) => Http.Request.Query[key].ToString().Trim();
        public int QI(string key) => int.TryParse(Q(key), out var v) ? v : 0;
        public double QD(string key) => double.TryParse(Q(key).Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0;
        public int RouteId => int.TryParse(Http.GetRouteValue("id")?.ToString(), out var v) ? v : 0;

        /// <summary>A date the device formatted in its own culture, read as UTC.</summary>
        public DateTime? QT(string key)
        {
            foreach (var culture in Cultures)
            {
                if (DateTime.TryParse(Q(key), culture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var t))
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>The caller's membership of the service; registered: only a fully registered one.</summary>
        public Member Member(int serviceId, bool registered)
        {
            var m = S.Member(User, serviceId);
            if (m == null || (registered && m.RegisterStatus != (int)RegisterStatus.Registerd))
            {
                throw new ApiError(Result.NotMember);
            }
            return m;
        }

        /// <summary>Whether this app lists the service: the standard app the standard services, a special app its own.</summary>
        public bool Lists(Service s) => App.AppType == (int)AppTypeForService.StandardApp
            ? s.AppTypeForService == (int)AppTypeForService.StandardApp || s.AppTypeForService == (int)AppTypeForService.Both
            : s.ServiceId == App.SpecialServiceId;

        public static T As<T>(object record) => JObject.FromObject(record, JsonSerializer.Create(Store.Settings)).ToObject<T>(JsonSerializer.Create(Store.Settings));
    }
}
