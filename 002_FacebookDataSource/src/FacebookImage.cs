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
        private FacebookContainer facebookOwningContainer;
        [NonSerialized]
        private ExifMetadataBridge metaBridge;
        private string imageId;
        private string thumbnailUrl;
        private string fullUrl;
        private string caption;
        private string albumName;
        private int width;
        private int height;
        /// <summary>
        /// fullUrl, width and height are not set here; they stay null and 0 until their setters are
        /// called.
        /// </summary>
        public FacebookImage(String fileName, String pathInDataSource, String imageCategoryAsString, string featuredType,
                string thumbnailUrl, string imageId, string caption, string albumName, FacebookContainer owningContainer)
            : base(fileName, pathInDataSource, imageCategoryAsString, featuredType)
        {
            this.SetImageId(imageId);
            this.SetThumbnailUrl(thumbnailUrl);
            this.SetCaption(caption);
            this.SetAlbumName(albumName);
            this.SetOwningContainer(owningContainer);
        }
        public string GetImageId()
        {
            return this.imageId;
        }
        public void SetImageId(string value)
        {
            this.imageId = value;
        }
        public string GetThumbnailUrl()
        {
            return this.thumbnailUrl;
        }
        public void SetThumbnailUrl(string value)
        {
            this.thumbnailUrl = value;
        }
        public string GetFullUrl()
        {
            return this.fullUrl;
        }
        public void SetFullUrl(string value)
        {
            this.fullUrl = value;
        }
        public string GetCaption()
        {
            return this.caption;
        }
        public void SetCaption(string value)
        {
            this.caption = value;
        }
        public string GetAlbumName()
        {
            return this.albumName;
        }
        public void SetAlbumName(string value)
        {
            this.albumName = value;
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
        public void SetExifBridge(Melralor.Public.FileDomain.ExifMetadataBridge value)
        {
            this.metaBridge = value;
        }
    }
}
