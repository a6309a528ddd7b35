// Stand-in for DevExpress.XtraRichEdit.API.Native.DocumentImageSource: a picture to put into a document.
using System.Drawing;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class DocumentImageSource
    {
        private DocumentImageSource(Image image) { Image = image; }

        internal Image Image { get; }

        public static DocumentImageSource FromImage(Image image) => new DocumentImageSource(image);
    }
}
