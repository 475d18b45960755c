using Google.GData.Photos;

namespace PicasaDataSourceLib
{
    [System.Serializable]
    sealed class CacheEntry
    {
        /// <summary>
        /// NOTE: This member is not serializable.
        /// </summary>
        [System.NonSerialized]
        private PicasaEntry photoItem; // NOTE: This is in memory-only cache, containing direct Google objects

        /// <summary>
        /// Id of the entry
        /// </summary>
        private string sEntryId;

        /// <summary>
        /// Revision of the entry
        /// </summary>
        private uint uRevision;

        /// <summary>
        /// Timestamp of the entry
        /// </summary>
        private uint uTimestamp;

        /// <summary>
        /// Size of the entry
        /// </summary>
        private uint uSize;

        #region Public methods

        public string GetEntryId()
        {
            return sEntryId;
        }

        public void SetEntryId(string sSetTo)
        {
            sEntryId = sSetTo;
        }

        public uint GetRevision()
        {
            return uRevision;
        }

        public void SetRevision(uint uSetTo)
        {
            uRevision = uSetTo;
        }

        public uint GetTimestamp()
        {
            return uTimestamp;
        }

        public void SetTimestamp(uint uSetTo)
        {
            uTimestamp = uSetTo;
        }

        public uint GetSize()
        {
            return uSize;
        }

        public void SetSize(uint uSetTo)
        {
            uSize = uSetTo;
        }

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
