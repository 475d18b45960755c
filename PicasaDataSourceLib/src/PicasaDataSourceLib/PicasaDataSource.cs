/*
 * Exposes Picasa Web Albums, through the GData client library, as a remote data source: albums
 * appear as containers and photos as images beneath one synthetic, restricted root container.
 * PicasaAccessMode (URL, USER_NAME or COMMUNITY_SEARCH) decides how SourceURI is parsed into an
 * owner and an album id, what location the root shows, what the root lists and whether the source
 * is read-only. GetPicasaService creates the service lazily and resolves credentials from a static
 * cache or a credentials dialog. The first successful authenticated album listing in
 * GetSubContainersCore marks the instance authenticated and caches the password for later
 * instances. Listing, upload, rename, rotation, metadata edits and deletion all work on GData
 * entries, and album entries are kept in a static cache shared by every instance. IsInputValid and
 * the IDataErrorInfo indexer share the same per-mode validators.
 */
using Google.GData.Client;
using Google.GData.Extensions;
using Google.GData.Photos;
using Google.Picasa;
using Melralor.Diagnostics;
using Melralor.Public.Common;
using Melralor.Public.ContainerDomain;
using Melralor.Public.DataSource;
using Melralor.Public.FileDomain;
using Melralor.Public.FileDomain.FileFormat;
using Melralor.Public.FileDomain.Metadata;
using PicasaDataSource.Properties;
using RDSBase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using Container = Melralor.Public.ContainerDomain.Container;
using Rotation = System.Windows.Media.Imaging.Rotation;

namespace PicasaDataSourceLib
{
    /// <summary>
    /// Root-level (restricted) containers list albums and album containers list photos; most
    /// operations start by casting to PicasaContainer or PicasaImage and return quietly when the
    /// cast fails.
    /// </summary>
    public class PicasaDataSource : RemoteDataSourceBase, IDataErrorInfo
    {
        /// <summary>
        /// GetContainerFiles queries this feed for community search results; the search container's
        /// displayed AbsoluteLocation is built from a separate literal in GetSubContainersCore.
        /// </summary>
        public const string COMMUNITY_SEARCH_BASE_URI = "https://picasaweb.google.com/data/feed/api/all";

        /// <summary>
        /// Maps "SourceURI_UserID" keys to the password that last authenticated successfully; it is
        /// static, so every instance in the process shares it, and PersistAuthToken only adds a key
        /// that is not yet present.
        /// </summary>
        private static Hashtable globalAuthenticationTokenCache = new Hashtable();
        /// <summary>
        /// Maps album ids to album entries. CreateContainer and GetSubContainersCore replace
        /// entries under a lock on the table, and DeleteContainer falls back to it when a container
        /// holds no entry of its own.
        /// </summary>
        private static Hashtable globalPicasaEntryCache = new Hashtable();

        public const string SPECIFIC_FOLDER_NAME = "Picasa";
        private static char[] commaDelimiterChars = new char[] { ',' };
        private static char[] trimChars = new char[] { '/', ' ', '\t', '\n', '\r', '#' };
        /// <summary>
        /// Backs SourceURI. In URL mode it holds the lowercased, trimmed album URL; in the other
        /// modes Reinitialize replaces it with the synthetic root location from
        /// ModifyVirtualSroceULOccordingAccessMode.
        /// </summary>
        private string albumURL;
        private RequestSettings requestSettings;
        private string commSearchQueryString;
        /// <summary>
        /// Owner segment parsed from the URL, or given directly in USER_NAME mode; album and photo
        /// feed URIs are built from it.
        /// </summary>
        private string albumOwnerUserId;
        /// <summary>
        /// Page size for community searches; the constructor sets 100 and ValidateItemCount accepts
        /// 1 to 500 in that mode.
        /// </summary>
        private int queryItems2Retrieve;
        /// <summary>
        /// Set by configuration, or by GetPicasaService when the user picks anonymous access or no
        /// credentials are requested.
        /// </summary>
        private bool isAnnonymousAccess = false;
        /// <summary>
        /// Set to true only in GetSubContainersCore after an authenticated album query succeeds;
        /// nothing in this class sets it back, and PasteFile refuses to upload while it is false.
        /// </summary>
        private bool isAuthenticated = false;
        /// <summary>
        /// These three flags are set together with PicasaAccessMode by the two clone methods; the
        /// mode property is what the listing, validation and read-only logic branch on.
        /// </summary>
        private bool isCommunityserachMode;
        private bool isAlbumURLMode;
        private bool isUserNameMode;

        private string userId;
        private string password;
        /// <summary>
        /// Album segment of the URL (e.g. "trip" in ".../user1/trip?k=1"); in URL mode
        /// GetSubContainersCore keeps only the album whose link ends in this segment.
        /// </summary>
        private string userSpecificAlbumId;
        /// <summary>
        /// Filled lazily by GetRootContainer and used by PasteContainer as the single parent for
        /// new albums.
        /// </summary>
        private PicasaContainer rootContainer;
        /// <summary>
        /// Null means credentials still have to be resolved. Reinitialize clears it, and so do the
        /// error handlers in GetSubContainers, so the next GetPicasaService call resolves
        /// credentials again.
        /// </summary>
        private PicasaService picasaService;
        private PicasaAccessMode picasaAccessMode;
        private bool isSubFolderLazy = false;
        /// <summary>
        /// Does nothing once authenticated or anonymous. Otherwise it lists the root's albums,
        /// which goes through GetPicasaService (and so the credential dialog) and
        /// GetSubContainersCore, the only place that sets isAuthenticated. If that listing fails,
        /// GetSubContainers shows the error and returns an empty list, so isAuthenticated stays
        /// false and the caller must check it.
        /// </summary>
        private void AssureAuthenticated()
        {
            if (isAuthenticated || isAnnonymousAccess) return;
            // GetRootContainerShallow builds a fresh root each call, so this does not touch the
            // cached rootContainer.
            PicasaContainer root = GetRootContainerShallow() as PicasaContainer;
            if (root != null) {
                // this will trigger actual authentication
                GetSubContainers(root, false);
            }
        }
        /// <summary>
        /// Sets upload and download defaults, then builds the request settings before Reinitialize
        /// normalizes SourceURI for the current mode.
        /// </summary>
        public PicasaDataSource()
        {
            this.QueryItems2Retrieve = 100;
            this.DownloadOriginalsByDefault = false;
            this.JpegCompressionLevel = 70;
            this.UploadLongerDimResPx = 2048;

            // These settings are used only for the PicasaRequest objects in the two upload paths;
            // feed queries go through the PicasaService returned by GetPicasaService.
            requestSettings = new RequestSettings("Melralor");
            requestSettings.Timeout = 500000;
            requestSettings.AutoPaging = false;
            requestSettings.UseSSL = true;

            // In URL mode with no SourceURI yet, Reinitialize returns early; otherwise it writes
            // the mode's root location into SourceURI.
            Reinitialize();
        }

        public override string SourceURI
        {
            // overriden to invaldate cache if source URL changed
            get => albumURL;
            // Reinitialize assigns this property twice, so each call raises change notifications
            // for all five configuration properties.
            set
            {
                albumURL = value;
                InvalidatePropertyTypeCache(); // as PicasaAccessMode also depends on this
            }
        }

        /// <summary>
        /// Retrieves/recrates the subcontainer of the target container
        /// </summary>
        public override Container GetSubContainerShallow(Container cnt, string subContainerName)
        {
            // Lists the albums (without virtual containers) and returns the first whose display
            // name AreSimilar matches, or null when nothing matches or the container is not a
            // PicasaContainer.
            PicasaContainer container = cnt as PicasaContainer;
            if (container == null) return null;

            IList<Container> col = this.GetSubContainers(cnt, false);
            foreach (PicasaContainer specificCont in col)
            {
                if (AreSimilar(specificCont.DisplayName, subContainerName)) return specificCont;
            }

            return null;
        }
        /// <summary>
        /// Fixed at five regardless of settings.
        /// </summary>
        public override int BinaryRetrievalOptThreadCount { get { return 5; } }

        /// <summary>
        /// Assuming that the PicasaAccessMode is set to CommunitySearch - this will hold the search string to be used.
        /// </summary>
        public string CommunitySearchQueryString
        {
            get => commSearchQueryString;
            set
            {
                commSearchQueryString = value;
                InvalidatePropertyTypeCache();
            }
        }

        public string AlbumOwnerUserId
        {
            get => albumOwnerUserId;
            set
            {
                albumOwnerUserId = value;
                InvalidatePropertyTypeCache();
            }
        }

        /// <summary>
        /// Number of items to retrieve when the PicasaAccessMode = CommunitySearch.
        /// </summary>
        public int QueryItems2Retrieve
        {
            get => queryItems2Retrieve;
            set
            {
                // Only a real change raises notifications, so setting the same count again
                // triggers no re-validation.
                if (queryItems2Retrieve != value)
                {
                    queryItems2Retrieve = value;
                    InvalidatePropertyTypeCache();
                }
            }
        }

        /// <summary>
        /// Unlike the other configuration setters this raises no PropertyChanged; GetPicasaService
        /// raises IsDSReadOnly itself after changing it.
        /// </summary>
        public bool IsAnnonymousAccess
        {
            get => isAnnonymousAccess;
            set => isAnnonymousAccess = value;
        }


        /// <summary>
        /// The user name; a change raises PropertyChanged.
        /// </summary>
        public string Credential_UserID
        {
            get => userId;
            set
            {
                // The user id is half of the auth cache key, so a new id makes GetPicasaService
                // look up a different cached password.
                if (value != userId)
                {
                    userId = value;
                    OnPropertyChanged(nameof(Credential_UserID));
                }
            }
        }

        /// <summary>
        /// Validation of each of these properties depends on PicasaAccessMode and the others, so
        /// all five are re-announced together and anything bound to them, including the
        /// IDataErrorInfo indexer, is queried again.
        /// </summary>
        private void InvalidatePropertyTypeCache()
        {
            OnPropertyChanged(nameof(SourceURI));
            OnPropertyChanged(nameof(CommunitySearchQueryString));
            OnPropertyChanged(nameof(AlbumOwnerUserId));
            OnPropertyChanged(nameof(QueryItems2Retrieve));
            OnPropertyChanged(nameof(IsAnnonymousAccess));
        }

        /// <summary>
        /// Adds the mode and its parameters to the persisted property names; the password is not
        /// among the names added here.
        /// </summary>
        protected override void GetPropertyNames2Store(List<string> namesCollection)
        {
            base.GetPropertyNames2Store(namesCollection);

            namesCollection.Add(nameof(CommunitySearchQueryString));
            namesCollection.Add(nameof(AlbumOwnerUserId));
            namesCollection.Add(nameof(QueryItems2Retrieve));
            namesCollection.Add(nameof(IsAnnonymousAccess));
            namesCollection.Add(nameof(Credential_UserID));
            namesCollection.Add(nameof(PicasaAccessMode));
        }

        /// <summary>
        /// Caches the first root built; its AbsoluteLocation is the one computed for the mode
        /// current at that first call.
        /// </summary>
        private PicasaContainer GetRootContainer()
        {
            if (rootContainer == null) rootContainer = GetRootContainerShallow() as PicasaContainer;
            return rootContainer;
        }
        /// <summary>
        /// Returns the shared service, creating it on first use under a lock so only one thread
        /// resolves credentials at a time. It returns null when the credentials dialog is
        /// cancelled, and callers such as GetSubContainersCore treat that as an empty result.
        /// </summary>
        private PicasaService GetPicasaService()
        {
            lock (this)
            {
                if (picasaService == null)
                {
                    // Runs before the cache lookup, so the key built by GetAuthTokenCacheKey uses
                    // the normalized SourceURI. In URL mode this re-parses the URL and can throw
                    // ApplicationException for a URL without an owner.
                    Reinitialize();
                    PicasaService res = new PicasaService("Melralor");
                    if (!this.IsAnnonymousAccess)
                    {
                        string cachedPassword;
                        bool? credentialsChoice = false;

                        // A hit means a previous instance with the same SourceURI and user id
                        // authenticated successfully, so its password is reused without showing
                        // the dialog.
                        if (!GetAuthToken(out cachedPassword))
                        {
                            if (CommunicatesWndParentWnd != null)
                            {
                                // With an owner window the credentials dialog runs on that
                                // window's dispatcher and this thread blocks on Wait() until it
                                // closes, so the outcome is in credentialsChoice before it is read
                                // below. A null result leaves credentialsChoice null.
                                CommunicatesWndParentWnd.Dispatcher.BeginInvoke(new ThreadStart(() => credentialsChoice = AskAuthPassword(out this.password, CommunicatesWndParentWnd))).Wait();
                            }
                            else
                            {
                                // Without an owner window the dialog needs its own STA thread,
                                // which WPF windows require; Join() blocks until the dialog closes
                                // so credentialsChoice and password are set before use.
                                ThreadStart threadStart = delegate ()
                                {
                                    credentialsChoice = AskAuthPassword(out this.password, CommunicatesWndParentWnd);
                                };

                                var thread = new Thread(threadStart);
                                thread.SetApartmentState(ApartmentState.STA);
                                thread.Start();
                                thread.Join();
                            }
                        }
                        else
                        {
                            credentialsChoice = true;
                            password = cachedPassword;
                        }

                        // credentialsChoice has three states. True uses the entered credentials,
                        // false means the user chose anonymous access, and null (dialog cancelled)
                        // leaves picasaService unset, so this method returns null and the next call
                        // asks again.
                        if (credentialsChoice == true)
                        {
                            // The service keeps the user id and password; PersistAuthToken stores
                            // this password only after a later album query succeeds.
                            res.setUserCredentials(Credential_UserID, password);
                            picasaService = res;
                        }
                        else if (credentialsChoice == false)
                        {
                            // The user declined to log in, so the source continues anonymously and
                            // IsDSReadOnly becomes true in the URL and USER_NAME modes.
                            IsAnnonymousAccess = true;
                            picasaService = res;
                        }
                    }
                    else
                    {
                        IsAnnonymousAccess = true;
                        picasaService = res;
                    }
                    // Raised on every path through creation, including a cancelled dialog, because
                    // read-only status depends on IsAnnonymousAccess.
                    OnPropertyChanged(nameof(IsDSReadOnly));
                    return picasaService;
                }
            }
            // Reached only when the service already existed inside the lock.
            return picasaService;
        }

        /// <summary>
        /// Shows CredentialsWnd modally with this data source as its DataContext; callers run it on
        /// an STA thread. OK returns true with the typed password, an explicit anonymous choice
        /// returns false, and any other close returns null with password left null.
        /// </summary>
        private bool? AskAuthPassword(out string password, Window ownerWnd)
        {
            password = null;
            CredentialsWnd wnd = new CredentialsWnd();
            wnd.DataContext = this;
            if (ownerWnd != null)
            {
                wnd.Owner = ownerWnd;
            }
            bool? dialogResult = wnd.ShowDialog();
            if (dialogResult == true)
            {
                password = wnd.GetPassword();
                return true;
            }
            else if (wnd.ExplicitAnnonymous) return false; else return null;
        }


        public override Melralor.Public.DataSource.IDataSource Clone(string newURI)
        {
            PicasaDataSource cloned = base.Clone() as PicasaDataSource;
            cloned.IsCommunityserachMode = false;
            cloned.IsUserNameMode = false;
            cloned.IsAlbumURLMode = true;

            cloned.CommunitySearchQueryString = null;
            cloned.PicasaAccessMode = PicasaAccessMode.URL;
            cloned.IsStartupDefault = false;
            cloned.IsSelectedAsCurrentItem = false;
            // A fresh instance id keeps the clone distinct from the definition it came from.
            cloned.InstanceGuid = Guid.NewGuid();

            cloned.SourceURI = newURI.Replace("https://picasaweb.google.com/s/", "https://picasaweb.google.com/");

            cloned.Reinitialize();
            return cloned;
        }

        public override bool SupportsGalleryOwnerRootFolder => true;

        // this is cloning, but also modifying the URI accordingly
        public override Melralor.Public.DataSource.IDataSource CloneForGalleryOwnerRootFolder(string objOwnedByUser)
        {
            PicasaDataSource cloned = base.Clone() as PicasaDataSource;
            cloned.IsCommunityserachMode = false;
            cloned.IsUserNameMode = true;
            cloned.IsAlbumURLMode = false;

            cloned.CommunitySearchQueryString = null;
            cloned.PicasaAccessMode = PicasaAccessMode.USER_NAME;
            cloned.IsStartupDefault = false;
            cloned.IsSelectedAsCurrentItem = false;
            cloned.InstanceGuid = Guid.NewGuid();
            // Clearing SourceURI also raises the configuration notifications; the owner comes from
            // the argument instead.
            cloned.SourceURI = null; // will call initializeSouceParams below
            cloned.InitializeSouceParams(objOwnedByUser);
            cloned.Reinitialize();
            return cloned;
        }

        /// <summary>
        /// Drops the service so credentials are resolved again, parses the URL in URL mode, then
        /// rewrites SourceURI to the mode's root location. In URL mode that location is SourceURI
        /// itself, so the final assignment only raises notifications; an unknown mode throws from
        /// the helper.
        /// </summary>
        public void Reinitialize()
        {
            picasaService = null;

            if (this.PicasaAccessMode == PicasaAccessMode.COMMUNITY_SEARCH) { }
            else if (this.PicasaAccessMode == PicasaAccessMode.URL)
            {
                if (SourceURI == null) return; // it is null when clonning definition - just postponing the eval untill it will be set.
                // Lowercasing here matches the lowercased link comparison in GetSubContainersCore.
                SourceURI = SourceURI.ToLower().Trim(trimChars);
                InitializeSouceParams(SourceURI);
            }
            else if (this.PicasaAccessMode == PicasaAccessMode.USER_NAME)
            {
                // this is self-contained
            }

            // this is required for the picasa navigation to work
            SourceURI = ModifyVirtualSroceULOccordingAccessMode(this.PicasaAccessMode);
        }

        private void InitializeSouceParams(string albumURL)
        {
            string specific = null;

            Debug.WriteLine("PicasaDS.InitializeSouceParams: " + albumURL);

            // Lowercases and trims again because the clone path passes raw input here without
            // going through Reinitialize.
            albumURL = albumURL.ToLower().Trim(trimChars);
            if (albumURL.StartsWith("https://picasaweb.google.com/s/"))
            {
                specific = albumURL.Replace("https://picasaweb.google.com/s/", string.Empty).Trim(trimChars);
            }
            else
            {
                specific = albumURL.Replace("https://picasaweb.google.com/", string.Empty).Trim(trimChars);
            }

            int index1 = specific.IndexOf('/');
            if (index1 != -1)
            {
                // Assigning through the property raises the configuration notifications.
                this.AlbumOwnerUserId = specific.Substring(0, index1);

                int index2 = specific.IndexOf('?');
                if (index2 != -1 && index2 > index1)
                {
                    int len = index2 - index1 - 1;
                    userSpecificAlbumId = specific.Substring(index1 + 1, len);
                }
                else
                {
                    userSpecificAlbumId = specific.Substring(index1 + 1);
                }
            }
            else
            {
                this.AlbumOwnerUserId = specific;
            }
            // An empty owner, or one that is a single character after trimming, means the link was
            // not an album or owner link.
            if (string.IsNullOrEmpty(this.AlbumOwnerUserId) || this.AlbumOwnerUserId.Trim().Length == 1)
            {
                throw new ApplicationException("The Picasa URL you entered lacks critical information about album posessor ID such as the google userId or username - please try to copy link to album again. It address normally looks like this: https://picasaweb.google.com/NNNNNNNNNNNNNNNNNNNNN/somedirectory/Aaa?#33333333 ");
            }
        }

        public bool IsCommunityserachMode
        {
            get => isCommunityserachMode;
            set => isCommunityserachMode = value;
        }

        public bool IsAlbumURLMode
        {
            get => isAlbumURLMode;
            set => isAlbumURLMode = value;
        }
        public bool IsUserNameMode
        {
            get => isUserNameMode;
            set => isUserNameMode = value;
        }

        /// <summary>
        /// Changing the mode does not recompute SourceURI; that happens only on the next
        /// Reinitialize, for example inside GetPicasaService.
        /// </summary>
        public PicasaAccessMode PicasaAccessMode
        {
            get => picasaAccessMode;
            set
            {
                picasaAccessMode = value;
                OnPropertyChanged(nameof(PicasaAccessMode));
                OnPropertyChanged(nameof(IsDSReadOnly));
                InvalidatePropertyTypeCache();
            }
        }

        /// <summary>
        /// COMMUNITY_SEARCH is always read-only. URL mode is read-only when no user id is set or
        /// access is anonymous, USER_NAME mode only when anonymous, and any other mode value is
        /// writable.
        /// </summary>
        public override bool IsDSReadOnly
        {
            get
            {
                if (this.PicasaAccessMode == PicasaAccessMode.COMMUNITY_SEARCH) return true;
                else if (this.PicasaAccessMode == PicasaAccessMode.URL)
                {
                    // in account only mode - we are always at root level - user has no way to access/see the root level - so no way to cerate new album
                    if (string.IsNullOrEmpty(Credential_UserID) || IsAnnonymousAccess) // as no access to mgt services we'll support read only in this case
                    {
                        return true;
                    }
                    else
                    {
                        // user can create new album and write to it if is authentic AND not explicitly set to not-authentic
                        return false;
                    }
                }
                else if (this.PicasaAccessMode == PicasaAccessMode.USER_NAME)
                {
                    // in account only mode - we are always at root level - user has no way to access/see the root level - so no way to cerate new album
                    if (IsAnnonymousAccess)// as no access to mgt services we'll support read only in this case
                    {
                        return true;
                    }
                    else
                    {
                        // user can create new album and write to it if is authentic AND not explicitly set to not-authentic
                        return false;
                    }
                }
                else return false;
            }
        }

        /// <summary>
        /// Builds a new restricted root each call. Restricted means the container lists albums
        /// rather than photos, cannot be deleted, redirects pasted albums to itself and sends
        /// pasted photos to the "default" album.
        /// </summary>
        public override Container GetRootContainerShallow()
        {
            PicasaContainer root = new PicasaContainer("___root___", string.Empty);
            root.AbsoluteLocation = ModifyVirtualSroceULOccordingAccessMode(this.PicasaAccessMode);
            root.iDataSource = this;
            root.SetIsRestricted(true);
            PicasaContainer rootContainerToUse = root;
            return rootContainerToUse;
        }

        /// <summary>
        /// This method will take PicasaDataSource.SourceURI an will produce an effective value to bve used as a URI to container
        /// </summary>
        /// <returns></returns>
        private string ModifyVirtualSroceULOccordingAccessMode(PicasaAccessMode accessMode)
        {
            if (accessMode == PicasaAccessMode.URL)
            {
                return this.SourceURI;
            }
            else if (accessMode == PicasaAccessMode.COMMUNITY_SEARCH)
            {
                return global::PicasaDataSource.Properties.Resources.PicasaAccessMode_CommunitySearch + "/" + CommunitySearchQueryString;
            }
            else if (accessMode == PicasaAccessMode.USER_NAME)
            {
                return global::PicasaDataSource.Properties.Resources.PicasaAccessMode_GalleryOwner + "/" + AlbumOwnerUserId;
            }
            else
                throw new ApplicationException("Not supported PicassaAcessMode value: " + accessMode.ToString());
        }

        private string DiscardGoogleIDandHash(string albumNameEnritchedWithGAccID)
        {
            int indexOf = albumNameEnritchedWithGAccID.LastIndexOf('#');
            int indexOfPart = albumNameEnritchedWithGAccID.LastIndexOf('/');
            int queryLastIndex = albumNameEnritchedWithGAccID.IndexOf('?');
            string resultString = string.Empty;
            if (indexOf != -1)
            {
                resultString = albumNameEnritchedWithGAccID.Substring(0, indexOf);
            }
            else if (indexOfPart != -1)
            {
                resultString = albumNameEnritchedWithGAccID.Substring(0, indexOfPart);
            }

            // queryLastIndex is measured on the input, while resultString is already shortened; a
            // '?' past the cut is already gone.
            if (queryLastIndex != -1 && queryLastIndex < resultString.Length)
            {
                resultString = resultString.Substring(0, queryLastIndex);
            }

            return resultString;
        }

        /// <summary>
        /// Creates new image entry from downloaded picasa entry.
        /// </summary>
        /// <param name="specificResultEntry"></param>
        /// <returns></returns>
        private Melralor.Public.FileDomain.Image CreateImageFromEntry(PicasaEntry specificResultEntry, bool fullSizeForAsked, PicasaContainer parentContainer)
        {
            // This parent location, together with the album name, is what the PicasaImage keeps to
            // tie the photo to the album it was listed from.
            string parentAbsLoc = parentContainer.AbsoluteLocation; // to be placed in a cache keys, as it was seen that if user enters site not from root but from some nonroot albumURL then in some cases entries from may be confused.
            string param2QueryStr = parentContainer.GetAlbumName();

            bool includeFile = false;
            PhotoAccessor photoEntry = new PhotoAccessor(specificResultEntry);
            string title = photoEntry.PhotoTitle;
            bool isSupportedImage = FileFormatManager.IsFileASupportedImage(title);
            if (fullSizeForAsked) includeFile = true; else includeFile = isSupportedImage;

            if (includeFile)
            {
                string fullSizeLoc = specificResultEntry.Media.Content.Attributes["url"] as string;
                // The entry needs at least three thumbnails or this indexing throws; the third
                // thumbnail URL is the one PicasaImage receives as halfSizeLoc, and
                // UpdatePicasaImageFromEntry stores the same index as the thumbnail URL.
                string smallThumbnailLoc = specificResultEntry.Media.Thumbnails[0].Attributes["url"] as string;
                string largeThumbnailLoc = specificResultEntry.Media.Thumbnails[1].Attributes["url"] as string;
                string halfSizeLoc = specificResultEntry.Media.Thumbnails[2].Attributes["url"] as string;
                string htmlLink = specificResultEntry.AlternateUri.ToString();
                string htmlLinkMin = DiscardGoogleIDandHash(htmlLink);

                PicasaImage img = new PicasaImage(specificResultEntry, title, specificResultEntry.AlternateUri.ToString(), htmlLinkMin, parentAbsLoc, fullSizeLoc, halfSizeLoc, photoEntry.Id, param2QueryStr, parentContainer);
                // FileModifiedDate takes part in the binary cache keys (see RotateImage), so a
                // newer server timestamp leads to a fresh download.
                img.FileModifiedDate = specificResultEntry.Updated;
                img.SetMetadata(CreateMetadataBridgeBasic(specificResultEntry));
                // Matches the imgmax parameter GetContainerFiles chose for the feed: with
                // originals requested the listed URL is already full size, so SwitchToFullsize and
                // GetFileBinary do not reload it.
                img.IsFullSizeOriginal = DownloadOriginalsByDefault;
                // The cast to int is the byte length the entry reports, used before any stream is
                // read.
                img.NoStreamRead_ImageSize = (int)photoEntry.Size;
                img.ContainerNameSortingHelper = "1. Links & Images"; // the order in which files will be mixed with containers for SORTBY CONTAINER NAME View option
                return img;
            }
            else return null;
        }

        // creates metadata with additionally quate a few extra params fed from PicasaWeb - these cannot be obtained when downloadung full size images - but can be obainted when thumbnails retrieved
        private void UpdatePicasaImageFromEntry(PicasaImage image, PicasaEntry specificResultEntry)
        {
            PhotoAccessor photoEntry = new PhotoAccessor(specificResultEntry);

            string title = photoEntry.PhotoTitle;
            string fullSizeLoc = specificResultEntry.Media.Content.Attributes["url"] as string;
            string halfSizeLoc = specificResultEntry.Media.Thumbnails[2].Attributes["url"] as string;

            image.InitializePicasaEntry(specificResultEntry);
            image.FileName = title;
            image.AbsoluteLocation = specificResultEntry.SelfUri.ToString();
            image.SetFullSizeUrl(fullSizeLoc);
            image.SetPicasaId(photoEntry.Id);
            image.SetThumbnailUrl(halfSizeLoc);
            image.FileModifiedDate = specificResultEntry.Updated;
            image.SetMetadata(CreateMetadataBridgeBasic(specificResultEntry));
            image.IsFullSizeOriginal = DownloadOriginalsByDefault;
        }

        /// <summary>
        /// Refreshes a renamed album from the returned entry, storing that entry so later Update or
        /// Delete calls work on the current server version.
        /// </summary>
        private void UpdatePicasaContainerFromEntry(PicasaContainer container, PicasaEntry specificResultEntry)
        {
            AlbumAccessor album = new AlbumAccessor(specificResultEntry);
            container.SetPicasaEntry(specificResultEntry);
            container.UpdateDisplayName(specificResultEntry.Title.Text);
            container.AbsoluteLocation = specificResultEntry.AlternateUri.Content;
            container.SetAlbumName(album.Id);
        }

        protected override string GetDBGlobalRepositoryPath()
        {
            // Same subfolder name that AssureRequiredDirs creates.
            return base.GetDBGlobalRepositoryPath() + "\\PicasaDataSource";
        }

        protected override string GetSettingsGlobalRepositoryPath()
        {
            return base.GetSettingsGlobalRepositoryPath() + "\\PicasaDataSource";
        }

        // Picasa web albums are not laid out as a traditional filesystem
        public override IList<Container> GetPhysicalSubContainersRecursive(Container container)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Represents an album as an image-list item: all three locations are the album's
        /// AbsoluteLocation and the file name is the display name, which also serves as its sort
        /// key.
        /// </summary>
        public override ContainerImage GetContainerImage(Container container)
        {
            ContainerImage cntImage = new ContainerImage(container.DisplayName, container.AbsoluteLocation, container.AbsoluteLocation, container.AbsoluteLocation);
            cntImage.IsHiddenFile = false;
            cntImage.IsContainerSymbol = true;

            // Settings are loaded once and kept on the container, so the next call skips the load.
            if (container.Settings == null)
            {
                // let us cache the settings object - this is a part of the filter/rule mechanism that is not yet complete or preserved
                this.LoadContainerSettings(container);
            }

            cntImage.ContainerNameSortingHelper = cntImage.FileName;
            return cntImage;
        }

        /// <summary>
        /// The root throws. An album is deleted on the server through its stored entry, or else
        /// through the cached entry for its album id, and is then removed from the cache. With
        /// neither entry available, nothing is deleted on the server and no error is raised.
        /// </summary>
        public override void DeleteContainer(Container cnt2Delete)
        {
            PicasaContainer container = cnt2Delete as PicasaContainer;
            if (container == null) return;
            if (container.GetIsRestricted())
            {
                throw new ApplicationException(global::PicasaDataSource.Properties.Resources.PicasaDataSource_CannotBeDeleted);
            }
            if (container.GetPicasaEntry() != null)
                ((AtomEntry)(container.GetPicasaEntry())).Delete();
            else
            if (globalPicasaEntryCache.Contains(container.GetAlbumName()))
            {
                PicasaEntry entry = (PicasaEntry)globalPicasaEntryCache[container.GetAlbumName()];
                if (entry != null) entry.Delete();
            }

            lock (globalPicasaEntryCache)
            {
                if (globalPicasaEntryCache.Contains(container.GetAlbumName()))
                {
                    globalPicasaEntryCache.Remove(container.GetAlbumName());
                }
            }
        }

        /// <summary>
        /// Removes the image from its parent's cached list before the server call, so the list no
        /// longer shows it even if Delete throws. Without a stored entry, the full entry is loaded
        /// through the parent container and deleted.
        /// </summary>
        public override void DeleteFile(Image image)
        {
            PicasaImage img = image as PicasaImage;
            if (img == null) return;
            if (img.GetParentContainer().GetImages() != null && img.GetParentContainer().GetImages().Contains(image))
                img.GetParentContainer().GetImages().Remove(image);

            if (img.GetPicasaFileEntry() != null)
            {
                img.GetPicasaFileEntry().Delete();
            }
            else
            {
                CacheEntry cachedEntry = img.GetParentContainer().GetOrLoadFullImage(GetPicasaService(), img.GetPicasaId(), false);
                if (cachedEntry != null) cachedEntry.GetEntry().Delete();
            }
        }

        /// <summary>
        /// Only the title changes; newAbsoluteFilePath is ignored because photos cannot move
        /// between albums here.
        /// </summary>
        public override void MoveFile(Image image, string newAbsoluteFilePath, string newFileName)
        {
            PicasaImage img = image as PicasaImage;
            if (img == null) return;
            PicasaEntry entry = img.GetPicasaFileEntry();
            PhotoAccessor accessor = new PhotoAccessor(entry);
            accessor.PhotoTitle = newFileName;
            entry.Update();
            PicasaEntry updated = (PicasaEntry)entry.Update();
            // The image is refreshed from the entry the server returned, so it carries the new
            // title and server state.
            UpdatePicasaImageFromEntry(img, updated);
        }

        /// <summary>
        /// Returns an empty string for non-Picasa arguments or when no full entry can be loaded.
        /// Decimal arithmetic prints the exact quotient: 1,500,000 bytes gives 1,500,000/1024/1024
        /// = 1.430511474609375 MB.
        /// </summary>
        public override string GetFullSizeImgDescrString(Image image, Container container)
        {
            PicasaImage picImg = image as PicasaImage;
            if (picImg == null) return string.Empty;

            PicasaContainer parentContainer = container as PicasaContainer;
            if (parentContainer == null) return string.Empty;
            CacheEntry entry = (parentContainer).GetOrLoadFullImage(GetPicasaService(), picImg.GetPicasaId(), true);
            if (entry != null)
            {
                // For example, 4000 x 3000 gives 12 MP, and 2,097,152 bytes give 2 MB.
                decimal width = entry.GetWidth();
                decimal height = entry.GetHeight();
                decimal size = entry.GetSize();
                decimal mpix = ((width * height) / 1000000m);

                string mpixStr = string.Format("{0}MP (aprox.)", mpix);
                string sizeStr = string.Format("{0}MB (aprox.)", size / 1024.0m / 1024.0m);
                return string.Format("Size: {0}x{1}px, {2}, {3}", width, height, mpixStr, sizeStr);
            }
            else return string.Empty;
        }

        /// <summary>
        /// Renames the album by title only; the container must already hold its entry, and the path
        /// argument is ignored since albums are not nested.
        /// </summary>
        public override void MoveContainer(Container container, string newAbsoluteContainerPath, string newContainerName)
        {
            PicasaContainer cont = container as PicasaContainer;
            if (cont == null) return;
            PicasaEntry entry = cont.GetPicasaEntry();
            entry.Title.Text = newContainerName;
            PicasaEntry updated = (PicasaEntry)entry.Update();
            UpdatePicasaContainerFromEntry(cont, updated);
        }


        /// <summary>
        /// The outputs are cleared first, so a non-Picasa image yields a null buffer and zero
        /// bytes.
        /// </summary>
        public override void GetFileBinary(Image image, ref byte[] buffer, out int readBytesCount)
        {
            buffer = null;
            readBytesCount = 0;

            PicasaImage img = image as PicasaImage;
            if (img == null) return;

            string fullSizeLoc = null;
            // When originals are wanted but the image still has a downsized URL, the full entry is
            // loaded and its GetUrl value is used as the download address; without a cached full
            // entry the downsized URL is used.
            if (this.DownloadOriginalsByDefault)
            {
                if (!image.IsFullSizeOriginal)
                {
                    CacheEntry picEntry = img.GetParentContainer().GetOrLoadFullImage(GetPicasaService(), img.GetPicasaId(), false);
                    fullSizeLoc = picEntry != null ? picEntry.GetUrl() : img.GetFullSizeUrl();
                }
                else
                {
                    fullSizeLoc = img.GetFullSizeUrl();
                }
            }
            else
            {
                fullSizeLoc = img.GetFullSizeUrl();
            }
            MemoryStream byMemStream = base.GetNetworkBinaryStream(fullSizeLoc, image.FileModifiedDate, null);
            // GetBuffer returns the whole internal array, which can be longer than the data
            // written; readBytesCount takes the stream's length.
            buffer = byMemStream.GetBuffer();
            readBytesCount = (int)byMemStream.Length;
        }

        /// <summary>
        /// Uploads a pasted binary. The source must be authenticated, and the file-name check uses
        /// the destination's cached image list, loaded on demand. With an existing name, renaming
        /// is preferred over overwriting, and neither gives FILE_CONFLICT. An overwrite uploads the
        /// new photo first and only then deletes the old one from the list and the server. A
        /// cut/move deletes the source after the upload.
        /// </summary>
        public override Melralor.Public.DataSource.DSWriteResultEnum PasteFile(Container destinationContainer, byte[] binary2Paste, int binarySize, string fileName, bool canOverwrite, bool canRenameNew, Image sourceImage, bool isCutMoveOperation, Melralor.Public.DataSource.IDataSource srcFileIDataSource, out Image pastedImage, out Image overWrittenImageNonAutoReflect, out string message, out Guid? messageGuid)
        {
            overWrittenImageNonAutoReflect = null;
            message = null;
            messageGuid = null;


            AssureAuthenticated();
            if (!isAuthenticated)
            {
                throw new UnauthorizedAccessException(global::PicasaDataSource.Properties.Resources.PicasaDataSource_NotAuthenticated);
            }

            bool fileExisted = false;
            Image existingImage = null;
            PicasaContainer picasaContainer = destinationContainer as PicasaContainer;
            // GetContainerFiles also fetches the list from the server, so the name check sees the
            // album's current photos.
            if (picasaContainer.GetImages() == null)
            {
                IList<Image> col = GetContainerFiles(destinationContainer);
                picasaContainer.SetImages(col);
            }
            // Plain string equality on the name, taking the first hit, since albums may hold
            // several files with one name.
            existingImage = picasaContainer.GetImages().Where(delegate (Image it) { return it.FileName == fileName; }).FirstOrDefault<Image>();

            fileExisted = existingImage != null;
            pastedImage = null;

            if (fileExisted && !canOverwrite && !canRenameNew)
            {
                return Melralor.Public.DataSource.DSWriteResultEnum.FILE_CONFLICT;
            }
            else
            {
                if (fileExisted)
                {
                    bool canOverwriteLocal = false;
                    if (canRenameNew)
                    {
                        // The existing photo stays and the upload gets a new name such as
                        // "photo42.jpg"; the new name is used as is, without another lookup.
                        fileName = MangleFileName(fileName);
                    }
                    else if (canOverwrite)
                    {
                        canOverwriteLocal = true;
                    }
                    else
                    {
                        throw new ApplicationException(global::PicasaDataSource.Properties.Resources.PicasaDataSource_CantRenameOverwrite);
                    }

                    // The stream wraps only the first binarySize bytes of the buffer.
                    pastedImage = CreateEntryFromBinaryStreamWithAppendingDefaultMetadata(destinationContainer, new MemoryStream(binary2Paste, 0, binarySize), fileName);
                    if (canOverwriteLocal)
                    {
                        if (existingImage != null)
                        {
                            if (picasaContainer.GetImages().Contains(existingImage)) picasaContainer.GetImages().Remove(existingImage);
                            ((PicasaImage)existingImage).GetPicasaFileEntry().Delete();
                            overWrittenImageNonAutoReflect = existingImage;
                        }
                    }
                }
                else
                {
                    // the file does not already exist
                    pastedImage = CreateEntryFromBinaryStreamWithAppendingDefaultMetadata(destinationContainer, new MemoryStream(binary2Paste, 0, binarySize), fileName);
                }

                // An upload at the root lands in the "default" album, which the root view does not
                // list, so no image is returned and the caller gets a message instead.
                if (picasaContainer.GetIsRestricted())
                {
                    pastedImage = null; // we cannot directly paste images in the root dir
                    message = global::PicasaDataSource.Properties.Resources.PicasaDataSource_PastedToRoot;
                    messageGuid = new Guid("B7360D67-D679-4A67-8CE8-7E8310863BA9");
                }
                else if (pastedImage != null) // null when the uploaded title is not a supported image
                {
                    picasaContainer.GetImages().Add(pastedImage);
                }

                // Reached only after a successful upload, so the source is deleted only once the
                // copy exists.
                if (isCutMoveOperation) srcFileIDataSource.DeleteFile(sourceImage);
                return Melralor.Public.DataSource.DSWriteResultEnum.FILE_WRITEN;
            }
        }

        /// <summary>
        /// Inserts a two-digit number from 10 to 98 (Next excludes 99) before the last dot, e.g.
        /// "photo.jpg" becomes "photo57.jpg"; a name without a dot gets the digits appended. The
        /// seed comes from the clock ticks.
        /// </summary>
        private string MangleFileName(string fileName)
        {
            string randomStr = new System.Random((int)DateTime.Now.Ticks).Next(10, 99).ToString();
            int index = fileName.LastIndexOf('.');
            if (index == -1) return fileName + randomStr;

            string newName = fileName.Substring(0, index);
            return newName + randomStr + fileName.Substring(index);
        }

        /// <summary>
        /// Fills one output only: albums for the restricted root, photos for an album; the other
        /// output stays null, and both stay null for non-Picasa input.
        /// </summary>
        public override void GetSubCntsAndFiles(Container inputContainer, out Container[] containers, out Image[] files)
        {
            containers = null;
            files = null;
            PicasaContainer container = inputContainer as PicasaContainer;
            if (container == null) return;
            if (container.GetIsRestricted())
            {
                containers = this.GetSubContainers(inputContainer, false).ToArray();
            }
            else
            {
                files = this.GetContainerFiles(inputContainer).ToArray();
            }
            return;
        }

        /// <summary>
        /// Creates a public album, titled and summarized with the new name, under
        /// AlbumOwnerUserId's feed, whatever the parent container; the parent only supplies the
        /// hierarchy path. The returned entry is cached under its album id, replacing any earlier
        /// entry.
        /// </summary>
        public override Melralor.Public.ContainerDomain.Container CreateContainer(Container parentContainer, string newContainerName)
        {
            AlbumEntry newEntry = new AlbumEntry();
            newEntry.Title.Text = newContainerName;
            newEntry.Summary.Text = newContainerName;
            AlbumAccessor album = new AlbumAccessor(newEntry);
            album.Access = "public";

            Uri postUri = new Uri(PicasaQuery.CreatePicasaUri(AlbumOwnerUserId));
            PicasaEntry entry = GetPicasaService().Insert(postUri, newEntry);
            AlbumAccessor newAlbumAccessor = new AlbumAccessor(entry);
            PicasaContainer newCont = new PicasaContainer(entry.Title.Text, parentContainer.HierarchyFullPathHashed);
            newCont.AbsoluteLocation = entry.AlternateUri.Content;
            newCont.iDataSource = this;
            newCont.SetIsRestricted(false);
            newCont.SetAlbumName(newAlbumAccessor.Id);
            newCont.SetPicasaEntry(entry);

            lock (globalPicasaEntryCache)
            {
                if (globalPicasaEntryCache.Contains(newAlbumAccessor.Id))
                {
                    globalPicasaEntryCache.Remove(newAlbumAccessor.Id);
                }
                globalPicasaEntryCache.Add(newAlbumAccessor.Id, entry);
            }
            return newCont;
        }


        /// <summary>
        /// Albums cannot nest, so any non-root destination is replaced by the root and a message
        /// explains it even when the paste succeeds. The name check against existing albums is
        /// exact. A missing name creates an album; a conflict with no permissions returns
        /// FILE_CONFLICT; overwrite reuses the existing album; rename creates one with a mangled
        /// name. Only the album is created or chosen here, and no files are copied.
        /// </summary>
        public override Melralor.Public.DataSource.DSWriteResultEnum PasteContainer(Container destinationContainer, Container container2Paste, string subcontainerDispName, out Container pastedContainer, bool CanOverWrite, bool canRenameNew, out string message, out Guid? messageGuid)
        {
            pastedContainer = null;
            message = null;
            messageGuid = null;

            PicasaContainer picDestContainer = destinationContainer as PicasaContainer;
            if (picDestContainer == null) return Melralor.Public.DataSource.DSWriteResultEnum.ERROR;

            if (!picDestContainer.GetIsRestricted())
            {
                destinationContainer = GetRootContainer();
                messageGuid = new Guid("EABC4B60-36C3-4AC5-981F-17D427568DF9");
                message = string.Format(global::PicasaDataSource.Properties.Resources.PicasaDataSource_ContainerNestingNotSupp, container2Paste.DisplayName);
            }


            // The lookup uses the root's albums, because the destination has just been forced to
            // the root.
            IList<Container> existingSubContainers = GetSubContainers(GetRootContainer(), false); // as we canot pase into non-root containers - we can be sure that we consider addition in root container
            Container existingContainer = existingSubContainers.Where(x => x.DisplayName == subcontainerDispName).FirstOrDefault();
            bool alredyExists = existingContainer != null;
            if (!alredyExists)
            {
                pastedContainer = CreateContainer(GetRootContainer(), subcontainerDispName);
                return Melralor.Public.DataSource.DSWriteResultEnum.FILE_WRITEN;
            }
            else if (!CanOverWrite && !canRenameNew)
            {
                return Melralor.Public.DataSource.DSWriteResultEnum.FILE_CONFLICT;
            }
            else if (CanOverWrite)
            {
                pastedContainer = existingContainer;
                return Melralor.Public.DataSource.DSWriteResultEnum.FILE_WRITEN;
            }
            else
            {
                subcontainerDispName = MangleFileName(subcontainerDispName);
                pastedContainer = CreateContainer(GetRootContainer(), subcontainerDispName);
                return Melralor.Public.DataSource.DSWriteResultEnum.FILE_WRITEN;
            }
        }

        /// <summary>
        /// This will ask for containers or files - the difference is that container CAN have subcontainers AND can have files but file can NOT have file as a component.
        /// You can call GetContainerFiles later to obtain files within the container - but if you call this method for container you can rightfully get,
        /// subcontainers - for file you will get nothing.
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        public override IList<Container> GetSubContainers(Container container, bool includeVirtualContainers)
        {
            lock (container)
            {
                int attempt = 0;
                int maxAttempts = 1;
                while (true)
                {
                    try
                    {
                        if (attempt < maxAttempts)
                        {
                            return GetSubContainersCore(container, includeVirtualContainers);
                        }
                        return new List<Container>();
                    }
                    catch (Google.GData.Client.CaptchaRequiredException captchaExc)
                    {
                        // Clearing the service makes the next GetPicasaService call resolve
                        // credentials again, after the account has been unlocked.
                        picasaService = null;
                        // The message box is made and shown on the application dispatcher because
                        // this method may run on a worker thread.
                        Application.Current.Dispatcher.Invoke(new ThreadStart(delegate ()
                        {
                            SimpleMessageBox msgBox = new SimpleMessageBox();
                            msgBox.DataContext = global::PicasaDataSource.Properties.Resources.PicasaDataSource_AccountLocked + "\n" + global::PicasaDataSource.Properties.Resources.PicasaDataSource_UnlockAccount + "\n\n" + global::PicasaDataSource.Properties.Resources.PicasaDataSource_ErrorDetails + "\n" + captchaExc.Message;
                            msgBox.ShowDialog();
                        }));
                    }
                    catch (InvalidCredentialsException icExc)
                    {
                        // A wrong password leads to a fresh dialog on the next call;
                        // PersistAuthToken has not stored a password for this key, as nothing has
                        // succeeded with it yet.
                        picasaService = null;
                        Application.Current.Dispatcher.Invoke(new ThreadStart(delegate ()
                        {
                            SimpleMessageBox msgBox = new SimpleMessageBox();
                            msgBox.DataContext = icExc.Message;
                            msgBox.ShowDialog();
                        }));
                    }
                    catch (GDataRequestException gdExc)
                    {
                        picasaService = null;
                        Application.Current.Dispatcher.Invoke(new ThreadStart(delegate ()
                        {
                            SimpleMessageBox msgBox = new SimpleMessageBox();
                            msgBox.DataContext = Melralor.Diagnostics.ExceptionMessageHelper.GetExceptionMessage(gdExc);
                            msgBox.ShowDialog();
                        }));
                    }
                    finally
                    {
                        attempt++;
                    }
                }
            }
        }

        /// <summary>
        /// Virtual subcontainers are refused only under the restricted root; albums and non-Picasa
        /// containers accept them.
        /// </summary>
        public override bool CanAppendVirtualSubcontainer(Container container)
        {
            PicasaContainer picCnt = container as PicasaContainer;
            if (picCnt == null) return true;
            if (picCnt.GetIsRestricted()) return false;
            else return true;
        }

        /// <summary>
        /// COMMUNITY_SEARCH mode gives the root one synthetic search-result container with no album
        /// or entry, and other containers only virtual ones. The other modes query the owner's
        /// album feed at the root, filtering to one album in URL mode. A null service from a
        /// cancelled dialog yields an empty list. Albums themselves get only virtual subcontainers.
        /// </summary>
        private IList<Container> GetSubContainersCore(Container container, bool includeVirtualContainers)
        {
            PicasaContainer picCnt = container as PicasaContainer;
            if (picCnt == null) return null;

            List<Container> retCol = new List<Container>();
            if (this.PicasaAccessMode == PicasaAccessMode.COMMUNITY_SEARCH)
            {
                if (picCnt.GetIsRestricted())
                {
                    PicasaContainer searchResultContainer = new PicasaContainer(global::PicasaDataSource.Properties.Resources.PicasaDataSource_CommSearchResult, container.HierarchyFullPathHashed);
                    searchResultContainer.AbsoluteLocation = "http://picasaweb.google.com/data/feed/api/all?q=" + CommunitySearchQueryString;
                    searchResultContainer.iDataSource = this;
                    searchResultContainer.SetIsRestricted(false);
                    searchResultContainer.SetAlbumName(null);
                    searchResultContainer.SetPicasaEntry(null);
                    searchResultContainer.IsCommunitySearchModeContainer = true;
                    retCol.Add(searchResultContainer);
                }
                else
                {
                    if (includeVirtualContainers)
                    {
                        AppendVirtualContainersToList(container, retCol);
                    }
                }
                return retCol;
            }
            else
            {
                if (picCnt.GetIsRestricted())
                {
                    AlbumQuery albumQuery = new AlbumQuery(PicasaQuery.CreatePicasaUri(this.AlbumOwnerUserId));
                    PicasaService serv = GetPicasaService();
                    if (serv == null) return retCol;
                    PicasaFeed feed = serv.Query(albumQuery);


                    foreach (PicasaEntry entry in feed.Entries)
                    {

                        AlbumAccessor album = new AlbumAccessor(entry);
                        PicasaContainer cont = new PicasaContainer(entry.Title.Text, container.HierarchyFullPathHashed);
                        cont.AbsoluteLocation = entry.AlternateUri.Content;
                        cont.iDataSource = this;
                        cont.SetIsRestricted(false);
                        cont.SetAlbumName(album.Id);
                        cont.SetPicasaEntry(entry);
                        PicasaContainer addedCnt = cont;

                        // The filter compares the last segment of the album's HTML link,
                        // lowercased and without a trailing slash, with the parsed album id:
                        // ".../user1/Trip/" gives "trip", which matches "trip".
                        if (this.PicasaAccessMode == PicasaAccessMode.URL)
                        {
                            if (this.userSpecificAlbumId != null)
                            {
                                string trimmedContainerHTMLURI = entry.AlternateUri.Content.TrimEnd(' ', '/').ToLower();
                                int lastSlashUriTrimmed = trimmedContainerHTMLURI.LastIndexOf('/');
                                string albumNameTrimmedHTMLUri = trimmedContainerHTMLURI.Substring(lastSlashUriTrimmed + 1);
                                if (albumNameTrimmedHTMLUri != this.userSpecificAlbumId) continue;
                            }
                        }

                        // Remove-then-Add replaces the entry for the album id, because
                        // Hashtable.Add throws on a duplicate key.
                        // The static cache is shared by every instance, so its writers take its lock.
                        lock (globalPicasaEntryCache)
                        {
                            if (globalPicasaEntryCache.Contains(album.Id)) globalPicasaEntryCache.Remove(album.Id);
                            globalPicasaEntryCache.Add(album.Id, entry);
                        }

                        retCol.Add(addedCnt);
                    }

                    // A successful authenticated query is the proof of login, so only here is the
                    // instance marked authenticated and the password cached for later instances.
                    if (!IsAnnonymousAccess)
                    {
                        isAuthenticated = true;
                        PersistAuthToken();
                    }
                }

                if (includeVirtualContainers)
                {
                    AppendVirtualContainersToList(container, retCol);
                }
                return retCol;
            }
        }

        /// <summary>
        /// Combines SourceURI and user id with an underscore: "s" and "u" give "s_u", and a null
        /// user id gives "s_" because string.Format writes null as empty.
        /// </summary>
        private string GetAuthTokenCacheKey()
        {
            return string.Format("{0}_{1}", this.SourceURI, this.Credential_UserID);
        }

        /// <summary>
        /// Adds the password only when the key is new, so a later password for the same key does
        /// not replace the stored one.
        /// </summary>
        private void PersistAuthToken()
        {
            string key = GetAuthTokenCacheKey();
            if (!globalAuthenticationTokenCache.Contains(key))
            {
                globalAuthenticationTokenCache.Add(key, this.password);
            }
        }

        private bool GetAuthToken(out string password)
        {
            password = null;
            string key = GetAuthTokenCacheKey();
            if (globalAuthenticationTokenCache.Contains(key))
            {
                password = (string)globalAuthenticationTokenCache[key];
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Given container as input - this container is just a placeholder container used in file system and thus is virtual as it is not available in picasa
        /// in this function given virtual container (not in a hierarchy) will be converted to appropriate container according to PicasaAlbumEXista for example virtual container not having
        /// album - will have no entry
        /// </summary>
        public override Container ConvertGenericVirtualCntToDSSpecific(Container inputVirtualCnt, Container parentPhysicalCnt)
        {
            if (!inputVirtualCnt.IsVirtualContainer) throw new ApplicationException("The container to convert to virtual must be virtual");
            if (inputVirtualCnt is PicasaContainer) return inputVirtualCnt; // alread of desired subtype

            PicasaContainer parentPhysical = parentPhysicalCnt as PicasaContainer;
            PicasaContainer specificContainer = new PicasaContainer(inputVirtualCnt.DisplayName, inputVirtualCnt.ParentHierarchyPath);
            specificContainer.AbsoluteLocation = inputVirtualCnt.AbsoluteLocation;
            specificContainer.iDataSource = this;
            specificContainer.SetIsRestricted(false);
            specificContainer.SetAlbumName(parentPhysical.GetAlbumName());
            specificContainer.SetPicasaEntry(parentPhysical.GetPicasaEntry());
            specificContainer.IsVirtualContainer = true;
            specificContainer.Settings = inputVirtualCnt.Settings;
            return specificContainer;
        }

        /// <summary>
        /// Sets the photo's rotation on the server to 90, 180 or 270; Rotate0 returns at once, and
        /// flipH and flipV play no part. The cache keys are built before Update because
        /// UpdatePicasaImageFromEntry then replaces the URLs and FileModifiedDate, after which the
        /// old cached binaries could no longer be found. A background delegate re-queries the photo
        /// after five seconds to pick up the new images.
        /// </summary>
        public override void RotateImage(Image image, Rotation rotation, bool flipH, bool flipV, int? currentEXIFRotationFlag)
        {
            if (rotation == Rotation.Rotate0) return;
            PicasaImage picImg = image as PicasaImage;
            if (picImg == null) return;
            PicasaEntry picEntry = picImg.GetPicasaFileEntry();
            PhotoAccessor photoEntry = new PhotoAccessor(picEntry);
            int rotValue = 0;
            switch (rotation)
            {
                case Rotation.Rotate90:
                    rotValue = 90;
                    break;
                case Rotation.Rotate180:
                    rotValue = 180;
                    break;
                case Rotation.Rotate270:
                    rotValue = 270;
                    break;
                default:
                    break;
            }

            // The value written is absolute, not added to any earlier rotation.
            photoEntry.Rotation = rotValue;
            string cacheKeySrc = CreateCacheKey(picImg.GetFullSizeUrl(), picImg.FileModifiedDate);
            string cacheKeyThumb = CreateCacheKey(picImg.GetThumbnailUrl(), picImg.FileModifiedDate);
            webBinaryCache.RemoveFromCache(cacheKeySrc);
            webBinaryCache.RemoveFromCache(cacheKeyThumb);
            PicasaEntry updated = (PicasaEntry)picEntry.Update();
            UpdatePicasaImageFromEntry(picImg, updated);



            // https://developers.google.com/picasa-web/docs/1.0/developers_guide_protocol#EditingImages

            // note - as specified above - Ptcasa apparently begins the generation of new images after a few seconds - in order to ft in a few seconds we left this loop with a delay inside

            ThreadStart retrieveThumbAfterRotation = delegate ()
            {
                try
                {
                    Thread.Sleep(5000);
                    // Scans the whole album feed for the photo id; if it is not found, the null
                    // entry makes UpdatePicasaImageFromEntry throw, and the catch below passes
                    // that to the generic handler.
                    PicasaEntry tempSpecificFileQueried = GetSpecificFileQueried(picImg.GetParentContainer().GetAlbumName(), new PhotoAccessor(updated).Id);
                    UpdatePicasaImageFromEntry(picImg, tempSpecificFileQueried);
                }
                catch (Exception exc)
                {
                    GenericExceptionHandler.HandleException(exc, true);
                }
            };
            // Delegate BeginInvoke runs this on a thread-pool thread, so RotateImage returns
            // without waiting for the refresh.
            retrieveThumbAfterRotation.BeginInvoke(null, null);
        }

        /// <summary>
        /// For an album, builds a photo query (the search feed with the query text and count in
        /// COMMUNITY_SEARCH mode, otherwise the owner's album feed) and turns each entry into an
        /// image, leaving unsupported titles out. For the root, each album becomes a container
        /// image. The list is stored on the container, where PasteFile and DeleteFile find it;
        /// non-Picasa input returns an empty list without storing anything.
        /// </summary>
        public override IList<Image> GetContainerFiles(Container container)
        {
            List<Image> result = new List<Image>();
            PicasaContainer picCnt = container as PicasaContainer;
            if (picCnt == null) return result;

            if (!picCnt.GetIsRestricted())
            {
                PhotoQuery query = null;
                if (this.PicasaAccessMode == PicasaAccessMode.COMMUNITY_SEARCH)
                {
                    query = new PhotoQuery(PicasaDataSource.COMMUNITY_SEARCH_BASE_URI);
                    query.Query = CommunitySearchQueryString;
                    query.NumberToRetrieve = QueryItems2Retrieve;
                }
                else
                {
                    query = new PhotoQuery(PicasaQuery.CreatePicasaUri(AlbumOwnerUserId, picCnt.GetAlbumName()));
                }

                // The container keeps the query and its parameters along with the search mode,
                // count and owner.
                picCnt.IsCommunitySearchModeContainer = this.PicasaAccessMode == PicasaAccessMode.COMMUNITY_SEARCH;
                picCnt.QueryItems2Retrieve = QueryItems2Retrieve;
                picCnt.SetSearchQuery(CommunitySearchQueryString);
                picCnt.SetPhotoQuery(query);
                picCnt.SetUserName(AlbumOwnerUserId);
                picCnt.SetAlbumName(picCnt.GetAlbumName());

                // With originals requested the feed is asked with imgmax=d, otherwise with
                // imgmax=1600; CreateImageFromEntry sets IsFullSizeOriginal from the same setting.
                if (this.DownloadOriginalsByDefault) query.ExtraParameters = "imgmax=d";
                else query.ExtraParameters = "imgmax=1600";

                PicasaFeed feed = GetPicasaService().Query(query);
                foreach (PicasaEntry entry in feed.Entries)
                {
                    Image img = CreateImageFromEntry(entry, false, picCnt);
                    if (img != null) result.Add(img);
                }
            }
            else
            {
                IList<Container> subContainers = GetSubContainers(container, false);
                foreach (Container subContainer in subContainers)
                {
                    ContainerImage cntImage = GetContainerImage(subContainer);
                    result.Add(cntImage);
                }
            }

            picCnt.SetImages(result);
            return result;
        }

        /// <summary>
        /// Loads the album's photo feed and returns the entry whose photo id equals photoId, or
        /// null when none does.
        /// </summary>
        private PicasaEntry GetSpecificFileQueried(string albumName, string photoId)
        {
            PhotoQuery query = new PhotoQuery(PicasaQuery.CreatePicasaUri(AlbumOwnerUserId, albumName));
            if (this.DownloadOriginalsByDefault) query.ExtraParameters = "imgmax=d";

            PicasaFeed feed = GetPicasaService().Query(query);
            foreach (PicasaEntry entry in feed.Entries)
            {
                string id = new PhotoAccessor(entry).Id;
                if (id == photoId) return entry;
            }
            return null;
        }

        public override bool IsSubFolderLazy
        {
            get => isSubFolderLazy;
            set => isSubFolderLazy = value;
        }

        public override bool SupportsMetadataEdit => true;

        public override bool SupportsObjectDelete => true;

        public override bool SupportsObjectRename => true;

        public override bool IsFullImageLazy => true;

        public override bool SupportsNonuniqueFileNamesInCnt => true;

        public override bool SupportsDirectFSOperations => false;

        public override bool SupportsNewFolderCreation => true;

        public override bool SupportsFileContentsEdit => true;

        public override bool SupportsAutoChangeReflector => false;

        public override bool SupportsImageFlipping => false;

        public override bool SupportsEditTitle => false;

        public override bool SupportsEditSubject => false;

        public override bool SupportsEditAuthors => false;

        public override bool SupportsDownsizedFullImages => true;

        /// <summary>
        /// Replaces a downsized image's URL, width, height and byte length with those of the full
        /// entry and marks it as original. Both branches pick the image's own parent as the
        /// container to load from. When no full entry is found the image stays downsized, and a
        /// later call tries again.
        /// </summary>
        public override void SwitchToFullsize(Container container, Image image)
        {
            if (image.IsFullSizeOriginal) return;
            PicasaContainer picCnt = container as PicasaContainer;
            if (picCnt == null) return;
            PicasaImage picImg = image as PicasaImage;
            if (picImg == null) return;

            PicasaContainer holder = null;
            if (picImg.GetParentContainer() == picCnt)
            {
                holder = picCnt;
            }
            else
            {
                holder = picImg.GetParentContainer();
            }

            CacheEntry entry = holder.GetOrLoadFullImage(GetPicasaService(), picImg.GetPicasaId(), false);
            if (entry != null)
            {
                picImg.SetFullSizeUrl(entry.GetUrl());
                picImg.GetMetadata().Width = entry.GetWidth();
                picImg.GetMetadata().Height = entry.GetHeight();
                picImg.GetMetadata().imageBinaryLenght = (int)entry.GetSize();
                image.IsFullSizeOriginal = true;
            }
        }

        /// <summary>
        /// Uploads the edited stream as a new photo into the same album, parsed from the old
        /// entry's SelfUri and posted under Credential_UserID with the current service's
        /// credentials. It then points the image at the new entry, re-applies the metadata edits to
        /// it, and deletes the old entry on a thread-pool thread. A failed delete is only logged,
        /// so both photos can remain.
        /// </summary>
        public override void SaveChanges2RemoteFileWRecompress(Container container, Image image, Stream fileStream, string contentType, string fileName, MetadataEditViewModel metadataEditVM)
        {
            PicasaContainer picCnt = container as PicasaContainer;
            if (picCnt == null) return;
            PicasaImage picImg = image as PicasaImage;
            if (picImg == null) return;

            string owner = GetPathSegmentAfter(picImg.GetPicasaFileEntry().SelfUri.Content, "data/entry/base/user");
            if (owner == null) return;
            string albumId = GetPathSegmentAfter(picImg.GetPicasaFileEntry().SelfUri.Content, "albumid");

            Uri postUri = new Uri(PicasaQuery.CreatePicasaUri(Credential_UserID, albumId));
            var cmd = new PicasaRequest(this.requestSettings);
            var service = cmd.Service;
            service.Credentials = GetPicasaService().Credentials;
            PicasaEntry newEntry = (PicasaEntry)service.Insert(postUri, fileStream, contentType, fileName);

            // Kept before InitializePicasaEntry replaces the image's entry, so the background
            // delete removes the right photo.
            PicasaEntry oldEntry = picImg.GetPicasaFileEntry();
            picImg.InitializePicasaEntry(newEntry);
            SaveChangedMetadataNoStream(picImg, metadataEditVM);

            ThreadStart deleteOldEntry = delegate ()
            {
                try
                {
                    oldEntry.Delete();
                }
                catch (Exception exc)
                {
                    Debug.WriteLine("PicasaDS.SaveChanges2RemoteFileWRecompress: old entry not deleted: " + exc.Message);
                }
            };
            deleteOldEntry.BeginInvoke(null, null);
        }

        /// <summary>
        /// Uploads into the album named in the container's SelfUri, or into the "default" album for
        /// the restricted root. The post URI is built from Credential_UserID and albumId, the MIME
        /// type comes from the file name, and the result is null when the title is not a supported
        /// image.
        /// </summary>
        private Image CreateEntryFromBinaryStreamWithAppendingDefaultMetadata(Container container, Stream stream, string fileName)
        {
            PicasaContainer cont = container as PicasaContainer;
            if (cont == null) return null;

            string owner = null;
            string albumId = null;
            if (cont.GetIsRestricted())
            {
                albumId = "default";
                owner = AlbumOwnerUserId;
            }
            else
            {
                owner = GetPathSegmentAfter(cont.GetPicasaEntry().SelfUri.Content, "data/entry/base/user");
                albumId = GetPathSegmentAfter(cont.GetPicasaEntry().SelfUri.Content, "albumid");
            }
            Uri postUri = new Uri(PicasaQuery.CreatePicasaUri(Credential_UserID, albumId));
            var cmd = new PicasaRequest(this.requestSettings);
            string mime = FileFormatManager.GetMIME(fileName);
            var service = cmd.Service;
            service.Credentials = GetPicasaService().Credentials;
            PicasaEntry entry = (PicasaEntry)service.Insert(postUri, stream, mime, fileName);
            return CreateImageFromEntry(entry, false, cont);
        }

        /// <summary>
        /// Matches the prefix, one segment and a slash, then returns the text after the first '/'
        /// of the match: for ".../albumid/123/photoid/9" and prefix "albumid" the match
        /// "albumid/123/" trims to "albumid/123", giving "123".
        /// </summary>
        private string GetPathSegmentAfter(string selfURI, string prefix)
        {
            string urlPattern = string.Format(@"{0}/[^/]*/", prefix);

            Regex urlRx = new Regex(urlPattern);
            Match match = urlRx.Match(selfURI);
            if (match != null)
            {
                string trimmed = match.Value.Trim('/');
                int index = trimmed.IndexOf('/');
                return trimmed.Substring(index + 1);
            }
            else return null;
        }

        /// <summary>
        /// Photos here are never files on the local file system.
        /// </summary>
        public override Image GetSingleImageFromFS(FileInfo fi, Container container2HoldImg, bool includeHidden, bool includeNonImages)
        {
            throw new NotSupportedException();
        }

        public override string GetGUIDString()
        {
            return "94EBE2A9-C9D7-48F4-87EE-AC5A04B3FB7C";
        }

        // A remote photo cannot be written through a stream; edited files go through
        // SaveChanges2RemoteFileWRecompress.
        public override Stream GetImageBinaryStream4W(Image image)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads from the current full-size URL, so after SwitchToFullsize it fetches the original.
        /// Errors are recorded on the image and null is returned rather than thrown.
        /// </summary>
        public override Stream GetImageBinaryStream(Image image, IProgressable iProgress)
        {
            PicasaImage picImg = image as PicasaImage;
            if (picImg == null) return null;
            try
            {
                return base.GetNetworkBinaryStream(picImg.GetFullSizeUrl(), image.FileModifiedDate, iProgress);
            }
            catch (Exception exc)
            {
                image.AddErrorInfo(new Error { Exception = exc, ErrorSeverity = ErrorSeverity.ERROR });
                return null;
            }
        }

        /// <summary>
        /// Builds metadata from the listing entry alone. Each field sits in its own try/catch, so a
        /// missing EXIF element leaves only that field at its default. Width, height and byte
        /// length come from the photo's own values when originals are downloaded, otherwise from
        /// the served content's attributes.
        /// </summary>
        private ExifMetadataBridge CreateMetadataBridgeBasic(PicasaEntry basePhoto)
        {
            PhotoAccessor photoEntry = new PhotoAccessor(basePhoto);
            ExifMetadataBridge metadata = new ExifMetadataBridge();

            try
            {
                string buff = string.Empty;
                foreach (AtomPerson item in basePhoto.Authors)
                {
                    buff += item.ToString() + ",";
                }
                // Each author is followed by a comma, so trimming the final one gives "a,b" for
                // two authors and an empty string for none.
                buff = buff.TrimEnd(commaDelimiterChars);
                metadata.Authors = buff;
            }
            catch (Exception)
            {
            }

            try {
                {
                    metadata.CameraModel = basePhoto.Exif.Model.Value;
                }
            } catch (Exception)
            {
            }

            try {
                {

                    metadata.Comment = basePhoto.Summary.Text;
                }
            }
            catch (Exception)
            {
            }

            try {
                {

                    // The EXIF time is taken as milliseconds from the start of 1970; a value of
                    // 86,400,000 lands exactly one day after that base.
                    DateTime d = new DateTime(1970, 1, 1);
                    DateTime dd = d.AddMilliseconds((double)basePhoto.Exif.Time.FloatValue);

                    metadata.DateImageTaken = dd;
                }
            }
            catch (Exception)
            {
            }

            try {
                {


                    metadata.EquipmentManufacturer = basePhoto.Exif.Make.Value;
                }
            }
            catch (Exception)
            {
            }

            try {
                {

                    metadata.ExposureTime = Convert.ToDecimal(basePhoto.Exif.Exposure.FloatValue);
                }
            }
            catch (Exception)
            {
            }

            try {
                {

                    // docs wrong: Returns: "true" if flash is on, "false" otherwise
                    metadata.FlashMode = basePhoto.Exif.Flash.BooleanValue ? Melralor.Public.FileDomain.FlashMode.FlashFired : FlashMode.FlashDidNotFire;
                }
            }
            catch (Exception)
            {
            }

            try {
                {

                    metadata.FocalLength = Convert.ToDecimal(basePhoto.Exif.FocalLength.FloatValue);
                }
            }
            catch (Exception)
            {
            }

            try {
                {

                    if (this.DownloadOriginalsByDefault)
                        metadata.Height = ((uint)photoEntry.Height); // width is that thumb is max width on client - height real
                    else
                        metadata.Height = (uint)Convert.ToInt32(basePhoto.Media.Content.Attributes["height"]);
                }
            }
            catch (Exception)
            {
            }

            try {
                {

                    if (this.DownloadOriginalsByDefault)
                        metadata.imageBinaryLenght = (int)photoEntry.Size; // this has nothing to do with size if image-the photos is uploded to some sync site - this tells the size of file uploaded
                    else
                        metadata.imageBinaryLenght = Convert.ToInt32(basePhoto.Media.Content.Attributes["fileSize"]); // this has nothing to do with size if image-the photos is uploded to some sync site - this tells the size of file uploaded
                }
            }
            catch (Exception)
            {
            }

            try {
                {

                    metadata.IsoSpeed = ((UInt16)basePhoto.Exif.ISO.IntegerValue);
                }
            }
            catch (Exception)
            {
            }

            try {
                {

                    metadata.Keywords = basePhoto.Media.Keywords.Value;
                }
            }
            catch (Exception)
            {
            }

            try {
                {

                    metadata.LensAperture = Convert.ToDecimal(basePhoto.Exif.FStop.FloatValue);
                }
            }
            catch (Exception)
            {
            }

            try {
                {

                    // Holds the same 0/90/180/270 value that RotateImage writes, narrowed to
                    // Int16.
                    metadata.Orientation = ((Int16)photoEntry.Rotation);
                }
            }
            catch (Exception)
            {
            }

            try {
                { 
                    // asa size parameters

                    if (this.DownloadOriginalsByDefault)
                        metadata.Width = ((uint)photoEntry.Width); // width is that thumb is max width on client - height real
                    else
                        metadata.Width = (uint)Convert.ToInt32(basePhoto.Media.Content.Attributes["width"]);
                }
            } catch (Exception)
            {
            }
            return metadata;
        }

        /// <summary>
        /// Returns the metadata built at listing or refresh time, without any network call.
        /// </summary>
        public override ExifMetadataBridge ReadMetadataNoStream(Image image)
        {
            PicasaImage picImg = image as PicasaImage;
            if (picImg == null) return null;
            return picImg.GetMetadata();
        }

        /// <summary>
        /// Merges comment and keywords with the server values according to each edit mode (keywords
        /// with duplicate detection), updates the entry, and refreshes the image from the returned
        /// entry.
        /// </summary>
        public override void SaveChangedMetadataNoStream(Image image, MetadataEditViewModel metadataEditVM)
        {
            PicasaImage picImg = image as PicasaImage;
            if (picImg == null) return;

            PicasaEntry entry = picImg.GetPicasaFileEntry();
            entry.Summary.Text = NewAutorsDescriptiveString(entry.Summary.Text, metadataEditVM.Comment, metadataEditVM.CommentEditMode);
            entry.Media.Keywords.Value = NewAutorsDescriptiveString(entry.Media.Keywords.Value, metadataEditVM.Keywords, metadataEditVM.KeywordsEditMode, true);
            PicasaEntry updated = (PicasaEntry)entry.Update();
            UpdatePicasaImageFromEntry(picImg, updated);
        }

        /// <summary>
        /// Null inputs count as empty. APPEND with an empty server value returns the user text.
        /// Otherwise it joins with a comma: "a," plus "b" gives "a,b". With detectExixting, only
        /// user keywords the comparer does not find in the server list are appended, e.g. server
        /// "sea, sun" and user "sun;beach" give "sea, sun,beach". OVERWRITE returns the user text
        /// even when that is empty, SET_IF_UNSPECIFIED fills only an empty server value, and an
        /// unknown mode throws.
        /// </summary>
        private string NewAutorsDescriptiveString(string orgCommentOnServer, string userComment, MetadataEditMode userEditMode, bool detectExixting = false)
        {
            if (orgCommentOnServer == null) orgCommentOnServer = string.Empty;
            if (userComment == null) userComment = string.Empty;

            if (userEditMode == MetadataEditMode.APPEND)
            {
                if (string.IsNullOrEmpty(orgCommentOnServer)) return userComment;
                else
                {
                    if (detectExixting)
                    {
                        ReadOnlyCollection<string> srcColl = ConvertCommaSepStr2StrCol(userComment, new char[] { ',', ';' }, true);
                        ReadOnlyCollection<string> existing = ConvertCommaSepStr2StrCol(orgCommentOnServer, new char[] { ',', ';' }, true);
                        string newOne = string.Empty;
                        foreach (string keyword in srcColl)
                        {
                            if (!existing.Contains(keyword, new global::CaseInsensitiveComparer()))
                            {
                                newOne += ',' + keyword;
                            }
                        }
                        // ReSharper disable once JoinDeclarationAndInitializer
                        string result;
                        result = orgCommentOnServer.TrimEnd(commaDelimiterChars) + newOne;
                        return result;
                    }
                    else
                    {
                        return orgCommentOnServer.TrimEnd(commaDelimiterChars) + ',' + userComment.TrimEnd(commaDelimiterChars);
                    }
                }
            }
            else if (userEditMode == MetadataEditMode.OVERWRITE)
            {
                // Overwrite replaces the server text with the user's text.
                return userComment;
            }
            else if (userEditMode == MetadataEditMode.SET_IF_UNSPECIFIED)
            {
                if (string.IsNullOrEmpty(orgCommentOnServer)) return userComment;
                else return orgCommentOnServer;
            }
            else if (userEditMode == MetadataEditMode.LEAVE_INTACT)
            {
                return orgCommentOnServer;
            }
            else
            {
                throw new ApplicationException("Newer EditMode was introduced and is not supported " + userEditMode + ".");
            }
        }

        /// <summary>
        /// Splits on the given separators, dropping empty pieces before trimming: " , a" gives ["
        /// ", " a"], which trims to ["", "a"]. Null gives an empty collection.
        /// </summary>
        private ReadOnlyCollection<string> ConvertCommaSepStr2StrCol(string str, char[] sepChars, bool trimm)
        {
            if (str == null) return new ReadOnlyCollection<string>(new string[0].ToList<string>());
            string[] splitArr = str.Split(sepChars, StringSplitOptions.RemoveEmptyEntries);
            if (trimm)
            {
                List<string> trimmlist = new List<string>(splitArr.Length);
                foreach (string trimmered in splitArr)
                {
                    trimmlist.Add(trimmered.Trim());
                }
                return new ReadOnlyCollection<string>(trimmlist);
            }
            else
            {
                return new ReadOnlyCollection<string>(splitArr.ToList());
            }
        }

        /// <summary>
        /// Fetches the thumbnail URL without progress reporting; errors are stored on the image and
        /// null is returned.
        /// </summary>
        public override Stream GetThumbnailBinaryStream(Image image)
        {
            PicasaImage picImg = image as PicasaImage;
            if (picImg == null) return null;
            try
            {
                return base.GetNetworkBinaryStream(picImg.GetThumbnailUrl(), picImg.FileModifiedDate, null);
            }
            catch (Exception exc)
            {
                image.AddErrorInfo(new Error { Exception = exc, ErrorSeverity = ErrorSeverity.ERROR });
                return null;
            }
        }

        protected override Assembly GetExecutingAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }

        public override string HumanReadableName => "Picasa";

        public override string HumanReadableShortDescr => global::PicasaDataSource.Properties.Resources.PicasaDataSource_PicasaDSShortDescr;

        /// <summary>
        /// Returns a new setup GUI on every call.
        /// </summary>
        public override Melralor.Public.Common.IPluginDefinitionGUI GetPluginSetupGUI()
        {
            return new PicasaDataSourceGUI();
        }

        protected override string GetEmbeddedResourcePictogramPath()
        {
            // This must equal the manifest name of the embedded logo, which is formed from the
            // default namespace and the folder path.
            return "PicasaDataSource.Resources.Picassa_Vector-Logo.png";
        }

        public override IList<String> GetAcceptedPasteExtensions()
        {
            return FileFormatManager.AllBuiltInSupportedExtWLD();
        }


        /// <summary>
        /// Assures that all database writing dirs are here!
        /// </summary>
        public static void AssureRequiredDirs()
        {
            string dbPath = Melralor.Public.Common.CommonDefs.COMMON_CONTAINER_DB_STORE_LOCATION + "\\PicasaDataSource";
            bool exists = System.IO.Directory.Exists(dbPath);

            if (!exists)
            {
                System.IO.Directory.CreateDirectory(dbPath);
            }

            string settingsPath = Melralor.Public.Common.CommonDefs.COMMON_CONTAINER_SETTINGS_STORE_LOCATION + "\\PicasaDataSource";
            exists = System.IO.Directory.Exists(settingsPath);

            if (!exists)
            {
                System.IO.Directory.CreateDirectory(settingsPath);
            }
        }

        /// <summary>
        /// The validators run in order and short-circuit, so errorMessage holds the first failure's
        /// text. Each validator clears errorMessage itself, and a check for another mode passes.
        /// </summary>
        public override bool IsInputValid(out string errorMessage)
        {
            errorMessage = null;


            if (!ValidateURLModeParams(out errorMessage) ||
                !ValidateItemCount(out errorMessage) ||
                !ValidateSearchModeParams(out errorMessage) ||
                !ValidateUserOnlyModeParams(out errorMessage) ||
                !IsValid_UploadLongerDimResPx(out errorMessage) ||
                !IsValid_JpegCompressionLevel(out errorMessage))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Applies only in URL mode: SourceURI must be non-empty and, once lowercased and trimmed,
        /// begin with one of the two Picasa prefixes, so an upper-case scheme is accepted.
        /// </summary>
        private bool ValidateURLModeParams(out string errorMessage)
        {
            errorMessage = null;
            if (this.PicasaAccessMode == PicasaAccessMode.URL)
            {
                if (string.IsNullOrEmpty(this.SourceURI))
                {
                    errorMessage = global::PicasaDataSource.Properties.Resources.PicasaDataSource_URLMustBeSpecified;
                    return false;
                }
                string srcURI = this.SourceURI.ToLower().Trim();
                if (!(srcURI.StartsWith("https://picasaweb.google.com/s/") || srcURI.StartsWith("https://picasaweb.google.com/")))
                {
                    errorMessage = global::PicasaDataSource.Properties.Resources.PicasaDataSource_URLMustStartWith + "\n https://picasaweb.google.com/xxxxxxxxxxxxxxxxx/yyyyyy";
                    return false;
                }
            }
            return true;
        }

        private bool ValidateSearchModeParams(out string errorMessage)
        {
            errorMessage = null;
            if (this.PicasaAccessMode == PicasaAccessMode.COMMUNITY_SEARCH)
            {
                if (string.IsNullOrEmpty(this.CommunitySearchQueryString))
                {
                    errorMessage = global::PicasaDataSource.Properties.Resources.PicasaDataSource_SearchStrMustBeSpec;
                    return false;
                }
            }
            return true;
        }

        private bool ValidateUserOnlyModeParams(out string errorMessage)
        {
            errorMessage = null;
            if (this.PicasaAccessMode == PicasaAccessMode.USER_NAME)
            {
                if (string.IsNullOrEmpty(this.AlbumOwnerUserId))
                {
                    errorMessage = global::PicasaDataSource.Properties.Resources.PicasaDataSource_UserNameMustBeSpec;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// In COMMUNITY_SEARCH mode the count must lie between 1 and 500 inclusive, so 0 and 501
        /// are rejected; other modes accept any value.
        /// </summary>
        private bool ValidateItemCount(out string errorMessage)
        {
            errorMessage = null;
            if (this.PicasaAccessMode == PicasaAccessMode.COMMUNITY_SEARCH)
            {
                if (!(QueryItems2Retrieve >= 1 && QueryItems2Retrieve <= 500))
                {
                    errorMessage = string.Format(global::PicasaDataSource.Properties.Resources.PicasaDataSource_ItemCountMustFallWithin, 500);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// This property will reqturn all definitions of property validation from one place.
        /// </summary>
        public string Error => null; // Unused property cannot be removed: https://msdn.microsoft.com/en-us/library/system.componentmodel.idataerrorinfo.error.aspx

        /// <summary>
        /// Maps each validated property to its validator and returns its message, or null when
        /// valid. An unlisted property name throws ArgumentException, so only these six names may
        /// be bound with data-error validation.
        /// </summary>
        public string this[string property]
        {
            get
            {
                string ret = null;
                switch (property)
                {
                    case nameof(SourceURI):
                        ValidateURLModeParams(out ret); break;
                    case nameof(CommunitySearchQueryString):
                        ValidateSearchModeParams(out ret); break;
                    case nameof(AlbumOwnerUserId):
                        ValidateUserOnlyModeParams(out ret); break;
                    case nameof(QueryItems2Retrieve):
                        ValidateItemCount(out ret); break;
                    case nameof(JpegCompressionLevel):
                        IsValid_JpegCompressionLevel(out ret); break;
                    case nameof(UploadLongerDimResPx):
                        IsValid_UploadLongerDimResPx(out ret); break;
                    default: throw new ArgumentException("Unknown property " + property);
                }
                return ret;
            }
        }
    }
}
