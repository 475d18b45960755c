/*
 * Lets an item know whether it is the current selection and which list holds it.
 */
using System.Collections;

namespace Melralor.Public.Common
{
    public interface ICollectionAware
    {
        bool IsSelectedAsCurrentItem { get; set; }
        IList collectingContainer { get; set; }
    }
}
