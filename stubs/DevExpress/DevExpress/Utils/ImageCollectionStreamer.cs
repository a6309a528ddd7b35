// Stand-in for DevExpress.Utils.ImageCollectionStreamer: serializable carrier of an ImageCollection's images (PNG bytes).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;

namespace DevExpress.Utils
{
    [Serializable]
    public class ImageCollectionStreamer : ISerializable
    {
        public ImageCollectionStreamer(ImageCollection collection)
        {
            if (collection != null) Images.AddRange(collection.Images);
        }

        protected ImageCollectionStreamer(SerializationInfo info, StreamingContext context)
        {
            try
            {
                var data = (byte[][])info.GetValue("Images", typeof(byte[][]));
                foreach (var b in data) Images.Add(Image.FromStream(new MemoryStream(b)));
            }
            catch (SerializationException) { }
        }

        public List<Image> Images { get; } = new List<Image>();

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            var data = new List<byte[]>();
            foreach (var img in Images)
                using (var ms = new MemoryStream()) { img.Save(ms, ImageFormat.Png); data.Add(ms.ToArray()); }
            info.AddValue("Images", data.ToArray());
        }
    }
}
