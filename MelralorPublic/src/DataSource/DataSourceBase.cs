/*
 * Abstract base for data-source plugins that expose containers and image files; subclasses supply
 * browsing, reading, pasting, deleting and capability flags, while the base holds shared
 * behaviour. Container settings live in a global repository file whose name is the SHA-1 of the
 * container's folder path: LoadContainerSettings derives that folder, GetPhysicalContainerSettings
 * reads through a storage manager, and StoreContainerSettings writes to the same hashed path.
 * GetContainerFromRelativePath walks a slash-separated path one segment at a time through the
 * subclass's GetSubContainerShallow, and AppendVirtualContainersToList turns stored virtual
 * entries into containers. Bindable properties raise change notifications, and SetAsStartupDefault
 * keeps the startup flag on one source in its collection.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows;
using Melralor.Public.ContainerDomain;
using Container = Melralor.Public.ContainerDomain.Container;
using Melralor.Public.Common;
using Melralor.Public.FileDomain;
using Melralor.Public.FileDomain.Metadata;
using Melralor.Public.Settings.Storage;
using Melralor.Public.Settings;
using Melralor.Settings.Storage;
using System.Security.Cryptography;
using System.Text;
using Melralor.Diagnostics;
using System.Text.RegularExpressions;

namespace Melralor.Public.DataSource
{
    public abstract class DataSourceBase : PluginBase, IDataSource
    {
        #region DataSourceBase Members

    	protected DataSourceBase()
    	{
    		
    	}

        /// <summary>
        /// Lower and upper ends of a progress scale running from 0 to 100; both are static and
        /// writable.
        /// </summary>
        public static double PROGRESS_MINIMUM = 0d;
        public static double PROGRESS_MAXIUM = 100d;

        private bool isStartupDefault = false;
        public abstract bool SupportsGalleryOwnerRootFolder { get; }

        public abstract IDataSource CloneForGalleryOwnerRootFolder(string objOwnedByUser);

        public abstract IDataSource Clone(string newURI);

        public System.Windows.Window CommunicatesWndParentWnd { get; set; }

        public abstract Container GetRootContainerShallow();

		public abstract IList<Container> GetPhysicalSubContainersRecursive(Container container);

		public abstract IList<Container> GetSubContainers(Container container,
			bool includeVirtualContainers);

        public abstract IList<Melralor.Public.FileDomain.Image> GetContainerFiles(Container container);

        public abstract string SourceURI { get; set; }

        public virtual void Deinitialize()
        {
            
        }

        public System.Guid InstanceGuid { get; set; }

        public abstract bool IsSubFolderLazy { get; set; }

        public abstract bool IsFullImageLazy { get; }

        public abstract bool SupportsDirectFSOperations { get; }

        public abstract bool SupportsDownsizedFullImages { get; }

        public abstract void SwitchToFullsize(Container container, Melralor.Public.FileDomain.Image image);

        public abstract bool IsRemoteDS { get; }

        public abstract bool SupportsNewFolderCreation { get; }

        public abstract bool SupportsAutoChangeReflector { get; }

        public abstract bool SupportsImageFlipping { get; }

        public abstract bool SupportsNonuniqueFileNamesInCnt { get; }

		public abstract bool SupportsMetadataEdit { get; }

		public abstract bool SupportsObjectDelete { get; }

		public abstract bool SupportsObjectRename { get; }
		
		public abstract bool SupportsFileContentsEdit { get; }

		public abstract bool SupportsEditTitle { get; }

		public abstract bool SupportsEditSubject { get; }

		public abstract bool SupportsEditAuthors { get; }

		public virtual bool IsDSReadOnly { get {	return false; } }
		public virtual bool SupportsVirtualContainers { get { return false; } }
		public virtual bool SupportsEXIFData { get { return true; } }

		/// <summary>
		/// Defaults to a single thread; subclasses override this to allow more.
		/// </summary>
		public virtual int BinaryRetrievalOptThreadCount { get { return 1; } }

        /// <summary>
        /// Notifies only on an actual change; SetAsStartupDefault clears it on the other sources
        /// before setting it here.
        /// </summary>
        public bool IsStartupDefault
        {
            get
            {
                return isStartupDefault;
            }
            set
            {
                if (isStartupDefault != value)
                {
                    isStartupDefault = value;
                    this.OnPropertyChanged("IsStartupDefault");
                }
            }
        }

    	public abstract string GetFullSizeImgDescrString(Melralor.Public.FileDomain.Image image, Container container);

        public abstract Melralor.Public.FileDomain.Image GetSingleImageFromFS(
            FileInfo fi, Container container2HoldImg, bool includeHidden, bool includeNonImages);

        public abstract ExifMetadataBridge ReadMetadataNoStream(Melralor.Public.FileDomain.Image image);

        public abstract void SaveChangedMetadataNoStream(
            Melralor.Public.FileDomain.Image image, MetadataEditViewModel metadataEditVM);

        public abstract Container ConvertGenericVirtualCntToDSSpecific(Container inputVirtualCnt, Container parentPhysicalCnt);
        
        public abstract DSWriteResultEnum PasteContainer(Container destinationContainer, 
            Container container2Paste,
            string subcontainerDispName, 
            out Container pastedContaienr, 
            bool CanOverWrite,
            bool canRenameNew,
            out string message,
			out Guid? messageGuid); 

        public abstract DSWriteResultEnum PasteFile(Container destinationContainer,
            byte[] binary2Paste, int binarySize,
            string fileName, bool canOverwrite, bool canRenameNew, 
            Melralor.Public.FileDomain.Image sourceImage, //Can be null if not copying over the network
            bool isCutMoveOperation, IDataSource srcFileIDataSource,    // source file dataSource can be local file system, and source container can be null
            out Melralor.Public.FileDomain.Image pastedImage, // Can be null if function fails
            out Melralor.Public.FileDomain.Image overWrittenImageNonAutoReflect, //can be null if image was not overwritten
            out string message,
			out Guid? messageGuid);

        public abstract void GetFileBinary(
            Melralor.Public.FileDomain.Image image, ref byte[] buffer, out int readBytesCount);

        public abstract void GetSubCntsAndFiles(
            Container inputContainer, out Container[] containers, out Melralor.Public.FileDomain.Image[] files);

        /// <summary>
        /// By default this throws NotSupportedException naming this source; sources that can move
        /// containers override it, and MoveFile below follows the same pattern.
        /// </summary>
        public virtual void MoveContainer(Container container, 
            string newAbsoluteContainerPath, string newContainerName)
        {
            throw new NotSupportedException(
                "This DS implementation (" + this.HumanReadableName + ") does not support this operation");
        }

        public virtual void MoveFile(Melralor.Public.FileDomain.Image image,
            string newAbsoluteFilePath, string newFileName)
        {
            throw new NotSupportedException(
                "This DS implementation (" + this.HumanReadableName + ") does not support this operation");
        }

        /// <summary>
        /// Throws unless a subclass overrides it.
        /// </summary>
        public virtual ContainerImage GetContainerImage(Container container)
        {
            throw new NotImplementedException("This DS does not implement this method yet");
        }

        /// <summary>
        /// Returns null by default, not an empty list, so callers get null unless a subclass
        /// supplies extensions.
        /// </summary>
        public virtual IList<string> GetAcceptedPasteExtensions()
        {
            return null;
        }

        public abstract void DeleteContainer(Container cnt2Delete);

        public abstract void DeleteFile(Melralor.Public.FileDomain.Image image);

        public abstract Container CreateContainer(Container parentContainer, string newContainerName);

        public abstract string GetGUIDString();

        public abstract Stream GetImageBinaryStream4W(Melralor.Public.FileDomain.Image image);

        public abstract Stream GetImageBinaryStream(
            Melralor.Public.FileDomain.Image image, IProgressable iProgress);

        public abstract Stream GetThumbnailBinaryStream(Melralor.Public.FileDomain.Image image);

        public abstract void RotateImage(Melralor.Public.FileDomain.Image image,
            System.Windows.Media.Imaging.Rotation rotation, 
            bool flipH, bool flipV, int? currentEXIFRotationFlag
            );

        public abstract void SaveChanges2RemoteFileWRecompress(
            Container container, Melralor.Public.FileDomain.Image image,
            Stream fileStream, string contentType, string fileName, MetadataEditViewModel metadataEditVM);

        public abstract Container GetSubContainerShallow(Container cnt, string subContainerName);

		/// <summary>
		/// A physical container's settings come from its own location, a virtual container's from
		/// its parent's location, because the virtual entry is stored inside the parent's settings.
		/// Only the folder part of the built path is used later: for C:\Pics the path
		/// C:\Pics\pxSettings.xml is cut back to C:\Pics and hashed to find the global file.
		/// </summary>
		public virtual void LoadContainerSettings(Container container)
		{
			string configFileLocation = 
				container.IsVirtualContainer 
				? container.VirtualContainerParentCntLocation  + "\\pxSettings.xml"
				: container.AbsoluteLocation + "\\pxSettings.xml";

			ContainerSettings settings = null;
			// Access denied is swallowed and any other failure is passed to
			// GenericExceptionHandler; both leave settings null, so the code falls through to the
			// defaults branch, or throws for a virtual container.
			try
			{
				 settings = GetPhysicalContainerSettings(configFileLocation);

			}
			catch (System.UnauthorizedAccessException)
			{
			}
			catch (Exception exc)
			{
				GenericExceptionHandler.HandleException(exc, true);
			}

			if (settings != null)
			{
				// The virtual container must already carry its virtualCntSeqId in Settings; the
				// first entry in the parent's list with that id replaces the container's settings,
				// and no match throws.
				if (container.IsVirtualContainer)
				{
					bool isFound = false;
					foreach (ContainerSettings vcSetting in settings.VirtualSubContainers.ContainerSettings)
					{
						if (vcSetting.virtualCntSeqId == container.Settings.virtualCntSeqId)
						{
							container.Settings = vcSetting;

							LFSSettingsStorageMgr.ConvertNulls2EmptyColls(container.Settings);


							isFound = true;
							break;
						}
					}
					if (!isFound)
					{
						throw new ApplicationException("virtaual folder settings have not been found in (virtual folder parent)'s configuration file");
					}
				}
				else
				{
					// A physical container whose loaded settings are marked virtual is rejected
					// rather than used.
					if (settings.isVirtualContainer)
					{
						String currentPath = container.AbsoluteLocation + "\\pxSettings.xml";
						throw new ApplicationException(
							"container root cannot be virtual, but configuration file states that it is. Correct the error in the config file or delete it. ["
							+ currentPath + "]");
					}

					container.Settings = settings;
				}
			}
			else
			{
				// A virtual container has no settings of its own, so without the parent's file it
				// cannot be built.
				if (container.IsVirtualContainer)
				{
					throw new ApplicationException(
						"Virtual folder is defined, but it's configuration file cannot be found or accessed");
				}

				ContainerSettings theSettings = null;

				// Uses a clone of the cached default settings when they exist, otherwise empty
				// settings created for this source.
				if (SettingsCache.DefaultContainerSettings != null)
				{
					theSettings =
						SettingsCache.DefaultContainerSettings.Clone();
				}
				else
				{
					theSettings = Container.CreateEmptySettings(this);
				}

				// Sources that report no EXIF support get an empty thumbViewCols array.
				if (!this.SupportsEXIFData)
				{
					theSettings.thumbViewCols = new CustomColumnDef[0];
				}

				container.Settings = theSettings;
			}		
		}


		/// <summary>
		/// Resolves a path such as "/2020\trip/" relative to the root: trimming gives "2020\trip",
		/// which splits into "2020" and "trip", and each segment is looked up under the previous
		/// container by GetSubContainerShallow. lastFound and notFound hold the container searched
		/// last and the segment sought in it, so after a failed lookup they show where the walk
		/// stopped; after a full match they still hold the parent and the final name.
		/// </summary>
		public virtual Container GetContainerFromRelativePath(string path, 
			out Container lastFound, out string notFound)
		{
			lastFound = null;
			notFound = null;

			char[] charsToTrim = new char[] {'/', '\\'};

			Container rootContainer = GetRootContainerShallow();

			// A null path, or one made only of slashes and spaces, returns the root and leaves
			// both out values null.
			if ((path == null) || (path.Trim(charsToTrim).Trim().Length == 0))
			{
				return rootContainer;
			}

			path = path.Trim(charsToTrim).Trim();

			Queue<string> remainingFoldersQueue = new Queue<string>(path.Split(new char[]{'/','\\'}));

			Container currCnt = rootContainer;

			// A null lookup result is checked at the top of the next pass, so a missing middle
			// segment returns null at once, and a missing last segment ends the loop with null.
			while (remainingFoldersQueue.Count > 0)
			{
				if (currCnt == null)
				{
					return null;
				}

				// Adjacent separators, as in "a//b", yield an empty segment that is still passed
				// to GetSubContainerShallow.
				string currCntName = remainingFoldersQueue.Dequeue();
				lastFound = currCnt;
				notFound = currCntName;
				currCnt = this.GetSubContainerShallow(currCnt, currCntName);
			}

			return currCnt;
		}

        private string favoriteRelativeURI;

        /// <summary>
        /// Notifies only when the value changes.
        /// </summary>
        public string FavoriteRelativeURI
        {
            get
            {
                return favoriteRelativeURI;
            }
            set
            {
                if (favoriteRelativeURI != value)
                {
                    favoriteRelativeURI = value;
                    this.OnPropertyChanged("FavoriteRelativeURI");
                }
            }
        }

        private string instanceName;

        /// <summary>
        /// The comparison runs before trimming: with "Home" stored, setting "Home " passes the
        /// check, stores "Home" again and still raises a change notification.
        /// </summary>
        public string InstanceName
        {
            get
            {
                return instanceName;
            }
            set
            {
                if (instanceName != value)
                {
                    instanceName = value;

                    if (instanceName != null)
                    {
                        instanceName = instanceName.Trim();
                    }
                    this.OnPropertyChanged("InstanceName");
                }
            }
        }

        #region Commands VM

        /// <summary>
        /// Created once on first access; the parameter is ignored and the command can always
        /// execute.
        /// </summary>
        public ICommand SetAsStartupDefaultCommand
        {
            get
            {
                if (setAsStartupDefaultCommand == null)
                {
                    setAsStartupDefaultCommand = new Melralor.Public.Common.RelayCommand<Public.Common.PluginBase>
                        (
                        param => this.SetAsStartupDefault()
                        ,
                        param => true);
                }
                return setAsStartupDefaultCommand;
            }
        }

        /// <summary>
        /// Can execute only while the source is not durable; executing goes through IsDurable so
        /// the change is announced.
        /// </summary>
        public ICommand ConvertToDurableDS
        {
            get
            {
                if (_convertToDurableDS == null)
                {
                    _convertToDurableDS = new RelayCommand<Public.Common.PluginBase>(
                        param => IsDurable = true,
                        param => this.isDurable == false);
                }
                return _convertToDurableDS;
            }
        }

        #endregion

        public ICommand setAsStartupDefaultCommand;

    	public virtual void Initialize()
    	{
    	}

    	public virtual ISettingsValidityChecker GetSettingsValidityChecker()
    	{
    		return null;
    	}

		public virtual bool CanAppendVirtualSubcontainer(Container container)
		{
			return true;
		}

        /// <summary>
        /// Drops volatile entries from the physical container's stored virtual list and writes the
        /// shortened array back into its settings, then builds one container per remaining entry
        /// and lets the subclass convert it. Example: with three entries of which one is volatile,
        /// the settings keep two and two containers are appended after the existing items. With no
        /// VirtualSubContainers nothing is added.
        /// </summary>
        protected void AppendVirtualContainersToList(Container physicalContainer, List<Container> allSubContainers)
        {
            List<Container> virtualContainers = new List<Container>();

            if (physicalContainer.Settings.VirtualSubContainers != null)
            {
                List<ContainerSettings> persistentSettings =
                    physicalContainer.Settings.VirtualSubContainers.ContainerSettings
                        .Where(cntSettings => !cntSettings.virtualCntVolatile).ToList();

                physicalContainer.Settings.VirtualSubContainers.ContainerSettings = persistentSettings.ToArray();

                foreach (ContainerSettings virtualCntSettings in physicalContainer.Settings.VirtualSubContainers.ContainerSettings)
                {
                    Container virtualCnt = Container.CreateVirtualCntFromSettings(virtualCntSettings, this, physicalContainer);
                    virtualCnt = ConvertGenericVirtualCntToDSSpecific(virtualCnt, physicalContainer);
                    virtualContainers.Add(virtualCnt);
                }

                allSubContainers.AddRange(virtualContainers);
            }
        }

        #endregion

        /// <summary>
        /// Removes every whitespace character and lowercases with the current culture, so "My
        /// Photos" becomes "myphotos".
        /// </summary>
        private string NormalizeForSimilarityComparision(String s)
        {
            return new Regex("\\s*").Replace(s, (MatchEvaluator)
                delegate(Match m)
                {
                    return String.Empty;
                }).ToLower();
        }

        /// <summary>
        /// Thus "Summer Trip" and "summertrip" count as similar.
        /// </summary>
        protected bool AreSimilar(string str1, string str2)
        {
            return this.NormalizeForSimilarityComparision(str1).Equals(NormalizeForSimilarityComparision(str2));
        }

        /// <summary>
        /// Clears the flag on every DataSourceBase in collectingContainer, this one included, and
        /// then sets it here, so among the collection's sources only this one stays flagged. Other
        /// item types are skipped, and a missing collection throws before anything changes.
        /// </summary>
        public void SetAsStartupDefault()
        {
            if (this.collectingContainer == null)
            {
                throw new ApplicationException("failed to clear current startup flag - Cannot iterate over DS collection");
            }
            foreach (object o in this.collectingContainer)
            {
                var ds = o as DataSourceBase;
                if (ds != null)
                {
                    ds.IsStartupDefault = false;
                }
            }
            this.IsStartupDefault = true;
        }

    	#region Moved from FSDataSource

		/// <summary>
		/// Expects a settings file path, but only the folder before the last backslash is hashed to
		/// find the global file, so the file name part is ignored. A path with no backslash makes
		/// Substring receive -1 and throw ArgumentOutOfRangeException. Returns null when the global
		/// file does not exist.
		/// </summary>
		public virtual ContainerSettings GetPhysicalContainerSettings(string thisContainerConfigFilePath)
		{
			ContainerSettings result = null;
			string readFromFilePath = null;

			string parentContainerFolderPath = 
				thisContainerConfigFilePath.Substring(0, thisContainerConfigFilePath.LastIndexOf("\\"));

			bool configFileExists = false;

			string globalConfigFilePath = GetSettingsFileGlobalRepositoryPath(parentContainerFolderPath);

			if (System.IO.File.Exists(globalConfigFilePath))
			{
				readFromFilePath = globalConfigFilePath;
				configFileExists = true;
			}

			if (configFileExists)
			{
				// The location must be set before LoadSettings, because a fresh manager is created
				// on each call.
				IContainerSettingsStorageManager settingsManager = GetSettingsStorageManager();
				settingsManager.SettingsFileLocation = readFromFilePath;
				result = settingsManager.LoadSettings();
			}

			return result;
		}


    	/// <summary>
    	/// Writes to the same hashed path that loading reads for a physical container, because both
    	/// hash the container's absolute location.
    	/// </summary>
    	public virtual void StoreContainerSettings(Container container)
		{
            string globalSettingsFilePath = GetSettingsFileGlobalRepositoryPath(container.AbsoluteLocation);
			IContainerSettingsStorageManager settingsManager = GetSettingsStorageManager();
			settingsManager.SettingsFileLocation = 
				globalSettingsFilePath;
			settingsManager.StoreSettings(container.Settings, true);
		}


		/// <summary>
		/// Subclasses may override these roots to keep databases and settings elsewhere.
		/// </summary>
		protected virtual string GetDBGlobalRepositoryPath()
		{
			return CommonDefs.COMMON_CONTAINER_DB_STORE_LOCATION;
		}

		protected virtual string GetSettingsGlobalRepositoryPath()
		{
			return CommonDefs.COMMON_CONTAINER_SETTINGS_STORE_LOCATION;
		}

		/// <summary>
		/// Uses the same hashing as the settings path with a .bin extension, so a container's
		/// database and settings files share one name stem.
		/// </summary>
		public string GetDBFileGlobalRepositoryPath(string containerAbsoluteLocation)
		{
			return GetDBGlobalRepositoryPath()
				 + "\\" + CalculateSHA1(containerAbsoluteLocation, Encoding.UTF8) + ".bin";
		}

		/// <summary>
		/// The file name is the 40-character uppercase hex SHA-1 of the path, with dashes removed.
		/// Hashing is case-sensitive, so "C:\Pics" and "c:\pics" map to different files.
		/// The path is hashed as UTF-8, so paths that differ only in non-ASCII characters get their own
		/// files.
		/// </summary>
		protected string GetSettingsFileGlobalRepositoryPath(string containerAbsoluteLocation)
		{
            return GetSettingsGlobalRepositoryPath()
                + "\\" + CalculateSHA1(containerAbsoluteLocation, Encoding.UTF8) + ".xml";
		}

		/// <summary>
		/// BitConverter gives uppercase pairs such as "3F-A0-..."; removing the dashes leaves 40
		/// hex characters from the 20-byte digest.
		/// </summary>
		private string CalculateSHA1(string text, Encoding enc)
		{
			byte[] buffer = enc.GetBytes(text);
			using (SHA1CryptoServiceProvider cryptoTransformSHA1 =
				new SHA1CryptoServiceProvider())
			{
				string hash = BitConverter.ToString(
					cryptoTransformSHA1.ComputeHash(buffer)).Replace("-", "");
				return hash;
			}
		}

		/// <summary>
		/// Returns a new manager on every call; callers set SettingsFileLocation on it before use.
		/// </summary>
		public virtual IContainerSettingsStorageManager GetSettingsStorageManager()
		{
			return new LFSSettingsStorageMgr();
		}

    	#endregion

        /// <summary>
        /// Starts true, so ConvertToDurableDS stays disabled until something sets IsDurable to
        /// false.
        /// </summary>
        private bool isDurable = true;


        public ICommand _convertToDurableDS;

		/// <summary>
		/// Adds SourceURI, IsStartupDefault and IsDurable to the names collected by the base class.
		/// </summary>
		protected override void GetPropertyNames2Store(List<string> namesCollection)
		{
			namesCollection.Add("SourceURI");
            namesCollection.Add("IsStartupDefault");
            namesCollection.Add("IsDurable");
		}

        /// <summary>
        /// IsDurable appears here as well as in the stored names.
        /// </summary>
        protected override string[] GetNonEditableGUIProps2Preserve()
        {
            return new string[] { "FavoriteRelativeURI", "InstanceName", "IsDurable"};
        }

        /// <summary>
        /// Notifies only when the value changes; ConvertToDurableDS reads the backing field for its
        /// CanExecute check.
        /// </summary>
        public bool IsDurable
        {
            get
            {
                return isDurable;
            }
            set
            {
                if (value != isDurable)
                {
                    isDurable = value;
                    this.OnPropertyChanged("IsDurable");
                }
            }
        }
    }
}
