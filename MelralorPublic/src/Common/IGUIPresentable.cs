/*
 * What the GUI shows for an item: an icon bitmap, a display name and a short description.
 */
using System.Windows.Media.Imaging;

namespace Melralor.Public.Common
{
    public interface IGUIPresentable
    {
        BitmapSource PictogramIcon { get; }
        string HumanReadableName { get; }
        string HumanReadableShortDescr { get; }
    }
}
