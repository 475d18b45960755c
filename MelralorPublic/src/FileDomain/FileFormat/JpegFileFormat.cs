/*
 * Describes JPEG for FileFormatManager, the only built-in format marked recompressable with
 * editable metadata. It lists two extensions, ".jpg" first and ".jpeg" second, and exposes its
 * MIME type as a public constant.
 */
using System;
using System.Collections.Generic;

namespace Melralor.Public.FileDomain.FileFormat
{
    [Serializable]
    public class JpegFileFormat : IFileFormat
    {
        public const string MIME_SRING = "image/jpeg";

        public bool IsRecompressable { get { return true; } }
        public bool IsMetadataEditable { get { return true; } }

        [NonSerialized()]//we don't want to serialize it bcz it slows down datacontext
        private static IList<string> extensions = new List<string>() {".jpg", ".jpeg" };
        public IList<string> GetFileExtensionListWLD()
        {
            return extensions;
        }


        public string Mime { get { return MIME_SRING; } }
    }
}
