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
        [NonSerialized]
        private ExifMetadataBridge metadata;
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
            this.uri_FS(fullSizeUrl);
            this.uri_thumb(thumbnailUrl);
            this.id_picasa(picasaId);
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
        public string GetFilepath()
        {
            return picasaId;
        }

        public string uri_FS()
        {
            return fullSizeUrl;
        }

        public void uri_FS(string value)
        {
            fullSizeUrl = value;
        }

        public string uri_thumb()
        {
            return thumbnailUrl;
        }

        public void uri_thumb(string value)
        {
            thumbnailUrl = value;
        }

        public void id_picasa(string value)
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
