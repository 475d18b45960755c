/*
 * Represents a photo stored on Facebook as a file-domain Image. The base constructor takes the
 * file name, locations and container hash, and this class adds the photo's URLs, photo and album
 * ids, size and owning container. Every field has a public getter and setter except the owning
 * container, which only the constructor sets. The EXIF bridge is attached separately after
 * construction.
 */
using System;
using System.Windows;
using System.Runtime.Serialization.Formatters;
using Melralor.Public.FileDomain;
using FacebookDataSource.Properties;
namespace FacebookDataSource
{
    /// <summary>
    /// metaBridge is excluded from serialization, so it is null after deserialization until
    /// SetExifBridge is called again.
    /// </summary>
    [Serializable]
    internal sealed class FacebookImage : Image
    {
        /// <summary>
        /// This field is serialized with the image, so FacebookContainer must itself be
        /// serializable for the image to serialize.
        /// </summary>
        private FacebookContainer facebookOwningContainer;
        [NonSerialized]
        private ExifMetadataBridge metaBridge;
        /// <summary>
        /// The three URLs are separate strings; nothing here derives one from another or checks
        /// that any of them is set.
        /// </summary>
        private string thumbnailUrl;
        private string originalUrl;
        private string fullUrl;
        private string photoId;
        private string albumId;
        private int width;
        private int height;
        /// <summary>
        /// fullUrl, width and height are not set here; they stay null and 0 until their setters are
        /// called.
        /// </summary>
        public FacebookImage(String fileName, String absoluteLocation, String containerLocation, string containerHash,
                string originalUrl, string thumbnailUrl, string photoId, string albumId, FacebookContainer owningContainer)
            : base(fileName, absoluteLocation, containerLocation, containerHash)
        {
            // These setters only assign fields, so their order carries no dependency, and the base
            // constructor has already run when they execute.
            this.SetThumbnailUrl(thumbnailUrl);
            this.SetOriginalUrl(originalUrl);
            this.SetPhotoId(photoId);
            this.SetAlbumId(albumId);
            // No null check is made, so a null owningContainer is stored as given and later
            // returned by GetOwningContainer.
            this.SetOwningContainer(owningContainer);
        }
        public string GetThumbnailUrl()
        {
            return this.thumbnailUrl;
        }
        public void SetThumbnailUrl(string value)
        {
            this.thumbnailUrl = value;
        }
        public string GetOriginalUrl()
        {
            return this.originalUrl;
        }
        public void SetOriginalUrl(string value)
        {
            this.originalUrl = value;
        }
        public string GetFullUrl()
        {
            return this.fullUrl;
        }
        public void SetFullUrl(string value)
        {
            this.fullUrl = value;
        }
        public string GetPhotoId()
        {
            return this.photoId;
        }
        public void SetPhotoId(string value)
        {
            this.photoId = value;
        }
        public string GetAlbumId()
        {
            return this.albumId;
        }
        public void SetAlbumId(string value)
        {
            this.albumId = value;
        }
        public int GetWidth()
        {
            return this.width;
        }
        public void SetWidth(int value)
        {
            this.width = value;
        }
        public int GetHeight()
        {
            return this.height;
        }
        public void SetHeight(int value)
        {
            this.height = value;
        }
        public FacebookContainer GetOwningContainer()
        {
            return this.facebookOwningContainer;
        }
        /// <summary>
        /// Private, so the owning container can only be set by the constructor.
        /// </summary>
        private void SetOwningContainer(FacebookContainer value)
        {
            this.facebookOwningContainer = value;
        }
        public Melralor.Public.FileDomain.ExifMetadataBridge GetExifBridge()
        {
            return this.metaBridge;
        }
        /// <summary>
        /// Replaces any bridge attached before; passing null detaches it.
        /// </summary>
        public void SetExifBridge(Melralor.Public.FileDomain.ExifMetadataBridge value)
        {
            this.metaBridge = value;
        }
    }
}
