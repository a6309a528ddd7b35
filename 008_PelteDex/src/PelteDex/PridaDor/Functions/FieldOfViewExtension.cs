/*
 * Sorts FieldOfView items by IDFOV in natural order. The extension passes each IDFOV to the
 * comparer, which turns both values into strings and splits them into runs of digits and
 * non-digits. It then compares the runs pair by pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.PridaDor.Functions
{
    public static class FieldOfViewExtension
    {
        public static IEnumerable<FieldOfView> OrderByAlphaNumeric(
           this IEnumerable<FieldOfView> list)
        {
            return list.OrderBy(a => a.IDFOV, new AlphanumericComparer());
        }
        public class AlphanumericComparer : IComparer<object>
        {
            public int Compare(object x, object y)
            {
                string s1 = x?.ToString();
                string s2 = y?.ToString();

                return AlphanumericComparerImpl(s1, s2);
            }

            private int AlphanumericComparerImpl(string a, string b)
            {
                var regex = new System.Text.RegularExpressions.Regex(@"\d+|\D+", System.Text.RegularExpressions.RegexOptions.Compiled);
                var parts1 = regex.Matches(a ?? string.Empty);
                var parts2 = regex.Matches(b ?? string.Empty);

                for (int i = 0; i < Math.Min(parts1.Count, parts2.Count); i++)
                {
                    int comparison;

                    // A run pair counts as numeric only if both runs parse as int, so "FOV2" sorts
                    // before "FOV10" because 2 < 10. A digit run that overflows int falls back to
                    // the string branch.
                    if (int.TryParse(parts1[i].Value, out int num1) && int.TryParse(parts2[i].Value, out int num2))
                    {
                        comparison = num1.CompareTo(num2); // Numeric comparison
                    }
                    else
                    {
                        comparison = StringComparer.OrdinalIgnoreCase.Compare(parts1[i].Value, parts2[i].Value);  // Case-insensitive string comparison
                    }

                    if (comparison != 0)
                    {
                        return comparison;
                    }
                }

                // When every shared run is equal, the id with fewer runs sorts first, so "A1"
                // comes before "A1b".
                return parts1.Count.CompareTo(parts2.Count);
            }
        }
    }
}
