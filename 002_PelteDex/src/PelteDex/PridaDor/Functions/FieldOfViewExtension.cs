/*
 * Sorts FieldOfView items by IDFOV in natural order, so "A2" sorts before "A10". Each IDFOV goes
 * through the comparer as a string, which is split into digit and non-digit runs and compared run
 * by run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using PelteDex.PridaDor.Functions;

namespace PelteDex.PridaDor.Functions
{
    public static class FieldOfViewExtension
    {
        public static IEnumerable<FieldOfView> OrderByAlphaNumeric(this IEnumerable<FieldOfView> list)
        {
            return
                list.OrderBy(a => a.IDFOV, new AlphanumericComparer());
        }

        public class AlphanumericComparer : IComparer<object>
        {
            public int Compare(object x, object y)
            {
                // A null key becomes an empty string below and yields no runs, so it ties with ""
                // and sorts before any non-empty key.
                string s1 = x != null ? x.ToString() : null;
                string s2 = y != null ? y.ToString() : null;

                return CompareAlphaNumeric(s1, s2);
            }

            private int CompareAlphaNumeric(string a, string b)
            {
                var regex = new Regex(@"(\d+)|([^\d]+)", RegexOptions.Compiled);
                var aMatches = regex.Matches(a ?? string.Empty);
                var bMatches = regex.Matches(b ?? string.Empty);

                for (int i = 0; i < Math.Min(aMatches.Count, bMatches.Count); i++)
                {
                    int comparison;
                    // Only when both runs fit an int are they compared by value, so "9" precedes
                    // "10"; otherwise, as with a digit run against letters, case-insensitive
                    // ordinal text decides.
                    if (int.TryParse(aMatches[i].Value, out var aNum) &&
                        int.TryParse(bMatches[i].Value, out var bNum))
                    {
                        comparison = aNum.CompareTo(bNum);
                    }
                    else
                    {
                        comparison = StringComparer.OrdinalIgnoreCase
                            .Compare(aMatches[i].Value, bMatches[i].Value);
                    }

                    if (comparison != 0)
                        return comparison;
                }

                // When all shared runs tie, fewer runs sort first: "A" (one run) precedes "A1"
                // (two).
                return aMatches.Count.CompareTo(bMatches.Count);
            }
        }
    }
}
