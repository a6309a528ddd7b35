// Stand-in for Autodesk.Revit.DB.ImageExportOptions: what Document.ExportImage draws and where it writes.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ImageExportOptions
    {
        private readonly List<ElementId> viewIds = new List<ElementId>();

        public string FilePath { get; set; } = string.Empty;
        public ExportRange ExportRange { get; set; } = ExportRange.CurrentView;
        public ZoomFitType ZoomType { get; set; } = ZoomFitType.FitToPage;
        public int PixelSize { get; set; } = 512;
        public int Zoom { get; set; } = 50;
        public FitDirectionType FitDirection { get; set; } = FitDirectionType.Horizontal;
        public ImageResolution ImageResolution { get; set; } = ImageResolution.DPI_72;
        public ImageFileType HLRandWFViewsFileType { get; set; } = ImageFileType.PNG;
        public ImageFileType ShadowViewsFileType { get; set; } = ImageFileType.PNG;
        public bool ShouldCreateWebSite { get; set; }
        public ElementId ViewName { get; set; }

        public void SetViewsAndSheets(IList<ElementId> views) { viewIds.Clear(); viewIds.AddRange(views); }
        public IList<ElementId> GetViewsAndSheets() { return viewIds.ToList(); }

        // The file the host writes for a view of a set: "<FilePath> - <view kind> - <view name>.<ext>".
        public static string GetFileName(Document document, ElementId viewId)
        {
            var view = document.GetElement(viewId) as View;
            if (view == null) throw new Autodesk.Revit.Exceptions.ArgumentException("Not a view.");
            return Clean(KindName(view.ViewType) + " - " + view.Name);
        }

        internal static string Extension(ImageFileType type)
        {
            switch (type)
            {
                case ImageFileType.BMP: return ".bmp";
                case ImageFileType.PNG: return ".png";
                case ImageFileType.TARGA: return ".tga";
                case ImageFileType.TIFF: return ".tif";
                default: return ".jpg";
            }
        }

        private static string KindName(ViewType type)
        {
            switch (type)
            {
                case ViewType.FloorPlan: return "Floor Plan";
                case ViewType.CeilingPlan: return "Reflected Ceiling Plan";
                case ViewType.ThreeD: return "3D View";
                case ViewType.DrawingSheet: return "Sheet";
                default: return type.ToString();
            }
        }

        private static string Clean(string name)
        {
            foreach (var c in Path.GetInvalidFileNameChars()) name = name.Replace(c, '-');
            return name;
        }
    }
}
