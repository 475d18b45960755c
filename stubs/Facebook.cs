// Stand-in for the Facebook C# SDK (namespace Facebook) and the Graph service behind it: the client
// answers the Graph paths that FacebookDS asks for from the local photo store (PhotoStore.cs), and
// sign-in is a plain stand-in that signs in the store's PhotoStoreUser.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ServiceStubs;

namespace Facebook
{
    public class JsonObject : Dictionary<string, object>
    {
    }

    public class JsonArray : List<object>
    {
    }

    public class FacebookMediaObject
    {
        private byte[] value;

        public string FileName { get; set; }

        public string ContentType { get; set; }

        public void SetValue(byte[] value)
        {
            this.value = value;
        }

        public byte[] GetValue()
        {
            return value;
        }
    }

    public class FacebookOAuthClient
    {
        public string AppId { get; set; }

        /// <summary>
        /// The sign-in page answers at once with the signed-in user's access token in the fragment.
        /// </summary>
        public Uri GetLoginUrl(IDictionary<string, object> parameters)
        {
            return new Uri(PhotoStore.BaseUrl + "login#access_token=" + Uri.EscapeDataString(PhotoStore.SignedInUser));
        }

        /// <summary>
        /// There is no session to end, so signing out goes straight on to "next".
        /// </summary>
        public Uri GetLogoutUrl(IDictionary<string, object> parameters)
        {
            return (Uri)parameters["next"];
        }
    }

    public class FacebookOAuthResult
    {
        public bool IsSuccess { get; private set; }

        public string AccessToken { get; private set; }

        public string ErrorDescription { get; private set; }

        /// <summary>
        /// Reads an OAuth redirect: a fragment or query with access_token, or with error and
        /// error_description. Any other address is not a result.
        /// </summary>
        public static bool TryParse(Uri uri, out FacebookOAuthResult result)
        {
            string parameters = uri.Fragment.Length > 1 ? uri.Fragment.Substring(1) : uri.Query.TrimStart('?');
            var values = parameters.Split('&').Select(p => p.Split('=')).Where(p => p.Length == 2)
                .ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1]));
            result = null;
            if (values.ContainsKey("access_token"))
            {
                result = new FacebookOAuthResult { IsSuccess = true, AccessToken = values["access_token"] };
            }
            else if (values.ContainsKey("error"))
            {
                result = new FacebookOAuthResult { ErrorDescription = values.ContainsKey("error_description") ? values["error_description"] : values["error"] };
            }
            return result != null;
        }
    }

    /// <summary>
    /// The access token is the signed-in user's folder in the store.
    /// </summary>
    public class FacebookClient
    {
        private readonly string me;

        public FacebookClient(string accessToken)
        {
            me = accessToken;
        }

        public object Get(string path)
        {
            string[] query = path.Split('?');
            string[] parts = query[0].Trim('/').Split('/');
            string[] node = Node(parts[0]);
            if (parts.Length == 1)
            {
                return node.Length == 1 ? User(node[0]) : node.Length == 2 ? Album(node[0], node[1]) : Photo(node[0], node[1], node[2]);
            }
            var data = new JsonArray();
            switch (parts[1])
            {
                case "albums":
                    data.AddRange(PhotoStore.Albums(node[0]).Select(a => Album(node[0], a)));
                    break;
                case "friends":
                    bool withAlbums = query.Length > 1 && query[1].Contains("with=albums");
                    data.AddRange(PhotoStore.Users().Where(u => u != node[0] && (!withAlbums || PhotoStore.Albums(u).Count > 0)).Select(User));
                    break;
                case "photos":
                    data.AddRange(PhotoStore.Photos(node[0], node[1]).Select(p => Photo(node[0], node[1], p)));
                    break;
                default:
                    throw new ArgumentException("Unknown connection: " + path);
            }
            return new JsonObject { { "data", data } };
        }

        /// <summary>
        /// "/me/albums" makes an album; "/{album}/photos" or "/me/photos" (into the default album)
        /// stores the picture. Both answer the new object's id. Only the signed-in user's own
        /// objects take writes, and only pictures are stored.
        /// </summary>
        public object Post(string path, IDictionary<string, object> parameters)
        {
            string[] parts = path.Trim('/').Split('/');
            string[] node = Node(parts[0]);
            if (node[0] != me) throw new ArgumentException("Not allowed to write to: " + parts[0]);
            string id;
            if (parts[1] == "albums")
            {
                string name = (string)parameters["name"];
                Directory.CreateDirectory(PhotoStore.FullPath(node[0], name));
                id = PhotoStore.Id(node[0], name);
            }
            else
            {
                var picture = (FacebookMediaObject)parameters["picture"];
                if (!PhotoStore.IsPicture(picture.GetValue())) throw new ArgumentException("Not a picture: " + picture.FileName);
                string album = node.Length > 1 ? node[1] : PhotoStore.DefaultAlbum;
                Directory.CreateDirectory(PhotoStore.FullPath(node[0], album));
                string name = PhotoStore.FreeName(node[0], album, picture.FileName);
                File.WriteAllBytes(PhotoStore.FullPath(node[0], album, name), picture.GetValue());
                id = PhotoStore.Id(node[0], album, name);
            }
            return new JsonObject { { "id", id } };
        }

        private string[] Node(string id)
        {
            string[] node = id == "me" ? new[] { me } : PhotoStore.Resolve(id);
            if (node == null) throw new ArgumentException("Unknown object: " + id);
            return node;
        }

        private static JsonObject User(string user)
        {
            return new JsonObject { { "id", PhotoStore.Id(user) }, { "name", user }, { "link", PhotoStore.Url(user, null, null, 0) } };
        }

        private static JsonObject Album(string user, string album)
        {
            return new JsonObject { { "id", PhotoStore.Id(user, album) }, { "name", album }, { "link", PhotoStore.Url(user, album, null, 0) } };
        }

        /// <summary>
        /// A photo with its three sizes, largest first: the original, at most 720 and at most 200
        /// pixels on the longer side.
        /// </summary>
        private static JsonObject Photo(string user, string album, string photo)
        {
            string file = PhotoStore.FullPath(user, album, photo);
            var size = PhotoStore.ImageSize(file);
            var images = new JsonArray();
            foreach (int maxSide in new[] { 0, 720, 200 })
            {
                var scaled = maxSide == 0 ? size : PhotoStore.ScaledSize(size, maxSide);
                images.Add(new JsonObject { { "source", PhotoStore.Url(user, album, photo, maxSide) }, { "height", scaled.Height }, { "width", scaled.Width } });
            }
            return new JsonObject
            {
                { "id", PhotoStore.Id(user, album, photo) },
                { "link", PhotoStore.Url(user, album, photo, 0) },
                { "source", PhotoStore.Url(user, album, photo, 0) },
                { "updated_time", File.GetLastWriteTimeUtc(file).ToString("o") },
                { "images", images }
            };
        }
    }
}
