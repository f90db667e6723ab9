/*
 * Adds two string helpers: Between cuts out the text between two markers, and CreatePath passes
 * its segments to Path.Combine.
 */
using System.IO;

namespace IXVEVO.ExternalDisplayControl.Utilities
{
    /// <summary>
    /// Provides commonly used methods for string type.
    /// </summary>
    public static class StringOperator
    {
        public static string Between(this string value, string a, string b)
        {
            // Both markers are searched from the start of value, so b must first occur after the
            // end of a. For example, "[ab]".Between("[", "]") gives "ab", while a missing marker
            // or an empty span gives "".
            int posA = value.IndexOf(a, System.StringComparison.Ordinal);
            int posB = value.IndexOf(b, System.StringComparison.Ordinal);
            if (posA == -1)
            {
                return "";
            }
            if (posB == -1)
            {
                return "";
            }
            int adjustedPosA = posA + a.Length;
            if (adjustedPosA >= posB)
            {
                return "";
            }
            return value.Substring(adjustedPosA, posB - adjustedPosA);
        }

        /// <summary>
        /// Combines one or more paths into a string
        /// </summary>
        public static string CreatePath(params string[] paths)
        {
            return Path.Combine(paths);
        }
    }
}
