using System;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

namespace MideVo.Tests
{
    public class SettingsAndWebTests
    {
        readonly ITestOutputHelper o;
        public SettingsAndWebTests(ITestOutputHelper o) { this.o = o; }

        [Fact]
        public void Scratch()
        {
            var res = AppRun.SpecialApp(int.Parse(Environment.GetEnvironmentVariable("APPID") ?? "2"));
            foreach (var kv in (Environment.GetEnvironmentVariable("RES") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries)) { var p = kv.Split('='); res[p[0]] = p[1]; }
            using var app = new AppRun(res);
            foreach (var c in (Environment.GetEnvironmentVariable("CMDS") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                if (c.StartsWith("restart")) { var a = c.Split(' '); app.Start(res, a.Length == 4 ? new[] { a[1], "", "", a[2], a[3], "" } : null, a.Length == 2 ? a[1].Split('/').ToList() : null); o.WriteLine("> " + c); o.WriteLine(app.Screen); continue; }
                o.WriteLine("> " + c); o.WriteLine(app.Do(c));
            }
            lock (app.Server.Store)
            {
                foreach (var e in app.Server.Store.TrackingEvents) o.WriteLine(e.ToString(Newtonsoft.Json.Formatting.None));
            }
            o.WriteLine(app.Log.ToString());
        }
    }
}
