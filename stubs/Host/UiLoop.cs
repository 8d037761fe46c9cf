// Stands in for Android's main thread and its looper: one queue of work that the app's main-thread code
// (BeginInvokeOnMainThread, awaits on the main thread, Device.StartTimer ticks) runs from, pumped by the
// thread that drives the host, and a wait until the app has settled after each step. Work that an animation's
// clock posts (the continuations of awaited animations) runs like the rest but does not hold a step back.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace MideVo.Host
{
    /// <summary>
    /// UI スレッドのキュー
    /// </summary>
    internal sealed class UiLoop : SynchronizationContext
    {
        const int QuietMs = 300, CapMs = 15000;

        sealed class Tick
        {
            public long Due;
            public TimeSpan Interval;
            public Func<bool> Callback;
            public bool Animation;
        }

        readonly Queue<(SendOrPostCallback, object, bool)> queue = new Queue<(SendOrPostCallback, object, bool)>();
        readonly List<Tick> timers = new List<Tick>();
        readonly AutoResetEvent wake = new AutoResetEvent(false);
        readonly List<string> errors = new List<string>();
        readonly TextWriter log;
        bool stopped, inAnimation;

        public int ThreadId = Environment.CurrentManagedThreadId;

        public UiLoop(TextWriter log)
        {
            this.log = log;
            HttpWatch.Start();
        }

        static long Now => Environment.TickCount64;

        /// <summary>
        /// Unlike the base SynchronizationContext.Post, which hands work to the thread pool, work
        /// posted here waits in this loop's own queue and runs only when Settle or PumpUntil pumps
        /// it on the driving thread; after Stop, posts are dropped without any error.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) => Post(d, state, false);

        /// <summary>
        /// animation: アニメーションの仕事 (ここでアニメーションの仕事を回している間に投稿されたものも)
        /// </summary>
        public void Post(SendOrPostCallback d, object state, bool animation)
        {
            lock (queue)
            {
                if (!stopped)
                {
                    queue.Enqueue((d, state, animation || inAnimation && Environment.CurrentManagedThreadId == ThreadId));
                }
            }
            wake.Set();
        }

        /// <summary>
        /// The base class returns a new plain SynchronizationContext from CreateCopy; this one
        /// returns the same instance, so a copy still posts into this queue.
        /// </summary>
        public override SynchronizationContext CreateCopy() => this;

        public void AddTimer(TimeSpan interval, Func<bool> callback, bool animation = false)
        {
            lock (timers)
            {
                if (!stopped)
                {
                    timers.Add(new Tick { Due = Now + (long)interval.TotalMilliseconds, Interval = interval, Callback = callback, Animation = animation });
                }
            }
            wake.Set();
        }

        public void Fail(Exception ex)
        {
            lock (errors)
            {
                errors.Add(ex.GetType().Name + ": " + ex.Message);
            }
            log.WriteLine(ex);
        }

        /// <summary>
        /// 前回から起きたエラーを取り出す
        /// </summary>
        public List<string> TakeErrors()
        {
            lock (errors)
            {
                var list = new List<string>(errors);
                errors.Clear();
                return list;
            }
        }

        void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // An exception from posted work or from a timer is caught and recorded, and the
                // loop keeps going, whereas on Android an unhandled exception on the main thread
                // ends the app.
                Fail(ex);
            }
        }

        /// <summary>
        /// 溜まった仕事と時間の来たタイマーを実行する。アニメーションの時計から来たもの以外の投稿された仕事があれば true
        /// </summary>
        bool RunDue()
        {
            int n;
            bool busy = false;
            lock (queue)
            {
                n = queue.Count;
            }
            for (int i = 0; i < n; i++)
            {
                (SendOrPostCallback d, object state, bool animation) w;
                lock (queue)
                {
                    w = queue.Dequeue();
                }
                busy |= !w.animation;
                inAnimation = w.animation;
                Run(() => w.d(w.state));
                inAnimation = false;
            }
            var due = new List<Tick>();
            lock (timers)
            {
                due.AddRange(timers.FindAll(t => t.Due <= Now));
            }
            foreach (var t in due)
            {
                bool again = false;
                inAnimation = t.Animation;
                Run(() => again = t.Callback());
                inAnimation = false;
                lock (timers)
                {
                    if (again)
                    {
                        t.Due = Now + (long)t.Interval.TotalMilliseconds;
                    }
                    else
                    {
                        timers.Remove(t);
                    }
                }
            }
            return busy;
        }

        void Wait(int maxMs)
        {
            long next = Now + maxMs;
            lock (timers)
            {
                foreach (var t in timers)
                {
                    next = Math.Min(next, t.Due);
                }
            }
            wake.WaitOne((int)Math.Max(0, next - Now));
        }

        /// <summary>
        /// アプリが落ち着くまで回す: 投稿された仕事 (アニメーションの続きを除く)・通信中の要求・Task.Delay の待ちがなくなって QuietMs 経つまで (最大 CapMs)
        /// </summary>
        public void Settle()
        {
            long start = Now, quietSince = Now;
            while (Now - start < CapMs)
            {
                if (RunDue() || HttpWatch.InFlight > 0 || DelayWatch.Pending())
                {
                    quietSince = Now;
                }
                else if (Now - quietSince >= QuietMs)
                {
                    return;
                }
                Wait(20);
            }
        }

        /// <summary>
        /// 入力を待つ間も回す (タイマーや通信の続きが進むように)
        /// </summary>
        public void PumpUntil(Task task)
        {
            task.ContinueWith(_ => wake.Set());
            while (!task.IsCompleted)
            {
                RunDue();
                Wait(1000);
            }
        }

        public void Stop()
        {
            lock (queue)
            {
                stopped = true;
                queue.Clear();
            }
            lock (timers)
            {
                timers.Clear();
            }
        }
    }

    /// <summary>
    /// 通信中の HTTP 要求の数 (HttpClient の診断イベントから)
    /// </summary>
    internal sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        static int started;
        public static int InFlight;

        public static void Start()
        {
            if (Interlocked.Exchange(ref started, 1) == 0)
            {
                DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
            }
        }

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
            {
                listener.Subscribe(this);
            }
        }

        public void OnNext(KeyValuePair<string, object> e)
        {
            if (e.Key == "System.Net.Http.HttpRequestOut.Start")
            {
                Interlocked.Increment(ref InFlight);
            }
            else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
            {
                Interlocked.Decrement(ref InFlight);
            }
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
        }
    }

    /// <summary>
    /// 待ち中の Task.Delay (15 秒以内に終わるもの) があるか。ランタイムのタイマー表を覗く。
    /// </summary>
    internal static class DelayWatch
    {
        const BindingFlags F = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        static readonly Type Queue = typeof(Timer).Assembly.GetType("System.Threading.TimerQueue");
        static readonly Type Entry = typeof(Timer).Assembly.GetType("System.Threading.TimerQueueTimer");
        static readonly PropertyInfo Instances = Queue?.GetProperty("Instances", F), TickCount = Queue?.GetProperty("TickCount64", F);
        static readonly FieldInfo Short = Queue?.GetField("_shortTimers", F), Long = Queue?.GetField("_longTimers", F),
            Next = Entry?.GetField("_next", F), State = Entry?.GetField("_state", F), Start = Entry?.GetField("_startTicks", F),
            DueTime = Entry?.GetField("_dueTime", F), Canceled = Entry?.GetField("_canceled", F);

        static readonly FieldInfo Continuation = typeof(Task).GetField("m_continuationObject", F);

        /// <summary>
        /// その待ちの続きがアプリ (MideVo) か、アプリが待つ GPS の代わり (Plugin.Geolocator) のコードか。
        /// テストの実行環境などのほかの Task.Delay は数えない
        /// </summary>
        static bool Ours(string name) => name.Contains("MideVo") || name.Contains("Plugin.Geolocator");

        static bool IsApps(object continuation, int depth)
        {
            if (continuation == null || depth > 3)
            {
                return false;
            }
            if (continuation is Delegate d)
            {
                return Ours(d.Method.DeclaringType?.FullName ?? "") || IsApps(d.Target, depth + 1);
            }
            if (continuation is System.Collections.IEnumerable list)
            {
                foreach (var c in list)
                {
                    if (IsApps(c, depth + 1))
                    {
                        return true;
                    }
                }
                return false;
            }
            var type = continuation.GetType();
            if (Ours(type.FullName))
            {
                return true;
            }
            var action = type.GetField("m_action", F);
            return action != null && IsApps(action.GetValue(continuation), depth + 1);
        }

        public static bool Pending()
        {
            try
            {
                long now = (long)TickCount.GetValue(null);
                foreach (var q in (Array)Instances.GetValue(null))
                {
                    foreach (var head in new[] { Short.GetValue(q), Long.GetValue(q) })
                    {
                        for (var t = head; t != null; t = Next.GetValue(t))
                        {
                            uint due = (uint)DueTime.GetValue(t);
                            if (State.GetValue(t) is Task task && !(bool)Canceled.GetValue(t) && due != uint.MaxValue
                                && (long)Start.GetValue(t) + due - now < 15000 && IsApps(Continuation.GetValue(task), 0))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
