/*
 * Downloads binaries over HTTP and keeps them in an in-memory cache keyed by URL plus modification
 * ticks, so concurrent requests for the same key share one download. GetNetworkBinaryStream first
 * asks GetBinaryFromCacheWithWaiting; on a miss it marks the key as downloading in WebBinaryCache,
 * fetches the response, reads at most 20 MB, adds the bytes to the cache and unmarks the key in a
 * finally block. Threads that find a download in progress receive a ManualResetEvent from the
 * cache and are released when Add or UnmarkImminentBinaryAvailability sets it. The data source
 * also exposes validated upload-resolution and JPEG-level settings.
 */
namespace RDSBase
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Net;
    using Melralor.Public.Common;
    using Melralor.Public.DataSource;

    #region Data Source
    /// <summary>
    /// Adds HTTP binary download with shared caching and two upload settings to the base data
    /// source, and reports itself as remote and as supporting virtual containers.
    /// </summary>
    public abstract class RemoteDataSourceBase : DataSourceBase, IRemoteDataSource
    {
        private int jpegCompressionLevel;
        /// <summary>
        /// Backs UploadLongerDimResPx; only writes through the property raise a change
        /// notification.
        /// </summary>
        public int uploadLongerDimResPx;
        protected WebBinaryCache webBinaryCache;

        public override bool IsRemoteDS
        {
            get { return true; }
        }

        public int UploadLongerDimResPx
        {
            get { return uploadLongerDimResPx; }
            set
            {
                // Notifies only on an actual change, so assigning the same value again raises no
                // event.
                if (uploadLongerDimResPx != value)
                {
                    uploadLongerDimResPx = value;
                    OnPropertyChanged("UploadLongerDimResPx");
                }
            }
        }

        /// <summary>
        /// The user can download original images by default from the server (ignoring image sizes).
        /// </summary>
        public bool DownloadOriginalsByDefault { get; set; }

        public int JpegCompressionLevel
        {
            get
            {
                return jpegCompressionLevel;
            }
            set
            {
                if (jpegCompressionLevel != value)
                {
                    jpegCompressionLevel = value;
                    OnPropertyChanged("JpegCompressionLevel");
                }
            }
        }

        #region ctor
        public RemoteDataSourceBase()
            : base()
        {
            // Each instance owns its own cache, and every cache access in this class locks on that
            // object.
            this.webBinaryCache = new WebBinaryCache();
        }
        #endregion

        public override bool SupportsVirtualContainers
        {
            get { return true; }
        }

        /// <summary>
        /// Appends the three setting names after whatever names the base class supplies.
        /// </summary>
        protected override void GetPropertyNames2Store(List<string> namesCollection)
        {
            base.GetPropertyNames2Store(namesCollection);
            namesCollection.Add("UploadLongerDimResPx");
            namesCollection.Add("JpegCompressionLevel");
            namesCollection.Add("DownloadOriginalsByDefault");
        }

        #region IsValid
        protected virtual bool IsValid_UploadLongerDimResPx(out string errorMessage)
        {
            errorMessage = null;
            // Zero passes without a range check; otherwise 50 fails with "x < 100", 6000 fails
            // with "x > 5000", and 1024 passes.
            if (UploadLongerDimResPx == 0) return true;
            if (UploadLongerDimResPx < 100) { errorMessage = "x < 100"; return false; }
            if (UploadLongerDimResPx > 5000) { errorMessage = "x > 5000"; return false; }
            return true;
        }

        protected virtual bool IsValid_JpegCompressionLevel(out string errorMessage)
        {
            errorMessage = null;
            // The backing field starts at 0, so this check fails until a level between 1 and 100
            // is assigned.
            if (JpegCompressionLevel < 1) { errorMessage = "x < 1"; return false; }
            if (JpegCompressionLevel > 100) { errorMessage = "x > 100"; return false; }
            return true;
        }
        #endregion
        #endregion

        #region Download from server

        /// <param name="cacheKey">Key for caching</param>
        private byte[] GetBinaryFromCacheWithWaiting(String cacheKey)
        {
            // Stays null unless the cache reports a download of this key in progress.
            ManualResetEvent manResetEvent = null;
            Byte[] result = null;

            // first try to retrieve a result
            lock (this.webBinaryCache)
            {
                // ContainsKey is also true for keys still being downloaded, which is when an event
                // comes back instead of bytes.
                if (this.webBinaryCache.ContainsKey(cacheKey))
                {
                    result = this.webBinaryCache.GetBinaryFromCache(cacheKey, out manResetEvent);
                    if (manResetEvent == null)
                    {
                        return result;
                    }
                }
            }

            // if result not found but result is being downloaded then wait for the signal event
            if (manResetEvent != null)
            {
                // Waits at most 60 seconds; on timeout the method returns null and the caller
                // downloads the binary itself.
                bool getSignal = manResetEvent.WaitOne(MAXIMUM_WAIT_FOR_CACHE_DOWNLOAD_MILLIS);
                // if we got signal, try again to get binary file:
                if (getSignal)
                {
                    lock (this.webBinaryCache)
                    {
                        // After the signal the key can be gone when the other download failed,
                        // since unmarking removes it without adding bytes, so null is returned and
                        // the caller retries the network.
                        if (this.webBinaryCache.ContainsKey(cacheKey))
                        {
                            manResetEvent = null;
                            result = this.webBinaryCache.GetBinaryFromCache(cacheKey, out manResetEvent);
                            if (manResetEvent == null)
                            {
                                return result;
                            }
                        }
                    }
                }
            }

            return null;
        }

        private static Char[] trimChars = { ',' };
        private static Char[] trimChars2 = { '/', ' ', '\t', '\n', '\r', '#' };

        /// <summary>
        /// A null date yields the URL itself; with a date the key is the URL, "_" and the tick
        /// count, so the same URL with a different modification time is cached separately.
        /// </summary>
        protected String CreateCacheKey(String url, DateTime? modifiedDate)
        {
            var key = url;
            if (modifiedDate != null)
            {
                key += "_" + modifiedDate.Value.Ticks.ToString();
            }
            return key;
        }

        protected System.IO.MemoryStream GetNetworkBinaryStream(String url, DateTime? modifiedDate, IProgressable iProgress)
        {
            var cacheKey = this.CreateCacheKey(url, modifiedDate);

            // first try to retrieve a result
            Byte[] bytes = this.GetBinaryFromCacheWithWaiting(cacheKey);
            // Wraps the cached array read-only with its buffer exposed, so callers cannot change
            // cached bytes through the stream.
            if (bytes != null) return new MemoryStream(bytes, 0, bytes.Length, false, true);

            // if not check web
            lock (this.webBinaryCache)
            {
                // Marking before the request makes concurrent callers for this key wait on an
                // event instead of starting their own download.
                this.webBinaryCache.MarkImminentBinaryAvailability(cacheKey);
            }
            Stream strm = null;
            HttpWebResponse response = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                response = (HttpWebResponse)request.GetResponse();
                int streamSize = 0;
                // ContentLength is -1 when the server sends none; then, or above the cap, the read
                // is sized to 20971520 bytes, e.g. a 30 MB response is cut to that length.
                if (response.ContentLength > 0)
                    streamSize = (int)Math.Min(response.ContentLength, MAXIMUM_BINARY_FILE_LENGTH);
                else
                    streamSize = MAXIMUM_BINARY_FILE_LENGTH;

                strm = response.GetResponseStream();

                bytes = ReadNumberOfBytesFromNetworkStream(strm, streamSize, iProgress);

                // Add also clears the downloading mark and signals any waiting threads.
                lock (this.webBinaryCache)
                {
                    // always add binary to cache, no matter how big
                    this.webBinaryCache.Add(cacheKey, bytes);
                }

                MemoryStream ret = new MemoryStream(bytes, 0, bytes.Length, false, true);
                return ret;
            }
            finally
            {
                // Runs on success and failure; after a failure this releases waiters, who then
                // find no entry and fall back to downloading themselves.
                lock (this.webBinaryCache)
                {
                    this.webBinaryCache.UnmarkImminentBinaryAvailability(cacheKey);
                }
                if (strm != null) strm.Close();
                if (response != null) response.Close();
            }
        }

        /// <summary>
        /// Reads until requestedSize bytes are in or the stream's Read returns 0, and returns an
        /// array of exactly the bytes read.
        /// </summary>
        private byte[] ReadNumberOfBytesFromNetworkStream(Stream networkStream, int requestedSize, IProgressable iProgress)
        {
            try
            {
                if (iProgress != null)
                {
                    iProgress.OperationCompleted = false;
                    iProgress.OperationProgressPerc = 0;
                }
                int bufferSize = NETWORK_BUFFER_SIZE;
                Byte[] result = new Byte[requestedSize]; // we need exact number of bytes in order to read (end of file exception)
                int readSize = 0;
                int totalReadBytes = 0;
                do
                {
                    // Shrinks the last chunk so Read never writes past the array; for 20000 bytes
                    // the chunks are 8192, 8192 and 3616.
                    int dif = requestedSize - totalReadBytes;
                    if (dif < bufferSize)
                        bufferSize = dif;
                    readSize = networkStream.Read(result, totalReadBytes, bufferSize);
                    totalReadBytes += readSize;
                    // Progress is relative to requestedSize, so with an unknown length sized to
                    // the 20 MB cap it stays low until set to 100 below.
                    if (iProgress != null) iProgress.OperationProgressPerc = ((double)totalReadBytes) / ((double)requestedSize) * 100;

                } while (readSize > 0 && totalReadBytes < requestedSize);
                // A stream that ended early, e.g. after 5000 bytes of a 20971520-byte buffer, is
                // copied into a 5000-byte array so the cache holds no padding.
                if (totalReadBytes < requestedSize)
                {
                    if (iProgress != null)
                    {
                        iProgress.OperationProgressPerc = 100;
                    }
                    Byte[] shortBytes = new Byte[totalReadBytes];
                    Array.Copy(result, shortBytes, totalReadBytes);
                    return shortBytes;
                }
                else
                {
                    return result;
                }
            }
            finally
            {
                // Set even when reading throws, so observers always see the operation end.
                if (iProgress != null)
                {
                    iProgress.OperationCompleted = true;
                }
            }
        }
        #endregion
        private const int NETWORK_BUFFER_SIZE = 8192; // default network buffer size
        private const int MAXIMUM_BINARY_FILE_LENGTH = 20971520; // limit to 20 MB
        private const int MAXIMUM_WAIT_FOR_CACHE_DOWNLOAD_MILLIS = 60000; // when file is being downloaded we can wait for a specified number of milis (60s)

        private const int kilo = 1024;
    }

    /// <summary>
    /// Class used for caching binary files.
    /// </summary>
    public class WebBinaryCache
    {
        /// <summary>
        /// Holds finished downloads; lockDictionary holds one event per key that has waiters, and
        /// downloadingKeys holds keys in progress. Only RemoveFromCache locks itself; the other
        /// members rely on the caller holding a lock on the cache.
        /// </summary>
        private Dictionary<String, Byte[]> cacheDictionary = new Dictionary<String, Byte[]>();
        private Dictionary<String, System.Threading.ManualResetEvent> lockDictionary = new Dictionary<String, ManualResetEvent>();
        // allocated size in bytes:
        private int currentLoadBytes;
        private IList<String> downloadingKeys = new List<String>();

        public WebBinaryCache()
            : base()
        {
        }

        /// <summary>
        /// Adds binary to cache. If some other thread is waiting for this result, then it raises the signal.
        /// </summary>
        public void Add(String key, byte[] binary)
        {
            // A second Add for a cached key is ignored, and the first binary stays.
            if (!this.cacheDictionary.ContainsKey(key))
            {
                this.cacheDictionary.Add(key, binary);
                this.currentLoadBytes += binary.Length;
                this.downloadingKeys.Remove(key);
                if (this.lockDictionary.ContainsKey(key))
                {
                    // The event stays signaled so every waiting thread wakes, and removing it lets
                    // a later download create a fresh one.
                    this.lockDictionary[key].Set();
                    this.lockDictionary.Remove(key);
                }
            }
        }

        public void RemoveFromCache(String key)
        {
            lock (this)
            {
                if (this.cacheDictionary.ContainsKey(key))
                {
                    this.cacheDictionary.Remove(key);
                }
            }
        }

        public Boolean ContainsKey(String key)
        {
            // Reports in-progress keys as present, so callers must check the out event of
            // GetBinaryFromCache to tell the two cases apart.
            return cacheDictionary.ContainsKey(key)
                || this.downloadingKeys.Contains(key);
        }

        public void MarkImminentBinaryAvailability(String cacheKey)
        {
            // Avoids duplicates so the single Remove in Add or Unmark clears the mark.
            if (!this.downloadingKeys.Contains(cacheKey))
            {
                this.downloadingKeys.Add(cacheKey);
            }
        }

        public void UnmarkImminentBinaryAvailability(String cacheKey)
        {
            // After a successful Add the key is already unmarked and its waiters signaled, so this
            // only acts when the download failed.
            if (this.downloadingKeys.Contains(cacheKey) )
            {
                this.downloadingKeys.Remove(cacheKey);
                if (this.lockDictionary.ContainsKey(cacheKey))
                {
                    this.lockDictionary[cacheKey].Set();
                    this.lockDictionary.Remove(cacheKey);
                }
            }
        }

        /// <summary>
        /// Returns cached bytes with a null event, null with an event while the key is downloading,
        /// or null with a null event when the key is unknown.
        /// </summary>
        public byte[] GetBinaryFromCache(String key, out ManualResetEvent manResetEvent)
        {
            manResetEvent = null;
            if (this.cacheDictionary.ContainsKey(key))
            {
                return this.cacheDictionary[key];
            }
            else if (this.downloadingKeys.Contains(key))
            {
                // Reusing the existing event lets all waiters for one download share a single
                // signal.
                if (this.lockDictionary.ContainsKey(key))
                {
                    manResetEvent = this.lockDictionary[key];
                    return null;
                }
                else
                {
                    // Created unsignaled by the first waiter; Add or Unmark sets it when the
                    // download ends.
                    manResetEvent = new ManualResetEvent(false);
                    this.lockDictionary.Add(key, manResetEvent);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
    }

}
