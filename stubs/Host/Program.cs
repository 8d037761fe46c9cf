// Stands in for Android starting the app (the launcher, a tapped notification, or the partner app's URL)
// and for the user's finger: reads one command a line and prints the page after each.
//   MideVo.Host [--push ARTICLEID TYPE FILENAME] [--url fromA/TOKEN/MEMBER/LAST/FIRST]
//   MIDEVO_HOME: where the phone keeps its data (default ~/.midevo-host); MIDEVO_V1: an old install's
//   settings (JSON); MIDEVO_<Key>=value: App resource Key before the start.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace MideVo.Host
{
    internal static class Program
    {
        // 代わりのもの (アプリのリソースでない) の設定
        static readonly string[] Settings = { "HOME", "V1", "LOCATION", "PORT" };

        static int Main(string[] args)
        {
            var options = new HostOptions
            {
                DataDirectory = Environment.GetEnvironmentVariable("MIDEVO_HOME")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".midevo-host"),
                V1SettingsFile = Environment.GetEnvironmentVariable("MIDEVO_V1"),
                Log = Console.Out,
            };
            foreach (DictionaryEntry e in Environment.GetEnvironmentVariables())
            {
                var key = (string)e.Key;
                if (key.StartsWith("MIDEVO_") && key.Length > 7 && !Settings.Contains(key.Substring(7)))
                {
                    options.Resources[key.Substring(7)] = (string)e.Value;
                }
            }
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--push" && i + 1 < args.Length)
                {
                    var a = args.Skip(i + 1).Take(3).Concat(new[] { "", "", "" }).ToArray();
                    options.PushInfo = new[] { a[0], "", "", a[1], a[2], "" };
                    i += 3;
                }
                else if (args[i] == "--url" && i + 1 < args.Length)
                {
                    // scheme://app/fromA/... でも fromA/... でも
                    var url = args[++i];
                    var path = url.Contains("://") ? new Uri(url).AbsolutePath : url;
                    options.UrlInfo = path.Split('/').Where(s => s != "").Select(Uri.UnescapeDataString).ToList();
                }
                else
                {
                    Console.Error.WriteLine("usage: MideVo.Host [--push ARTICLEID TYPE FILENAME] [--url fromA/TOKEN/MEMBER/LAST/FIRST]");
                    return 2;
                }
            }

            using (var session = HostSession.Start(options))
            {
                Console.Write(session.Show());
                while (!session.Finished)
                {
                    if (!Console.IsInputRedirected)
                    {
                        Console.Write("> ");
                    }
                    var line = Task.Run(Console.In.ReadLine);
                    session.PumpUntil(line);
                    if (line.Result == null || line.Result.Trim() == "quit")
                    {
                        break;
                    }
                    Console.Write(session.Do(line.Result));
                }
            }
            return 0;
        }
    }
}
