/*
 * Ordinal string equality that ignores case, with hashes from the same rule, so strings that
 * compare equal also hash alike in dictionaries and sets.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// String equality that ignores case.
/// </summary>
internal class CaseInsensitiveComparer : IEqualityComparer<string>
{
    public bool Equals(string x, string y)
    {
        return string.Equals(x, y, StringComparison.OrdinalIgnoreCase);
    }

    public int GetHashCode(string obj)
    {
        return StringComparer.OrdinalIgnoreCase.GetHashCode(obj);
    }
}
