/*
 * Describes one image file as a data entity: its name, absolute path, containing folder, detected
 * format, a container hash and several flags. The single-path constructor and ReflectRename derive
 * name, folder and format from a full path through ContainerPathUtils and FileFormatManager, then
 * use the folder path as the hash. The four-argument constructor takes those values from the
 * caller instead. Of the properties declared here, only FileName raises a change notification.
 */
using System;
using Melralor.Public.Common;
using Melralor.Common;
using Melralor.Public.FileDomain.FileFormat;
using Melralor.Public.FileDomain.Metadata;

namespace Melralor.Public.FileDomain
{
    [Serializable]
    public class Image : DataEntityBase
    {
        public bool IsFullSizeOriginal { get; set; }
        public bool IsSupportedImage { get; private set; }
        public bool IsHiddenFile { get; set; }
        public bool IsContainerSymbol { get; set; }
        public string ContainerNameSortingHelper { get; set; }

        /// <summary>
        /// Marks the image as a full-size original before deriving every other value from the path.
        /// </summary>
        public Image(string absoluteLocation)
        {
            IsFullSizeOriginal = true;
            InitNameAndAbsLocation4DirectFS(absoluteLocation);
        }

        /// <remarks>
        /// use this in Container mode
        /// </remarks>
        public Image(
            string fileName, 
            string absoluteLocation, 
            string containerLocation,
            string melralorCommonContainerHash)
        {
            IsFullSizeOriginal = true;

            this.FileName = fileName;
            this.AbsoluteLocation = absoluteLocation;
            this.ContainerLocation = containerLocation;
            // Format and support flag come from the file name's extension alone; the absolute
            // location is stored as given, without being parsed.
            this.FileFormat = FileFormatManager.GetImplementation(fileName);
            this.IsSupportedImage = FileFormatManager.IsFileASupportedImage(fileName);
            this.MelralorImagesCommonContainerHash = melralorCommonContainerHash;
        }

        /// <summary>
        /// Recomputes name, folder, format, support flag and hash from the new path, so after a
        /// rename the hash equals the new folder path.
        /// </summary>
        public void ReflectRename(string newAbsoluteLocation)
        {
            InitNameAndAbsLocation4DirectFS(newAbsoluteLocation);
        }

        private void InitNameAndAbsLocation4DirectFS(string absoluteLocation)
        {
            ContainerPathUtils cp = new ContainerPathUtils();

            this.FileName = cp.GetNameFromFullPath(absoluteLocation);
            this.AbsoluteLocation = absoluteLocation;
            this.IsSupportedImage = FileFormatManager.IsFileASupportedImage(absoluteLocation);
            this.FileFormat = FileFormatManager.GetImplementation(absoluteLocation);
            this.ContainerLocation = cp.GetContainerPathFromFullPath(absoluteLocation);
            // In this path-based mode the container hash is simply the folder path.
            this.MelralorImagesCommonContainerHash = ContainerLocation;
        }

        #region props

        string fileName;

        public string FileName
        {
            get { return fileName; }
            set
            {
                // Notifies only on a real change, so setting the same name again raises nothing.
                if (value != fileName)
                {
                    fileName = value;
                    OnPropertyChanged("FileName");
                }
            }
        }

        public string AbsoluteLocation { get; set; }//we can change it directly in background thread. 

        public string MelralorImagesCommonContainerHash { get; set; }

        /// <summary>
        /// Private setter: only the constructors and ReflectRename can move an image to another
        /// folder.
        /// </summary>
        public string ContainerLocation { get; private set; }
        public int HitCount { get; set; }
        public DateTime FileModifiedDate { get; set; }
        public bool HardFiltered { get; set; }

        public IFileFormat FileFormat { get; set; }
        public int? NoStreamRead_ImageSize { get; set; }
        #endregion
    }
}
