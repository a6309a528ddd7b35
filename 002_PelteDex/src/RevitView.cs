using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalviRix.Class.Extensions;

/// <summary>
/// Exports a plan view as an image file for the site designer, for FloorPlanExporter, as the
/// SDSettings bitmap export does: crop to the box, hide categories, export, re-encode.
/// </summary>
internal static class RevitView
{
    /// <summary>
    /// Makes view active, crops it to boundingBox, hides categoriesToHide (and, when
    /// hideAllAnnotationCategories, every annotation category but annotationCategoriesToShow),
    /// exports it with options and saves it in imageFormat in the temporary folder as
    /// "&lt;view unique id&gt;.jpg". The view changes are rolled back; the active view is left for the
    /// caller to restore. Returns the file name (no folder) and the image size, or an empty name and
    /// size when the export wrote no file.
    /// </summary>
    public static string ExportFloorplanViewToJpg(
        UIDocument uidoc,
        View view,
        BoundingBoxXYZ boundingBox,
        ImageExportOptions options,
        ImageFormat imageFormat,
        out Size size,
        List<Category> categoriesToHide,
        bool hideAllAnnotationCategories,
        List<Category> annotationCategoriesToShow)
    {
        size = new Size();
        string folder = Path.GetTempPath();
        string exportBase = Path.Combine(folder, "axis-floorplan-" + view.Id.Value);

        // The caller's list is copied, so repeated calls with the same list start alike.
        var hidden = new List<Category>(categoriesToHide ?? new List<Category>());
        if (hideAllAnnotationCategories)
        {
            hidden.AddRange(uidoc.Document.GetAllAnnotationCategories());
            foreach (Category show in annotationCategoriesToShow ?? new List<Category>())
            {
                if (show == null) continue;
                hidden.RemoveAll(c => c != null && c.Id == show.Id);
            }
        }

        uidoc.ActiveView = view;

        string exported;
        using (Transaction trans = new Transaction(uidoc.Document, "Export floor plan image"))
        {
            trans.Start();

            foreach (Category cat in hidden)
            {
                if (cat != null && view.CanCategoryBeHidden(cat.Id)) view.SetCategoryHidden(cat.Id, true);
            }

            view.CropBoxActive = true;
            view.CropBoxVisible = true;
            view.CropBox = boundingBox;

            options.FilePath = exportBase;
            options.ExportRange = ExportRange.SetOfViews;
            options.SetViewsAndSheets(new List<ElementId> { view.Id });
            uidoc.Document.ExportImage(options);

            // With a set of views the host names the file "<FilePath> - <view file name>.<ext>".
            string prefix = Path.GetFileName(exportBase) + " - " + ImageExportOptions.GetFileName(uidoc.Document, view.Id);
            exported = Directory.GetFiles(folder, prefix + ".*").FirstOrDefault();

            // Undoes the crop and the hidden categories; the exported file stays on disk.
            trans.RollBack();
        }

        if (exported == null || !File.Exists(exported))
            return string.Empty;

        string fileName = view.UniqueId + ".jpg";
        string target = Path.Combine(folder, fileName);
        using (var bitmap = new Bitmap(exported))
        {
            size = bitmap.Size;
            bitmap.Save(target, imageFormat);
        }
        File.Delete(exported);
        return fileName;
    }
}
