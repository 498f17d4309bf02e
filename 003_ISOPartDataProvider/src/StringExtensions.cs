/*
 * String helpers that accept null or empty input instead of failing on it.
 */
using System;

namespace ISOPartDataProvider
{
    static class StringExtensions
    {
        public static bool StringStartsWith(string value1, string value2)
        {
            // A null or empty value1 gives false before StartsWith is called.
            if (string.IsNullOrEmpty(value1))
            {
                return false;
            }
            else
            {
                return value1.StartsWith(value2);
            }           
        }
        public static string FirstNonNull(string value1, string value2)
        {
            // An empty value1 counts like null, so ("", "A") returns "A".
            if (!string.IsNullOrEmpty(value1))
            {
                return value1;
            }
            else
            {
                return value2;
            }
        }
    }
}
