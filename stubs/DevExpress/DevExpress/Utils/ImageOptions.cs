// Stand-in for DevExpress.Utils.ImageOptions: raster/SVG image settings of an element.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Svg;

namespace DevExpress.Utils
{
    public class ImageOptions
    {
        private Image image;
        private SvgImage svgImage;
        private Size svgImageSize;
        private object images;
        private int imageIndex = -1;

        public event EventHandler Changed;

        public Image Image { get => image; set { image = value; OnChanged(); } }
        public SvgImage SvgImage { get => svgImage; set { svgImage = value; OnChanged(); } }
        public Size SvgImageSize { get => svgImageSize; set { svgImageSize = value; OnChanged(); } }
        public object Images { get => images; set { images = value; OnChanged(); } }
        public int ImageIndex { get => imageIndex; set { imageIndex = value; OnChanged(); } }

        /// <summary>The raster image to show: Image, else Images[ImageIndex].</summary>
        public virtual Image GetImage()
        {
            if (image != null) return image;
            if (imageIndex >= 0)
            {
                if (images is ImageList il && imageIndex < il.Images.Count) return il.Images[imageIndex];
                if (images is ImageCollection ic && imageIndex < ic.Images.Count) return ic.Images[imageIndex];
            }
            return null;
        }

        public bool HasImage => GetImage() != null || svgImage != null;

        public virtual void Assign(ImageOptions source)
        {
            if (source == null) return;
            image = source.image; svgImage = source.svgImage; svgImageSize = source.svgImageSize;
            images = source.images; imageIndex = source.imageIndex;
            OnChanged();
        }

        protected virtual void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }
}
