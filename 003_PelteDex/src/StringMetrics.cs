using System;

/// <summary>
/// Utility methods for string operations.
/// </summary>
internal static class StringMetrics
{
    /// <summary>
    /// Calculates the Levenshtein distance between two strings.
    /// The distance is the number of edits (insertions, deletions, substitutions)
    /// required to transform one string into the other.
    /// </summary>
    /// <param name="source">The first string.</param>
    /// <param name="target">The second string.</param>
    /// <returns>The edit distance between the two strings.</returns>
    public static int LevenshteinDistance(string source, string target)
    {
        int length = source.Length;
        int length2 = target.Length;
        // Cell [k,l] holds the distance between the first k characters of source and the first l
        // of target.
        int[,] array = new int[length + 1, length2 + 1];
        if (length == 0)
        {
            return length2;
        }
        if (length2 == 0)
        {
            return length;
        }
        // Turning a prefix into the empty string costs one deletion per character.
        for (int i = 0; i <= length; array[i, 0] = i++)
        {
        }
        for (int j = 0; j <= length2; array[0, j] = j++)
        {
        }
        for (int k = 1; k <= length; k++)
        {
            for (int l = 1; l <= length2; l++)
            {
                int num = ((target[l - 1] == source[k - 1]) ? 0 : 1);
                // For example, "cat" to "cut" gives 1, a single substitution.
                array[k, l] = Math.Min(Math.Min(array[k - 1, l] + 1, array[k, l - 1] + 1), array[k - 1, l - 1] + num);
            }
        }
        return array[length, length2];
    }
}
