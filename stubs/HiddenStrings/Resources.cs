// Stand-in for the hidden-string keys frmAddParameters reads as Resources.Icons.X.Index() and
// Resources.Images.X.Index() (the font name and the SVG path of the form; the other copies of the
// form read the same texts through StringTable/ResourceStrings). Their table is missing from the
// sources, so it decodes nothing: Index() (ResourceIndex.cs) gives the key's number back as text.
namespace CalviRix.Forms
{
    internal static class Resources
    {
        internal enum Icons { Parameter }
        internal enum Images { ParameterExport }
    }
}
