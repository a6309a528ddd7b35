// Stand-in for the program's hidden-string class EncodedStrings, whose decoder is missing from the sources.
// It decodes nothing: each call gives its number back as text.
internal static class EncodedStrings
{
    internal static string qq(int id) => id.ToString();
}
