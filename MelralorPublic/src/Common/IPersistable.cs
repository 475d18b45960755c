/*
 * Saving and restoring an object's state as string key/value pairs, plus a GUID string that
 * identifies it.
 */
using System.Collections.Generic;

namespace Melralor.Public.Common
{
    public interface IPersistable
    {
        string GetGUIDString();
        void StorePropertiesAsKeyValueCollection(Dictionary<string, string> propertyValues);
        void InitializeFromKeyValueCollection(Dictionary<string, string> propertyValues);
    }
}
