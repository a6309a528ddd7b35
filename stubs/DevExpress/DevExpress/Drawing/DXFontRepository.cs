// Stand-in for DevExpress.Drawing.DXFontRepository: fonts loaded from files for the application (a PrivateFontCollection).
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;

namespace DevExpress.Drawing
{
    public class DXFontRepository
    {
        private PrivateFontCollection fonts = new PrivateFontCollection();
        private readonly List<string> files = new List<string>();

        public static DXFontRepository Instance { get; } = new DXFontRepository();

        public void AddFont(string path)
        {
            fonts.AddFontFile(path);
            files.Add(path);
        }

        public void AddFont(Stream stream)
        {
            string tmp = Path.GetTempFileName();
            using (var f = File.Create(tmp)) stream.CopyTo(f);
            AddFont(tmp);
        }

        public void AddFont(byte[] data) => AddFont(new MemoryStream(data));

        public IList<FontFamily> GetFonts() => fonts.Families;

        public bool IsFontAdded(string familyName)
        {
            foreach (var f in fonts.Families) if (string.Equals(f.Name, familyName, System.StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }

        public void Clear()
        {
            fonts.Dispose();
            fonts = new PrivateFontCollection();
            files.Clear();
        }
    }
}
