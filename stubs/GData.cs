// Stand-in for the GData .NET libraries (Google.GData.Client, Google.GData.Extensions,
// Google.GData.Photos, Google.Picasa) and the Picasa Web Albums service behind them: feeds are
// computed from the local photo store (PhotoStore.cs), inserts, updates and deletes change it, and
// credentials are a plain sign-in stand-in that accepts them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Google.GData.Client;
using Google.GData.Extensions;
using Google.GData.Photos;
using ServiceStubs;

namespace Google.GData.Client
{
    public class RequestSettings
    {
        /// <summary>
        /// The application name is ignored in this stub, whereas the library keeps it to identify
        /// its requests to the service.
        /// </summary>
        public RequestSettings(string applicationName)
        {
        }

        /// <summary>
        /// Timeout, AutoPaging and UseSSL are only stored here and nothing in this stub reads them,
        /// while the library applies them to its requests.
        /// </summary>
        public int Timeout { get; set; }

        public bool AutoPaging { get; set; }

        public bool UseSSL { get; set; }
    }

    public class GDataCredentials
    {
        /// <summary>
        /// The password is dropped in this stub and credentials are never checked, whereas the
        /// library keeps both for signing in and a wrong pair fails at the service.
        /// </summary>
        public GDataCredentials(string username, string password)
        {
            Username = username;
        }

        public string Username { get; private set; }
    }

    public class AtomTextConstruct
    {
        public string Text { get; set; }
    }

    public class AtomUri
    {
        public AtomUri(string content)
        {
            Content = content;
        }

        public string Content { get; private set; }

        public override string ToString()
        {
            return Content;
        }
    }

    public class AtomPerson
    {
        public AtomPerson(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// An album (Photo null) or photo of the store; Update and Delete act on the store.
    /// </summary>
    public class AtomEntry
    {
        internal string User, Album, Photo;

        public AtomTextConstruct Title { get; } = new AtomTextConstruct();

        public AtomTextConstruct Summary { get; } = new AtomTextConstruct();

        public AtomUri AlternateUri { get; internal set; }

        public AtomUri SelfUri { get; internal set; }

        public DateTime Updated { get; internal set; }

        public List<AtomPerson> Authors { get; } = new List<AtomPerson>();

        public void Delete()
        {
            if (Photo == null) Directory.Delete(PhotoStore.FullPath(User, Album), true);
            else PhotoStore.DeletePhoto(PhotoStore.FullPath(User, Album, Photo));
        }

        /// <summary>
        /// Renames by Title; for a photo also keeps Summary and keywords and turns it by Rotation.
        /// Answers the entry as the store now holds it.
        /// </summary>
        public AtomEntry Update()
        {
            var picasaEntry = (PicasaEntry)this;
            if (Photo == null)
            {
                if (Title.Text != Album) Directory.Move(PhotoStore.FullPath(User, Album), PhotoStore.FullPath(User, Title.Text));
                Album = Title.Text;
                return PicasaService.AlbumEntry(User, Album);
            }
            string file = PhotoStore.FullPath(User, Album, Photo);
            if (Title.Text != Photo)
            {
                PhotoStore.MovePhoto(file, PhotoStore.FullPath(User, Album, Title.Text));
                Photo = Title.Text;
                file = PhotoStore.FullPath(User, Album, Photo);
            }
            PhotoStore.WriteSidecar(file, "summary", Summary.Text);
            PhotoStore.WriteSidecar(file, "keywords", picasaEntry.Media.Keywords.Value);
            if (picasaEntry.Rotation != 0)
            {
                PhotoStore.Rotate(file, picasaEntry.Rotation);
                picasaEntry.Rotation = 0;
            }
            return PicasaService.PhotoEntry(User, Album, Photo, picasaEntry.ImgMax);
        }
    }

    public class CaptchaRequiredException : Exception
    {
    }

    public class InvalidCredentialsException : Exception
    {
    }

    public class GDataRequestException : Exception
    {
        public GDataRequestException(string message) : base(message)
        {
        }
    }
}

namespace Google.GData.Extensions
{
    public class MediaElement
    {
        public Dictionary<string, object> Attributes { get; } = new Dictionary<string, object>();
    }

    public class MediaKeywords
    {
        public string Value { get; set; }
    }

    public class MediaGroup
    {
        public MediaElement Content { get; } = new MediaElement();

        public List<MediaElement> Thumbnails { get; } = new List<MediaElement>();

        public MediaKeywords Keywords { get; } = new MediaKeywords();
    }

    /// <summary>
    /// One EXIF value as text, read as a number or flag on demand.
    /// </summary>
    public class ExifValue
    {
        public ExifValue(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }

        public float FloatValue
        {
            get { return float.Parse(Value, CultureInfo.InvariantCulture); }
        }

        public int IntegerValue
        {
            get { return int.Parse(Value, CultureInfo.InvariantCulture); }
        }

        public bool BooleanValue
        {
            get { return bool.Parse(Value); }
        }
    }

    /// <summary>
    /// The EXIF values of a stored picture; a value the picture lacks is null.
    /// </summary>
    public class ExifTags
    {
        public ExifValue Make, Model, Time, Exposure, FStop, FocalLength, ISO, Flash;

        internal ExifTags(string file)
        {
            using (var stream = File.OpenRead(file))
            using (var image = System.Drawing.Image.FromStream(stream, false, false))
            {
                Dictionary<int, PropertyItem> items = image.PropertyItems.ToDictionary(i => i.Id);
                Make = Text(items, 0x010F);
                Model = Text(items, 0x0110);
                Exposure = Rational(items, 0x829A);
                FStop = Rational(items, 0x829D);
                FocalLength = Rational(items, 0x920A);
                if (items.ContainsKey(0x8827)) ISO = new ExifValue(BitConverter.ToUInt16(items[0x8827].Value, 0).ToString());
                if (items.ContainsKey(0x9209)) Flash = new ExifValue(((BitConverter.ToUInt16(items[0x9209].Value, 0) & 1) == 1).ToString());
                DateTime taken;
                ExifValue time = Text(items, 0x9003);
                if (time != null && DateTime.TryParseExact(time.Value, "yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out taken))
                {
                    Time = new ExifValue((taken - new DateTime(1970, 1, 1)).TotalMilliseconds.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        private static ExifValue Text(Dictionary<int, PropertyItem> items, int id)
        {
            return items.ContainsKey(id) ? new ExifValue(Encoding.ASCII.GetString(items[id].Value).TrimEnd('\0')) : null;
        }

        private static ExifValue Rational(Dictionary<int, PropertyItem> items, int id)
        {
            if (!items.ContainsKey(id)) return null;
            byte[] value = items[id].Value;
            double quotient = (double)BitConverter.ToUInt32(value, 0) / BitConverter.ToUInt32(value, 4);
            return new ExifValue(quotient.ToString(CultureInfo.InvariantCulture));
        }
    }
}

namespace Google.GData.Photos
{
    public class PicasaEntry : AtomEntry
    {
        internal string ImgMax;

        internal int Rotation;

        public MediaGroup Media { get; } = new MediaGroup();

        public ExifTags Exif { get; internal set; }
    }

    public class AlbumEntry : PicasaEntry
    {
    }

    public class PicasaFeed
    {
        public List<PicasaEntry> Entries { get; } = new List<PicasaEntry>();
    }

    /// <summary>
    /// A feed address: ".../data/feed/api/user/{user}" lists albums, ".../albumid/{album}" an
    /// album's photos, ".../all" searches every user's photos for Query.
    /// </summary>
    public class PicasaQuery
    {
        public PicasaQuery(string uri)
        {
            Uri = uri;
        }

        public string Uri { get; private set; }

        public string Query { get; set; }

        /// <summary>
        /// This stub applies NumberToRetrieve only to the search across all users, so album and
        /// photo listings return every entry, while the service caps any feed at this count.
        /// </summary>
        public int NumberToRetrieve { get; set; }

        public string ExtraParameters { get; set; }

        public static string CreatePicasaUri(string user)
        {
            return PhotoStore.BaseUrl + "data/feed/api/user/" + user;
        }

        public static string CreatePicasaUri(string user, string album)
        {
            return CreatePicasaUri(user) + "/albumid/" + album;
        }

        /// <summary>
        /// The parts of a feed address after "api/": "user", the user, "albumid", the album.
        /// </summary>
        internal static string[] Parts(string uri)
        {
            string path = System.Uri.UnescapeDataString(new Uri(uri).AbsolutePath);
            return path.Substring(path.IndexOf("/api/", StringComparison.Ordinal) + 5).Trim('/').Split('/');
        }
    }

    public class AlbumQuery : PicasaQuery
    {
        public AlbumQuery(string uri) : base(uri)
        {
        }
    }

    public class PhotoQuery : PicasaQuery
    {
        public PhotoQuery(string uri) : base(uri)
        {
        }
    }

    public class AlbumAccessor
    {
        private readonly PicasaEntry entry;

        public AlbumAccessor(PicasaEntry entry)
        {
            this.entry = entry;
        }

        public string Id
        {
            get { return entry.Album; }
        }

        /// <summary>
        /// Access is a plain value in this stub, neither read from nor written to the entry as the
        /// library's accessor does, so Update never stores it.
        /// </summary>
        public string Access { get; set; }
    }

    public class PhotoAccessor
    {
        private readonly PicasaEntry entry;

        public PhotoAccessor(PicasaEntry entry)
        {
            this.entry = entry;
        }

        public string PhotoTitle
        {
            get { return entry.Title.Text; }
            set { entry.Title.Text = value; }
        }

        public string Id
        {
            get { return PhotoStore.Id(entry.User, entry.Album, entry.Photo); }
        }

        public uint Size
        {
            get { return (uint)new FileInfo(File).Length; }
        }

        public uint Width
        {
            get { return (uint)PhotoStore.ImageSize(File).Width; }
        }

        public uint Height
        {
            get { return (uint)PhotoStore.ImageSize(File).Height; }
        }

        public int Rotation
        {
            get { return entry.Rotation; }
            set { entry.Rotation = value; }
        }

        private string File
        {
            get { return PhotoStore.FullPath(entry.User, entry.Album, entry.Photo); }
        }
    }

    public class PicasaService
    {
        /// <summary>
        /// The application name is ignored in this stub, unlike the library, which sends it with
        /// requests.
        /// </summary>
        public PicasaService(string applicationName)
        {
        }

        public GDataCredentials Credentials { get; set; }

        public void setUserCredentials(string username, string password)
        {
            Credentials = new GDataCredentials(username, password);
        }

        /// <summary>
        /// A user or album that the store lacks is answered with an error, as the service does.
        /// </summary>
        public PicasaFeed Query(PicasaQuery query)
        {
            string[] parts = PicasaQuery.Parts(query.Uri);
            if (parts[0] != "all") CheckExists(parts, parts.Length > 2);
            var feed = new PicasaFeed();
            if (parts[0] == "all")
            {
                string phrase = (query.Query ?? string.Empty).ToLowerInvariant();
                var found = from user in PhotoStore.Users()
                            from album in PhotoStore.Albums(user)
                            from photo in PhotoStore.Photos(user, album)
                            select PhotoEntry(user, album, photo, query.ExtraParameters);
                feed.Entries.AddRange(found.Where(e => (e.Title.Text + " " + e.Album + " " + e.Summary.Text + " " + e.Media.Keywords.Value)
                    .ToLowerInvariant().Contains(phrase)).Take(query.NumberToRetrieve > 0 ? query.NumberToRetrieve : int.MaxValue));
            }
            else if (parts.Length < 4)
            {
                feed.Entries.AddRange(PhotoStore.Albums(parts[1]).Select(a => AlbumEntry(parts[1], a)));
            }
            else
            {
                feed.Entries.AddRange(PhotoStore.Photos(parts[1], parts[3]).Select(p => PhotoEntry(parts[1], parts[3], p, query.ExtraParameters)));
            }
            return feed;
        }

        /// <summary>
        /// Makes the album named by the entry's title in the user's folder.
        /// </summary>
        public PicasaEntry Insert(Uri feedUri, PicasaEntry entry)
        {
            string user = PicasaQuery.Parts(feedUri.ToString())[1];
            Directory.CreateDirectory(PhotoStore.FullPath(user, entry.Title.Text));
            return AlbumEntry(user, entry.Title.Text);
        }

        /// <summary>
        /// Stores the picture in the album of the feed address under the given file name, or a free
        /// one beside it, as photos of the same title may coexist.
        /// </summary>
        public AtomEntry Insert(Uri feedUri, Stream stream, string contentType, string slug)
        {
            string[] parts = PicasaQuery.Parts(feedUri.ToString());
            CheckExists(parts, parts.Length < 4 || parts[3] != PhotoStore.DefaultAlbum);
            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            byte[] picture = buffer.ToArray();
            if (!PhotoStore.IsPicture(picture)) throw new GDataRequestException("Not a picture: " + slug);
            Directory.CreateDirectory(PhotoStore.FullPath(parts[1], parts[3]));
            slug = PhotoStore.FreeName(parts[1], parts[3], slug);
            File.WriteAllBytes(PhotoStore.FullPath(parts[1], parts[3], slug), picture);
            return PhotoEntry(parts[1], parts[3], slug, null);
        }

        /// <summary>
        /// Refuses a feed address whose user, or with albumRequired whose album, the store lacks.
        /// </summary>
        private static void CheckExists(string[] parts, bool albumRequired)
        {
            string user = parts.Length > 1 ? parts[1] : string.Empty;
            string album = parts.Length > 3 ? parts[3] : string.Empty;
            if (user.Length == 0 || !Directory.Exists(PhotoStore.FullPath(user)))
            {
                throw new GDataRequestException("Unknown user: " + user);
            }
            if (albumRequired && (album.Length == 0 || !Directory.Exists(PhotoStore.FullPath(user, album))))
            {
                throw new GDataRequestException("Unknown album: " + album);
            }
        }

        internal static AlbumEntry AlbumEntry(string user, string album)
        {
            var entry = new AlbumEntry { User = user, Album = album };
            entry.Title.Text = album;
            entry.AlternateUri = new AtomUri(PhotoStore.Url(user, album, null, 0));
            entry.SelfUri = new AtomUri(PhotoStore.BaseUrl + "data/entry/base/user/" + user + "/albumid/" + album + "/");
            entry.Updated = Directory.GetLastWriteTime(PhotoStore.FullPath(user, album));
            entry.Authors.Add(new AtomPerson(user));
            return entry;
        }

        /// <summary>
        /// A photo entry; imgmax=d links the original, any other imgmax a copy of at most 1600 pixels.
        /// Thumbnails are at most 72, 144 and 288 pixels on the longer side.
        /// </summary>
        internal static PicasaEntry PhotoEntry(string user, string album, string photo, string extraParameters)
        {
            string file = PhotoStore.FullPath(user, album, photo);
            bool original = extraParameters != null && extraParameters.Contains("imgmax=d");
            Size size = original ? PhotoStore.ImageSize(file) : PhotoStore.ScaledSize(PhotoStore.ImageSize(file), 1600);
            var entry = new PicasaEntry { User = user, Album = album, Photo = photo, ImgMax = extraParameters, Exif = new ExifTags(file) };
            entry.Title.Text = photo;
            entry.Summary.Text = PhotoStore.ReadSidecar(file, "summary");
            entry.Media.Keywords.Value = PhotoStore.ReadSidecar(file, "keywords");
            entry.AlternateUri = new AtomUri(PhotoStore.Url(user, album, null, 0) + "#" + photo);
            entry.SelfUri = new AtomUri(PhotoStore.BaseUrl + "data/entry/base/user/" + user + "/albumid/" + album + "/photoid/" + PhotoStore.Id(user, album, photo));
            entry.Updated = File.GetLastWriteTime(file);
            entry.Authors.Add(new AtomPerson(user));
            entry.Media.Content.Attributes["url"] = PhotoStore.Url(user, album, photo, original ? 0 : 1600);
            entry.Media.Content.Attributes["width"] = size.Width.ToString();
            entry.Media.Content.Attributes["height"] = size.Height.ToString();
            entry.Media.Content.Attributes["fileSize"] = new FileInfo(file).Length.ToString();
            foreach (int maxSide in new[] { 72, 144, 288 })
            {
                var thumbnail = new MediaElement();
                thumbnail.Attributes["url"] = PhotoStore.Url(user, album, photo, maxSide);
                entry.Media.Thumbnails.Add(thumbnail);
            }
            return entry;
        }
    }
}

namespace Google.Picasa
{
    public class PicasaRequest
    {
        /// <summary>
        /// The settings are ignored in this stub, unlike the library, which builds the service from
        /// their application name and credentials.
        /// </summary>
        public PicasaRequest(RequestSettings settings)
        {
            Service = new PicasaService("PicasaRequest");
        }

        public PicasaService Service { get; private set; }
    }
}
