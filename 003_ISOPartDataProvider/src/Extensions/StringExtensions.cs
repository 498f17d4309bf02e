/*
 * String helpers that treat null and empty alike. StringStartsWith returns false for either, and
 * FirstNonNull falls back to value2 when value1 is empty, not only when it is null.
 */
using System;

namespace ISOPartDataProvider.Extensions
{
    internal static class StringExtensions
    {
        public static bool StringStartsWith(string value1, string value2)
        {
            if(string.IsNullOrEmpty(value1) ) return false;
            return value1.StartsWith(value2);
        }

        public static string FirstNonNull(string value1, string value2)
        {
            if (!string.IsNullOrEmpty(value1)) return value1;
            return value2;
        }
    }
}
