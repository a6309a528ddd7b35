// Stand-in for the program's hidden-string lookup v.eo (used by part 006's RequestSigner), whose
// decoder is missing from the sources. It decodes nothing: each call gives its number back as text.
internal static class v
{
    internal static string eo(int id) => id.ToString();
}
