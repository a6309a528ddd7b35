using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions;
using PelteDex.CommonFunctions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.Classes.RevitExtensions
{
    public static class DocumentExtension
    {
        /// <summary>
        /// Method for retrieving a list of all elements of the specified Type present in the given document.
        /// </summary>
        /// <typeparam name="T">Type of items (e.g. <see cref="FamilyInstance"/>)</typeparam>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static List<T> GetElements<T>(this Document doc)
        {
            // The collector is document-wide, so instances and types of T from every view are
            // returned; T must be a class Revit can filter with OfClass.
            var col = new FilteredElementCollector(doc);
            var list = col.OfClass(typeof(T)).AsEnumerable().Cast<T>().ToList();
            return list;
        }

        /// <summary>
        /// Function to get a list of elements from a specific view and doc that matches the list of built-in categories.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="view"> View to collect elements from. </param>
        /// <param name="bicList"> List of built-in categories. </param>
        /// <param name="instanceFilter"> Boolean to state if the element class is a family instance. </param>
        /// <returns></returns>
        public static List<Element> GetElements(this Document doc, View view, List<BuiltInCategory> bicList, bool instanceFilter = true)
        {
            // Restricting the collector to the view returns only elements visible in it under the
            // view's current visibility settings.
            var col = new FilteredElementCollector(doc, view.Id);
            var filters = new List<ElementFilter>();

            // An empty bicList leaves filters empty, and LogicalOrFilter rejects an empty filter
            // list, so callers must pass at least one category.
            foreach (var bic in bicList)
            {
                if (instanceFilter)
                {
                    var ecf = new ElementClassFilter(typeof(FamilyInstance));
                    var filtercat = new ElementCategoryFilter(bic);
                    var cateseF = new LogicalAndFilter(ecf, filtercat);
                    filters.Add(cateseF);
                }
                else
                {
                    // Passing true inverts the class filter, so this branch keeps elements of the
                    // category that are not family instances.
                    var ecf = new ElementClassFilter(typeof(FamilyInstance), true);
                    var filtercat = new ElementCategoryFilter(bic);
                    var cateseF = new LogicalAndFilter(ecf, filtercat);
                    filters.Add(cateseF);
                }
            }

            // Each category is paired with the class test and the pairs are ORed, so an element
            // passes if it matches any listed category.
            var logicalOrFilter = new LogicalOrFilter(filters);
            return col.WherePasses(logicalOrFilter).ToElements().ToList();
        }

        /// <summary>
        /// Function to get a list of elements from a specific doc that matches the list of built-in categories.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="bicList"> List of built-in categories. </param>
        /// <param name="instanceFilter"> Boolean to state if the element class is a family instance. </param>
        /// <returns></returns>
        public static List<Element> GetElements(this Document doc, List<BuiltInCategory> bicList, bool instanceFilter = true)
        {
            // Document-wide variant of the view overload above: same filter construction and the
            // same empty-list rule, without the view restriction.
            var col = new FilteredElementCollector(doc);
            var filters = new List<ElementFilter>();

            foreach (var bic in bicList)
            {
                if (instanceFilter)
                {
                    var ecf = new ElementClassFilter(typeof(FamilyInstance));
                    var filtercat = new ElementCategoryFilter(bic);
                    var cateseF = new LogicalAndFilter(ecf, filtercat);
                    filters.Add(cateseF);
                }
                else
                {
                    var ecf = new ElementClassFilter(typeof(FamilyInstance), true);
                    var filtercat = new ElementCategoryFilter(bic);
                    var cateseF = new LogicalAndFilter(ecf, filtercat);
                    filters.Add(cateseF);
                }
            }

            var logicalOrFilter = new LogicalOrFilter(filters);
            return col.WherePasses(logicalOrFilter).ToElements().ToList();
        }

    /// <summary>
    /// Get ids of hidden filled regions who's comments adhears to camera instances. PresetId is stored as comment for each camera and teh filled region if one is present and linked to camera.
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="view"></param>
    /// <param name="SelectedCameras"> Optional list of camera instances for which the filled regions are associated with. </param>
    /// <returns></returns>
    public static List<ElementId> GetHiddenCollisionDetectionFilledRegionIds(this Document doc, View view, List<Element> SelectedCameras = null)
    {
      // Filled regions are linked to a camera by storing the camera's element id as a decimal
      // string in the region's comment.
      var cdFillRegionIds = new List<ElementId>();
      var fillRegionIds = doc.GetFilledRegionIds();
      // Only regions hidden in this view are checked; visible ones are handled by
      // GetCollisionDetectionFilledRegionIds.
      var hiddenFillRegionIds = HelperFunctions.GetHiddenElementIds(view, fillRegionIds);

      foreach (var fri in hiddenFillRegionIds)
      {
        if (!(doc.GetElement(fri) is FilledRegion fr))
          continue;

        var cameraaPresetIdP = fr.GetCommentParameter();
        if (cameraaPresetIdP == null)
          continue;

        // Regions with an empty or non-numeric comment are not camera-linked and are skipped
        // rather than treated as errors.
        if (!int.TryParse(cameraaPresetIdP.AsString(), out var cameraIdInt))
          continue;

        // A null SelectedCameras means every camera qualifies; an empty list matches nothing and
        // yields an empty result.
        if (SelectedCameras == null || SelectedCameras.Any(o => o.Id.IntegerValue == cameraIdInt))
        {
          var cameraPresetId = new ElementId(cameraIdInt);

          // The id in the comment may point to a deleted element or a non-camera element; in both
          // cases the cast gives null or a non-Axis instance and the region is skipped.
          if (!AxisCamera.IsZenneRia(doc.GetElement(cameraPresetId) as FamilyInstance))
            continue;

          cdFillRegionIds.Add(fr.Id);
        }
      }

      return cdFillRegionIds;
    }

    /// <summary>
    /// Get ids of hidden directshapes who's comments adhears to camera instances. PresetId is stored as comment for each camera and the direct shape that is linked to camera preset.
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="view"></param>
    /// <param name="SelectedCameras"> Optional list of camera instances for which the direct shapes are associated with. </param>
    /// <returns></returns>
    public static List<ElementId> GetHiddenCollisionDetectionDirectShapesIds(this Document doc, View view, List<Element> SelectedCameras = null)
    {
      // Same linking rule as the hidden filled regions: the comment holds the camera's element id
      // as a decimal string.
      var cdDirectShapeIds = new List<ElementId>();
      var directShapeIds = doc.GetDirectShapesIds();
      var hiddenDirectShapeIds = HelperFunctions.GetHiddenElementIds(view, directShapeIds);

      foreach (var dsi in hiddenDirectShapeIds)
      {
        if (!(doc.GetElement(dsi) is DirectShape ds))
          continue;

        var cameraPresetIdP = ds.GetCommentParameter();
        if (cameraPresetIdP == null)
          continue;

        if (!int.TryParse(cameraPresetIdP.AsString(), out var cameraIdInt))
          continue;

        // A null SelectedCameras accepts all cameras; an empty list accepts none.
        if (SelectedCameras == null || SelectedCameras.Any(o => o.Id.IntegerValue == cameraIdInt))
        {
          var cameraPresetId = new ElementId(cameraIdInt);

          // A stale or non-camera id in the comment leaves the shape out of the result.
          if (!AxisCamera.IsZenneRia(doc.GetElement(cameraPresetId) as FamilyInstance))
            continue;

          cdDirectShapeIds.Add(ds.Id);
        }
      }

      return cdDirectShapeIds;
    }

    /// <summary>
    /// Get ids of filled regions in the view who's comments adhere to camera instances. PresetId is stored as comment for each camera and the filled region linked to each camera.
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="view"></param>
    /// <param name="SelectedCameras"> Optional list of camera instances for which the filled regions are associated with. </param>
    /// <returns></returns>
    public static List<ElementId> GetCollisionDetectionFilledRegionIds(this Document doc, View view, List<Element> SelectedCameras = null)
    {
      var cdFillRegionIds = new List<ElementId>();
      // Only regions the view's collector returns are checked, so regions hidden in the view are
      // not included here.
      var fillRegions = doc.GetFilledRegions(view);

      foreach (var fr in fillRegions)
      {
        var cameraaPresetIdP = fr.GetCommentParameter();
        if (cameraaPresetIdP == null)
          continue;

        if (!int.TryParse(cameraaPresetIdP.AsString(), out var cameraIdInt))
          continue;

        if (SelectedCameras == null || SelectedCameras.Any(o => o.Id.IntegerValue == cameraIdInt))
        {
          var cameraPresetId = new ElementId(cameraIdInt);

          // The region is kept only if the commented id resolves to an Axis camera instance in
          // this document.
          if (!AxisCamera.IsZenneRia(doc.GetElement(cameraPresetId) as FamilyInstance))
            continue;

          cdFillRegionIds.Add(fr.Id);
        }
      }

      return cdFillRegionIds;
    }

    /// <summary>
    /// Get ids of direct shapes in the view who's comments adhere to camera instances. PresetId is stored as comment for each camera and the direct shape for each camera.
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="view"></param>
    /// <param name="SelectedCameras"> Optional list of camera instances for which the direct shapes are associated with. </param>
    /// <returns></returns>
    public static List<ElementId> GetCollisionDetectionDirectShapesIds(this Document doc, View view, List<Element> SelectedCameras = null)
    {
      var cdDirectShapeIds = new List<ElementId>();
      // Only shapes the view's collector returns are checked; hidden ones are covered by
      // GetHiddenCollisionDetectionDirectShapesIds.
      var directShapes = doc.GetDirectShapes(view);

      foreach (var ds in directShapes)
      {
        var cameraPresetIdP = ds.GetCommentParameter();
        if (cameraPresetIdP == null)
          continue;

        if (!int.TryParse(cameraPresetIdP.AsString(), out var cameraIdInt))
          continue;

        if (SelectedCameras == null || SelectedCameras.Any(o => o.Id.IntegerValue == cameraIdInt))
        {
          var cameraPresetId = new ElementId(cameraIdInt);

          // The shape is kept only if the commented id resolves to an Axis camera instance.
          if (!AxisCamera.IsZenneRia(doc.GetElement(cameraPresetId) as FamilyInstance))
            continue;

          cdDirectShapeIds.Add(ds.Id);
        }
      }

      return cdDirectShapeIds;
    }

    /// <summary>
    /// Get a list of filled regions from a given view.
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="view"></param>
    /// <returns></returns>
    public static List<FilledRegion> GetFilledRegions(this Document doc, View view)
    {
      return new FilteredElementCollector(doc, view.Id).OfClass(typeof(FilledRegion)).Cast<FilledRegion>().ToList();
    }

    /// <summary>
    /// Get a list of filled region element ids from current document.
    /// </summary>
    /// <param name="doc"></param>
    /// <returns></returns>
    public static List<ElementId> GetFilledRegionIds(this Document doc)
    {
      // Ids are taken from the whole document so hidden regions can then be filtered per view.
      return new FilteredElementCollector(doc).OfClass(typeof(FilledRegion)).Select(a => a.Id).ToList();
    }

    /// <summary>
    /// Get a list of direct shapes from a given view.
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="view"></param>
    /// <returns></returns>
    public static List<DirectShape> GetDirectShapes(this Document doc, View view)
    {
      return new FilteredElementCollector(doc, view.Id).OfClass(typeof(DirectShape)).Cast<DirectShape>().ToList();
    }

    /// <summary>
    /// Get a list of direct shapes element ids from current document.
    /// </summary>
    /// <param name="doc"></param>
    /// <returns></returns>
    public static List<ElementId> GetDirectShapesIds(this Document doc)
    {
      // Document-wide ids let hidden direct shapes be found for a view.
      return new FilteredElementCollector(doc).OfClass(typeof(DirectShape)).Select(a => a.Id).ToList();
    }

    /// <summary>
    /// Get invisibline line graphic style.
    /// </summary>
    /// <param name="doc"></param>
    /// <returns></returns>
    public static GraphicsStyle GetInvisibleLineStyle(this Document doc)
    {
      GraphicsStyle gs = null;
      foreach (var item in GetGraphicsStyles(doc))
      {
        // Matching is by exact display name; if no style has this name, null is returned.
        if (item.Name == "<Invisible lines>")
        {
          gs = item;
          break;
        }
      }
      return gs;
    }

    /// <summary>
    /// Get list of fill patterns from the document.
    /// </summary>
    /// <param name="doc"></param>
    /// <returns></returns>
    public static List<Patterns> GetFillPatterns(this Document doc)
    {
      var patterns = new List<Patterns>();
      var fillPatterns = doc.GetElements<FillPatternElement>();
      foreach (var fillPattern in fillPatterns)
      {
        var fp = new Patterns()
        {
          Name = fillPattern.Name,
          FillPattern = fillPattern.GetFillPattern()
        };

        // The preview image is built for every pattern here, so the cost grows with the number of
        // fill patterns in the document.
        fp.CreateFillPatternImage();
        patterns.Add(fp);
      }

      return patterns;
    }
    /// <summary>
    /// Get line graphic style.
    /// </summary>
    /// <param name="doc"></param>
    /// <returns></returns>
    public static GraphicsStyle GetLineStyle(this Document doc)
    {
      GraphicsStyle gs = null;
      foreach (var item in GetGraphicsStyles(doc))
      {
        // This compares against the same name as GetInvisibleLineStyle, so both methods return the
        // same style or null.
        if (item.Name == "<Invisible lines>")
        {
          gs = item;
          break;
        }
      }
      return gs;
    }

    /// <summary>
    /// Retrieve document's graphics styles.
    /// </summary>
    /// <param name="doc"></param>
    /// <returns></returns>
    internal static List<GraphicsStyle> GetGraphicsStyles(Document doc)
    {
      return new FilteredElementCollector(doc).OfClass(typeof(GraphicsStyle)).Cast<GraphicsStyle>().ToList();
    }

    /// <summary>
    /// Retrieve project base point XYZ coordinate.
    /// </summary>
    /// <param name="doc"></param>
    /// <returns>XYZ coordinates</returns>
    public static XYZ GetProjectBasePoint(this Document doc)
    {
      var ecf = new ElementCategoryFilter(BuiltInCategory.OST_ProjectBasePoint);
      // Only the first project base point found is used; if there is none, the origin is returned.
      foreach (var item in new FilteredElementCollector(doc).WherePasses(ecf).ToElements())
      {
        // Values are in Revit internal units, feet, and are returned without conversion.
        var ewX = item.get_Parameter(BuiltInParameter.BASEPOINT_EASTWEST_PARAM).AsDouble();
        var nsY = item.get_Parameter(BuiltInParameter.BASEPOINT_NORTHSOUTH_PARAM).AsDouble();
        var elZ = item.get_Parameter(BuiltInParameter.BASEPOINT_ELEVATION_PARAM).AsDouble();
        return new XYZ(ewX, nsY, elZ);
      }
      return XYZ.Zero;
    }
  }
}
