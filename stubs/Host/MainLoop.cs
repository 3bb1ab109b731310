// Stand-in for the phone's UI thread: one thread that runs every posted piece of work in order,
// as the SynchronizationContext of the app, and can tell when the app has settled.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Lanrovo.Host
{
    internal sealed class MainLoop : SynchronizationContext
    {
        private readonly BlockingCollection<(SendOrPostCallback Callback, object State)> _queue = new BlockingCollection<(SendOrPostCallback, object)>();
        private readonly Thread _thread;
        private int _running;
        private long _lastWork = Stopwatch.GetTimestamp();

        public MainLoop()
        {
            _thread = new Thread(Run) { IsBackground = true, Name = "Main" };
            _thread.Start();
        }

        public bool IsMainThread => Thread.CurrentThread == _thread;

        public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsMainThread)
            {
                d(state);
                return;
            }
            Invoke(() => d(state)).GetAwaiter().GetResult();
        }

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>
        /// Runs the action on the main thread and completes when it has run.
        /// </summary>
        public Task Invoke(Action action)
        {
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(_ =>
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            }, null);
            return done.Task;
        }

        private void Run()
        {
            SetSynchronizationContext(this);
            foreach (var (callback, state) in _queue.GetConsumingEnumerable())
            {
                Interlocked.Exchange(ref _running, 1);
                try
                {
                    callback(state);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine($"[Unhandled] {ex}");
                }
                finally
                {
                    Interlocked.Exchange(ref _lastWork, Stopwatch.GetTimestamp());
                    Interlocked.Exchange(ref _running, 0);
                }
            }
        }

        /// <summary>
        /// Waits until nothing has run on the main thread and no request to the backend has been
        /// open for a short quiet time, or until the limit.
        /// </summary>
        public async Task WaitIdle(Func<int> requestsInFlight, TimeSpan quiet, TimeSpan limit)
        {
            var started = Stopwatch.StartNew();
            var quietSince = Stopwatch.StartNew();
            while (started.Elapsed < limit)
            {
                var busy = _queue.Count > 0 || _running == 1 || requestsInFlight() > 0
                    || Stopwatch.GetElapsedTime(Interlocked.Read(ref _lastWork)) < TimeSpan.FromMilliseconds(20);
                if (busy)
                    quietSince.Restart();
                else if (quietSince.Elapsed >= quiet)
                    return;
                await Task.Delay(10);
            }
        }
    }
}
