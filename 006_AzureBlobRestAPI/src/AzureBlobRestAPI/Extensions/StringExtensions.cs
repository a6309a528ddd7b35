/*
 * Adds string search and replace extensions that match with a caller-chosen StringComparison, such
 * as ignoring case.
 */
using System;

namespace AzureBlobRestAPI.Extensions
{
    public static class StringExtensions
    {
        public static bool Contains(this string source, string value, StringComparison comparisonType)
        {
            if (source == null) throw new ArgumentNullException($"source");
            if (value == null) throw new ArgumentNullException($"value");
            // An empty value is found at index 0, so it returns true.
            return (source.IndexOf(value, comparisonType) >= 0);
        }

        public static string Replace(this string source, string oldValue, string newValue, StringComparison comparisonType)
        {
            if (source == null) throw new ArgumentNullException($"source");
            if (oldValue == null) throw new ArgumentNullException($"oldValue");
            if (oldValue.Length == 0) throw new ArgumentException($"String cannot be of zero length.", $"oldValue");

            // A null replacement deletes each match.
            if (newValue == null) newValue = string.Empty;

            string result = source;
            // Matches are found left to right and replaced one at a time.
            int pos = result.IndexOf(oldValue, comparisonType);
            while (pos >= 0)
            {
                // remove the found value
                result = result.Remove(pos, oldValue.Length);
                // insert new value
                result = result.Insert(pos, newValue);
                /* next position after inserted value */
                pos = result.IndexOf(oldValue, pos + newValue.Length, comparisonType);
            }

            return result;
        }
    }
}
