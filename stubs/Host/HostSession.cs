// Stands in for the phone that runs the app: starts it as Android does (Forms' platform, MainActivity) on a
// main-thread loop of its own, and takes the user's touches as typed commands (tap, type, answer, back,
// pull, scan, push, result, sleep, resume, show, quit), answering each with the page on top drawn as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MideVo.Host
{
    /// <summary>
    /// 起動の設定
    /// </summary>
    public sealed class HostOptions
    {
        /// <summary>Application.Properties と端末の設定 (SharedPreferences) を置くフォルダー</summary>
        public string DataDirectory { get; set; }

        /// <summary>起動前に上書きする App のリソース (int のものは int に)</summary>
        public IDictionary<string, string> Resources { get; set; } = new Dictionary<string, string>();

        /// <summary>タップされた通知からの起動: {articleId, cmd, url, articleType, filename, expire}</summary>
        public string[] PushInfo { get; set; }

        /// <summary>他アプリの URL からの起動: パスの各部分 {fromA, accessToken, memberNumber, lastName, firstName}</summary>
        public List<string> UrlInfo { get; set; }

        /// <summary>旧版 (V1) を入れていた端末の設定ファイル (JSON)</summary>
        public string V1SettingsFile { get; set; }

        /// <summary>端末が開くもの (LAUNCH …)・解析の送信・エラーの詳細</summary>
        public TextWriter Log { get; set; } = TextWriter.Null;
    }

    /// <summary>
    /// 端末の代わりにアプリを動かし、コマンドで操作する
    /// </summary>
    public sealed class HostSession : IDisposable
    {
        readonly UiLoop loop;
        readonly Screen screen = new Screen();
        readonly List<object> dialogs = new List<object>();
        MainActivity activity;

        internal HostOptions Options { get; }

        public Application Application { get; private set; }

        /// <summary>アプリが終わった (Android なら Activity が閉じた)</summary>
        public bool Finished { get; internal set; }

        HostSession(HostOptions options)
        {
            Options = options;
            loop = new UiLoop(options.Log ?? TextWriter.Null);
        }

        public static HostSession Start(HostOptions options)
        {
            var session = new HostSession(options);
            session.OnLoop(() =>
            {
                Directory.CreateDirectory(options.DataDirectory);
                Device.PlatformServices = new FormsPlatform(session.loop, session);
                Device.Info = new PhoneInfo();
                DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
                DependencyService.RegisterSingleton<IDeserializer>(new PropertiesStore(Path.Combine(options.DataDirectory, "properties.json")));
                // Alerts and action sheets are only recorded here, never shown, so the page
                // awaiting one stays pending until answer or back passes it to Close.
                MessagingCenter.Subscribe<Page, AlertArguments>(session, Page.AlertSignalName, (p, a) => session.AddDialog(a));
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(session, Page.ActionSheetSignalName, (p, a) => session.AddDialog(a));
                session.activity = new MainActivity(session);
                session.Application = session.activity.OnCreate();
                session.activity.OnResume();
                session.loop.Settle();
                session.Render();
                return "";
            });
            return session;
        }

        /// <summary>
        /// App を作った直後、最初の画面を開く前に: リソースの上書き
        /// </summary>
        internal void Attach(Application app)
        {
            foreach (var r in Options.Resources)
            {
                app.Resources.TryGetValue(r.Key, out var old);
                app.Resources[r.Key] = old is int ? int.Parse(r.Value) : (object)r.Value;
            }
        }

        internal TextWriter Log => Options.Log ?? TextWriter.Null;

        /// <summary>
        /// 端末が他のもの (ブラウザ・電話・他アプリ) を開く
        /// </summary>
        internal void Launch(string what) => Log.WriteLine("LAUNCH " + what);

        internal Page TopPage => Screen.Chain().LastOrDefault();

        void AddDialog(object dialog)
        {
            lock (dialogs)
            {
                dialogs.Add(dialog);
            }
        }

        T OnLoop<T>(Func<T> f)
        {
            var previous = SynchronizationContext.Current;
            // Whichever thread calls Do or PumpUntil becomes the main thread for that call, unlike
            // a phone's fixed one; IsInvokeRequired compares against this id.
            SynchronizationContext.SetSynchronizationContext(loop);
            loop.ThreadId = Environment.CurrentManagedThreadId;
            try
            {
                return f();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>
        /// コマンドを一つ実行し、アプリが落ち着いたら画面を返す
        /// </summary>
        public string Do(string command)
        {
            return OnLoop(() =>
            {
                string note;
                try
                {
                    // An exception from a command is shown as an error line in the drawn text, and
                    // the session goes on, rather than ending the app as an unhandled one would on
                    // a phone.
                    note = Run((command ?? "").Trim());
                }
                catch (Exception ex)
                {
                    loop.Fail(ex);
                    note = null;
                }
                loop.Settle();
                return Draw(note);
            });
        }

        public string Show() => Do("show");

        /// <summary>
        /// 入力を待つ間もアプリを動かす
        /// </summary>
        internal void PumpUntil(Task task) => OnLoop(() => { loop.PumpUntil(task); return ""; });

        // 画面を描く: レンダラーが起こすものを起こし、落ち着くまで (最大 5 回) 描き直す
        List<Item> Render()
        {
            for (int pass = 0; ; pass++)
            {
                var items = screen.Walk(true, out bool raised);
                // A phone raises these events as its renderers draw; here each walk that raised
                // something is followed by Settle and another walk, up to five in all, so a page
                // pushed from an Appearing handler still gets its own Appearing.
                if (!raised || pass == 4)
                {
                    return items;
                }
                loop.Settle();
            }
        }

        string Draw(string note)
        {
            var items = Render();
            var sb = new StringBuilder();
            if (note != null)
            {
                sb.AppendLine(note);
            }
            foreach (var item in items.Where(x => x.Line != null))
            {
                sb.AppendLine(item.Line);
            }
            lock (dialogs)
            {
                foreach (var d in dialogs)
                {
                    sb.AppendLine(d is AlertArguments a ? "ALERT: " + Screen.OneLine(a.Title) + " / " + Screen.OneLine(a.Message) + " / " + Buttons(d)
                        : "SHEET: " + Screen.OneLine(((ActionSheetArguments)d).Title) + " / " + Buttons(d));
                }
            }
            foreach (var e in loop.TakeErrors())
            {
                sb.AppendLine("error: " + e);
            }
            if (Finished)
            {
                sb.AppendLine("(the app has closed)");
            }
            return sb.ToString();
        }

        // ダイアログのボタン
        static List<string> Choices(object dialog) => (dialog is AlertArguments a ? new[] { a.Accept, a.Cancel }
            : ((ActionSheetArguments)dialog).Buttons.Concat(new[] { ((ActionSheetArguments)dialog).Destruction, ((ActionSheetArguments)dialog).Cancel }))
            .Where(n => n != null).ToList();

        static string Buttons(object dialog) => string.Join(" ", Choices(dialog).Select(n => "[" + n + "]"));

        object TopDialog()
        {
            lock (dialogs)
            {
                return dialogs.LastOrDefault();
            }
        }

        // ダイアログを閉じる: アラートは Accept なら true、シートは押したボタン
        void Close(object dialog, string button)
        {
            lock (dialogs)
            {
                dialogs.Remove(dialog);
            }
            (dialog as AlertArguments)?.SetResult(button != null && button == ((AlertArguments)dialog).Accept);
            (dialog as ActionSheetArguments)?.SetResult(button);
        }

        // 一致するものを先に (全体, 一覧の行の一部), 次に前方一致, なければ含むもの
        static T Pick<T>(IEnumerable<T> list, Func<T, string> text, string want) where T : class =>
            list.FirstOrDefault(x => text(x) == want)
            ?? list.FirstOrDefault(x => (text(x) ?? "").Split(" | ").Any(part => part.Trim('[', ']') == want))
            ?? list.FirstOrDefault(x => (text(x) ?? "").StartsWith(want, StringComparison.OrdinalIgnoreCase))
            ?? list.FirstOrDefault(x => (text(x) ?? "").IndexOf(want, StringComparison.OrdinalIgnoreCase) >= 0);

        const string Usage = "?? commands: tap TEXT[#N] | type FIELD TEXT | answer BUTTON | back | pull | scan CODE | push ARTICLEID TYPE FILENAME | result fromB/TOKEN/MEMBER/LAST/FIRST | sleep | resume | show | quit";

        string Run(string command)
        {
            var parts = command.Split(new[] { ' ' }, 2);
            var arg = parts.Length > 1 ? parts[1].Trim() : "";
            var verb = parts[0].ToLowerInvariant();
            switch (verb)
            {
                case "":
                case "show":
                    return null;
                case "tap":
                case "type":
                case "scan":
                    if (TopDialog() != null)
                    {
                        return "?? an alert is open: answer it (or back)";
                    }
                    return verb == "tap" ? Tap(arg) : verb == "type" ? Type(arg) : Scan(arg);
                case "answer":
                    return Answer(arg);
                case "back":
                    return Back();
                case "pull":
                    // 一覧を引っ張って更新 (重なっていれば上の一覧)
                    var lv = Items().LastOrDefault(x => x.List != null)?.List;
                    if (lv == null)
                    {
                        return "?? no list to pull on this page";
                    }
                    lv.BeginRefresh();
                    return null;
                case "push":
                    var p = arg.Split(' ').Concat(new[] { "", "", "" }).ToArray();
                    activity.OnNewIntent(p[0], p[1], p[2]);
                    return null;
                case "result":
                    activity.OnActivityResult(arg.Split('/'));
                    return null;
                case "sleep":
                    Application.SendSleep();
                    return null;
                case "resume":
                    Application.SendResume();
                    activity.OnResume();
                    return null;
                case "quit":
                    // Only sets the flag: unlike an Activity closing on a phone, no sleep or
                    // disappearing is sent to the app.
                    Finished = true;
                    return null;
                default:
                    return Usage;
            }
        }

        List<Item> Items() => screen.Walk(false, out _);

        // 「TEXT#N」は、TEXT という名前の N 番目 (同じ名前のボタンが並ぶとき)
        string Tap(string text)
        {
            var list = Items().Where(x => x.Tap != null || x.Disabled);
            int hash = text.LastIndexOf('#');
            var hit = hash > 0 && int.TryParse(text.Substring(hash + 1), out int n) && n > 0
                ? list.Where(x => x.Text == text.Substring(0, hash)).Skip(n - 1).FirstOrDefault()
                : Pick(list, x => x.Text, text);
            if (hit == null)
            {
                return "?? nothing to tap holds '" + text + "'";
            }
            if (hit.Disabled)
            {
                return "?? '" + hit.Text + "' is disabled";
            }
            hit.Tap();
            return null;
        }

        string Type(string arg)
        {
            var parts = arg.Split(new[] { ' ' }, 2);
            var value = parts.Length > 1 ? parts[1] : "";
            var field = Pick(Items().Where(x => x.Field != null), x => x.Text, parts[0])?.Field;
            if (field is InputView input)
            {
                // 入力したときと同じく、Text を画面側から変える
                ((IElementController)input).SetValueFromRenderer(InputView.TextProperty, value);
                return null;
            }
            if (field is Picker picker)
            {
                var choice = Pick(picker.Items.ToList(), x => x, value);
                if (choice == null)
                {
                    return "?? choices: " + string.Join(", ", picker.Items);
                }
                ((IElementController)picker).SetValueFromRenderer(Picker.SelectedIndexProperty, picker.Items.IndexOf(choice));
                return null;
            }
            return "?? no field named '" + parts[0] + "'";
        }

        string Answer(string button)
        {
            var dialog = TopDialog();
            if (dialog == null)
            {
                return "?? no alert is open";
            }
            var name = Pick(Choices(dialog), x => x, button);
            if (name == null)
            {
                return "?? the alert's buttons: " + Buttons(dialog);
            }
            Close(dialog, name);
            return null;
        }

        // Android の戻るボタン: ダイアログは閉じる (キャンセル)、なければページへ。戻る先がなければ Activity が閉じる
        string Back()
        {
            var dialog = TopDialog();
            if (dialog != null)
            {
                Close(dialog, null);
                return null;
            }
            var root = Application.MainPage;
            var modals = root?.Navigation.ModalStack;
            var top = modals == null ? null : modals.Count > 0 ? modals[modals.Count - 1] : root;
            if (top == null || !top.SendBackButtonPressed())
            {
                // With no page left to handle back, the session just ends by flag, and the app
                // receives no sleep.
                Finished = true;
            }
            return null;
        }

        string Scan(string code)
        {
            var scanner = Items().FirstOrDefault(x => x.Scanner != null)?.Scanner;
            if (scanner == null)
            {
                return "?? no scanner on this page";
            }
            if (!scanner.IsScanning || !scanner.IsAnalyzing)
            {
                return "?? the scanner is not reading now";
            }
            // A camera reports the format it read; here the format is guessed from the text: 13
            // digits, such as 4901234567894, give EAN_13, and anything else, such as ABC-123,
            // gives CODE_128.
            var format = code.Length == 13 && code.All(char.IsDigit) ? ZXing.BarcodeFormat.EAN_13 : ZXing.BarcodeFormat.CODE_128;
            // カメラの解析スレッドから届く
            Task.Run(() =>
            {
                try
                {
                    scanner.RaiseScanResult(new ZXing.Result(code, null, null, format));
                }
                catch (Exception ex)
                {
                    loop.Fail(ex);
                }
            });
            return null;
        }

        public void Dispose()
        {
            loop.Stop();
            // The non-public ClearSubscribers is found by reflection; if it is not there, nothing
            // is cleared and subscriptions stay for any later session in the same process.
            typeof(MessagingCenter).GetMethod("ClearSubscribers", BindingFlags.NonPublic | BindingFlags.Static)?.Invoke(null, null);
            Ticker.SetDefault(null);
            Application.ClearCurrent();
        }
    }
}
