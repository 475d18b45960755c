/*
 * Settings manager for containers that reuses the XML load/store of its base class and, after
 * loading, replaces null collections with empty ones, so callers can iterate them without null
 * checks.
 */
using Melralor.Public.Settings;
using Melralor.Public.Settings.Storage;

namespace Melralor.Settings.Storage
{
    public class LFSSettingsStorageMgr : SettingsStorageManagerBase<ContainerSettings>, IContainerSettingsStorageManager
    {
        #region implicit ctor
        /// <summary>
        /// SettingsFileLocation stays null here and must be assigned before LoadSettings or
        /// StoreSettings, or CheckInitialization throws.
        /// </summary>
        public LFSSettingsStorageMgr() : base() { }
        #endregion

        public override ContainerSettings LoadSettings()
        {
            // The base returns null when the file is missing or unreadable; the conversion below
            // leaves null untouched, so this method can still return null.
            ContainerSettings retVal = base.LoadSettings();
            ConvertNulls2EmptyColls(retVal);
            return retVal;
        }

        /// <summary>
        /// converts NULL collection leftovers from serialization to 'real' empty.NET collections
        /// </summary>
        /// <param name="settings"></param>
        public static void ConvertNulls2EmptyColls(ContainerSettings settings)
        {
            if (settings == null)
            {
                return;
            }

            // Parent objects are created before their arrays because the array checks dereference
            // them.
            if (settings.ImgProcessingSettings == null)
            {
                settings.ImgProcessingSettings = new ImgProcessingSettings();
            }

            if (settings.ImgProcessingSettings.FilterDefinitions == null)
            {
                settings.ImgProcessingSettings.FilterDefinitions = new FilterSettings[0];
            }

            if (settings.VirtualSubContainers == null)
            {
                settings.VirtualSubContainers = new VirtualSubContainers();
            }
            
            if (settings.VirtualSubContainers.ContainerSettings == null)
            {
                settings.VirtualSubContainers.ContainerSettings = new ContainerSettings[0];
            }
        }
    }
}
