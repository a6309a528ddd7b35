// Part of the stand-in for Autodesk.Revit.DB (not a host type): draws a view of the in-memory model
// (element points, curves and filled regions seen from above) into an image file for Document.ExportImage.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace Autodesk.Revit.DB
{
    internal static class ImageExporter
    {
        internal static void Export(Document document, ImageExportOptions options)
        {
            var views = options.ExportRange == ExportRange.SetOfViews
                ? options.GetViewsAndSheets().Select(id => document.GetElement(id) as View).Where(v => v != null).ToList()
                : new List<View> { document.ActiveView };
            string ext = ImageExportOptions.Extension(options.HLRandWFViewsFileType);
            foreach (var view in views.Where(v => v != null))
            {
                string path = options.ExportRange == ExportRange.SetOfViews
                    ? options.FilePath + " - " + ImageExportOptions.GetFileName(document, view.Id) + ext
                    : (System.IO.Path.HasExtension(options.FilePath) ? options.FilePath : options.FilePath + ext);
                Draw(document, view, options.PixelSize, path, options.HLRandWFViewsFileType);
            }
        }

        private static void Draw(Document document, View view, int pixelSize, string path, ImageFileType type)
        {
            var points = new List<XYZ>();
            var shapes = new List<KeyValuePair<Element, List<XYZ>>>();
            foreach (var e in document.AllElements)
            {
                if (e is ElementType || e is View || e is Family || !view.IsElementVisibleInView(e.Id)) continue;
                var outline = Outline(e);
                if (outline.Count == 0) continue;
                shapes.Add(new KeyValuePair<Element, List<XYZ>>(e, outline));
                points.AddRange(outline);
            }
            var crop = view.CropBoxActive ? view.CropBox : null;
            double minX = crop?.Min.X ?? (points.Count > 0 ? points.Min(p => p.X) : 0), maxX = crop?.Max.X ?? (points.Count > 0 ? points.Max(p => p.X) : 1);
            double minY = crop?.Min.Y ?? (points.Count > 0 ? points.Min(p => p.Y) : 0), maxY = crop?.Max.Y ?? (points.Count > 0 ? points.Max(p => p.Y) : 1);
            double w = Math.Max(maxX - minX, 1e-6), h = Math.Max(maxY - minY, 1e-6);
            int width = Math.Max(16, pixelSize), height = Math.Max(16, (int)(pixelSize * h / w));
            double scale = (width - 20) / w;
            Func<XYZ, PointF> map = p => new PointF((float)(10 + (p.X - minX) * scale), (float)(height - 10 - (p.Y - minY) * scale));
            using (var bmp = new Bitmap(width, Math.Min(height, 20000)))
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(System.Drawing.Color.White);
                foreach (var kv in shapes)
                {
                    var pts = kv.Value.Select(map).ToArray();
                    if (kv.Key is FilledRegion)
                    {
                        var c = (document.GetElement(kv.Key.GetTypeId()) as FilledRegionType)?.ForegroundPatternColor ?? new Color(128, 128, 128);
                        using (var brush = new SolidBrush(System.Drawing.Color.FromArgb(96, c.Red, c.Green, c.Blue))) if (pts.Length > 2) g.FillPolygon(brush, pts);
                    }
                    else if (pts.Length == 1) g.FillEllipse(Brushes.Black, pts[0].X - 3, pts[0].Y - 3, 6, 6);
                    else g.DrawLines(Pens.Black, pts);
                }
                bmp.Save(path, Format(type));
            }
        }

        private static List<XYZ> Outline(Element e)
        {
            if (e is FilledRegion region) return region.boundaries.SelectMany(l => l.Select(c => c.GetEndPoint(0))).ToList();
            if (e.Location is LocationPoint lp) return new List<XYZ> { lp.Point };
            if (e.Location is LocationCurve lc) return new List<XYZ> { lc.Curve.GetEndPoint(0), lc.Curve.GetEndPoint(1) };
            return new List<XYZ>();
        }

        private static ImageFormat Format(ImageFileType type)
        {
            switch (type)
            {
                case ImageFileType.BMP: return ImageFormat.Bmp;
                case ImageFileType.PNG: return ImageFormat.Png;
                case ImageFileType.TIFF: return ImageFormat.Tiff;
                default: return ImageFormat.Jpeg;
            }
        }
    }
}
