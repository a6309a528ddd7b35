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
        int sourceLength = source.Length;
        int targetLength = target.Length;
        // Cell [k,l] holds the distance between the first k characters of source and the first l
        // of target.
        int[,] distances = new int[sourceLength + 1, targetLength + 1];
        if (sourceLength == 0)
        {
            return targetLength;
        }
        if (targetLength == 0)
        {
            return sourceLength;
        }
        // Turning a prefix into the empty string costs one deletion per character.
        for (int i = 0; i <= sourceLength; distances[i, 0] = i++)
        {
        }
        for (int j = 0; j <= targetLength; distances[0, j] = j++)
        {
        }
        for (int k = 1; k <= sourceLength; k++)
        {
            for (int l = 1; l <= targetLength; l++)
            {
                int substitutionCost = ((target[l - 1] == source[k - 1]) ? 0 : 1);
                // For example, "cat" to "cut" gives 1, a single substitution.
                distances[k, l] = Math.Min(Math.Min(distances[k - 1, l] + 1, distances[k, l - 1] + 1), distances[k - 1, l - 1] + substitutionCost);
            }
        }
        return distances[sourceLength, targetLength];
    }
}
