/*
 * Represents one Picasa photo as a file-domain Image. The Picasa entry and the EXIF metadata are
 * kept only in memory. The parent container, the full-size and thumbnail URLs and the photo id go
 * through serialization with the base Image data. The constructor passes the location values to
 * the base class and stores the rest through the same setters that callers use later.
 */
using System;
using Google.GData.Photos;
using Melralor.Public.FileDomain;

namespace PicasaDataSourceLib
{
    /// <summary>
    /// A Picasa photo. The entry is not serialized, so it is null after deserialization until
    /// InitializePicasaEntry is called again.
    /// </summary>
    [Serializable]
    internal sealed class PicasaImage : Image
    {
        [NonSerialized]
        private PicasaEntry picasaEntry;
        /// <summary>
        /// Metadata is not serialized either, so after deserialization GetMetadata answers null
        /// until SetMetadata is called again.
        /// </summary>
        [NonSerialized]
        private ExifMetadataBridge metadata;
        /// <summary>
        /// Unlike the entry, a non-null parent container is serialized along with the image, so its
        /// type must be serializable too.
        /// </summary>
        private PicasaContainer parentContainer;
        private string fullSizeUrl;
        private string thumbnailUrl;
        private string picasaId;

        public PicasaImage(PicasaEntry entry, string fileName, string absoluteLocation, string containerLocation,
                string commonContainerHash, string fullSizeUrl, string thumbnailUrl, string picasaId, string albumName,
                PicasaContainer parentContainer)
            : base(fileName, absoluteLocation, containerLocation, commonContainerHash)
        {
            this.InitializePicasaEntry(entry);
            this.SetFullSizeUrl(fullSizeUrl);
            this.SetThumbnailUrl(thumbnailUrl);
            this.SetPicasaId(picasaId);
            this.parentContainer = parentContainer;
        }

        public PicasaContainer GetParentContainer()
        {
            return parentContainer;
        }

        public PicasaEntry GetPicasaFileEntry()
        {
            return picasaEntry;
        }

        public void InitializePicasaEntry(PicasaEntry entry)
        {
            picasaEntry = entry;
        }

        /// <summary>
        /// The photo id, which keys the parent container's cache of full-size entries.
        /// </summary>
        public string GetPicasaId()
        {
            return picasaId;
        }

        public string GetFullSizeUrl()
        {
            return fullSizeUrl;
        }

        public void SetFullSizeUrl(string value)
        {
            fullSizeUrl = value;
        }

        public string GetThumbnailUrl()
        {
            return thumbnailUrl;
        }

        public void SetThumbnailUrl(string value)
        {
            thumbnailUrl = value;
        }

        public void SetPicasaId(string value)
        {
            picasaId = value;
        }

        public ExifMetadataBridge GetMetadata()
        {
            return metadata;
        }

        public void SetMetadata(ExifMetadataBridge value)
        {
            metadata = value;
        }
    }
}
