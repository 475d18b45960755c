/*
 * Models a node in a tree of containers. Each node is identified by a hashed path: the parent's
 * path, a '|', and a 10-character SHA-1 prefix of the display name. Settings and non-virtual
 * subcontainers are loaded lazily from iDataSource on first access. Virtual containers are built
 * from ContainerSettings and start with an empty subcontainer list. Renaming a node, or changing
 * its parent's path, pushes the new path down through subcontainers that are already loaded.
 * Virtual siblings must differ in virtualCntSeqId, because that id feeds into their hash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using Melralor.Public.Common;
using Melralor.Public.DataSource;
using Melralor.Public.Settings;
using Melralor.Settings.Storage;

namespace Melralor.Public.ContainerDomain
{
    /// <summary>
    /// Fields marked NonSerialized come back null after binary deserialization and must be restored
    /// or reloaded.
    /// </summary>
    [Serializable]
    public class Container : DataEntityBase
    {
        #region fields
        /// <summary>
        /// Null means not loaded yet; the SubContainers getter fills it on first access.
        /// </summary>
        [NonSerialized]
        private IList<Container> _subContainers;

        private string displayName;

        /// <summary>
        /// Always stored after NormalizeFSName has been applied.
        /// </summary>
        private string absoluteLocation;

        private bool isCommunitySearchModeContainer;

        /// <summary>
        /// Filled lazily by the Settings getter through iDataSource.LoadContainerSettings.
        /// </summary>
        private ContainerSettings settings;

        [NonSerialized]
        public IDataSource iDataSource;
        #endregion fields

        #region properties

        public object HelperObject { get; set; }

        /// <summary>
        /// eventually a hash of it
        /// </summary>
        public string DisplayName
        {
            get
            {
                return displayName;
            }
            private set
            {
                // Raises PropertyChanged only on an actual change.
                if (displayName != value)
                {
                    this.displayName = value;
                    OnPropertyChanged("DisplayName");
                }
            }
        }

        /// <summary>
        /// @remarks: to obtain the hashed value, call <see cref="HierarchyFullPathHashed"/>
        /// </summary>
        public string ParentHierarchyPath { get; private set; }

        /// <summary>
        /// Recurses only into subcontainers that are already loaded and does not trigger loading.
        /// Each child receives this container's full path; for example, with ParentHierarchyPath
        /// "|H" and hash K, children get "|H|K".
        /// </summary>
        public void UpdateParentHierarchyPathHashed(string newPathHashed)
        {
            this.ParentHierarchyPath = newPathHashed;

            if (_subContainers != null)
            {
                // we have to recalcualte the hashes of subcontainers
                foreach (Container container in _subContainers)
                {
                    container.UpdateParentHierarchyPathHashed(this.HierarchyFullPathHashed);
                }
            }
        }

        /// <summary>
        /// returns parent's path + "|" + DisplayNameHashed of current container
        /// </summary>
        public string HierarchyFullPathHashed
        {
            get
            {
                // A root created with a null parent path has an empty ParentHierarchyPath, so its
                // full path is "|" followed by its own hash.
                return this.ParentHierarchyPath + "|" + this.DisplayNameHashed;
            }

        }

        /// <summary>
        /// Renaming changes DisplayNameHashed, so the paths of loaded subcontainers are rebuilt
        /// from the new full path.
        /// </summary>
        public void UpdateDisplayName(string newDisplayName)
        {
            if (newDisplayName == null)
            {
                throw new ApplicationException("DisplayName must not be null");
            }

            this.DisplayName = newDisplayName;

            if (_subContainers != null)
            {
                // we have to recalcualte the hashes of subcontainers
                // since our path changed
                foreach (Container container in _subContainers)
                {
                    container.UpdateParentHierarchyPathHashed(this.HierarchyFullPathHashed);
                }
            }
        }

        /// <summary>
        /// Creates a non-virtual container with no settings. iDataSource must be assigned before
        /// Settings or SubContainers is read, because both load from it.
        /// </summary>
        public Container(string displayName, string parentHierarchyPath)
        {
            if (displayName == null)
            {
                throw new ApplicationException("DisplayName must not be null");
            }

            this.ParentHierarchyPath = parentHierarchyPath;
            if (this.ParentHierarchyPath == null)
            {
                this.ParentHierarchyPath = String.Empty;
            }

            this.DisplayName = displayName;

            return;
        }

        /// <summary>
        /// For virtual containers, virtualCntSeqId is appended to the name, so same-named virtual
        /// siblings still get distinct hashes. Reading this on a virtual container therefore needs
        /// Settings.
        /// </summary>
        public string DisplayNameHashed
        {
            get
            {
                if (this.IsVirtualContainer)
                {
                    return CalculateSHA1(this.DisplayName + this.Settings.virtualCntSeqId.ToString(), Encoding.UTF8);
                }
                return CalculateSHA1(this.DisplayName, Encoding.UTF8);
            }
        }

        private string CalculateSHA1(string text, Encoding enc)
        {
            // The name is hashed as UTF-8 bytes.
            byte[] buffer = enc.GetBytes(text);
            string hash;
            using (SHA1CryptoServiceProvider cryptoTransformSHA1 = new SHA1CryptoServiceProvider())
            {
                // SHA-1 gives 20 bytes; BitConverter writes them as uppercase hex pairs joined by
                // '-', and removing the dashes leaves 40 characters.
                hash = BitConverter.ToString(
                    cryptoTransformSHA1.ComputeHash(buffer)).Replace("-", "");
            }

            // Keeps the first 10 hex characters, that is 40 bits of the hash.
            hash = hash.Substring(0, 10);

            return hash;
        }

        public string AbsoluteLocation
        {
            get
            {
                return this.absoluteLocation;
            }
            set
            {
                // Strips trailing spaces and backslashes but keeps a root backslash: "C:\Photos\ "
                // becomes "C:\Photos", and "C:\" becomes "C:\" again. A null value stays null.
                this.absoluteLocation = value.NormalizeFSName();
            }
        }

        public bool IsCommunitySearchModeContainer
        {
            get
            {
                return isCommunitySearchModeContainer;
            }
            set
            {
                if (isCommunitySearchModeContainer != value)
                {
                    isCommunitySearchModeContainer = value;

                    // Switching the mode on sets the grouping property; switching it off leaves
                    // the grouping as it was. Either way Settings is read, which may trigger
                    // loading.
                    if (value == true)
                    {
                        this.Settings.groupingProperty = "Image.ContainerLocation";
                    }

                    OnPropertyChanged("IsCommunitySearchModeContainer");
                }
            }
        }

        /// <summary>
        /// Double-checked locking on this instance, so concurrent first reads call
        /// LoadContainerSettings only once. iDataSource must be set by then.
        /// </summary>
        public ContainerSettings Settings
        {
            get
            {
                if (settings == null)
                {
                    lock (this)
                    {
                        // if settings is still null here, that means datasource
                        // has not loaded the settings ...
                        if (settings == null)
                        {
                            // The data source is expected to assign settings through the setter;
                            // if it does not, the check below throws.
                            this.iDataSource.LoadContainerSettings(this);
                        }

                        // assert inner condition: settings must be loaded
                        // immediately afterwards
                        if (settings == null)
                        {
                            throw new ApplicationException(
                                        "container's Settings object is still null , even after implicit loading");
                        }
                    }
                }

                return this.settings;
            }
            set
            {
                // When both the current and the new settings are non-null, they must share
                // virtualCntSeqId, which keeps DisplayNameHashed stable. Assigning null is allowed
                // and makes the next read load again.
                if (this.settings != null
                        && value != null
                        && this.settings.virtualCntSeqId != value.virtualCntSeqId)
                {
                    throw new ApplicationException("Cannot set settings of virtual container with changing virtualCntId");
                }

                this.settings = value;
            }
        }

        public bool IsVirtualContainer { get; set; }
        public string VirtualContainerParentCntLocation { get; set; }

        public IList<Container> SubContainers
        {
            get
            {
                if (_subContainers == null)
                {
                    // Settings is read here, so the first access to SubContainers may also load
                    // settings.
                    if (Settings.isVirtualSearchContainer && !Settings.isVirtualContainer)
                    {
                        throw new ApplicationException("Search container must also be a virtual container");
                    }

                    if (Settings.isVirtualContainer)
                    {
                        _subContainers = new List<Container>();
                    }
                    else
                    {
                        // Non-virtual children come from the data source; the result is checked
                        // for duplicate virtual ids like a value assigned through the setter.
                        _subContainers = this.iDataSource.GetSubContainers(this, true);
                    }

                    AssertvirtualCntSeqIdUniqe();
                }

                return _subContainers;
            }
            set
            {
                // This branch never reads Settings, which would need iDataSource to load.
                if (iDataSource == null && this.DisplayName.Trim().Length == 0)
                {
                    // most probably in serialization context
                    _subContainers = value;
                    return;
                }

                // A virtual container accepts only a null or empty list.
                if (Settings.isVirtualContainer && value != null && value.Count > 0)
                {
                    throw new ApplicationException("Cannot set subfolders for virtual container");
                }
                _subContainers = value;
                AssertvirtualCntSeqIdUniqe();
            }
        }

        /// <summary>
        /// Groups the virtual subcontainers by virtualCntSeqId. For example, two with id 3 form a
        /// group of 2, which shows "...: 3 - 2" with this container's name and then throws.
        /// Non-virtual children are ignored.
        /// </summary>
        private void AssertvirtualCntSeqIdUniqe()
        {
            if (_subContainers == null) { return; }

            var nonuniqes = _subContainers.Where(cnt => cnt.IsVirtualContainer == true)
                                    .GroupBy(cnt => cnt.Settings.virtualCntSeqId);

            foreach (IEnumerable<Container> duplicates in nonuniqes)
            {
                if (duplicates.Count() > 1)
                {
                    IList<Container> duplicatesList = duplicates.ToList();
                    MessageBox.Show("virtual containers must have unique virtualCntSeqId: "
                                    + duplicatesList[0].Settings.virtualCntSeqId 
                                    + " - " + duplicates.Count()
                                    + "\nContainer: " + this.DisplayName);

                    throw new ApplicationException("virtual containers must have unique virtualCntSeqId");
                }

            }
            
        }

        /// <summary>
        /// Depth-first walk that adds each container before its children. The Contains check keeps
        /// a container from being added twice. The walk still descends into containers that were
        /// skipped or already present. Reading SubContainers may load children from the data
        /// source.
        /// </summary>
        public static void FlattenHierarchy(IList<Container> containers,
                            IList<Container> resultingList,
                            bool includeVirtualCnts)
        {
            foreach (Container container in containers)
            {
                if (!resultingList.Contains(container))
                {
                    if (container.IsVirtualContainer)
                    {
                        if (includeVirtualCnts)
                        {
                            resultingList.Add(container);
                        }
                    }
                    else
                    {
                        resultingList.Add(container);
                    }
                }

                FlattenHierarchy(container.SubContainers, resultingList, includeVirtualCnts);
            }

            return;
        }
        
        /// <summary>
        /// When both virtualCntFilesSrcIsParent flags are set, the passed settings object is
        /// changed in place so that its file source points at the parent's location.
        /// </summary>
        public static Container CreateVirtualCntFromSettings(
                                        ContainerSettings settings,
                                        IDataSource iDataSource,
                                        Container parentContainer)
        {
            if (settings.virtualCntFilesSrcIsParent && settings.virtualCntFilesSrcIsParentSpecified)
            {
                settings.virtualCntFilesSrc = parentContainer.AbsoluteLocation;
            }

            Container newContainer = new Container(
                    parentContainer.HierarchyFullPathHashed,
                    settings, iDataSource, parentContainer.AbsoluteLocation);

            return newContainer;
        }

        /// <summary>
        /// Settings is assigned first, while iDataSource is still null, so nothing reached from the
        /// constructor tries to load settings. The display name comes from settings.virtualCntName
        /// and the location is normalized by the AbsoluteLocation setter.
        /// </summary>
        private Container(
                            string parentHierarchyPath,
                            ContainerSettings settings,
                            IDataSource iDataSource,
                            string virtualContainerParentLocation
                            )
        {
            this.Settings = settings;
            this.DisplayName = settings.virtualCntName;
            this.AbsoluteLocation = settings.virtualCntFilesSrc;

            this.iDataSource = iDataSource;

            this.IsVirtualContainer = true;
            this.VirtualContainerParentCntLocation = virtualContainerParentLocation;

            this.ParentHierarchyPath = parentHierarchyPath;
            if (ParentHierarchyPath == null)
            {
                ParentHierarchyPath = String.Empty;
            }

        }

        #endregion properties

        /// <summary>
        /// Returns fresh settings with null collections replaced by empty ones. The validity
        /// checker is only tested for null and, if missing, a warning is logged; it does not affect
        /// the returned settings.
        /// </summary>
        public static ContainerSettings CreateEmptySettings(DataSourceBase dataSourceBase)
        {
            ContainerSettings newSettings = new ContainerSettings();
            LFSSettingsStorageMgr.ConvertNulls2EmptyColls(newSettings);

            var settingsValidityChecker = dataSourceBase.GetSettingsValidityChecker();
            if (settingsValidityChecker == null)
            {
                Melralor.Diagnostics.Debug.WriteLine(
                    string.Format("Warning: datasource {0} does not provide validity checker for settings files",
                                dataSourceBase.HumanReadableName));
            }

            return newSettings;
        }
    }
}
