/*
 * Connects the program's container-and-image browsing framework to the Facebook Graph API, mapping
 * a user, their friends and their albums to containers and their photos to images. Every remote
 * call goes through one lazily created FacebookClient. The first call that needs it shows a login
 * dialog on the WPF dispatcher thread, and a failed login blocks new attempts for about five
 * seconds. Containers form a typed tree: the root user folder holds a friends hub and the user's
 * albums, the hub holds one user folder per friend, and albums hold photos. Reads fetch Graph
 * JSON, pasting posts new albums and photos, and moving, deleting, rotating and editing throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using FacebookDataSource;
using Melralor.Public.Common;
using Melralor.Public.ContainerDomain;
using Melralor.Public.DataSource;
using Melralor.Public.FileDomain;
using Melralor.Public.FileDomain.FileFormat;
using Melralor.Public.FileDomain.Metadata;
using System.Reflection;
using RDSBase;
using FacebookDataSource.Properties;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using Facebook;


namespace FacebookDataSource
{
/// <summary>
/// Data source whose containers are FacebookContainer objects. Their container type, root path and
/// folder name choose which Graph path is queried. IDataErrorInfo exposes validation text for the
/// two upload settings.
/// </summary>
public class FacebookDS : RemoteDataSourceBase, System.ComponentModel.IDataErrorInfo
{
#region Private
/// <summary>
/// Subfolder name appended to the base repository and settings paths, and created by
/// AssureRequiredDirs.
/// </summary>
public const string SPECIFIC_FOLDER_NAME = "Facebook";
/// <summary>
/// Permission scopes passed to the login dialog, so the access token it returns can read the user's
/// and friends' photos and tags.
/// </summary>
private string[] FacebookPermissions = new string[] { "user_about_me" , "user_photos" , "friends_photos" , "user_photo_video_tags" , "friends_photo_video_tags" };
/// <summary>
/// Cached fields filled by LoadRootUserInfo from the "/me" call. A null value makes the lazy
/// getters below call the Graph API again.
/// </summary>
private string _rootUserName = null;
private string _rootUserId = null;
private string _rootGalleriesId = null;
/// <summary>
/// Root container built once by GetCachedRootContainer and reused as the target for pasted albums.
/// </summary>
private FacebookContainer _rootContainer;
/// <summary>
/// Client created only after a successful login; stays null while the user is not logged in.
/// </summary>
private FacebookClient _fb;
/// <summary>
/// Starts true so the first request may show the login dialog; GetFacebookClient clears it after a
/// failed login.
/// </summary>
private bool _areFBAuthorized = true;
private FacebookOAuthResult _oauthResult;
/// <summary>
/// Backing field for SourceURI; the setter raises a change notification only when the value
/// differs.
/// </summary>
private string _sourceURI = "https://www.facebook.com";
private bool _isSubFolderLazy = true;
/// <summary>
/// Embedded pictogram resource name; the form without extension also serves as the root's fallback
/// location when the user link is unknown.
/// </summary>
private const string ICON_NAME_WO_EXT = "FacebookDataSource.Pictogram";
private const string ICON_NAME_W_EXT = "FacebookDataSource.Pictogram.png";
/// <summary>
/// Appended to the root user's root path to give the friends hub a distinct root path of its own.
/// </summary>
private const string SUBFOLDER_FRIENDS_SUFIX = "_friends";
#endregion Private

#region Constructor
/// <summary>
/// Sets the defaults this source starts with: originals are downloaded by default, JPEG quality is
/// 70, and uploads are sized to 2048 px on the longer side.
/// </summary>
public FacebookDS()
  :base()
{
  // The setter of RememberMe ignores the value, so this assignment has no effect and the property
  // stays true.
  this.RememberMe   = true;
  this.DownloadOriginalsByDefault = true;
  this.JpegCompressionLevel = 70;
  this.UploadLongerDimResPx = 2048;
}
#endregion Constructor

#region Public

/// <summary>
/// Exposes the stored OAuth result. GetFacebookClient keeps its result in a local variable, so
/// nothing shown here writes this field except SetFacebookUserOAuthResult.
/// </summary>
public FacebookOAuthResult FacebookOAuthResult
{
  get
  {
    return _oauthResult;
  }
}

private void SetFacebookUserOAuthResult(FacebookOAuthResult oauthResult)
{
  _oauthResult = oauthResult;
}

/// <summary>
/// Loads the logged-in user's id on first read. If the client cannot be created the id stays null,
/// and the next read tries again.
/// </summary>
public String FacebookRootUserId
{
  get
  {
    if (_rootUserId == null) LoadRootUserInfo();
    return _rootUserId;
  }
}

/// <summary>
/// Always true, which sends GetFacebookClient down the branch that centres the login dialog on its
/// parent.
/// </summary>
public Boolean RememberMe
{
  get
  {
    return true;
  }
  set
  {
  }
}

/// <summary>
/// Returns the user's profile link, which GetRootContainerShallow uses as the root container's
/// absolute location.
/// </summary>
private String GetRootGalleriesId()
{
  if (_rootGalleriesId == null) LoadRootUserInfo();
  return _rootGalleriesId;
}

private string GetRootUserName()
{
  if (_rootUserName == null) LoadRootUserInfo();
  return _rootUserName;
}

/// <summary>
/// Lists the container's direct subcontainers, which may call the Graph API, and returns the first
/// whose display name matches by AreSimilar. Returns null for non-Facebook containers or when
/// nothing matches.
/// </summary>
public override Container GetSubContainerShallow(Container cnt, String subContainerName)
{
  FacebookContainer fbCnt = cnt as FacebookContainer;
  if (fbCnt == null)    return null;
  IList<Container> subCnts = this.GetSubContainers(cnt, false);
  foreach (Container loopCnt in subCnts)
  {
    if (AreSimilar(loopCnt.DisplayName, subContainerName))    return loopCnt;
  }
  return null;
}


/// <summary>
/// Adds nothing beyond what the base class stores.
/// </summary>
protected override void GetPropertyNames2Store(List<String> namesCollection)
{
  base.GetPropertyNames2Store(namesCollection);
}

/// <summary>
/// Reads "/me" and caches its id, link and name. Returns early without touching the cache when no
/// client is available, so each getter may retry later.
/// </summary>
private void LoadRootUserInfo()
{
  FacebookClient fb = GetFacebookClient();
  if (fb == null) return;
  IDictionary<string, object> me = (IDictionary<string, object>) fb.Get("/me");
  String loggedInId = me[ "id" ] as string;
  String loggedInLink = me[ "link" ] as string;
  String loggedInUserName = me[ "name" ] as string;
  _rootUserId = loggedInId;
  _rootGalleriesId = loggedInLink;
  _rootUserName = loggedInUserName;
}

/// <summary>
/// Builds the root container only on first use. Later calls return the same instance even if the
/// user info changes afterwards.
/// </summary>
private FacebookContainer GetCachedRootContainer()
{
    if (_rootContainer == null) _rootContainer = this.GetRootContainerShallow() as FacebookContainer;
  return _rootContainer;
}

// lazy loader
private FacebookClient GetFacebookClient()
{
  // UI methods must run on the Windows Presentation Foundation (WPF) dispatcher thread
  if (_fb == null && _areFBAuthorized)
  {
    // Dispatcher.Invoke runs the delegate synchronously on the UI thread, so a background caller
    // blocks until the dialog closes and then sees the updated _fb.
    Dispatcher PresentationDispatcher = System.Windows.Application.Current.Dispatcher;
    PresentationDispatcher.Invoke((ThreadStart) delegate()
    {
      FacebookOAuthResult oAuthResult;
      if (this.RememberMe)
      {
        // Modal login; ShowDialog returns only after the user finishes or cancels, and the
        // dialog's result is read straight after.
        FacebookLoginDialog fbLoginDialog = new FacebookLoginDialog(ICON_NAME_W_EXT /*icon*/, FacebookPermissions);
        fbLoginDialog.StartPosition = FormStartPosition.CenterParent;
        fbLoginDialog.ShowDialog();
        oAuthResult = fbLoginDialog.FacebookOAuthResult;
      }
      else
      {
        // Same dialog with the extra third argument; reached only when RememberMe is false.
        FacebookLoginDialog fbLoginDialog = new FacebookLoginDialog(ICON_NAME_W_EXT /*icon*/, FacebookPermissions, true);
        fbLoginDialog.ShowDialog();
        oAuthResult = fbLoginDialog.FacebookOAuthResult;
      }
                                            
      // Only a successful result with its access token creates the client. A cancelled or failed
      // login leaves _fb null, so callers get null back.
      if (oAuthResult != null && oAuthResult.IsSuccess) _fb = new FacebookClient(oAuthResult.AccessToken);
      else
      {
        // Default error text. It is replaced by the result's own description, and a message box is
        // shown, only when the dialog produced a result; a null result shows nothing.
        String FBErrorDescr = Properties.Resources.CannotAuthenticateAgainstFB;
        if (oAuthResult != null)
        {
          FBErrorDescr = oAuthResult.ErrorDescription;
          System.Windows.MessageBox.Show( FBErrorDescr );
        }
        // While this flag is false, every GetFacebookClient call returns null at once without a dialog. A
        // background thread sets it back after 5000 ms, so the next folder or file request offers
        // the login again instead of repeatedly popping dialogs.
        _areFBAuthorized = false;
        // after some time, set auth to true so that user have possibility to retry 
        ThreadStart delayTask = () => { Thread.Sleep( 5000 );  _areFBAuthorized = true; };
        // Background thread, so the pending five-second reset does not keep the process alive at
        // shutdown.
        Thread t = new Thread(delayTask);
        t.IsBackground = true;
        t.Start();
      }
    } );
  }
  // Null when the login failed or when a recent failure still blocks retries; every caller checks
  // for null and returns an empty or null result.
  return _fb;
}
#endregion Public

#region Public interface behavior specification

#region Duplicate
/// <summary>
/// False, so the gallery-owner root folder feature is not offered for this source.
/// </summary>
public override Boolean SupportsGalleryOwnerRootFolder
{
  get
  {
    return false;
  }
}

/// <summary>
/// Clones this source as a new, non-default and unselected instance with a fresh GUID and its
/// SourceURI cleared; the owner argument is not used.
/// </summary>
public override IDataSource CloneForGalleryOwnerRootFolder(String objOwnedByUser)
{
  FacebookDS newInstance = this.Clone() as FacebookDS;
  newInstance.IsStartupDefault = false;
  newInstance.IsSelectedAsCurrentItem = false;
  newInstance.InstanceGuid = Guid.NewGuid();
  newInstance.SourceURI = null;
  return newInstance;
}

/// <summary>
/// Same as the owner-folder clone but keeps SourceURI; the newURI argument is not applied.
/// </summary>
public override IDataSource Clone(string newURI)
{
  FacebookDS newInstance = this.Clone() as FacebookDS;
  newInstance.IsStartupDefault = false;
  newInstance.IsSelectedAsCurrentItem = false;
  newInstance.InstanceGuid = Guid.NewGuid();
  return newInstance;
}
#endregion Duplicate

/// <summary>
/// Builds the root user folder from the cached user info. When not connected, resource texts stand
/// in for the name and id, and the pictogram name stands in for the location.
/// </summary>
public override Container GetRootContainerShallow()
{
  String absLocForRoot = this.GetRootGalleriesId();
  if (absLocForRoot == null) absLocForRoot = ICON_NAME_WO_EXT;
  // Writing these placeholders makes _rootUserName and _rootUserId non-null, so the lazy getters
  // will not call LoadRootUserInfo again for them on this instance.
  if (_rootUserName == null) _rootUserName = Properties.Resources.Galleries;
  if (_rootUserId == null) _rootUserId = Properties.Resources.FailedToConnect;

  FacebookContainer newRoot = new FacebookContainer( _rootUserName, String.Empty);
  newRoot.AbsoluteLocation = absLocForRoot;
  newRoot.iDataSource = this;
  // The folder name holds the user id. GetSubContainers builds "/{id}/albums" from it and compares
  // it with FacebookRootUserId to decide whether to add the friends hub.
  newRoot.SetFolderName( _rootUserId );
  newRoot.SetContainerType(FacebookCntTypeEnum.UserFolder);
  // Marking the root as synced is how other methods recognise it. CanAppendVirtualSubcontainer
  // refuses virtual children for it, and pasting into it posts photos to "me" and reports a
  // message.
  newRoot.SetSynced(true);

  return newRoot;
}

// Unsupported in Facebook
public override IList<Container> GetPhysicalSubContainersRecursive(Container container)
{
  // Recursive listing would mean walking every friend's albums, so this source refuses it.
  throw new NotSupportedException();
}

public override void MoveContainer(Container container, String newAbsoluteContainerPath, String newContainerName)
{
  throw new NotSupportedException(Properties.Resources.RenameMoveNotSup + " " + FacebookDataSource.Properties.Resources.UseWebinterface);
}

// Unsupported in Facebook
public override void MoveFile(Image image, String newAbsoluteFilePath, String newFileName)
{
  throw new NotSupportedException( Properties.Resources.RenameMoveNotSup + " " + FacebookDataSource.Properties.Resources.UseWebinterface);
}


/// <summary>
/// Dispatches on container type. A user folder yields an optional friends hub plus its albums, the
/// friends hub yields one user folder per friend, and any other type yields only virtual containers
/// when they are requested.
/// </summary>
public override IList<Container> GetSubContainers(Container container, Boolean includeVirtualContainers)
{
  FacebookContainer fbContainer = container as FacebookContainer;
  // Returns null rather than an empty list for non-Facebook containers, so callers that enumerate
  // the result must handle null.
  if (fbContainer == null) return null; // silent nothing to waste user time with dialog boxes
  List<Container> subContainers = new List<Container>();
  // special case for root folder
  if (fbContainer.GetContainerType() == FacebookCntTypeEnum.UserFolder)
  {
    FacebookClient fbClient = GetFacebookClient();
    // Returns the empty list, without albums or friends hub, when the user is not logged in.
    if (fbClient == null) return subContainers;
    String rootAlbumsUserName = fbContainer.GetFolderName();
    #region Friends
    // Only the logged-in user's own folder gets a friends hub, so friends' folders never nest
    // further friend lists. Reading FacebookRootUserId may trigger the "/me" call.
    if (fbContainer.GetFolderName() == this.FacebookRootUserId)  // return only for root user
    {
    String friendsAbsoluteLoc = String.Format( "/{0}/friends", rootAlbumsUserName );
    FacebookContainer friends = new FacebookContainer( Properties.Resources.FacebookFriends, container.HierarchyFullPathHashed );
    friends.AbsoluteLocation = friendsAbsoluteLoc;
    friends.iDataSource = this;
    friends.SetSynced(false);
    friends.SetContainerType(FacebookCntTypeEnum.FriendsHub);
    // Example: a root path "123" gives "123_friends" for the hub; its folder name stays the
    // owner's id so the hub can query "/123/friends".
    friends.SetRootPath(fbContainer.GetRootPath() + SUBFOLDER_FRIENDS_SUFIX);
    friends.SetFolderName(rootAlbumsUserName);
    subContainers.Add(friends);
    }
    #endregion Friends
    #region Albums
    try
    { 
    // Each album entry becomes a gallery whose root path is the album id. GetContainerFiles later
    // queries "/{albumId}/photos" with it, and the folder name records the album owner.
    IDictionary<string, object> albumsIDict = (IDictionary<string, object>)fbClient.Get(String.Format( "/{0}/albums" , rootAlbumsUserName));
    foreach (object containerObj in (List<object>) albumsIDict[ "data" ])
    {
      // A malformed album entry is skipped on its own; the outer catch ends the listing on a
      // request failure and returns the albums gathered so far.
      try
      {
      // parse a container from search
      IDictionary<string, object> containerValues = containerObj as IDictionary<string, object>;
      
      String uniqueId = containerValues["id"] as string;
      String hrName = containerValues["name"] as string;
      String containerAbsoluteLoc = containerValues["link"] as String;
      
      FacebookContainer newContainer = new FacebookContainer(hrName, container.HierarchyFullPathHashed);
      newContainer.AbsoluteLocation = containerAbsoluteLoc;
      newContainer.iDataSource = this;
      newContainer.SetSynced(false);
      newContainer.SetContainerType(FacebookCntTypeEnum.Gallery);
      newContainer.SetRootPath(uniqueId);
      newContainer.SetFolderName(rootAlbumsUserName);
      // An empty list is set up front, which marks the album as having no subcontainers.
      newContainer.SubContainers = new List<Container>();
      subContainers.Add(newContainer);
      }
      catch( Exception )
      {
      }
    }
    } catch (Exception) {} // test if we can continue
    #endregion Albums
    return subContainers;
  }
  else if (fbContainer.GetContainerType() == FacebookCntTypeEnum.FriendsHub)
  {
    FacebookClient fbClient = GetFacebookClient();
    if (fbClient == null) return subContainers;
    String ownerOfAlbum = fbContainer.GetFolderName();
    try
    {
    // The query asks for the user's friends with their albums. Each friend becomes a user folder
    // whose folder name is the friend's id, so listing it requests that friend's albums.
    IDictionary<string, object> usersIDict = (IDictionary<string, object>)fbClient.Get(String.Format("/{0}/friends?with=albums", ownerOfAlbum));
    foreach (object containerObj in (List<object>)usersIDict[ "data" ])
    {
      try
      {
        IDictionary<string, object> containerValues = containerObj as IDictionary<string, object>;
        String userId = containerValues["id"] as string;
        String userName = containerValues["name"] as string;
      
        String friendAbsoluteAlbumLoc = String.Format("/{0}/albums", userId);
        FacebookContainer newContainer = new FacebookContainer(userName, container.HierarchyFullPathHashed);
        newContainer.AbsoluteLocation = friendAbsoluteAlbumLoc;
        newContainer.iDataSource = this;
        newContainer.SetSynced(false);
        newContainer.SetContainerType(FacebookCntTypeEnum.UserFolder);
        newContainer.SetRootPath(userId);
        newContainer.SetFolderName(userId);
        subContainers.Add(newContainer);
      }
      catch (Exception) {}
    }
    } catch (Exception) {}
    return subContainers;
  }
  //virtual subcontainers
  if (includeVirtualContainers)
  {
    // Reached only for galleries and other non-user, non-hub types; user folders and the friends
    // hub return earlier without virtual containers.
    base.AppendVirtualContainersToList(container, subContainers);
  }
  return subContainers;
}

/// <summary>
/// Virtual subcontainers are allowed only inside albums and non-Facebook containers. Never under
/// the synced root, the friends hub or a user folder, because those mirror Graph listings.
/// </summary>
public override System.Boolean CanAppendVirtualSubcontainer(Container container)
{
  FacebookContainer fbContainer = container as FacebookContainer;
  if( fbContainer == null ) return true;
  if (fbContainer.IsSynced() || fbContainer.GetContainerType() == FacebookCntTypeEnum.FriendsHub || fbContainer.GetContainerType() == FacebookCntTypeEnum.UserFolder)
  {
    return false;
  }
  else if (fbContainer.GetContainerType() == FacebookCntTypeEnum.Gallery)
  {
    return true;
  }
  else
  {
    return true;
  }
}

/// <summary>
/// Wraps a generic virtual container as an unsynced virtual gallery. It inherits the parent's root
/// path, so listing its files queries the parent album's photos.
/// </summary>
public override Container ConvertGenericVirtualCntToDSSpecific(Container inputVirtualCnt, Container parentPhysicalCnt)
{
  // Only virtual containers may be converted; anything else is rejected with an exception.
  if (!inputVirtualCnt.IsVirtualContainer) throw new ApplicationException("inputVirtualCnt.IsVirtualContainer");
  // Containers that are already Facebook-specific are returned unchanged.
  if (inputVirtualCnt is FacebookContainer) return inputVirtualCnt;
  FacebookContainer parentPhysical = parentPhysicalCnt as FacebookContainer;

  // really, we have generic container
  FacebookContainer newVirtualContainer = new FacebookContainer(inputVirtualCnt.DisplayName, inputVirtualCnt.ParentHierarchyPath);
  newVirtualContainer.AbsoluteLocation = inputVirtualCnt.AbsoluteLocation;
  newVirtualContainer.iDataSource = this;
  newVirtualContainer.SetSynced(false);
  newVirtualContainer.SetRootPath(parentPhysical.GetRootPath());
  newVirtualContainer.IsVirtualContainer = true;
  newVirtualContainer.Settings = inputVirtualCnt.Settings;
  newVirtualContainer.SetContainerType(FacebookCntTypeEnum.Gallery);
  return newVirtualContainer;
}


/// <summary>
/// Builds the folder icon entry for a container. The name serves as both display and sort key, and
/// every location argument takes the container's absolute location.
/// </summary>
public override ContainerImage GetContainerImage(Container container)
{
  ContainerImage newImage = new ContainerImage(container.DisplayName, container.AbsoluteLocation, container.AbsoluteLocation, container.AbsoluteLocation);
  newImage.IsHiddenFile = false;
  newImage.IsContainerSymbol = true;
  if (container.Settings == null)
  {
    // Loads the container's settings only when they are missing; the image itself does not use
    // them here.
    this.LoadContainerSettings(container);
  }
  newImage.ContainerNameSortingHelper = newImage.FileName;

  return newImage;
}

/// <summary>
/// Albums return their photos from the Graph API. Every other container type returns one container
/// image per subcontainer, so the viewer shows folders as items.
/// </summary>
public override IList<Image> GetContainerFiles(Container container)
{
  List<Image> retImages = new List<Image>();
  FacebookContainer fbContainer = container as FacebookContainer;
  if (fbContainer == null) return retImages;

  if (fbContainer.GetContainerType() == FacebookCntTypeEnum.Gallery)
  {
    FacebookClient fbClient = GetFacebookClient();
    // An empty list is still stored on the container below, so PasteFile will see an empty cache
    // for this album.
    if (fbClient == null) return retImages; // silent nothing to waste user time with dialog boxes

    String albumId = fbContainer.GetRootPath();

    // Requests only the first page the Graph API returns for "/{albumId}/photos"; later pages are
    // not followed here.
    IDictionary<string, object> usersIDict = (IDictionary<string, object>)fbClient.Get(String.Format("/{0}/photos", albumId));
    foreach (object containerObj in (List<object>)usersIDict["data"])
    {
        IDictionary<string, object> containerValues = containerObj as IDictionary<string, object>;
        Image fbImage = InitializeFbImage(containerValues, fbContainer);
        // Photos whose file type is not a supported image come back null and are left out.
        if (fbImage != null) retImages.Add(fbImage);
    }
  }
  else
  {
    IList<Container> subContainers = this.GetSubContainers(container, false);
    foreach (Container loopSubContainer in subContainers)
    {
    ContainerImage loopContainerImg = this.GetContainerImage( loopSubContainer );
    if( loopContainerImg != null ) retImages.Add( loopContainerImg );
    }
  }
  
  // Caches the result on the container; PasteFile reads this cache to detect duplicate names and
  // appends uploaded photos to it.
  fbContainer.SetImages(retImages);

  return retImages;
}

/// <summary>
/// Turns one Graph photo object into a FacebookImage with three URLs: a thumbnail, a display image
/// and the original. It returns null when the input is null or the source URL does not map to a
/// supported image extension.
/// </summary>
private Image InitializeFbImage(IDictionary<string, object> containerValues, FacebookContainer fbContainer)
{
  if (containerValues == null) return null;

  string albumLoc = fbContainer.AbsoluteLocation;
  string albumId = fbContainer.GetRootPath();

  string srcId = containerValues["id"] as string;
  string srcLink = containerValues["source"] as string;
  string srcPageLink = containerValues["link"] as string;

  // The modified date falls back to the current time when "updated_time" is missing or cannot be
  // parsed.
  DateTime dtTime = DateTime.Now;

  string srcUpdatedTimeStr = containerValues["updated_time"] as string;
  if (srcUpdatedTimeStr != null && !DateTime.TryParse(srcUpdatedTimeStr, out dtTime))
  {
      dtTime = DateTime.Now;
  }
  bool isFullSizeOriginalLoc = false;
  // Default dimensions kept only when the photo object has no "images" array.
  int origImgHeight = 720;
  int origImgWidth = 480;
  int bigImgHeight = 720;
  int bigImgWidth = 480;

  string thumbnailLoc = null;
  string displayLoc = null;

  // Photo entries carry an "images" array, usually of three sizes, sorted by height in descending
  // order: index 0 is the largest, index 1 the middle and index 2 the smallest. With fewer sizes the
  // smallest given stands in for the missing ones.
  JsonArray imagesArray = containerValues["images"] as JsonArray;
  if (imagesArray != null && imagesArray.Count > 0)
  {
    // Example: with a single size, lastIndex is 0, so the thumbnail, display and original indexes
    // all pick entry 0.
    int lastIndex = imagesArray.Count - 1;
    // sorted DESC by height
    IDictionary<string, object> imageValues = imagesArray[Math.Min(2, lastIndex)] as IDictionary<string, object>;// lowest res image
    thumbnailLoc = imageValues["source"] as string;
    int lowImgHeight = Convert.ToInt32(imageValues["height"]);

    IDictionary<string, object> imageValues1 = imagesArray[Math.Min(1, lastIndex)] as IDictionary<string, object>;// middle res image
    displayLoc = imageValues1["source"] as string;
    bigImgHeight = Convert.ToInt32(imageValues1["height"]);
    bigImgWidth = Convert.ToInt32(imageValues1["width"]);

    IDictionary<string, object> imageValues0 = imagesArray[0] as IDictionary<string, object>;// highest res image
    srcLink = imageValues0["source"] as string;
    origImgHeight = Convert.ToInt32(imageValues0["height"]);
    origImgWidth = Convert.ToInt32(imageValues0["width"]);

    // Thumbnails shorter than 150 px are replaced by the middle image. Example: heights 960, 480
    // and 130 give a 480 px thumbnail.
    if (lowImgHeight < 150)
    {
      lowImgHeight = bigImgHeight;
      thumbnailLoc = displayLoc;
    }
    // Uses the original as thumbnail only if the thumbnail is still under 150 px and the original
    // is under 400 px, which keeps small photos from showing a tiny thumbnail.
    if (lowImgHeight < 150 && origImgHeight < 400)
    {
      lowImgHeight = origImgHeight;
      thumbnailLoc = srcLink;
    }
    // The display image becomes the original when the middle size is under 720 px or originals are
    // downloaded by default. Example: a 480 px middle image with a 960 px original displays the
    // 960 px one.
    if (bigImgHeight < 720 || this.DownloadOriginalsByDefault)
    {
      displayLoc = srcLink;
      bigImgHeight = origImgHeight;
      bigImgWidth = origImgWidth;
      isFullSizeOriginalLoc = true;
    }
  }
  // The extension comes from the original's URL and the file name from the photo id. For example,
  // a ".jpg" URL and id "55" give "55.jpg", which decides whether the image is supported.
  string fileExtWithDot = FileFormatManager.GetGenericFileNameExtensionWLD(srcLink);
  string fileNameToUse = srcId + fileExtWithDot;
  bool isSupportedImg = FileFormatManager.IsFileASupportedImage(fileNameToUse);
  if (isSupportedImg)
  {
    string dir = fbContainer.AbsoluteLocation;
    FacebookImage fbImg = new FacebookImage(fileNameToUse, srcPageLink, dir, 
      albumLoc, srcLink, thumbnailLoc, srcId, albumId, fbContainer); 
    fbImg.FileModifiedDate = dtTime;
    fbImg.SetExifBridge(new ExifMetadataBridge());
    // The EXIF bridge holds the display image's size, while SetWidth and SetHeight hold the
    // original's. SwitchToFullsize later copies the latter into the bridge.
    fbImg.GetExifBridge().Width = (uint) bigImgWidth;
    fbImg.GetExifBridge().Height = (uint) bigImgHeight;
    fbImg.SetWidth(origImgWidth);
    fbImg.SetHeight(origImgHeight);
    fbImg.IsFullSizeOriginal = this.DownloadOriginalsByDefault;
    fbImg.NoStreamRead_ImageSize = null;
    fbImg.SetFullUrl(displayLoc);
    // This overwrites the earlier assignment, so IsFullSizeOriginal ends up true exactly when the
    // display URL is the original.
    fbImg.IsFullSizeOriginal = isFullSizeOriginalLoc;
    fbImg.ContainerNameSortingHelper = Properties.Resources.Photos;
    return fbImg;
  }
  return null;
}

/// <summary>
/// Describes the original's size. Example: 2048 x 1536 gives 3145728 / 1000000 = 3.145728
/// megapixels, formatted with the PX resource text.
/// </summary>
public override String GetFullSizeImgDescrString(Image image, Container container)
{
  FacebookImage fbImage = image as FacebookImage;
  if (fbImage != null)
  {
    decimal megaPixelCount = decimal.Multiply(fbImage.GetWidth(), fbImage.GetHeight()) / 1000000.00m;
    String megaPixels = String.Format("{0} {1}", megaPixelCount, Resources.PX);
    return String.Format(Resources.OriginalSize, fbImage.GetWidth(), fbImage.GetHeight(), megaPixels);
  }
  return String.Empty;
}

public override String SourceURI
{
  get
  {
    return _sourceURI;
  }
  set
  {
    // Raises PropertyChanged only on a real change, so setting the same URI twice notifies once.
    if (_sourceURI != value)
    {
      _sourceURI = value;
      OnPropertyChanged( "SourceURI" );
    } 
  }
}

public override Boolean IsSubFolderLazy
{
  get
  {
    return _isSubFolderLazy;
  }
  set
  {
    _isSubFolderLazy = value;
  }
}

/// <summary>
/// Full images are fetched on demand from URLs instead of when the listing is built.
/// </summary>
public override Boolean IsFullImageLazy
{
  get
  {
    return true;
  }
}
public override Boolean SupportsEXIFData
{
  get
  {
    return true;
  }
}

public override bool SupportsDirectFSOperations
{
  get
  {
    return false;
  }
}

public override Boolean SupportsDownsizedFullImages
{
  get
  {
    return true;
  }
}

/// <summary>
/// Marks an image as showing its original. Does nothing if it already does; for Facebook images it
/// first moves the original's width and height into the EXIF bridge.
/// </summary>
public override void SwitchToFullsize(Container container, Image image)
{
  if (image.IsFullSizeOriginal) return;
  FacebookImage fbImage = image as FacebookImage;
  if (fbImage != null)
  {
    // ReadMetadataNoStream returns the image's own bridge when present, so the new size sticks to
    // the image; without one a fresh bridge is changed and then dropped.
    ExifMetadataBridge exifBridge = this.ReadMetadataNoStream(image);
    exifBridge.Width = (uint)fbImage.GetWidth();
    exifBridge.Height = (uint)fbImage.GetHeight();
  }
  image.IsFullSizeOriginal = true;
}

// CUD and so on...

public override Boolean SupportsMetadataEdit
{
  get
  {
    return false;
  }
}

public override Boolean SupportsObjectDelete
{
  get
  {
    return false;
  }
}

public override Boolean SupportsObjectRename
{
  get
  {
    return false;
  }
}

/// <summary>
/// True because PasteContainer and CreateContainer can post new albums to the user's account.
/// </summary>
public override Boolean SupportsNewFolderCreation
{
  get
  {
    return true;
  }
}

public override Boolean SupportsAutoChangeReflector
{
  get
  {
    return false;
  }
}

public override Boolean SupportsFileContentsEdit
{
  get
  {
    return false;
  }
}

public override Boolean SupportsImageFlipping
{
  get
  {
    return false;
  }
}

/// <summary>
/// Duplicate names are allowed because PasteFile uploads a clash under a renamed name instead of
/// refusing it.
/// </summary>
public override Boolean SupportsNonuniqueFileNamesInCnt
{
  get
  {
    return true;
  }
}

public override Boolean SupportsEditTitle
{
  get
  {
    return false;
  }
}
public override Boolean SupportsEditSubject
{
  get
  {
    return false;
  }
}
public override Boolean SupportsEditAuthors
{
  get
  {
    return false;
  }
}

// Unsupported
public override Image GetSingleImageFromFS(FileInfo fi, Container container2HoldImg, Boolean includeHidden, Boolean includeNonImages)
{
  throw new NotSupportedException();
}

/// <summary>
/// Never returns null; a non-Facebook image or one without a bridge gets a new empty bridge.
/// </summary>
public override ExifMetadataBridge ReadMetadataNoStream(Image image)
{
  FacebookImage fbImage = image as FacebookImage;
  if( fbImage == null || fbImage.GetExifBridge() == null )
  {
  return new ExifMetadataBridge();
  }
  return fbImage.GetExifBridge();
}
public override void SaveChangedMetadataNoStream(Image image, MetadataEditViewModel metadataEditVM)
{
  throw new NotSupportedException( Properties.Resources.RenameMoveNotSup + " " + FacebookDataSource.Properties.Resources.UseWebinterface);
}

/// <summary>
/// Pastes a container by creating or reusing an album on the logged-in user's account. Returns
/// ERROR for other people's folders, FILE_CONFLICT when a same-named album exists and neither
/// overwriting nor renaming is allowed, and FILE_WRITEN otherwise.
/// </summary>
public override DSWriteResultEnum PasteContainer(Container destinationContainer, Container container2Paste, String subcontainerDispName, out Container pastedContainer, Boolean CanOverWrite, Boolean canRenameNew, out String message, out Nullable<Guid> messageGuid)
{
  String newContainerName = subcontainerDispName;
  pastedContainer = null;
  message = null;
  messageGuid = null;

  FacebookContainer fbDestinationContainer = destinationContainer as FacebookContainer;
  if (fbDestinationContainer == null) return DSWriteResultEnum.ERROR;
  // Compares with the cached field, not the lazy property, so the check uses whatever user id is
  // already loaded.
  if( fbDestinationContainer.GetFolderName() != this._rootUserId )
  {
    messageGuid = new Guid(SubscriberMsgGUID.CANNOT_PASTE_FB_CNT);
    message = Properties.Resources.CannotPasteToSomeoneElse;
    return DSWriteResultEnum.ERROR;
  }
  // Albums cannot nest, so a paste into an album or the friends hub is redirected to the root. The
  // message is set, but the paste still goes ahead.
  if (fbDestinationContainer.GetContainerType() == FacebookCntTypeEnum.Gallery || fbDestinationContainer.GetContainerType() == FacebookCntTypeEnum.FriendsHub)
  {
    destinationContainer = this.GetCachedRootContainer();
    messageGuid = new Guid( SubscriberMsgGUID.CANNOT_PASTE_NESTED_INTO_FB  );
    message = Properties.Resources.CannotNestContainers ;
  }

  // Duplicate detection looks only at the root's direct subcontainers and matches display names
  // exactly.
  IList<Container> subCntsOfUserFolder = this.GetSubContainers(this.GetCachedRootContainer(), false);
  Container existingSubCnt = subCntsOfUserFolder.Where(cnt => cnt.DisplayName == newContainerName).FirstOrDefault();

  if (existingSubCnt == null)
  {
    pastedContainer = this.CreateContainer(destinationContainer, newContainerName);
    return DSWriteResultEnum.FILE_WRITEN;
  }

  // here we have existing subCnt
  if (!CanOverWrite && !canRenameNew)
  {
    return DSWriteResultEnum.FILE_CONFLICT;
  }

  if (CanOverWrite)
  {
    // Overwriting reuses the existing album as the result; nothing new is posted.
    pastedContainer = existingSubCnt;
    return DSWriteResultEnum.FILE_WRITEN;
  }
  // In this situation canRenameNew == true, so create new container
  newContainerName = AppendRandomNumberWOutMd5(newContainerName);
  pastedContainer = this.CreateContainer(destinationContainer, newContainerName);
  return DSWriteResultEnum.FILE_WRITEN;
}

/// <summary>
/// Inserts a two-digit number from 10 to 98 before the last extension. Example: "Holiday.jpg"
/// becomes "Holiday42.jpg", and "Trip" with no dot becomes "Trip42".
/// </summary>
private string AppendRandomNumberWOutMd5(string tgtDescription)
{
  string retVal = "";
  // Seeded from the clock ticks, so two calls within the same tick produce the same suffix.
  Random randomNumGenerator = new Random(unchecked((int)DateTime.Now.Ticks));
  retVal += randomNumGenerator.Next(10, 99).ToString();
  int dotInd = tgtDescription.LastIndexOf('.');
  if (dotInd == -1)
  {
      return tgtDescription + retVal;
  }
  string nameBeforeExt = tgtDescription.Substring(0, dotInd);
  return nameBeforeExt + retVal + tgtDescription.Substring(dotInd);
}

/// <summary>
/// Uploads one image into an album. A duplicate file name in the container's cached image list
/// leads to a renamed upload, and a successful upload is appended to that cache.
/// </summary>
public override DSWriteResultEnum PasteFile(Container destinationContainer, Byte[] binary2Paste, int binarySize, String fileName, Boolean canOverwrite, Boolean canRenameNew, Image sourceImage, Boolean isCutMoveOperation, IDataSource srcFileIDataSource, out Image pastedImage, out Image overWrittenImageNonAutoReflect, out String message, out Nullable<Guid> messageGuid)
{
  overWrittenImageNonAutoReflect = null;
  message = null;
  messageGuid = null;
  // Overwriting the argument with true makes any name clash go to the rename branch below instead
  // of returning FILE_CONFLICT.
  canRenameNew = true;

  Boolean hasSameFileName = false;
  Image existingImage = null;

  FacebookContainer fbCnt = destinationContainer as FacebookContainer;
  // Fills the image cache on first use through GetContainerFiles, which also stores it on the
  // container.
  if (fbCnt.GetImages() == null)
  {
    IList<Image> containedImages = this.GetContainerFiles(destinationContainer);
    fbCnt.SetImages(containedImages);
  }
  existingImage = fbCnt.GetImages().Where(img => img.FileName == fileName).FirstOrDefault();
  hasSameFileName = (existingImage != null);

  // First check situation if we can complete the request

  pastedImage = null;
  string uploadFileName = fileName;
  if (hasSameFileName && !canOverwrite && !canRenameNew)
  {
    return DSWriteResultEnum.FILE_CONFLICT;
  }

  if (hasSameFileName)
  {
    uploadFileName = AppendRandomNumberWOutMd5(fileName);
  }
  // Only the first binarySize bytes are sent; DoPostOfImage copies them into a new array.
  pastedImage = this.DoPostOfImage(destinationContainer, binary2Paste, binarySize, uploadFileName);
  // No image comes back when the login was cancelled, nothing was posted, or the posted photo is
  // not a supported image; that is no success, and nothing is added to the cached list.
  if (pastedImage == null) return DSWriteResultEnum.ERROR;

  // A synced root has no album id, so the photo was posted to the user's default album; the
  // returned image is dropped and a message explains it.
  if (fbCnt.IsSynced())
  {
    pastedImage = null;
    message = Properties.Resources.PasteImagesToRootContainer;
    messageGuid = new Guid(SubscriberMsgGUID.CANNOT_PASTE_NESTED_INTO_FB);
  }
  else
  {
    fbCnt.GetImages().Add(pastedImage);
  }
  return DSWriteResultEnum.FILE_WRITEN;
}

public override IList<string> GetAcceptedPasteExtensions()
{
  return FileFormatManager.AllBuiltInSupportedExtWLD();
}

/// <summary>
/// Posts the bytes and then reads the new photo back by its id, so the returned image carries the
/// Graph's own URLs and sizes. Returns null if either step gives no usable result.
/// </summary>
private Image DoPostOfImage(Container Galerie, Byte[] inputImageBinary, int size, String fileName)
{
  FacebookContainer fbGallery = Galerie as FacebookContainer;
  if (fbGallery == null) return null;
  FacebookClient fb = GetFacebookClient();
  if (fb == null) return null;

  Byte[] fbImageBinary = new Byte[size];
  Array.Copy(inputImageBinary, fbImageBinary, size);
  // A synced container, the root, passes no album id, which makes InternalDoPostOfImage post to
  // "me".
  string postedImageId = this.InternalDoPostOfImage(fbGallery.IsSynced() ? null : fbGallery.GetRootPath(), fileName, fbImageBinary);

  if (postedImageId != null)
  {
      object resultValues = fb.Get(postedImageId);
      return InitializeFbImage(resultValues as IDictionary<string, object>, fbGallery);
  }
  return null;
}
/// <summary>
/// Posts one photo as multipart data with the file name as caption and MIME type taken from its
/// extension. Returns the new photo id, or null without a client or a dictionary reply.
/// </summary>
private string InternalDoPostOfImage(string Galerie, String fileName, Byte[] fbImageBinary)
{
  #region Upload image

  // Do the upload
    FacebookClient fb = GetFacebookClient();
    if (fb == null) return null;

    string mimeForFile = FileFormatManager.GetMIME( fileName );
    var fileObject = new FacebookMediaObject
    {
        FileName = fileName,
        ContentType = mimeForFile
    };

    fileObject.SetValue(fbImageBinary);

    var postParameters = new Dictionary<string, object>
    {
        { "message" , fileName },
        { "picture" , fileObject }
    };

    // Example: album id "987" posts to "/987/photos"; a null album posts to "/me/photos".
    object ret = fb.Post(String.Format("/{0}/photos", Galerie == null ? "me" : Galerie), postParameters);

    IDictionary<string, object> retDict = ret as IDictionary<string, object>;
    if( retDict != null )
    {
      return retDict["id"] as string;
    }
    return null;

  #endregion
}

/// <summary>
/// Downloads the image into buffer. GetBuffer can return an array longer than the data, so
/// readBytesCount, taken from the stream length, marks how many bytes are valid.
/// </summary>
public override void GetFileBinary(Image image, ref byte[] buffer, out int readBytesCount)
{
  buffer = null;
  readBytesCount = 0;
  FacebookImage fbImage = image as FacebookImage;
  if (fbImage == null) return;

  string url = null;
  // Unlike GetImageBinaryStream, this choice ignores DownloadOriginalsByDefault and follows only
  // the image's own flag.
  if (!image.IsFullSizeOriginal)
  {
    url = fbImage.GetFullUrl();
  }
  else
  {
    url = fbImage.GetOriginalUrl();
  }
  using (MemoryStream dataChunkStream = this.GetNetworkBinaryStream(url, image.FileModifiedDate, null))
  {
    buffer = dataChunkStream.GetBuffer();
    readBytesCount = (int)dataChunkStream.Length;
  }
}

/// <summary>
/// Fills exactly one of the outputs: subcontainers for non-album containers, photos for albums. The
/// other stays null, and both stay null for non-Facebook containers.
/// </summary>
public override void GetSubCntsAndFiles(Container inputContainer, out Container[] containers, out Image[] files)
{
  files = null;
  containers = null;

  FacebookContainer fbCnt = inputContainer as FacebookContainer;
  if (fbCnt == null) return;

  if (fbCnt.GetContainerType() != FacebookCntTypeEnum.Gallery)
  {
    containers = this.GetSubContainers(inputContainer, false).ToArray<Container>();
  }
  else
  {
    files = this.GetContainerFiles(inputContainer).ToArray<Image>();
  }
}

public override void DeleteContainer(Container cnt2Delete)
{
  throw new NotSupportedException(Resources.DeletionNotAllowed + " " + FacebookDataSource.Properties.Resources.UseWebinterface);
}

public override void DeleteFile(Image image)
{
  throw new NotSupportedException(Resources.DeletionNotAllowed + " " + FacebookDataSource.Properties.Resources.UseWebinterface);
}

/// <summary>
/// Creates an album named albumName on the logged-in user's account and returns its id, or null
/// when there is no client.
/// </summary>
private String InternalDoPostOfFBAlbum(String albumName)
{
  FacebookClient fb = GetFacebookClient();
  if (fb == null) return null;
  var postParameters = new Dictionary<string, object>
  {
    { "name" , albumName }
  };
  var fbResult = fb.Post("/me/albums", postParameters) as JsonObject;
  return fbResult["id"] as string;
}

/// <summary>
/// Posts a new album and reads it back to build a gallery container from the returned id, name and
/// link. The album is always created under "/me", whatever parent is passed; the parent supplies
/// only the hierarchy path.
/// </summary>
public override Container CreateContainer(Container parentContainer, String newContainerName)
{
  FacebookClient fb = GetFacebookClient();
  if (fb == null) return null;
  string newGalIdUnique = this.InternalDoPostOfFBAlbum( newContainerName);
  Facebook.JsonObject postedAlbum = (Facebook.JsonObject) fb.Get( 
      String.Format("/{0}", newGalIdUnique) );
  
  string srcId = postedAlbum["id"] as string;
  String srcName = postedAlbum["name"] as String;
  string srcLink = postedAlbum["link"] as string;
  
  FacebookContainer newContainer = new FacebookContainer(srcName, parentContainer.HierarchyFullPathHashed);
  newContainer.AbsoluteLocation = srcLink;
  newContainer.iDataSource = this;
  newContainer.SetSynced(false);
  newContainer.SetContainerType(FacebookCntTypeEnum.Gallery);
  newContainer.SetRootPath(srcId);
  // The owner is the logged-in user, so PasteContainer's ownership check accepts the new album.
  newContainer.SetFolderName(this.FacebookRootUserId);
  return newContainer;
}

public override String GetGUIDString()
{
  return "CD6842FC-829E-4bf7-BE8F-622F0D594417";
}

public override Stream GetImageBinaryStream4W(Image image)
{
  throw new NotSupportedException(Resources.ChangeImageContentsNotAllowed + " " + FacebookDataSource.Properties.Resources.UseWebinterface);
}

/// <summary>
/// Picks the original when the image is flagged or originals are default, otherwise the display
/// URL. A download failure is recorded on the image and null is returned.
/// </summary>
public override Stream GetImageBinaryStream(Image image, IProgressable iProgress)
{
  FacebookImage fbImage = image as FacebookImage;
  if (fbImage == null) return null;

  String readLoc = null;

  if (image.IsFullSizeOriginal || this.DownloadOriginalsByDefault)
  {
    readLoc = fbImage.GetOriginalUrl();
  }
  else
  {
    readLoc = fbImage.GetFullUrl();
  }
  try
  {
    return this.GetNetworkBinaryStream(readLoc, image.FileModifiedDate, iProgress);
  }
  catch (Exception exc)
  {
    image.AddErrorInfo(new Error() { Exception = exc, ErrorSeverity=ErrorSeverity.ERROR });
    return null;
  }
}

/// <summary>
/// Downloads the thumbnail URL chosen in InitializeFbImage; errors are added to the image and give
/// null.
/// </summary>
public override Stream GetThumbnailBinaryStream(Image image)
{
  FacebookImage fbImage = image as FacebookImage;
  if (fbImage == null) return null;

  try
  {
    return this.GetNetworkBinaryStream(fbImage.GetThumbnailUrl(), fbImage.FileModifiedDate, null);
  }
  catch (Exception exc)
  {
    image.AddErrorInfo(new Error() { Exception = exc, ErrorSeverity=ErrorSeverity.ERROR });
    return null;
  }
}

public override void RotateImage(Image image, Rotation rotation, Boolean flipH, Boolean flipV, Nullable<int> currentEXIFRotationFlag)
{
  throw new NotSupportedException(Resources.ImageRotationNotAllowed + " " + FacebookDataSource.Properties.Resources.UseWebinterface);
}

public override void SaveChanges2RemoteFileWRecompress(Container container, Image image, Stream fileStream, String contentType, String fileName, MetadataEditViewModel metadataEditVM)
{
  throw new NotSupportedException( Resources.SavingChangesToFilesNotAllowed );
}

protected override System.Reflection.Assembly GetExecutingAssembly()
{
  return System.Reflection.Assembly.GetExecutingAssembly();
}

/// <summary>
/// Always valid; per-property checks run through the indexer below.
/// </summary>
public override Boolean IsInputValid(out String errorMessage)
{
  errorMessage = null;
  return true;
}

public override string HumanReadableName
{
  get
  {
    return Properties.Resources.FacebookDSPluginName;
  }
}

public override string HumanReadableShortDescr
{
  get
  {
    return FacebookDataSource.Properties.Resources.PluginShortDescription;
  }
}

public override IPluginDefinitionGUI GetPluginSetupGUI()
{
  return new FacebookDSGUI();
}


protected override string GetEmbeddedResourcePictogramPath()
{
  return ICON_NAME_W_EXT;
}

/// <summary>
/// Creates the database and settings subfolders for this source under the common locations when
/// they are missing.
/// </summary>
public static void AssureRequiredDirs()
{
  String dbDir = (Melralor.Public.Common.CommonDefs.COMMON_CONTAINER_DB_STORE_LOCATION + "//" + SPECIFIC_FOLDER_NAME);
  if (!Directory.Exists(dbDir))
  {
    Directory.CreateDirectory(dbDir);
  }
  String settDir = (Melralor.Public.Common.CommonDefs.COMMON_CONTAINER_SETTINGS_STORE_LOCATION + "//" + SPECIFIC_FOLDER_NAME);
  if (!Directory.Exists(settDir))
  {
    Directory.CreateDirectory(settDir);
  }
}

protected override string GetDBGlobalRepositoryPath()
{
  return base.GetDBGlobalRepositoryPath() + "//" + SPECIFIC_FOLDER_NAME;
}
protected override string GetSettingsGlobalRepositoryPath()
{
  return base.GetSettingsGlobalRepositoryPath() + "//" + SPECIFIC_FOLDER_NAME;
}

public string Error
{
  get
  {
    return null;
  }
}

/// <summary>
/// IDataErrorInfo lookup: returns the validation message for the two upload settings, or null when
/// valid. Any other property name throws ArgumentException.
/// </summary>
public string this[string property]
{
  get
  {
    string retVal = null;
    switch (property)
    {
      case "JpegCompressionLevel":
        this.IsValid_JpegCompressionLevel(out retVal);break;
      case "UploadLongerDimResPx":
        this.IsValid_UploadLongerDimResPx(out retVal);break;
      default:
        throw new ArgumentException("Unexpected JS Exporter Property: " + property);
    }
    return retVal;
  }
}
#endregion Public interface behavior specification
}
}
