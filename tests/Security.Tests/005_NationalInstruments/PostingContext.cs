/*
 * Gives the network-config tests a synchronization context that queues posted callbacks and runs
 * them on the test thread, plus a warning display that records the last message. Constructing
 * PostingContext makes it the current context, and Dispose puts back whichever context was current
 * before. Between the two, RunUntil drains the queue until the caller's condition holds.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using NationalInstruments.Config.NetworkConfig;

namespace Security.Tests.NetworkConfig
{
    /// <summary>
    /// Stands in for the page's UI thread: runs what the web requests post back, on the test thread.
    /// </summary>
    sealed class PostingContext : SynchronizationContext, IDisposable
    {
        /// <summary>
        /// Unbounded queue that Post fills from any thread; only RunUntil takes items out of it.
        /// </summary>
        readonly BlockingCollection<Tuple<SendOrPostCallback, object>> _posted = new BlockingCollection<Tuple<SendOrPostCallback, object>>();
        /// <summary>
        /// Captured by the field initializer, before the constructor installs this instance, so it
        /// holds the previous context for Dispose to restore.
        /// </summary>
        readonly SynchronizationContext _previous = Current;

        public PostingContext()
        {
            SetSynchronizationContext(this);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            _posted.Add(Tuple.Create(d, state));
        }

        /// <summary>
        /// Checks done before each item, so callbacks run one at a time in posting order. Each
        /// empty take waits 100 ms, and the 20-second deadline is checked only when a take comes
        /// back empty, so a steady stream of posts keeps the loop going.
        /// </summary>
        public void RunUntil(Func<bool> done)
        {
            var deadline = DateTime.UtcNow.AddSeconds(20);
            while (!done())
            {
                Tuple<SendOrPostCallback, object> work;
                if (_posted.TryTake(out work, 100))
                    work.Item1(work.Item2);
                else if (DateTime.UtcNow > deadline)
                    throw new TimeoutException();
            }
        }

        public void Dispose()
        {
            SetSynchronizationContext(_previous);
        }
    }

    sealed class WarningSpy : IWarningDisplay
    {
        /// <summary>
        /// Holds only the latest message, and stays null until a warning is displayed.
        /// </summary>
        public string Message;

        public void DisplayWarningMessage(string message)
        {
            Message = message;
        }
    }
}
