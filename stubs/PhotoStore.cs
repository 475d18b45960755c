// Stand-in for the photo services' servers (Facebook Graph, Picasa Web Albums): a local photo store,
// users as folders, albums as sub-folders, photos as files, and a small loopback HTTP server that
// serves its photos. Settings (appSettings of the host's .config): PhotoStoreFolder (default
// %LOCALAPPDATA%\PhotoStore), PhotoStorePort (default 8765), PhotoStoreUser (who signs in,
// default the Windows user name).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace ServiceStubs
{
    public static class PhotoStore
    {
        public const string DefaultAlbum = "default";

        private static readonly string[] imageExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };

        private static TcpListener listener;

        public static string Root
        {
            get
            {
                return ConfigurationManager.AppSettings["PhotoStoreFolder"]
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PhotoStore");
            }
        }

        public static int Port
        {
            get { return int.Parse(ConfigurationManager.AppSettings["PhotoStorePort"] ?? "8765"); }
        }

        public static string SignedInUser
        {
            get { return ConfigurationManager.AppSettings["PhotoStoreUser"] ?? Environment.UserName; }
        }

        /// <summary>
        /// The loopback server's address; the server starts on first use.
        /// </summary>
        public static string BaseUrl
        {
            get
            {
                lock (imageExtensions)
                {
                    if (listener == null)
                    {
                        var started = new TcpListener(IPAddress.Loopback, Port);
                        started.Start();
                        listener = started;
                        new Thread(Serve) { IsBackground = true }.Start();
                    }
                }
                return "http://127.0.0.1:" + Port + "/";
            }
        }

        public static string FullPath(params string[] parts)
        {
            return Path.Combine(new[] { Root }.Concat(parts).ToArray());
        }

        public static IList<string> Users()
        {
            return Directory.Exists(Root) ? Directory.GetDirectories(Root).Select(Path.GetFileName).OrderBy(n => n).ToList() : new List<string>();
        }

        public static IList<string> Albums(string user)
        {
            string dir = FullPath(user);
            return Directory.Exists(dir) ? Directory.GetDirectories(dir).Select(Path.GetFileName).OrderBy(n => n).ToList() : new List<string>();
        }

        public static IList<string> Photos(string user, string album)
        {
            string dir = FullPath(user, album);
            return Directory.Exists(dir)
                ? Directory.GetFiles(dir).Select(Path.GetFileName)
                    .Where(n => imageExtensions.Contains(Path.GetExtension(n).ToLowerInvariant())).OrderBy(n => n).ToList()
                : new List<string>();
        }

        /// <summary>
        /// The URL of a stored file; with maxSide above 0 the server scales the picture down so that
        /// its longer side is at most maxSide pixels.
        /// </summary>
        public static string Url(string user, string album, string photo, int maxSide)
        {
            string url = BaseUrl + string.Join("/", new[] { user, album, photo }.Where(p => p != null).Select(Uri.EscapeDataString));
            return maxSide > 0 ? url + "?s=" + maxSide : url;
        }

        public static Size ImageSize(string file)
        {
            using (var stream = File.OpenRead(file))
            using (var image = System.Drawing.Image.FromStream(stream, false, false))
            {
                return image.Size;
            }
        }

        /// <summary>
        /// Whether the bytes are a picture that the store can serve and measure.
        /// </summary>
        public static bool IsPicture(byte[] bytes)
        {
            try
            {
                using (System.Drawing.Image.FromStream(new MemoryStream(bytes), false, true)) return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        public static Size ScaledSize(Size size, int maxSide)
        {
            double factor = Math.Min(1.0, (double)maxSide / Math.Max(size.Width, size.Height));
            return new Size((int)Math.Round(size.Width * factor), (int)Math.Round(size.Height * factor));
        }

        /// <summary>
        /// A short stable id for a user, album or photo: the start of the SHA-1 of its path in the store.
        /// </summary>
        public static string Id(params string[] parts)
        {
            using (var sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(string.Join("/", parts)));
                return BitConverter.ToString(hash, 0, 8).Replace("-", "").ToLowerInvariant();
            }
        }

        /// <summary>
        /// Finds the user, album or photo with this id: one, two or three path parts, or null.
        /// </summary>
        public static string[] Resolve(string id)
        {
            foreach (string user in Users())
            {
                if (Id(user) == id) return new[] { user };
                foreach (string album in Albums(user))
                {
                    if (Id(user, album) == id) return new[] { user, album };
                    foreach (string photo in Photos(user, album))
                    {
                        if (Id(user, album, photo) == id) return new[] { user, album, photo };
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The name itself when the album has no such file yet, else "name (2).ext", "name (3).ext"...
        /// </summary>
        public static string FreeName(string user, string album, string name)
        {
            string free = name;
            for (int n = 2; File.Exists(FullPath(user, album, free)); n++)
            {
                free = Path.GetFileNameWithoutExtension(name) + " (" + n + ")" + Path.GetExtension(name);
            }
            return free;
        }

        /// <summary>
        /// Text kept beside a photo, such as its summary or keywords, in "photo.kind.txt".
        /// </summary>
        public static string ReadSidecar(string file, string kind)
        {
            string path = file + "." + kind + ".txt";
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }

        public static void WriteSidecar(string file, string kind, string text)
        {
            File.WriteAllText(file + "." + kind + ".txt", text ?? string.Empty);
        }

        public static void MovePhoto(string file, string newFile)
        {
            File.Move(file, newFile);
            foreach (string kind in new[] { "summary", "keywords" })
            {
                if (File.Exists(file + "." + kind + ".txt")) File.Move(file + "." + kind + ".txt", newFile + "." + kind + ".txt");
            }
        }

        public static void DeletePhoto(string file)
        {
            foreach (string path in new[] { file, file + ".summary.txt", file + ".keywords.txt" })
            {
                if (File.Exists(path)) File.Delete(path);
            }
        }

        /// <summary>
        /// Turns the stored picture clockwise by 90, 180 or 270 degrees, keeping its format.
        /// </summary>
        public static void Rotate(string file, int degrees)
        {
            RotateFlipType type = degrees == 90 ? RotateFlipType.Rotate90FlipNone
                : degrees == 180 ? RotateFlipType.Rotate180FlipNone : RotateFlipType.Rotate270FlipNone;
            using (var bitmap = new Bitmap(new MemoryStream(File.ReadAllBytes(file))))
            {
                ImageFormat format = bitmap.RawFormat;
                bitmap.RotateFlip(type);
                bitmap.Save(file, format);
            }
        }

        private static byte[] Scale(string file, int maxSide)
        {
            using (var original = System.Drawing.Image.FromFile(file))
            using (var scaled = new Bitmap(original, ScaledSize(original.Size, maxSide)))
            using (var output = new MemoryStream())
            {
                scaled.Save(output, ImageFormat.Jpeg);
                return output.ToArray();
            }
        }

        private static void Serve()
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    // A request that fails, such as a picture that cannot be decoded, only drops
                    // its connection; the host process goes on.
                    try { Answer(client); }
                    catch (Exception) { client.Close(); }
                });
            }
        }

        /// <summary>
        /// Answers one GET: a stored file (scaled with ?s=N), or a short page for the sign-in address.
        /// </summary>
        private static void Answer(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                string[] requestLine = (reader.ReadLine() ?? string.Empty).Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }

                string target = requestLine.Length > 1 ? requestLine[1] : "/";
                string[] pathAndQuery = target.Split('?');
                string relative = Uri.UnescapeDataString(pathAndQuery[0]).TrimStart('/');
                string file = Path.GetFullPath(FullPath(relative.Split('/')));
                int maxSide = pathAndQuery.Length > 1 && pathAndQuery[1].StartsWith("s=") ? int.Parse(pathAndQuery[1].Substring(2)) : 0;

                string status = "200 OK", type = "image/jpeg";
                byte[] body;
                if (file.StartsWith(Path.GetFullPath(Root)) && File.Exists(file))
                {
                    body = maxSide > 0 ? Scale(file, maxSide) : File.ReadAllBytes(file);
                    string extension = Path.GetExtension(file).TrimStart('.').ToLowerInvariant();
                    if (maxSide == 0 && extension != "jpg" && extension != "jpeg")
                    {
                        type = "image/" + extension;
                    }
                }
                else if (relative == "login")
                {
                    type = "text/html";
                    body = Encoding.UTF8.GetBytes("<html><body>Signed in.</body></html>");
                }
                else
                {
                    status = "404 Not Found";
                    type = "text/plain";
                    body = Encoding.UTF8.GetBytes("Not found");
                }
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 " + status + "\r\nContent-Type: " + type
                    + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
            }
        }
    }
}
