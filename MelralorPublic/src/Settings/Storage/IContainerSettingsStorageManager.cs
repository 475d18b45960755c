namespace Melralor.Public.Settings.Storage
{
    public interface IContainerSettingsStorageManager
    {
        ContainerSettings LoadSettings();

        /// <summary>
        /// With createFolderIfNotExists false, storing into a missing folder is left to the
        /// implementation to handle.
        /// </summary>
        void StoreSettings(ContainerSettings settingsObject, bool createFolderIfNotExists);
        /// <summary>
        /// Set the location of the StorageArea
        /// </summary>
        string SettingsFileLocation { set; }
    }
}
