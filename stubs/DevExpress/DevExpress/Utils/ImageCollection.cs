// Stand-in for DevExpress.Utils.ImageCollection: a component holding a list of images (ImageStream restores them from resources).
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public class ImageCollection : Component
    {
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }

        public Images Images { get; } = new Images();
        public Size ImageSize { get; set; } = new Size(16, 16);
        public Color TransparentColor { get; set; }

        public ImageCollectionStreamer ImageStream
        {
            get => new ImageCollectionStreamer(this);
            set { Images.Clear(); if (value != null) foreach (var i in value.Images) Images.Add(i); }
        }

        public void AddImage(Image image) => Images.Add(image);
        public void AddImage(Image image, string name) => Images.Add(image, name);
        public void Clear() => Images.Clear();
    }

    /// <summary>Stand-in for DevExpress.Utils.Images: named list of images.</summary>
    public class Images : List<Image>
    {
        private readonly List<string> keys = new List<string>();

        public new void Add(Image image) => Add(image, string.Empty);
        public void Add(Image image, string name) { base.Add(image); keys.Add(name ?? string.Empty); }
        public new void Clear() { base.Clear(); keys.Clear(); }
        public Image this[string name] { get { int i = keys.IndexOf(name); return i >= 0 && i < Count ? this[i] : null; } }
        public IList<string> Keys => keys.AsReadOnly();
    }
}
