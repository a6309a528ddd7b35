// Stand-in for the lookup behind Resources.Icons.X.Index() / Resources.Images.X.Index() (see
// Resources.cs). It decodes nothing: each key gives its number back as text.
using System;

namespace CalviRix.Forms
{
    internal static class ResourceIndex
    {
        internal static string Index(this Enum key) => Convert.ToInt32(key).ToString();
    }
}
