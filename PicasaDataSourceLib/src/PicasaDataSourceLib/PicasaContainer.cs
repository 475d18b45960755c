/*
 * Holds the settings for one Picasa photo source (a user and album, or a community search text and
 * result count) and builds a PhotoQuery from them the first time one is asked for. The query, feed
 * entry and image list are marked NonSerialized, so after deserialization the query is rebuilt on
 * demand while the entry and image list come back null. GetOrLoadFullImage runs the query and
 * caches each returned picture's URL, dimensions, size and entry by photo id. A static table keyed
 * by album and user name can hold such caches across instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Melralor.Public.FileDomain;
using Melralor.Public.ContainerDomain;
using Google.GData.Photos;

namespace PicasaDataSourceLib
{
    [Serializable]
    internal sealed class PicasaContainer:Melralor.Public.ContainerDomain.Container
    {
        [NonSerialized]
        private PhotoQuery query;
        [NonSerialized]
        private PicasaEntry picasaEntry;
        [NonSerialized]
        private IList<Image> bitmapImages = null;
        /// <summary>
        /// Static, so every PicasaContainer in the process shares it; maps an album|user key to a
        /// Dictionary of cache entries.
        /// </summary>
        private static Hashtable sharedFullImagesURLCaches = new Hashtable();

        private string _userName;
        private string _searchQuery;
        /// <summary>
        /// Stays zero unless set, and GetPhotoQuery applies it only in search mode, as the number
        /// of items to retrieve.
        /// </summary>
        private int _iQueryItems2Retrieve = 0;
        private bool _isRestricted = false;
        private string _albumName;

        public PicasaContainer(string displayName, string parentHierarchyPath)
            : base(displayName, parentHierarchyPath)
        { 
        }

        public string GetUserName()
        {
            return _userName;
        }

        public void SetUserName(string value)
        {
            _userName = value;
        }

        /// <summary>
        /// Joins the album and user names with a bar: album "Trips" and user "ann" give
        /// "Trips|ann". String concatenation turns a null part into nothing, so two nulls give "|".
        /// </summary>
        private string GetSharedCacheKey()
        { 
            return GetAlbumName() + "|" + GetUserName();
        }

        /// <summary>
        /// The query is built once and kept in query, so later changes to user, album or search
        /// text have no effect until SetPhotoQuery(null) clears it. In search mode the address
        /// comes from StringDecoder and the search text and count are applied; otherwise the URI
        /// comes from the user and album names.
        /// </summary>
        public PhotoQuery GetPhotoQuery()
        {
              if (query == null)
              {
                    if (IsCommunitySearchModeContainer == true)//SearchMode
                    {
                        this.query = new PhotoQuery(StringDecoder.GetString(-959854835));
                        this.query.Query = GetSearchQuery();
                        this.query.NumberToRetrieve = QueryItems2Retrieve;
                    }
                    else
                    {
                        this.query = new PhotoQuery(PicasaQuery.CreatePicasaUri(GetUserName(), GetAlbumName()));
                    }
              }
              return query;
        }

        /// <summary>
        /// Passing null makes the next GetPhotoQuery build a fresh query from the current settings.
        /// </summary>
        public void SetPhotoQuery(PhotoQuery value)
        {
                query = value;
        }

        public string GetSearchQuery()
        {
                return _searchQuery;
        }

        public void SetSearchQuery(string value)
        {
                _searchQuery = value;
        }

        public int QueryItems2Retrieve
        {
            get
            {
                return _iQueryItems2Retrieve;
            }
            set
            {
                _iQueryItems2Retrieve = value;
            }
        }

        public bool GetIsRestricted()
        {
                return _isRestricted;
        }

        public void SetIsRestricted(bool value)
        {
                _isRestricted = value;
        }
       
        public string GetAlbumName()
        {
                return _albumName;
        }

        public void SetAlbumName(string value)
        {
                _albumName = value;
        }

        public PicasaEntry GetPicasaEntry()
        {
            return picasaEntry;
        }

        public void SetPicasaEntry(PicasaEntry picasaEntry)
        {
            this.picasaEntry = picasaEntry;
        }
   
        public IList<Image> GetImages()
        {
            return bitmapImages;
        }
        public void SetImages(IList<Image> list)
        {
            bitmapImages = list;
        }

        private Dictionary<string, CacheEntry> GetSharedFullImagesURLCache()
        {
                // Returns null when nothing is stored under this album and user.
                if(sharedFullImagesURLCaches.Contains(GetSharedCacheKey()))
                return (Dictionary<string, CacheEntry>)sharedFullImagesURLCaches[GetSharedCacheKey()];
            else
                return null;
        }
        private void SetSharedFullImagesURLCache(Dictionary<string, CacheEntry> fullOriginalImagesURLCache)
        {
            // The old entry is removed first because Hashtable.Add throws on a key that is already
            // present.
            if(sharedFullImagesURLCaches.Contains(GetSharedCacheKey()))
                sharedFullImagesURLCaches.Remove(GetSharedCacheKey());
            sharedFullImagesURLCaches.Add(GetSharedCacheKey(), fullOriginalImagesURLCache);
        }

        /// <summary>
        /// Per-instance cache keyed by photo id; null until the first forced refresh, and not
        /// marked NonSerialized like the fields above.
        /// </summary>
        private Dictionary<string, CacheEntry> fullOriginalImagesURLCache = null;
        /// <summary>
        /// Looks up one picture's entry by photo id, from the cache or a fresh query. Unless
        /// bForceCacheRefresh is true, a miss returns null without calling the service. After a
        /// refresh, null still means the feed held no picture with that id.
        /// </summary>
        public CacheEntry GetOrLoadFullImage(PicasaService service, string photoId, bool bForceCacheRefresh)
        {
            // An id that is already cached is returned without calling the service, even when
            // bForceCacheRefresh is true.
            if (fullOriginalImagesURLCache == null || fullOriginalImagesURLCache.ContainsKey(photoId) == false)
            {
                if (bForceCacheRefresh == false)
                    return null;

                if (fullOriginalImagesURLCache == null)
                    fullOriginalImagesURLCache = new Dictionary<string, CacheEntry>();

                // This sets the parameter on the cached query object itself, so every later query
                // obtained from GetPhotoQuery carries imgmax=d as well.
                GetPhotoQuery().ExtraParameters = "imgmax=d";
                // Every entry in the feed is cached, so one refresh fills the cache for all
                // pictures the query returns, not only photoId.
                PicasaFeed feed = service.Query(GetPhotoQuery());
                foreach (PicasaEntry currentPicture in feed.Entries)
                {
                    PhotoAccessor photo = new PhotoAccessor(currentPicture);
                    // The original URL is read from the url attribute of the entry's media
                    // content.
                    string originalUrl = currentPicture.Media.Content.Attributes["url"] as string;
                    string entryPhotoId = photo.Id;
                    uint width = photo.Width;
                    uint height = photo.Height;
                    uint fileSize = photo.Size;

                    // When the feed repeats an id, the later entry replaces the earlier one,
                    // whereas Add would throw on the duplicate key.
                    if (fullOriginalImagesURLCache.ContainsKey(entryPhotoId))//duplicate
                        fullOriginalImagesURLCache.Remove(entryPhotoId);

                    CacheEntry cacheEntry = new CacheEntry();
                    cacheEntry.SetUrl(originalUrl);
                    cacheEntry.SetWidth(width);
                    cacheEntry.SetHeight(height);
                    cacheEntry.SetSize(fileSize);
                    cacheEntry.SetEntry(currentPicture);
                    fullOriginalImagesURLCache.Add(entryPhotoId, cacheEntry);
                }
            }
            if (fullOriginalImagesURLCache.ContainsKey(photoId))
                return fullOriginalImagesURLCache[photoId];
            else
                return null;
        }
    }
}
