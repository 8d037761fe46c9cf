using System.IO;
using Xunit;
namespace MideVo.Tests
{
    public class Scratch15
    {
        [Fact]
        public void Run()
        {
            var cmds = File.ReadAllLines("/tmp/w15/cmds.txt");
            bool special = cmds[0] == "special";
            using var app = new AppRun(special ? AppRun.SpecialApp(int.Parse(cmds[1])) : null);
            using var w = new StreamWriter("/tmp/w15/scr.txt");
            w.WriteLine(app.Screen);
            foreach (var c in cmds)
            {
                if (c == "special" || c.Length == 1) continue;
                w.WriteLine(">>> " + c);
                w.WriteLine(c == "restart" ? Restart(app) : app.Do(c));
            }
            w.WriteLine("LOG: " + app.Log);
        }
        static string Restart(AppRun app) { app.Start(); return app.Screen; }
    }
}
