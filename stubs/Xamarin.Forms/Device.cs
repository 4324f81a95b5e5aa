// Stand-in for the phone that Xamarin.Forms runs on: its UI thread's queue, the app's worker threads,
// its alerts and the URIs the app opens. The console device (ConsoleDevice.cs) runs and shows them.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public static class Forms
    {
        // Makes the calling thread the UI thread.
        public static void Init()
        {
            Device.Reset();
            SynchronizationContext.SetSynchronizationContext(new UiContext());
        }

        class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Device.BeginInvokeOnMainThread(() => d(state));
        }
    }

    public static class Device
    {
        static ConcurrentQueue<Action> queue;
        static HashSet<Thread> workers;
        static Thread ui;
        internal static List<Alert> Alerts;
        internal static List<Uri> Opened;

        internal static void Reset()
        {
            queue = new ConcurrentQueue<Action>();
            workers = new HashSet<Thread>();
            ui = Thread.CurrentThread;
            Alerts = new List<Alert>();
            Opened = new List<Uri>();
        }

        public static void BeginInvokeOnMainThread(Action action)
        {
            if (Thread.CurrentThread != ui)
                lock (workers)
                {
                    // A worker thread of the app ends with it, as the phone's process ends them all.
                    Thread.CurrentThread.IsBackground = true;
                    workers.Add(Thread.CurrentThread);
                }
            queue.Enqueue(action);
        }

        public static void OpenUri(Uri uri) => Opened.Add(uri);

        internal static Task<bool> Alert(string title, string message, string accept, string cancel)
        {
            var alert = new Alert { Title = title, Message = message, Accept = accept, Cancel = cancel };
            Alerts.Add(alert);
            return alert.Answer.Task;
        }

        // Quiet: every worker that has posted sleeps, waits or has ended.
        internal static bool WorkersQuiet()
        {
            lock (workers)
                return workers.All(t => (t.ThreadState & (ThreadState.WaitSleepJoin | ThreadState.Stopped)) != 0);
        }

        internal static bool TryDequeue(out Action action) => queue.TryDequeue(out action);

        internal static bool Idle => queue.IsEmpty && WorkersQuiet();
    }

    class Alert
    {
        public string Title, Message, Accept, Cancel;
        public readonly TaskCompletionSource<bool> Answer = new TaskCompletionSource<bool>();
    }
}
