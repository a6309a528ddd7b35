// Stand-in for DevExpress.Utils.SvgImageCollection: a component holding named SVG images.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils.Svg;

namespace DevExpress.Utils
{
    public class SvgImageCollection : Component
    {
        private readonly List<string> keys = new List<string>();
        private readonly List<SvgImage> images = new List<SvgImage>();

        public SvgImageCollection() { }
        public SvgImageCollection(IContainer container) { container?.Add(this); }

        public Size ImageSize { get; set; } = new Size(16, 16);
        public int Count => images.Count;
        public SvgImage this[int index] => images[index];
        public SvgImage this[string name] { get { int i = keys.IndexOf(name); return i >= 0 ? images[i] : null; } }
        public IList<string> Keys => keys.AsReadOnly();

        public void Add(string name, SvgImage image) { keys.Add(name); images.Add(image); }
        public void Add(SvgImage image) => Add(string.Empty, image);
        public bool ContainsKey(string name) => keys.Contains(name);
        public void Clear() { keys.Clear(); images.Clear(); }
    }
}
