// Stand-in for the program's hidden-string resource table (ResourceStrings), whose decoder is missing from the sources.
// It decodes nothing: each call gives its number back as text.
internal static class ResourceStrings
{
    internal static string Lookup(int id) => id.ToString();

    internal static string GetString(int id) => id.ToString();
}
