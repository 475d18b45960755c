using Google.GData.Photos;

namespace PicasaDataSourceLib
{
    /// <summary>
    /// Only url, width, height and size survive serialization. photoItem is marked NonSerialized,
    /// so a deserialized entry has no PicasaEntry until SetEntry is called again.
    /// </summary>
    [System.Serializable]
    sealed class CacheEntry
    {
        /// <summary>
        /// NOTE: This member is not serializable.
        /// </summary>
        [System.NonSerialized]
        private PicasaEntry photoItem; // NOTE: This is in memory-only cache, containing direct Google objects

        /// <summary>
        /// Download address of the original photo
        /// </summary>
        private string url;

        /// <summary>
        /// Width of the original photo
        /// </summary>
        private uint width;

        /// <summary>
        /// Height of the original photo
        /// </summary>
        private uint height;

        /// <summary>
        /// Size of the original photo in bytes
        /// </summary>
        private uint size;

        #region Public methods

        public string GetUrl()
        {
            return url;
        }

        public void SetUrl(string value)
        {
            url = value;
        }

        public uint GetWidth()
        {
            return width;
        }

        public void SetWidth(uint value)
        {
            width = value;
        }

        public uint GetHeight()
        {
            return height;
        }

        public void SetHeight(uint value)
        {
            height = value;
        }

        public uint GetSize()
        {
            return size;
        }

        public void SetSize(uint value)
        {
            size = value;
        }

        /// <summary>
        /// Returns null before SetEntry is called and after the entry has been deserialized, so
        /// callers must check for null.
        /// </summary>
        public PicasaEntry GetEntry()
        {
            return photoItem;
        }

        public void SetEntry(PicasaEntry photoEntry)
        {
            photoItem = photoEntry;
        }

        #endregion
    }
}
