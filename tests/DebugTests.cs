/*
 * Checks that written debug lines show in the view text only after UpdateViewCommand runs, and
 * that ClearBufferCommand removes them from the next update.
 */
using Melralor.Diagnostics;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Shares the xUnit collection with SettingsStorageTests so the two never run in parallel
    /// against the same process-wide log.
    /// </summary>
    [Collection("Debug log")]
    public class DebugTests
    {
        [Fact]
        public void UpdateViewShowsWrittenLinesAndClearBufferEmptiesThem()
        {
            Debug.WriteLine("photo loaded");
            Debug.Instance.UpdateViewCommand.Execute(null);
            Assert.Contains("]: photo loaded", Debug.Instance.GeneratedText);

            Debug.Instance.ClearBufferCommand.Execute(null);
            Debug.Instance.UpdateViewCommand.Execute(null);
            Assert.DoesNotContain("photo loaded", Debug.Instance.GeneratedText);
        }
    }
}
