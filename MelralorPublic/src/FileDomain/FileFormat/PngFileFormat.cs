/*
 * Describes PNG for FileFormatManager: not recompressable, metadata not editable, the single
 * extension ".png" and MIME type image/png. The extension list is one static instance returned to
 * every caller.
 */
using System;
using System.Collections.Generic;

namespace Melralor.Public.FileDomain.FileFormat
{
    [Serializable]
    public class PngFileFormat : IFileFormat
    {
        public bool IsRecompressable { get { return false; } }
        public bool IsMetadataEditable { get { return false; } }

        [NonSerialized()]//we don't want to serialize it bcz it slows down datacontext
        private static IList<string> extensions = new List<string>() {".png" };
        public IList<string> GetFileExtensionListWLD()
        {
            return extensions;
        }

        public string Mime { get { return "image/png"; } }
    }
}
