/*
 * Checks that ObservableCollectionFT, when changed from a worker thread, passes the change
 * synchronously through the registered GUI synchronization context.
 */
using System.Threading;
using System.Threading.Tasks;
using Melralor.Public.Threading;
using Xunit;

namespace Tests
{
    public class ThreadingTests
    {
        /// <summary>
        /// Counts Send calls and then runs the callback inline through the base implementation, so
        /// the change still happens and the number of marshalled calls can be asserted.
        /// </summary>
        private class CountingContext : SynchronizationContext
        {
            public int Sends;

            public override void Send(SendOrPostCallback d, object state)
            {
                Sends++;
                base.Send(d, state);
            }
        }

        [Fact]
        public async Task ChangesToACollectionMadeOnAWorkerGoThroughTheGuiContext()
        {
            var gui = new CountingContext();
            // The test thread is registered as the GUI thread, so the dedicated worker started
            // next is never it.
            ThreadSynchroHelper.GUIThread = Thread.CurrentThread;
            ThreadSynchroHelper.GUIThreadSynchroContext = gui;

            // A thread of its own, as a pool thread may be the one this test started on.
            await Task.Factory.StartNew(() => new ObservableCollectionFT<int>().Add(1), TaskCreationOptions.LongRunning);

            Assert.Equal(1, gui.Sends);
        }
    }
}
