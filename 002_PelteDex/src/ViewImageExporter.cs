using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Drawing.Imaging;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using CalviRix.Class.Extensions;


/// <summary>
/// Exports one view, cropped to a box, as a base64 image. Annotations are hidden only inside a
/// transaction that is rolled back after the export.
/// </summary>
internal static class ViewImageExporter
{
  public static string ExportViewAsBase64(UIDocument uiDocument, View currentView, BoundingBoxXYZ boundingBox, ImageExportOptions imgExportOptions, ImageFormat imageFormat, out Size imgageSize, List<Category> annotationsToRemove, bool removeOtherAnnoations, List<Category> annotationsToKeep)
  {
    // Stays 0×0 when no file is produced and an empty string is returned.
    imgageSize = default;

    FileInfo file = GetBitmap(uiDocument, currentView, boundingBox, imgExportOptions, annotationsToRemove, removeOtherAnnoations, annotationsToKeep);
    if (!file.Exists)
    {
      return string.Empty;
    }

    string strBmp64 = ReadImageAsBase64(file.FullName, imageFormat, out imgageSize);
    if (file.Exists)
    {
      file.Delete();
    }

    return strBmp64;
  }
  // public static string ExportViewAsBase64(UIDocument uiDocument, View currentView, BoundingBoxXYZ boundingBox, ImageExportOptions imgExportOptions, ImageFormat imageFormat, out Size imgageSize)



  private static FileInfo GetBitmap(UIDocument uiDocument, View currentView, BoundingBoxXYZ boundingBox, ImageExportOptions imgExportOptions,
    List<Category> annotationsToRemove, bool removeOtherAnnoations, List<Category> annotationsToKeep)
  {
    // temp directory
    var new_path = Path.GetTempPath();
    var dirInfo = new DirectoryInfo(new_path);
    if (dirInfo.Exists == false) dirInfo.Create();

    // set active view
    uiDocument.ActiveView = currentView;

    // The caller's annotationsToRemove list is extended with every annotation category of the
    // document. The kept ones are then removed again, matched by BuiltInCategory rather than by
    // reference.
    if (removeOtherAnnoations)
    {
      // iterate through annos to remove and remove those from the other anno list before continuing with the hiding portion
      annotationsToRemove.AddRange(uiDocument.Document.GetAllAnnotationCategories());
      foreach (Category category in annotationsToKeep)
      {
        Category anno = annotationsToRemove.Where(x => x.BuiltInCategory == category.BuiltInCategory).FirstOrDefault();
        if (anno != null)
        {
          annotationsToRemove.Remove(anno);
        }
      }
    }

    using Transaction trans = new(uiDocument.Document, "Product Viewer - Annotations Hide Transaction");
    // Temporary view mode, hiding and cropping all need an open transaction. The rollback below
    // undoes them once the image is written; the active view switch made above is not part of it.
    trans.Start();

    // hide annotations if directed
    if (currentView.CanEnableTemporaryViewPropertiesMode() == true)
    {
      // When temporary view properties are unavailable, nothing is hidden, but the export still
      // runs.
      currentView.EnableTemporaryViewPropertiesMode(currentView.Id);
      foreach (Category annotationCategory in annotationsToRemove)
      {
        if (annotationCategory != null)
        {
          if (currentView.CanCategoryBeHidden(annotationCategory.Id) == true)
          {
            currentView.SetCategoryHidden(annotationCategory.Id, true);
          }
        }
      }
    }

    // set bounding box and export options
    SetCurrentViewBoundingBox(currentView, boundingBox);
    SetExportOptions(imgExportOptions, new_path, currentView);

    // export
    uiDocument.Document.ExportImage(imgExportOptions);

    // get path of image
    var filename = ImageExportOptions.GetFileName(uiDocument.Document, currentView.Id);
    // The path assumes a PNG file. If no file exists there, the caller returns an empty string.
    var file = new FileInfo(Path.Combine(new_path, filename + ".png"));

    trans.RollBack();

    return file;
  }
  // private static FileInfo GetBitmap(UIDocument uiDocument, View currentView, BoundingBoxXYZ boundingBox, ImageExportOptions imgExportOptions)



  private static void SetCurrentViewBoundingBox(View currentView, BoundingBoxXYZ boundingBoxXYZ)
  {
    // The crop box only limits the view while cropping is active.
    currentView.CropBoxActive = true;
    currentView.CropBoxVisible = true;
    currentView.CropBox = boundingBoxXYZ;

    ViewCropRegionShapeManager shape_mgr = currentView.GetCropRegionShapeManager();

    try
    {
      // Any failure here is ignored; SetCropShape below sets the shape in either case.
      _ = shape_mgr.RemoveCropRegionShape();
    }
    catch
    {
      // may not be an error
    }

    IList<Curve> curves = GetBoundingGeometry(boundingBoxXYZ);
    CurveLoop cl = CurveLoop.Create(curves);
    shape_mgr.SetCropShape(cl);
  }
  // private static void SetCurrentViewBoundingBox(View currentView, BoundingBoxXYZ boundingBoxXYZ)



  private static IList<Curve> GetBoundingGeometry(BoundingBoxXYZ enclosingBox)
  {
    IList<Curve> bounding = new List<Curve>();

    // The four edges form a closed rectangle in the plane z = Min.Z, each ending where the next
    // begins, as CurveLoop.Create requires. For example, Min (0,0,0) and Max (10,5,3) give
    // (0,0,0)→(10,0,0)→(10,5,0)→(0,5,0)→(0,0,0).
    Line l1 = Line.CreateBound(new XYZ(enclosingBox.Min.X, enclosingBox.Min.Y, enclosingBox.Min.Z),
        new XYZ(enclosingBox.Max.X, enclosingBox.Min.Y, enclosingBox.Min.Z));

    //L2: (max_X, min_Y, min_Z) , (max_X, max_Y, min_Z)
    Line l2 = Line.CreateBound(new XYZ(enclosingBox.Max.X, enclosingBox.Min.Y, enclosingBox.Min.Z),
        new XYZ(enclosingBox.Max.X, enclosingBox.Max.Y, enclosingBox.Min.Z));

    //L3: (max_X, max_Y, min_Z) , (min_X, max_Y, min_Z)
    Line l3 = Line.CreateBound(new XYZ(enclosingBox.Max.X, enclosingBox.Max.Y, enclosingBox.Min.Z),
        new XYZ(enclosingBox.Min.X, enclosingBox.Max.Y, enclosingBox.Min.Z));

    //L4: (min_X, max_Y, min_Z) , (min_X, min_Y, min_Z)
    Line l4 = Line.CreateBound(new XYZ(enclosingBox.Min.X, enclosingBox.Max.Y, enclosingBox.Min.Z),
        new XYZ(enclosingBox.Min.X, enclosingBox.Min.Y, enclosingBox.Min.Z));

    bounding.Add(l1);
    bounding.Add(l2);
    bounding.Add(l3);
    bounding.Add(l4);

    return bounding;
  }
  // private static IList<Curve> GetBoundingGeometry(BoundingBoxXYZ enclosingBox)



  private static void SetExportOptions(ImageExportOptions imgExportOptions, string path, View currentView)
  {
    List<ElementId> views = [currentView.Id];
    imgExportOptions.FilePath = path;
    imgExportOptions.ExportRange = ExportRange.SetOfViews;
    // Only this single view is exported, into the temp directory.
    imgExportOptions.SetViewsAndSheets(views);
  }
  // private static void SetExportOptions(ImageExportOptions imgExportOptions, string path, View currentView)



  public static string ReadImageAsBase64(string path, ImageFormat imageFormat, out Size imageSize)
  {
    Bitmap bitmap = default;
    string base64string;

    using MemoryStream stream = new();
    try
    {
      bitmap = new(path);
      // The size is that of the exported bitmap; the returned data is re-encoded in imageFormat.
      imageSize = bitmap.Size;

      bitmap.Save(stream, imageFormat);
      // GetBuffer can be longer than the data written, so the length limits the encoding to the
      // real bytes.
      base64string = Convert.ToBase64String(stream.GetBuffer(), 0, (int)stream.Length);
      return base64string;
    }
    finally
    {
      bitmap?.Dispose();
    }
  }
  // public static string ReadImageAsBase64(string path, ImageFormat imageFormat, out Size imageSize)

}
// internal static class ViewImageExporter
