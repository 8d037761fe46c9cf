using System;
using System.Collections.Generic;
using System.IO;
using MideVo.ApiServer;
using MideVo.Host;
using Xunit;

// Xamarin.Forms keeps its state per process: one app at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MideVo.Tests
{
    /// <summary>
    /// Starts the app as stubs/start does: the replacement server (in process, on a free port) and the
    /// app on the stand-in for Android, with a new install's data folder.
    /// </summary>
    public sealed class AppRun : IDisposable
    {
        public RunningApiServer Server { get; private set; }
        public string DataDirectory { get; }
        public HostSession Session { get; private set; }
        public StringWriter Log { get; } = new StringWriter();
        public string Screen { get; private set; }

        public AppRun(IDictionary<string, string> resources = null, string[] pushInfo = null, List<string> urlInfo = null)
        {
            Server = ApiServerHost.Start(0);
            DataDirectory = Path.Combine(Path.GetTempPath(), "midevo-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataDirectory);
            Start(resources, pushInfo, urlInfo);
        }

        /// <summary>Starts the app again on the same data, as a restart of the phone's app would.</summary>
        public void Start(IDictionary<string, string> resources = null, string[] pushInfo = null, List<string> urlInfo = null)
        {
            Session?.Dispose();
            string root = "http://127.0.0.1:" + Server.Port + "/";
            var res = new Dictionary<string, string>
            {
                ["BaseAddressApi"] = root,
                ["BaseAddressEcbeingApi"] = root,
                ["BaseAddressBdashApi"] = root,
                ["YouTubeApi"] = root,
                ["BaseAddressS3"] = root + "s3/",
            };
            for (int i = 0; i < 10; i++)
            {
                res["WebURL" + i] = root + "web/url" + i + ".html";
            }
            foreach (var kv in resources ?? new Dictionary<string, string>())
            {
                res[kv.Key] = kv.Value;
            }
            Session = HostSession.Start(new HostOptions
            {
                DataDirectory = DataDirectory,
                Resources = res,
                PushInfo = pushInfo,
                UrlInfo = urlInfo,
                Log = Log,
            });
            Screen = Session.Show();
        }

        /// <summary>Stops the server and starts it again from the file it kept its store in (stubs/start's $MIDEVO_HOME/server.json).</summary>
        public void RestartServer(string statePath)
        {
            Server.Dispose();
            Server = ApiServerHost.Start(0, null, statePath);
        }

        /// <summary>The special app of service 1 (AppId 2, or 3 for the other brand).</summary>
        public static Dictionary<string, string> SpecialApp(int appId = 2) => new Dictionary<string, string>
        {
            ["AppType"] = "2",
            ["SpecialServiceId"] = "1",
            ["AppId"] = appId.ToString(),
            ["AppKey"] = "MIDEVO-LZ-KEY",
        };

        public string Do(string command)
        {
            Screen = Session.Do(command);
            return Screen;
        }

        public void Dispose()
        {
            Session?.Dispose();
            Server.Dispose();
            try { Directory.Delete(DataDirectory, true); } catch (IOException) { }
        }
    }
}
