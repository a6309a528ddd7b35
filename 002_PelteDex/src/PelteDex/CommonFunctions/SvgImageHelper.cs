using System;
using System.IO;
using System.Linq;
using DevExpress.Utils.Svg;

namespace PelteDex.CommonFunctions
{
    /// <summary>
    /// Loads an SVG icon by path. A relative
    /// path is taken from the add-in's folder; a name that is no file there is looked up among the
    /// assembly's embedded resources (callers pass both forms). Null when neither exists.
    /// </summary>
    public static class SvgImageHelper
    {
        public static SvgImage LoadSvgFromFile(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            var assembly = typeof(SvgImageHelper).Assembly;
            var folder = string.IsNullOrEmpty(assembly.Location) ? string.Empty : Path.GetDirectoryName(assembly.Location);
            var fullPath = Path.IsPathRooted(path) ? path : Path.Combine(folder ?? string.Empty, path);
            if (File.Exists(fullPath)) return SvgImage.FromFile(fullPath);

            var resourceName = path.Replace('\\', '.').Replace('/', '.');
            var resource = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(resourceName, StringComparison.OrdinalIgnoreCase));
            return resource == null ? null : SvgImage.FromResources(resource, assembly);
        }
    }
}
