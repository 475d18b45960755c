using System;

namespace Melralor.Public.Common
{
    public static class StringExtensions
    {
        private static char[] FS_NORMALIZE_TRIM_CHARS = new char[] { ' ', '\\' };

        /// <summary>
        /// Trims trailing spaces and backslashes. A bare drive then gets its root backslash back:
        /// "C:\\ " becomes "C:" and then "C:\\", while "C:\\Pics\\" becomes "C:\\Pics".
        /// </summary>
        public static string NormalizeFSName(this string input)
        {
            if (input == null) return null;
            string output = input.TrimEnd(FS_NORMALIZE_TRIM_CHARS);
            if (output.EndsWith(":")) 
                { output += "\\"; }
            return output;
        }

        /// <summary>
        /// returns false if subject or stringToFind is null
        /// or if subject does not contain stringToFind
        /// </summary>
        public static bool ContainsNullSafe(this string subjectString, string stringToFind)
        {
            if (subjectString == null) 
                { return false; }
            if (stringToFind == null) 
                { return false; }

            return subjectString.Contains(stringToFind);
        }

        /// <summary>
        /// returns false if subject or stringToFind is null
        /// or if subject does not contain stringToFind
        /// performs safe comparison IGNORING CASE
        /// </summary>
        public static bool ContainsNullSafeIC(this string subjectString, string stringToFind)
        {
            if (subjectString == null) { return false; }
            if (stringToFind == null) { return false; }

            // Compares with the current culture, so the result can vary with the user's locale.
            return subjectString
                        .IndexOf(stringToFind, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        /// <summary>
        /// returns false if subject or stringToFind is null
        /// or if subject does not contain stringToFind
        /// performs safe comparison
        /// </summary>
        public static bool ContainsNullSafeEx(this string subjectString,
            string stringToFind,
            StringComparison stringComparison)
        {
            if (subjectString == null) { return false; }
            if (stringToFind == null) { return false; }

            return subjectString.IndexOf(stringToFind, stringComparison) >= 0;

        }

        /// <summary>
        /// Null, empty and whitespace-only strings all count as equal to one another: "" equals
        /// null and "  " equals "". Non-blank strings compare exactly, case included, and are not
        /// trimmed: "a" differs from "a ".
        /// </summary>
        public static bool EqualsEx(this string s1, string s2)
        {
            if (s1 == null && s2 == null) return true;
            if ((s1 != null && s1.Trim().Length == 0) || s1 == null)
            {
                if ((s2 != null && s2.Trim().Length == 0) || s2 == null)
                {
                    return true;
                }
            }
            if (s1 == s2) return true;
            return false;
        }

        public static bool NotEqualsEx(this string s1, string s2)
        {
            return !EqualsEx(s1, s2);
        }

        /// <summary>
        /// Converts the first letter of the string to upper case and the rest to lower case.
        /// e.g. If the string is "lineItem" this method will convert it to "Lineitem"
        /// </summary>
        public static string ToPascalCase(this string s1)
        {
            if (string.IsNullOrEmpty(s1))
            {
                return s1;
            }

            string lower = s1.ToLower();
            string firstLetter = s1.Substring(0, 1).ToUpper();

            return firstLetter + lower.Substring(1);
        }
    }
}
