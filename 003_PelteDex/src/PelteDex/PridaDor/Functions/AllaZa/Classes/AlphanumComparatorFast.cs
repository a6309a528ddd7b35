using System;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    /// <summary>
    /// Performs a comparison of two items.
    /// If they are both strings, do an Alphanum Compare, otherwise they are treated as equal
    /// </summary>
    public class AlphanumComparatorFast
    {
        /// <summary>
        /// If either argument is not a string, 0 is returned, so such items sort as equal to
        /// everything.
        /// </summary>
        public static int Compare(object x, object y)
        {
            string s1 = x as string;
            if (s1 == null)
            {
                return 0;
            }

            string s2 = y as string;
            if (s2 == null)
            {
                return 0;
            }

            // Each pass of the loop below takes one run of digits or one run of non-digits from
            // each string.
            int len1 = s1.Length;
            int len2 = s2.Length;
            int marker1 = 0;
            int marker2 = 0;

            // Loop until s1[marker1] and s2[marker2] are first chars
            // that are different. marker1' and marker2' mark where the
            // sequences end, such as 101 and 1 respectively.
            while (marker1 < len1 && marker2 < len2)
            {
                char ch1 = s1[marker1];
                char ch2 = s2[marker2];

                // Some buffers we can build up characters in for each chunk
                char[] space1 = new char[len1];
                int loc1 = 0;
                char[] space2 = new char[len2];
                int loc2 = 0;

                // Walk through all following characters that are digits or
                // characters in BOTH s1 and s2 at the same time.
                do
                {
                    space1[loc1++] = ch1;
                    marker1++;

                    if (marker1 < len1)
                    {
                        ch1 = s1[marker1];
                    }
                    else
                    {
                        break;
                    }
                }
                while (char.IsDigit(ch1) == char.IsDigit(space1[0]));

                do
                {
                    space2[loc2++] = ch2;
                    marker2++;

                    if (marker2 < len2)
                    {
                        ch2 = s2[marker2];
                    }
                    else
                    {
                        break;
                    }
                }
                while (char.IsDigit(ch2) == char.IsDigit(space2[0]));

                // If we have collected numbers, compare them numerically.
                // Otherwise, if we have strings, compare them alphabetically.
                string str1 = new string(space1);
                string str2 = new string(space2);

                int result;

                // A run is compared as a number only when both runs are digits, so "a2" comes
                // before "a10" (2 < 10).
                if (char.IsDigit(space1[0]) && char.IsDigit(space2[0]))
                {
                    string thisNumericChunk = new string(space1, 0, loc1).TrimStart('0');
                    string thatNumericChunk = new string(space2, 0, loc2).TrimStart('0');
                    result = thisNumericChunk.Length != thatNumericChunk.Length
                        ? thisNumericChunk.Length.CompareTo(thatNumericChunk.Length)
                        : string.CompareOrdinal(thisNumericChunk, thatNumericChunk);
                }
                else
                {
                    // A digit run against a text run, or two text runs, are compared as strings
                    // under the current culture.
                    result = str1.CompareTo(str2);
                }

                if (result != 0)
                {
                    return result;
                }
            }
            // When every run matched, the shorter string sorts first; for example "a1" against
            // "a1b" gives 2 - 3 = -1.
            return len1 - len2;
        }
    }
}
