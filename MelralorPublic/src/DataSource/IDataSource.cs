using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using Melralor.Public.ContainerDomain;
using Container = Melralor.Public.ContainerDomain.Container;
using System.IO;
using Melralor.Public.Common;
using Melralor.Public.FileDomain;
using Melralor.Public.Settings.Storage;
using Melralor.Public.FileDomain.Metadata;
using System.Windows.Media.Imaging;
using Melralor.Public.Settings;

namespace Melralor.Public.DataSource
{
    /// <summary>
    /// A source of containers and images; the Supports* flags tell the GUI which operations it may
    /// offer.
    /// </summary>
    public interface IDataSource : IPersistable, IPlugin
	{
        /// <summary>
        /// description - brief info
        /// </summary>
        /// <returns></returns>
        Container GetRootContainerShallow();

        Guid InstanceGuid { get; set; }

        /// <summary>
        /// includeVirtualContainers controls whether '@'-named virtual subcontainers are returned
        /// too.
        /// </summary>
        IList<Container> GetSubContainers(Container container, bool includeVirtualContainers);

        IList<Image> GetContainerFiles(Container container);

        /*
         * all physical children - all physical containers to the bottom of hierarchy - recursively
         */
        IList<Container> GetPhysicalSubContainersRecursive(Container container);

        /// <summary>
        /// Cleanups everything since it will no longer be used
        /// </summary>
        void Deinitialize();

        string GetDBFileGlobalRepositoryPath(string containerAbsoluteLocation);

        string SourceURI /*e.g. resource path*/{ get; set; }

        bool IsStartupDefault { get; set; }

        void LoadContainerSettings(Container container);
        void StoreContainerSettings(Container container);

        ContainerSettings GetPhysicalContainerSettings(string containerConfigFilePath);

        /*
         *  cloning as a means of creating 'some view' of data source, as a 'gallery owner data source'
         */
        IDataSource Clone(string newURI);

        /// <summary>
        /// changing readonly fields appropriately to 'behave' like GalleryOwner Root floder
        /// </summary>
        /// <param name="objOwnedByUser"></param>
        /// <returns></returns>
        IDataSource CloneForGalleryOwnerRootFolder(string objOwnedByUser);

        bool IsDSReadOnly { get; }

        bool IsSubFolderLazy { get; set; }

        string FavoriteRelativeURI { get; set; }

        string InstanceName { get; set; }

        /// <summary>
        /// thread that talks with this (instance of remote) DataSource should never be killed immediately
        /// , rather should be 'notified' that it needs to be stopped
        /// </summary>
        bool IsRemoteDS { get; }

        bool IsDurable { get; set; }

        //[[[WARINING
        //BinaryData get/setter is CRUCIAL PERFORMANCE part of communication with remote DS - so all operations
        //showld be optimized accordingly
        //
        //NOTE - retriving thumbnails is NOT done as part of the communication GUI<-> with DataSource modules
        //and therefore is fully optimized
        //
        //after DENORM of container object to contain first 150x160 image the thumbnail is big
        //and turns to 'lazy' build on background sync thread
        //(see FilesPane.ThumbnailsView)
        //
        bool IsFullImageLazy { get; }
        bool SupportsVirtualContainers { get; }
        bool SupportsNewFolderCreation { get; }
        bool SupportsDownsizedFullImages { get; }
        bool SupportsAutoChangeReflector { get; }
        bool SupportsImageFlipping { get; }
        bool SupportsNonuniqueFileNamesInCnt { get; }

        /// <summary>
        /// if TRUE then new vals must also be written BACK(!!!) to DS by IDataSource.SaveChangedEXIF
        /// should be always TRUE for(!!!) DSs that support editing
        /// </summary>
        bool SupportsMetadataEdit { get; }

        bool SupportsObjectDelete { get; }
        bool SupportsObjectRename { get; }
        bool SupportsFileContentsEdit { get; }

        /// <summary>
        /// if FALSE then bypass IDataSource.GetEXIFData() and IDataSource.SaveChangedEXIF
        /// </summary>
        bool SupportsEXIFData { get; }

        bool SupportsEditTitle { get; }
        bool SupportsEditSubject { get; }
        bool SupportsEditAuthors { get; }

        /// <summary>
        /// FullsizeImageDescrStr reading depend on used DS - takes ~100ms vs ~0.5ms (Local File System DS) 
        /// (see FullSizeImageDescrStrView)
        /// </summary>
        string GetFullSizeImgDescrString(Image image, Container container);

        /// <summary>
        /// if TRUE then ImgPaneController calls separate method 
        /// which loads owner object and modifies tree
        /// </summary>
        bool SupportsGalleryOwnerRootFolder { get; }
        int BinaryRetrievalOptThreadCount { get; }

        void Initialize();
        IList<string> GetAcceptedPasteExtensions();

        void SwitchToFullsize(Container container, Image image);

        /*
         * direct FS operations primarily used for 
         * integrating with 'location outside' other app folder
         * (no 'LFS' parameter passed to GUI methods for managing user settings)
         */
        bool SupportsDirectFSOperations { get; } //currently meaningful only for LFS DS

        #region 'Write' operations - CRUD + Rotate (since files are immutable no updates exist)
        /// <summary>
        /// canRenameNew lets the source pick a new name instead of reporting FILE_CONFLICT; message
        /// and messageGuid describe the result for the GUI.
        /// </summary>
        DSWriteResultEnum PasteContainer(
                                            Container destinationContainer
                                            , Container container2Paste
                                            , string subcontainerDispName
                                            , out Container pastedContainer
                                            , bool CanOverWrite
                                            , bool canRenameNew
                                            , out string message
                                            , out Guid? messageGuid
                                            );

        /// <summary>
        /// Only the first binarySize bytes of binary2Paste are written; the buffer may be larger.
        /// </summary>
        DSWriteResultEnum PasteFile(
                                            Container destinationContainer
                                            , Byte[] binary2Paste
                                            , int binarySize
                                            , string fileName
                                            , bool canOverwrite
                                            , bool canRenameNew
                                            , Image sourceImage
                                            , bool isCutMoveOperation
                                            , IDataSource srcFileIDataSource
                                            , out Image pastedImage
                                            , out Image overWrittenImageNonAutoReflect
                                            , out string message
                                            , out Guid? messageGuid
                                    );


        /// <summary>
        /// buffer is passed by ref so it can be reused, or replaced when too small; readBytesCount
        /// gives the valid length.
        /// </summary>
        void GetFileBinary(Image image, ref byte[] buffer, out int readBytesCount);

        void GetSubCntsAndFiles(
                                    Container inputContainer
                                    , out Container[] containers
                                    , out Image[] files
                                );




        /*
         * both delete methods -- throw ApplicationException when operation is invalid (cannot happen from GUI) 
         */
        void DeleteContainer(Container cnt2Delete);
        /// <summary>
        /// likewise
        /// </summary>
        /// <param name="container"></param>
        void MoveContainer(Container container, string newAbsoluteContainerPath, string newContainerName);

        /// <summary>
        /// physical delete - there's no concept of transactionality or recycle bin
        /// </summary>
        /// <param name="image"></param>
        void DeleteFile(Image image);


        //no conflict - overwriting or autorename-extending neded - since new name has been verified
        void MoveFile(Image image, string newAbsoluteFilePath, string newFileName);
        Container CreateContainer(Container parentContainer, string newContainerName);

        /// <summary>
        /// When the path cannot be fully resolved, lastFound holds the deepest container found and
        /// notFoundName the first missing part.
        /// </summary>
        Container GetContainerFromRelativePath(string path, out Container lastFound, out string notFoundName);


        /// <summary>
        /// note for this DS the fillled values are LowerCase punySicoded e.g. [.ééé.<large(apollo)>.XXX.llkllllll\BBB.png)
        /// 
        /// </summary>
        /// <param name="cnt"></param>
        /// <param name="subContainerName"></param>
        /// <returns></returns>
        Container GetSubContainerShallow(Container cnt, string subContainerName);


        /// <summary>
        /// rules: new image is overwritten, other files in same container with same name are NOT overwritten
        /// (older rotaten file becomes newer non-rotated file)
        /// reason: just to get fewer files - to GC
        /// </summary>
        /// <param name="image"></param>
        /// <param name="rotation"></param>
        /// <param name="flipH"></param>
        /// <param name="flipV"></param>
        /// <param name="currentEXIFRotationFlag"></param>
        void RotateImage(Image image, Rotation rotation, bool flipH, bool flipV, int? currentEXIFRotationFlag);


        void SaveChanges2RemoteFileWRecompress(
                                                    Container container
                                                    , Image image
                                                    , Stream fileStream
                                                    , string contentType
                                                    , string fileName
                                                    , MetadataEditViewModel metadataEditVM
                                                );
        #endregion 'Write' operations (CRUD)


        ContainerImage GetContainerImage(Container container);

        /// <summary>
        /// construct (eturns single Image from info - DFS path of JPG and DFS path of thumbnail)
        ///     used by LFS DS responsible by reading
        ///     remote DSs use own rutines for this kind of concstruction
        /// can accept/refuse to return to data dir file
        /// </summary>
        /// <param name="fi"></param>
        /// <param name="container2HoldImg"></param>
        /// <param name="includeHidden"></param>
        /// <returns></returns>
        Image GetSingleImageFromFS(FileInfo fi, Container container2HoldImg, bool includeHidden, bool includeNonImages);


        /// <summary>
        /// Independent from container (impl as FILE stream and WEB response stream (..but no HTTP specific stuff)
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        Stream GetImageBinaryStream(Image image, IProgressable iProgress);
        Stream GetImageBinaryStream4W(Image image);

        Stream GetThumbnailBinaryStream(Image image);

        ExifMetadataBridge ReadMetadataNoStream(Image image);
        void SaveChangedMetadataNoStream(Image image, MetadataEditViewModel metadataEditVM);

        /// <summary>
        /// passed to ContainerCacheMgr
        /// with no ref to DS
        /// </summary>
        /// <returns></returns>
        IContainerSettingsStorageManager GetSettingsStorageManager();

        /// <summary>
        /// essential FILTERING convention (only needed where virtual containers are supported):
        /// as a design decision
        /// virtual container must always have name starting with '@'
        /// the other 
        /// for Local Folders   '@' marks  virtual subcnt) 
        /// for Facebook        '@FriendsAlbums@[image size type]@[album name]' pathes are 'plug-ed' into physical container
        /// ------------------------------------------------------
        /// virtual subcontainer's parent is always REAL (being a FILE local folder) or 'PseudoFS container' 
        /// (representing flat structure of e.g. remote folder)  container
        /// </summary>
        /// <param name="inputVirtualCnt"></param>
        /// <param name="parentPhysicalCnt"></param>
        /// <returns></returns>
        Container ConvertGenericVirtualCntToDSSpecific(Container inputVirtualCnt, Container parentPhysicalCnt);
        bool CanAppendVirtualSubcontainer(Container container);
	}


    /// <summary>
    /// 'remote' Data Sources - metadata editing DUPLICATES local FS DS settings
    /// </summary>
    public interface IRemoteDataSource
    {
        int UploadLongerDimResPx { get; set; }
        int JpegCompressionLevel { get; set; }
        bool DownloadOriginalsByDefault { get; set; }
    }
}
