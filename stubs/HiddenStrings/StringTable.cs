// Stand-in for the program's hidden-string table, whose decoder is missing from the sources.
// It decodes nothing: each call gives its number back as text.
internal static class StringTable
{
    internal static string Get(int id) => id.ToString();

    internal static string GetString(int id) => id.ToString();

    internal static string bwk(int id) => id.ToString();

    internal static string qq(int id) => id.ToString();

    internal static string zs(int id) => id.ToString();
}
