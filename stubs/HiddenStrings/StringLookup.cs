// Stand-in for the program's hidden-string lookup, whose decoder is missing from the sources.
// It decodes nothing: each call gives its number back as text.
internal static class StringLookup
{
    internal static string cob(int id) => id.ToString();
    internal static string Get(int id) => id.ToString();
}
