/*
 * Defines four edit modes, implicitly numbered 0 to 3 in order.
 */
#region Using Directives



#endregion

namespace Melralor.Public.FileDomain.Metadata
{
    public enum MetadataEditMode
    {
        APPEND,
        OVERWRITE,
        SET_IF_UNSPECIFIED,
        LEAVE_INTACT
    }
}
