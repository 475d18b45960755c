/*
 * Holds one named string value, with both parts freely settable.
 */
namespace Melralor.Public.Settings
{
    public class NameAndValue
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
