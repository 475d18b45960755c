#region Using Directives

using System.Collections.Generic;

using Melralor.Public.FileDomain.Metadata;

#endregion

namespace Melralor.Public.FileDomain.FileFormat
{
    /// <summary>
    /// Describes one file format by MIME type, with the extensions that map to it and whether
    /// recompression and metadata edits are allowed.
    /// </summary>
    public interface IFileFormat
    {
        bool IsRecompressable { get; }

        bool IsMetadataEditable { get; }

        //e.g. image/jpeg
        string Mime { get; }

        //mime has no info about existing extensions for a certain mime hence this part
        IList<string> GetFileExtensionListWLD(); //has to contain at least one entry
        //e.g. returns in a list {"jpeg", "jpg", "jpe"}
    }
}
