// Stand-in for DevExpress.Utils.Images : named list of images.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public class Images : List<Image>
    {
        private readonly List<string> keys = new List<string>();

        public new void Add(Image image) => Add(image, string.Empty);
        public void Add(Image image, string name) { base.Add(image); keys.Add(name ?? string.Empty); }
        public new void Clear() { base.Clear(); keys.Clear(); }
        public void Insert(int index, Image image, string name)
        {
            index = System.Math.Max(0, System.Math.Min(Count, index));
            base.Insert(index, image); keys.Insert(index, name ?? string.Empty);
        }
        public void SetKeyName(int index, string name) => keys[index] = name ?? string.Empty;
        public Image this[string name] { get { int i = keys.IndexOf(name); return i >= 0 && i < Count ? this[i] : null; } }
        public IList<string> Keys => keys.AsReadOnly();
    }
}
