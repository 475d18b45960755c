/*
 * Tests the cache's wait handshake. A key marked as imminent returns no data plus an event to wait
 * on. That event is signalled either when the bytes are added or when the mark is withdrawn after
 * a failed download.
 */
using System.Threading;
using RDSBase;
using Xunit;

namespace Tests
{
    public class WebBinaryCacheTests
    {
        [Fact]
        public void WaiterIsWokenWhenTheDownloadIsAdded()
        {
            var cache = new WebBinaryCache();
            cache.MarkImminentBinaryAvailability("u_1");
            ManualResetEvent waiting;
            Assert.Null(cache.GetBinaryFromCache("u_1", out waiting));
            Assert.NotNull(waiting);

            new Thread(() => cache.Add("u_1", new byte[] { 1, 2 })).Start();

            // The five-second timeout keeps the test from hanging if the event is never signalled.
            Assert.True(waiting.WaitOne(5000));
            ManualResetEvent none;
            Assert.Equal(new byte[] { 1, 2 }, cache.GetBinaryFromCache("u_1", out none));
            // Once the bytes are present, no wait handle is handed out.
            Assert.Null(none);
        }

        [Fact]
        public void WaiterIsWokenWhenAFailedDownloadIsUnmarked()
        {
            var cache = new WebBinaryCache();
            cache.MarkImminentBinaryAvailability("u_1");
            ManualResetEvent waiting;
            cache.GetBinaryFromCache("u_1", out waiting);

            new Thread(() => cache.UnmarkImminentBinaryAvailability("u_1")).Start();

            Assert.True(waiting.WaitOne(5000));
            // Withdrawing the mark leaves no entry behind for the key.
            Assert.False(cache.ContainsKey("u_1"));
        }
    }
}
