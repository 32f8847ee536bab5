// Stand-in for the device's UI thread: one thread pumping a queue of posted work, counting the async operations in flight.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Android.Device
{
    /// <summary>The app's `async void` methods start and complete operations here; their continuations and RunOnUiThread are posted here.</summary>
    public sealed class UiThread : SynchronizationContext, IDisposable
    {
        readonly Queue<(SendOrPostCallback Work, object State)> queue = new Queue<(SendOrPostCallback, object)>();
        readonly Thread thread;
        readonly Workers workers;
        int pending;
        bool busy, stopped;

        /// <summary>Called on the UI thread with what a posted piece of work threw.</summary>
        public Action<Exception> Error;

        public UiThread()
        {
            workers = new Workers(this);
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
                // Run as a task of the workers, so that what it starts with Task.Factory.StartNew is counted too.
                var work = new Task(() => item.Work(item.State));
                try { work.RunSynchronously(workers); }
                finally { lock (queue) { busy = false; Monitor.PulseAll(queue); } }
                if (work.Exception != null) Error?.Invoke(work.Exception.InnerException);
            }
        }

        /// <summary>Runs the tasks that the UI thread's work starts (and their continuations) on the thread pool, each an operation in flight.</summary>
        sealed class Workers : TaskScheduler
        {
            readonly UiThread ui;
            public Workers(UiThread ui) { this.ui = ui; }
            protected override void QueueTask(Task task)
            {
                ui.OperationStarted();
                ThreadPool.UnsafeQueueUserWorkItem(_ =>
                {
                    TryExecuteTask(task);
                    // An async lambda's task ends at its first await: the work is in flight until the task it returned ends.
                    var rest = task is Task<Task> { IsCompletedSuccessfully: true } started ? started.Result ?? Task.CompletedTask : Task.CompletedTask;
                    rest.ContinueWith(__ => ui.OperationCompleted(), TaskScheduler.Default);
                }, null);
            }
            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) => TryExecuteTask(task);
            protected override IEnumerable<Task> GetScheduledTasks() => Array.Empty<Task>();
        }

        public void Dispose() { lock (queue) { stopped = true; queue.Clear(); Monitor.PulseAll(queue); } }
    }
}
