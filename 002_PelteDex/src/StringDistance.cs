/*
 * Computes the smallest number of single-character insertions, deletions and substitutions that
 * turn one string into the other, using a full table of prefix-to-prefix distances.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

/// <summary>
/// Lightweight Levenshtein distance implementation (case-sensitive).
/// </summary>
internal static class StringDistance
{
    public static int Distance(string a, string b)
    {
        var lenA = a.Length;
        var lenB = b.Length;
        var dp = new int[lenA + 1, lenB + 1];

        // An empty side costs the other string's length; for example, ("", "abc") gives 3.
        if (lenA == 0) return lenB;
        if (lenB == 0) return lenA;

        for (var i = 0; i <= lenA; dp[i, 0] = i++)
        {
            /* no-op */
        }

        for (var j = 0; j <= lenB; dp[0, j] = j++)
        {
            /* no-op */
        }

        for (var i = 1; i <= lenA; i++)
        {
            for (var j = 1; j <= lenB; j++)
            {
                var cost = b[j - 1] == a[i - 1] ? 0 : 1;
                // Each cell takes the cheapest of deletion, insertion, or match/substitution;
                // "kitten" against "sitting" ends at 3.
                dp[i, j] = Math.Min(
                    Math.Min(dp[i - 1, j] + 1, dp[i, j - 1] + 1),
                    dp[i - 1, j - 1] + cost);
            }
        }

        return dp[lenA, lenB];
    }
}
