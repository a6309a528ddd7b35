#region

using System;

#endregion

namespace PelteDex.PridaDor.Functions.AllaZa.Classes
{
    /// <summary>
    ///     Compares two strings of characters, with special handling for embedded
    ///     numbers.
    /// </summary>
    public class AlphanumComparatorFast
    {
        /// <summary>
        ///     Compare to objects
        /// </summary>
        /// <returns>int indicating x is less than, equal to or greater than</returns>
        public static int Compare(object x, object y)
        {
            // If either argument is not a string, the method returns 0 and treats the values as
            // equal.
            if (!(x is string s1)) return 0;
            if (!(y is string s2)) return 0;

            int len1 = s1.Length;
            int len2 = s2.Length;
            int marker1 = 0;
            int marker2 = 0;


            // Walk through two the strings with two markers.
            while (marker1 < len1 && marker2 < len2)
            {
                char ch1 = s1[marker1];
                char ch2 = s2[marker2];

                // Some buffers we can build up characters in for each chunk.
                char[] space1 = new char[len1];
                int loc1 = 0;
                char[] space2 = new char[len2];
                int loc2 = 0;

                // Walk through all followwing characters that are digits or
                // characters in BOTH strings starting at the appropriate marker.
                // Collect char arrays.
                do
                {
                    space1[loc1++] = ch1;
                    marker1++;

                    if (marker1 < len1)
                        ch1 = s1[marker1];
                    else
                        break;
                } while (char.IsDigit(ch1) == char.IsDigit(space1[0]));

                do
                {
                    space2[loc2++] = ch2;
                    marker2++;

                    if (marker2 < len2)
                        ch2 = s2[marker2];
                    else
                        break;
                } while (char.IsDigit(ch2) == char.IsDigit(space2[0]));

                // If we have collected numbers, compare them numerically.
                // Otherwise, if we have strings, compare them alphabetically.
                string str1 = new string(space1);
                string str2 = new string(space2);

                // When both chunks are digits they are compared as numbers, so "file9" sorts
                // before "file10". Digit runs of any length are compared without parsing.
                int result = char.IsDigit(space1[0]) && char.IsDigit(space2[0])
                    ? CompareNumbers(space1, loc1, space2, loc2)
                    : str1.CompareTo(str2);

                if (result != 0) return result;
            }

            // When one string is a prefix of the other in chunk terms, the shorter one sorts
            // first. For "a1" against "a1b" this gives 2 - 3 = -1.
            return len1 - len2;
        }

        private static int CompareNumbers(char[] a, int lenA, char[] b, int lenB)
        {
            int i = 0;
            int j = 0;
            while (i < lenA - 1 && a[i] == '0') i++;
            while (j < lenB - 1 && b[j] == '0') j++;
            if (lenA - i != lenB - j) return (lenA - i).CompareTo(lenB - j);
            for (; i < lenA; i++, j++)
                if (a[i] != b[j]) return a[i].CompareTo(b[j]);
            return 0;
        }
    }
}
