// Stand-in for DevExpress.Utils.ImageCollection: a component holding a list of images (ImageStream restores them from resources).
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public class ImageCollection : Component, ISupportInitialize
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

        /// <summary>Designer initialization: nothing to hold back (images are stored as they are set).</summary>
        public void BeginInit() { }
        public void EndInit() { }

        public void AddImage(Image image) => Images.Add(image);
        public void AddImage(Image image, string name) => Images.Add(image, name);
        public void Clear() => Images.Clear();

        /// <summary>Inserts a (resource) image under a name at an index.</summary>
        public void InsertImage(Image image, string name, System.Type resourceType, int index) => Images.Insert(index, image, name);
    }
}
