// Stand-in of Android's main thread (its looper): one thread that runs the app's work in order.
// Activities are created, touches are made and async continuations resume on it, as on a device.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace StandIn
{
    public sealed class MainThread : SynchronizationContext
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static readonly Thread thread;

        static MainThread()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        static void Loop()
        {
            SetSynchronizationContext(new MainThread());
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"[Crash] {ex.GetType().Name}: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Runs the action on the main thread and waits for it; its exception is thrown here.
        /// </summary>
        public static void Run(Action action)
        {
            if (Thread.CurrentThread == thread)
            {
                action();
                return;
            }

            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                queue.Add(() =>
                {
                    try { action(); }
                    catch (Exception ex) { error = ex; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                throw error;
        }

        public static T Run<T>(Func<T> func)
        {
            T result = default;
            Run(() => { result = func(); });
            return result;
        }

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Run(() => d(state));

        public override SynchronizationContext CreateCopy() => this;
    }
}
