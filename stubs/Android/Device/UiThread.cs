// Stand-in for the device's UI thread: one thread pumping a queue of posted work, counting the async operations in flight.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.Device
{
    /// <summary>The app's `async void` methods start and complete operations here; their continuations and RunOnUiThread are posted here.</summary>
    public sealed class UiThread : SynchronizationContext, IDisposable
    {
        readonly Queue<(SendOrPostCallback Work, object State)> queue = new Queue<(SendOrPostCallback, object)>();
        readonly Thread thread;
        int pending;
        bool busy, stopped;

        /// <summary>Called on the UI thread with what a posted piece of work threw.</summary>
        public Action<Exception> Error;

        public UiThread()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "ui" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;
        public override SynchronizationContext CreateCopy() => this;
        public override void OperationStarted() { lock (queue) pending++; }
        public override void OperationCompleted() { lock (queue) { pending--; Monitor.PulseAll(queue); } }

        public override void Post(SendOrPostCallback work, object state)
        {
            lock (queue) { if (stopped) return; queue.Enqueue((work, state)); Monitor.PulseAll(queue); }
        }

        public override void Send(SendOrPostCallback work, object state)
        {
            if (IsCurrent) work(state);
            else if (!Invoke(() => work(state), Timeout.InfiniteTimeSpan)) throw new TimeoutException();
        }

        /// <summary>Runs the action on the UI thread and waits for it up to the limit; false if it did not end in time.</summary>
        public bool Invoke(Action action, TimeSpan limit)
        {
            if (IsCurrent) { action(); return true; }
            using var done = new ManualResetEventSlim();
            Exception error = null;
            Post(_ => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
            if (!done.Wait(limit)) return false;
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(error);
            return true;
        }

        /// <summary>Waits until nothing is queued, running or pending; false if that did not happen within the limit.</summary>
        public bool WaitIdle(TimeSpan limit)
        {
            var end = DateTime.UtcNow + limit;
            lock (queue)
                while (queue.Count > 0 || busy || pending > 0)
                {
                    var left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero) return false;
                    Monitor.Wait(queue, left);
                }
            return true;
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            while (true)
            {
                (SendOrPostCallback Work, object State) item;
                lock (queue)
                {
                    while (queue.Count == 0 && !stopped) Monitor.Wait(queue);
                    if (stopped) return;
                    item = queue.Dequeue();
                    busy = true;
                }
                try { item.Work(item.State); }
                catch (Exception e) { Error?.Invoke(e); }
                finally { lock (queue) { busy = false; Monitor.PulseAll(queue); } }
            }
        }

        public void Dispose() { lock (queue) { stopped = true; queue.Clear(); Monitor.PulseAll(queue); } }
    }
}
