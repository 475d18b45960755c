using System.IO;
using Melralor.Public.Settings;
using Melralor.Settings.Storage;
using Xunit;

namespace Tests
{
    public class SettingsStorageTests
    {
        [Fact]
        public void StoredContainerSettingsLoadBack()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "cnt.xml");
            var mgr = new LFSSettingsStorageMgr { SettingsFileLocation = path };
            mgr.StoreSettings(new ContainerSettings { virtualCntSeqId = 7, virtualCntName = "Trip" }, true);

            ContainerSettings loaded = mgr.LoadSettings();

            Assert.Equal(7, loaded.virtualCntSeqId);
            Assert.Equal("Trip", loaded.virtualCntName);
        }
    }
}
