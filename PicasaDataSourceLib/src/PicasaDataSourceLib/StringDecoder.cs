using System;

namespace PicasaDataSourceLib
{
    /// <summary>
    /// The code hides some of its strings behind numbers. They are not decoded here: this class
    /// only lets the code build, and asking for a hidden string throws.
    /// </summary>
    internal static class StringDecoder
    {
        public static string GetString(int id)
        {
            throw new NotSupportedException("Hidden string " + id + " is not available.");
        }
    }
}
