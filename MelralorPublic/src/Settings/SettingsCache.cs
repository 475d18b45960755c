/*
 * Keeps one process-wide default ContainerSettings in a static field; assigning a non-null value
 * normalizes it in place, so readers never meet a null VirtualSubContainers or a null nested
 * ContainerSettings array.
 */
using System.Xml.Serialization;

namespace Melralor.Public.Settings
{
    public static class SettingsCache
    {
        private static ContainerSettings defaultContainerSettings;
        public static ContainerSettings DefaultContainerSettings {
            get
            {
                return defaultContainerSettings;
            }
            set 
            {
                // The value is stored first; a null assignment skips both checks and leaves the
                // default null.
                defaultContainerSettings = value;
                if (defaultContainerSettings != null && defaultContainerSettings.VirtualSubContainers == null)
                {
                    defaultContainerSettings.VirtualSubContainers = new VirtualSubContainers();
                }
                if (defaultContainerSettings != null && defaultContainerSettings.VirtualSubContainers != null && defaultContainerSettings.VirtualSubContainers.ContainerSettings == null)
                {
                    defaultContainerSettings.VirtualSubContainers.ContainerSettings = new ContainerSettings[0];
                }
            }
        }
    }
}
