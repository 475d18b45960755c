/*
 * Tests the XML settings storage. It covers round trips of container settings and of a small
 * custom type through the generic storage base, and writing only when the target folder exists or
 * may be created. It also covers logging of stores made off the main thread, missing and
 * unreadable files, and deep cloning. Each test works on its own file inside a fresh random temp
 * folder, so no test sees another's output.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Melralor.Diagnostics;
using Melralor.Public.FileDomain;
using Melralor.Public.Settings;
using Melralor.Public.Settings.Storage;
using Melralor.Settings.Storage;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Follows the XmlSerializer convention in which a public bool named after a property plus
    /// "Specified" controls whether that property is written, while XmlIgnore keeps the flags
    /// themselves out of the XML.
    /// </summary>
    public class PhotoSettings
    {
        private FlashMode flashField;
        private bool flashFieldSpecified;
        private DateTime takenField;
        private bool takenFieldSpecified;

        public FlashMode flash { get { return flashField; } set { flashField = value; } }
        [XmlIgnore]
        public bool flashSpecified { get { return flashFieldSpecified; } set { flashFieldSpecified = value; } }
        public DateTime taken { get { return takenField; } set { takenField = value; } }
        [XmlIgnore]
        public bool takenSpecified { get { return takenFieldSpecified; } set { takenFieldSpecified = value; } }
    }

    /// <summary>
    /// A minimal subclass that needs only a file path, used to run a type other than
    /// ContainerSettings through the generic base.
    /// </summary>
    public class PhotoSettingsStore : SettingsStorageManagerBase<PhotoSettings>
    {
        public PhotoSettingsStore(string settingsFileLocation) : base(settingsFileLocation) { }
    }

    [Collection("Debug log")]
    public class SettingsStorageTests
    {
        private static LFSSettingsStorageMgr NewManager()
        {
            // The random folder does not exist yet, so each test starts with neither the settings
            // file nor its directory.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "pxSettings.xml");
            return new LFSSettingsStorageMgr { SettingsFileLocation = path };
        }

        [Fact]
        public void StoredContainerSettingsLoadBackWithTheirSpecifiedValues()
        {
            var mgr = NewManager();
            var virtualChild = new ContainerSettings { virtualCntSeqId = 3, isVirtualContainer = true };
            var settings = new ContainerSettings { virtualCntSeqId = 7, virtualCntName = "Trip", sortAscending = false,
                VirtualSubContainers = new VirtualSubContainers { ContainerSettings = new[] { virtualChild } } };
            // Passing true allows the missing folder to be created; a later test passes false and
            // expects no file.
            mgr.StoreSettings(settings, true);

            ContainerSettings loaded = mgr.LoadSettings();

            // These flags are read on the object that was stored. virtualCntSeqId ends up flagged
            // as specified, while sortAscending, assigned false, does not.
            Assert.True(settings.virtualCntSeqIdSpecified);
            Assert.False(settings.sortAscendingSpecified);
            Assert.Equal(7, loaded.virtualCntSeqId);
            Assert.Equal("Trip", loaded.virtualCntName);
            ContainerSettings loadedChild = Assert.Single(loaded.VirtualSubContainers.ContainerSettings);
            Assert.Equal(3, loadedChild.virtualCntSeqId);
            Assert.True(loadedChild.isVirtualContainer);
            // Nested virtual subcontainer settings survive the round trip, and image processing
            // settings that were never set load as an empty filter list rather than null.
            Assert.Empty(loaded.ImgProcessingSettings.FilterDefinitions);
        }

        [Fact]
        public void EnumAndDateValuesAreStoredWithTheirSpecifiedFlags()
        {
            var store = new PhotoSettingsStore(NewManager().SettingsFileLocation);
            var taken = new DateTime(2016, 3, 5, 10, 15, 0);
            // The Specified flags are left unset here; the test expects the enum and date values
            // to come back after loading anyway.
            store.StoreSettings(new PhotoSettings { flash = FlashMode.FlashDidNotFire, taken = taken }, true);

            PhotoSettings loaded = store.LoadSettings();

            Assert.Equal(FlashMode.FlashDidNotFire, loaded.flash);
            Assert.Equal(taken, loaded.taken);
        }

        [Fact]
        public void StoringIntoAMissingFolderWithoutCreatingItWritesNothing()
        {
            var mgr = NewManager();
            mgr.StoreSettings(new ContainerSettings(), false);

            Assert.False(File.Exists(mgr.SettingsFileLocation));
        }

        [Fact]
        public void StoringFromABackgroundThreadIsLoggedAsAWarning()
        {
            var mgr = NewManager();
            // Running on a background thread should still write the file, but the store is also
            // reported in the debug log.
            var worker = new Thread(() => mgr.StoreSettings(new ContainerSettings(), true)) { IsBackground = true };
            worker.Start();
            worker.Join();

            Assert.True(File.Exists(mgr.SettingsFileLocation));
            // The message names the calling method in reflection's format, return type first.
            Assert.Contains("background thread: Void StoreSettings", Debug.GeneratedTextRaw);
        }

        [Fact]
        public void MissingFileGivesNullAndUnreadableFileIsMovedAside()
        {
            var mgr = NewManager();
            // A missing file is not an error: loading returns null.
            Assert.Null(mgr.LoadSettings());

            Directory.CreateDirectory(Path.GetDirectoryName(mgr.SettingsFileLocation));
            // Deliberately malformed XML so that deserialization fails.
            File.WriteAllText(mgr.SettingsFileLocation, "<not settings");

            // The error is then reported through a class that needs WPF, which Mono lacks; the
            // file is moved aside before that.
            var error = Record.Exception(() => mgr.LoadSettings());
            Assert.True(error == null || error is FileNotFoundException);
            // The unreadable file is renamed with an ".error" suffix and keeps its content, so the
            // next load finds no file.
            Assert.False(File.Exists(mgr.SettingsFileLocation));
            Assert.Equal("<not settings", File.ReadAllText(mgr.SettingsFileLocation + ".error"));
        }

        [Fact]
        public void CloneIsASeparateDeepCopy()
        {
            var child = new ContainerSettings { virtualCntName = "Best of" };
            var original = new ContainerSettings { VirtualSubContainers = new VirtualSubContainers { ContainerSettings = new[] { child } } };

            ContainerSettings copy = original.Clone();
            copy.VirtualSubContainers.ContainerSettings[0].virtualCntName = "Changed";

            // Changing the copy's nested child leaves the original child untouched, so the nested
            // elements are copied too and not shared.
            Assert.Equal("Best of", child.virtualCntName);
            Assert.NotSame(original.VirtualSubContainers, copy.VirtualSubContainers);
            // Even a default instance clones to a non-null VirtualSubContainers holding an empty
            // array.
            Assert.Empty(new ContainerSettings().Clone().VirtualSubContainers.ContainerSettings);
        }
    }
}
