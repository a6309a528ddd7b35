/*
 * Helpers for a Revit plug-in that give resolution guides their filled region types, shape and
 * configure 3D views used as fields of view, and gather elements from the current selection, an
 * interactive pick or document-wide category queries. The view helpers work on a View3D's crop box
 * and built-in parameters: CreateCropBox only computes a box for the caller to assign, while
 * SetViewSize, SetFarClip and SetGraphicStyle write to the view directly. The element helpers test
 * candidates either by a case-sensitive substring of the element name or by FenbeVo checks. Most
 * of the list-returning helpers catch every exception and return an empty list, so a failure looks
 * the same as finding nothing. Apart from the plug-in Settings loaded in SetFarClip, the methods
 * keep no shared state and need no call order.
 */
using PelteDex.Classes.RevitExtensions;
using PelteDex.CommonFunctions;
using PelteDex.PluginSettings;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace PelteDex.FenbeVos.Functions
{
    public static partial class HelperFunctions
    {
        /// <summary>
        /// For each guide, the pattern set comes from the zone type (m_RevitPatterns for
        /// UserDefined and BehindWindow zones, m_CustPatterns for every other zone) and the type
        /// name from DORI (FilledRegionTypeNameDORI when true, FilledRegionTypeNamePCVS when
        /// false), always with the guide's FilledRegionTypeColor; the result of
        /// GetOrCreateFilledRegionType is stored on the guide. The inner try makes a failure on one
        /// guide log and move on to the next, leaving that guide's FilledRegionType as it was,
        /// while the outer try catches failures of the loop itself, such as a null Lines list.
        /// </summary>
        static void AssignFilledRegionTypes(Document m_RevitDoc, List<FilledRegionType> m_FilledRegionTypes, Patterns m_CustPatterns, Patterns m_RevitPatterns, List<ResolutionGuide> Lines, bool DORI)
        {
            try
            {
                foreach (ResolutionGuide resolutionGuide in Lines)
                {
                    try
                    {
                        if (resolutionGuide.ZoneType == ResolutionGuideZoneType.UserDefined || resolutionGuide.ZoneType == ResolutionGuideZoneType.BehindWindow)
                        {
                            if (DORI)
                            {
                                resolutionGuide.FilledRegionType = GetOrCreateFilledRegionType(m_RevitPatterns, m_RevitDoc, m_FilledRegionTypes, resolutionGuide.FilledRegionTypeNameDORI, resolutionGuide.FilledRegionTypeColor, true);
                            }
                            else
                            {
                                resolutionGuide.FilledRegionType = GetOrCreateFilledRegionType(m_RevitPatterns, m_RevitDoc, m_FilledRegionTypes, resolutionGuide.FilledRegionTypeNamePCVS, resolutionGuide.FilledRegionTypeColor, true);
                            }
                        }
                        else
                        {
                            if (DORI)
                            {
                                resolutionGuide.FilledRegionType = GetOrCreateFilledRegionType(m_CustPatterns, m_RevitDoc, m_FilledRegionTypes, resolutionGuide.FilledRegionTypeNameDORI, resolutionGuide.FilledRegionTypeColor, true);
                            }
                            else
                            {
                                resolutionGuide.FilledRegionType = GetOrCreateFilledRegionType(m_CustPatterns, m_RevitDoc, m_FilledRegionTypes, resolutionGuide.FilledRegionTypeNamePCVS, resolutionGuide.FilledRegionTypeColor, true);
                            }
                        }
                    }
                    catch (Exception fex)
                    {
                        // The logger is named after HelperFunctions, the method's declaring type,
                        // and only the exception message is logged, not the stack trace.
                        var _log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                        _log.Error("Unhandled exception: " + fex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                var _log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                _log.Error("Unhandled exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Applies the CutFOVin3dView setting: when on, the clipping parameter is set to 1 and the
        /// offset to distance, which Parameter.Set takes in Revit internal units (feet); when off,
        /// clipping is set to 0 and the offset is left untouched. Any exception is dropped without
        /// logging, so the view can be left partly changed, for example with clipping on but the
        /// offset not written.
        /// </summary>
        public static void SetFarClip(View3D view3D, double distance)
        {
            try
            {
                Parameter farClipSettings = view3D.get_Parameter(BuiltInParameter.VIEWER_BOUND_FRONT_CLIPPING);
                Parameter farClipOffset = view3D.get_Parameter(BuiltInParameter.VIEWER_BOUND_OFFSET_FAR);

                // A view that lacks either parameter is left unchanged.
                if (farClipSettings == null || farClipOffset == null) { return; }
                // Settings are loaded on every call, before CutFOVin3dView is read.
                Settings.Load();
                if (Settings.CutFOVin3dView)
                {
                    farClipSettings.Set(1);    //Si corta el FOV
                    farClipOffset.Set(distance);
                }
                else
                {
                    farClipSettings.Set(0);
                }
            }
            catch (Exception) { }
        }

        public static void SetGraphicStyle(View3D view3D, DisplayStyle style)
        {
            // There is no null check or try here, so the caller must pass a view that has this
            // parameter and hold an open transaction; the style is written as its integer enum
            // value.
            Parameter displayStyle = view3D.get_Parameter(BuiltInParameter.MODEL_GRAPHICS_STYLE);
            displayStyle.Set((int)style);
        }

        /// <summary>
        /// Computes a crop box centred on the view's current one, with each side equal to the
        /// field-of-view size divided by fovDistance and then by 10. For example fovWidth 20,
        /// fovHeight 15 and fovDistance 10 give 0.2 by 0.15, with 0.2 along X. The box is only
        /// returned, so the caller must assign it to view3D.CropBox; a zero fovDistance yields
        /// infinite or NaN sides.
        /// </summary>
        public static BoundingBoxXYZ CreateCropBox(View3D view3D, double fovWidth, double fovHeight, double fovDistance, double fovResolutionGuideDistance, bool corridorFormat)
        {
            
            double new_width = (fovWidth / fovDistance) / 10;
            double new_height = (fovHeight / fovDistance) / 10;
            // The centre is taken in the crop box's own coordinates, which is why the old
            // Transform is kept below; only its X and Y are used.
            XYZ crop_center = new XYZ((view3D.CropBox.Max.X + view3D.CropBox.Min.X) / 2,
                                           (view3D.CropBox.Max.Y + view3D.CropBox.Min.Y) / 2,
                                           (view3D.CropBox.Max.Z + view3D.CropBox.Min.Z) / 2);

            Transform crop_trans = view3D.CropBox.Transform;

            // Depth always runs from 1 to fovResolutionGuideDistance along the box's Z, whatever
            // the old crop depth was.
            XYZ new_min = new XYZ(crop_center.X - new_width / 2, crop_center.Y - new_height / 2, 1);
            XYZ new_max = new XYZ(crop_center.X + new_width / 2, crop_center.Y + new_height / 2, fovResolutionGuideDistance);

            if (corridorFormat)
            {
                // Corridor layout swaps the axes, so in the example above 0.2 runs along Y and
                // 0.15 along X.
                new_min = new XYZ(crop_center.X - new_height / 2, crop_center.Y - new_width / 2, 1);
                new_max = new XYZ(crop_center.X + new_height / 2, crop_center.Y + new_width / 2, fovResolutionGuideDistance);
            }

            BoundingBoxXYZ returnBoundingBoxXYZ = new BoundingBoxXYZ
            {
                Transform = crop_trans,
                Min = new_min,
                Max = new_max
            };
            return returnBoundingBoxXYZ;
        }

        /// <summary>
        /// A null view is ignored and the active view stays as it was.
        /// </summary>
        public static void SetActiveView(UIDocument uiDocument, View3D view3D)
        {
            if (view3D != null)
            {
                uiDocument.ActiveView = view3D;
            }
        }

        /// <summary>
        /// Resizes the crop box so its width matches new_width, given in millimetres, while keeping
        /// the old width-to-height ratio; the box stays anchored at its current Min corner and
        /// Max.Z is kept.
        /// </summary>
        public static void SetViewSize(UIDocument doc, View3D view3D, double new_width)
        {
            var cur_view_crop = view3D.CropBox;

            // First, set the width of the viewport, then set the height correctly
            Line lcm = Line.CreateBound(
                cur_view_crop.Transform.OfPoint(new XYZ(cur_view_crop.Min.X, cur_view_crop.Max.Y, cur_view_crop.Max.Z)),
                cur_view_crop.Transform.OfPoint(new XYZ(cur_view_crop.Max.X, cur_view_crop.Max.Y, cur_view_crop.Max.Z))
                );

            // lcm is the top edge from Min.X to Max.X and lrm the right edge from Max.Y down to
            // Min.Y; both are measured after the box Transform, in feet.
            Line lrm = Line.CreateBound(
                cur_view_crop.Transform.OfPoint(new XYZ(cur_view_crop.Max.X, cur_view_crop.Max.Y, cur_view_crop.Max.Z)),
                cur_view_crop.Transform.OfPoint(new XYZ(cur_view_crop.Max.X, cur_view_crop.Min.Y, cur_view_crop.Max.Z))
                );

            // Revit lengths are in feet, so multiplying by 12 and 25.4 converts the current width
            // to millimetres to match new_width.
            double old_width_cm = lcm.Length * 12 * 25.4;  //mm
            double scale = new_width / old_width_cm;
            // Scaling the old height by the same ratio keeps the aspect ratio. Example: a 1 ft by
            // 0.5 ft crop is 304.8 mm wide, so new_width 609.6 gives scale 2 and new_height 1 ft.
            double new_height = lrm.Length * scale;

            var newBoundingBoxXYZ = new BoundingBoxXYZ();
            // Max is offset from this Min: new_width goes back from millimetres to feet through
            // the divisions by 12 and 25.4, new_height is already in feet, and both are multiplied
            // by the same factor, so the example gives offsets of 2 and 1 times that factor and
            // the ratio stays 2 to 1.
            newBoundingBoxXYZ.Min = new XYZ(cur_view_crop.Min.X, cur_view_crop.Min.Y, cur_view_crop.Min.Z);

            //Cabe la division entre 12 si el origen es desde ResGuide Far
            newBoundingBoxXYZ.Max = new XYZ(cur_view_crop.Min.X + new_width * 0.187420760140478 / 12 / 25.4, cur_view_crop.Min.Y + new_height * 0.187420760140478, cur_view_crop.Max.Z);

            // Assigning CropBox writes to the view, so this must run inside an open transaction.
            view3D.CropBox = newBoundingBoxXYZ;
        }

        [Obsolete("This function is obsolete.", false)]
        public static void SetViewSizeOld(UIDocument doc, View3D view3D, double new_width)
        {
        }

        /// <summary>
        /// Returns a new line from the original start point along its direction with the given
        /// length, leaving the input line unchanged. Because the direction is normalized, the
        /// unbound line's parameter equals distance, so start (0,0,0), direction (2,0,0) and length
        /// 5 give an end at (5,0,0).
        /// </summary>
        public static Line SetLength(this Line ln, double length)
        {
            XYZ startPoint = ln.GetEndPoint(0);
            XYZ endPoint = ln.GetEndPoint(1);
            XYZ v = ln.Direction.Normalize();
            Line retLine = Line.CreateUnbound(startPoint, v);
            retLine.MakeBound(0, length);
            return retLine;
        }

        /// <summary>
        /// Shows a blocking message box and returns Result.Failed; nothing exits here, so the
        /// command must return this value itself to stop.
        /// </summary>
        public static Result MissingParameter(string ParameterName)
        {
            MessageBox.Show(string.Format("Missing {0} Parameter\nThe plug-in will exit", ParameterName));
            return Result.Failed;
        }

        /// <summary>
        /// Reads only the current selection and never prompts. Keeps elements whose Name contains
        /// FilterOnName as an ordinal, case-sensitive match; an empty selection, no match, or any
        /// exception, such as a null FilterOnName, gives an empty list.
        /// </summary>
        public static List<Element> GetSelectedElementsNoPick(UIDocument uiDocument, string FilterOnName)
        {
            try
            {
                Autodesk.Revit.UI.Selection.Selection selection = uiDocument.Selection;
                var elementIds = uiDocument.Selection.GetElementIds();
                if (elementIds.Count > 0)
                {
                    var collectorElements = elementIds.Where(id => uiDocument.Document.GetElement(id).Name.Contains(FilterOnName)).Select(x => uiDocument.Document.GetElement(x)).ToList();

                    if (collectorElements.Count > 0)
                    {
                        return collectorElements;
                    }
                }

                return new List<Element>();
            }
            catch
            {
                return new List<Element>();
            }
        }
        /// <summary>
        /// Works like GetSelectedElementsNoPick, but each selected element is tested with
        /// FenbeVo.IsFenbeVo instead of a name match.
        /// </summary>
        public static List<Element> GetSelectedFenbeVosNoPick(UIDocument uiDocument)
        {
            try
            {
                Autodesk.Revit.UI.Selection.Selection selection = uiDocument.Selection;
                ICollection<ElementId> elementIds = uiDocument.Selection.GetElementIds();
                if (elementIds.Count > 0)
                {
                    var collectorElements = elementIds.Where(id => FenbeVo.IsFenbeVo(uiDocument.Document.GetElement(id))).Select(x => uiDocument.Document.GetElement(x)).ToList();

                    if (collectorElements.Count > 0)
                    {
                        return collectorElements;
                    }
                }

                return new List<Element>();
            }
            catch
            {
                return new List<Element>();
            }
        }
        /// <summary>
        /// Searches the whole document in the security device and electrical equipment categories
        /// and keeps elements whose name contains "Camera"; each collected element is fetched again
        /// by its id before the name test.
        /// </summary>
        public static List<Element> GetAllFenbeVos(UIDocument uiDocument)
        {
            try
            {
                string FilterOnName = "Camera";
                List<BuiltInCategory> builtInCategories = new List<BuiltInCategory>();
                builtInCategories.Add(BuiltInCategory.OST_SecurityDevices);
                builtInCategories.Add(BuiltInCategory.OST_ElectricalEquipment);
                List<Element> allCamerasInView = uiDocument.Document.GetElements(builtInCategories, true).ToList();
                List<Element> collectorElements = allCamerasInView.Where(e => uiDocument.Document.GetElement(e.Id).Name.Contains(FilterOnName)).ToList();

                return collectorElements;
            }
            catch
            {
                return new List<Element>();
            }
        }
        /// <summary>
        /// Same categories and name filter as the overload above, with the view passed through to
        /// GetElements.
        /// </summary>
        public static List<Element> GetAllFenbeVos(UIDocument uiDocument, Autodesk.Revit.DB.View view)
        {
            try
            {
                string FilterOnName = "Camera";
                List<BuiltInCategory> builtInCategories = new List<BuiltInCategory>();
                builtInCategories.Add(BuiltInCategory.OST_SecurityDevices);
                builtInCategories.Add(BuiltInCategory.OST_ElectricalEquipment);
                List<Element> allCamerasInView = uiDocument.Document.GetElements(view, builtInCategories, true).ToList();
                List<Element> collectorElements = allCamerasInView.Where(e => uiDocument.Document.GetElement(e.Id).Name.Contains(FilterOnName)).ToList();

                return collectorElements;
            }
            catch
            {
                return new List<Element>();
            }
        }
        /// <summary>
        /// Uses the current selection when it is non-empty; if nothing in it matches, the result is
        /// empty and no pick is offered. Only an empty selection prompts for a single pick, whose
        /// element must also have FilterOnName in its Name. Cancelling the pick makes PickObject
        /// throw, which the catch turns into an empty list.
        /// </summary>
        public static List<Element> GetSelectedElements(UIDocument uiDocument, string FilterOnName, string description)
        {
            try
            {
                Autodesk.Revit.UI.Selection.Selection selection = uiDocument.Selection;
                var elementIds = uiDocument.Selection.GetElementIds();

                if (elementIds.Count > 0)
                {
                    var collectorElements = elementIds.Where(id => uiDocument.Document.GetElement(id).Name.Contains(FilterOnName)).Select(x => uiDocument.Document.GetElement(x)).ToList();

                    if (collectorElements.Count > 0)
                    {
                        return collectorElements;
                    }
                }
                else
                {
                    // description goes into the pick prompt, so "camera" gives "Select a camera to
                    // adjust its parameters".
                    Reference pickedElement = selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, string.Format("Select a {0} to adjust its parameters", description));
                    Element element = uiDocument.Document.GetElement(pickedElement.ElementId);
                    if (element.Name.Contains(FilterOnName))
                    {
                        return new List<Element> { element };
                    }
                }

                return new List<Element>();
            }
            catch
            {
                return new List<Element>();
            }
        }

        /// <summary>
        /// Works like the overload below, but the caller's id list stands in for the current
        /// selection, and a pick is requested only when that list is empty. A null list throws
        /// inside the try and yields an empty list.
        /// </summary>
        public static List<Element> GetSelectedFenbeVos(UIDocument uiDocument, System.Collections.Generic.List<ElementId> elementIDs, string description)
        {
            try
            {
                Autodesk.Revit.UI.Selection.Selection selection = uiDocument.Selection;
                // Ids passed in are tested with IsFenbeVo, but a picked element is tested with
                // IsZenneRia. A pick that is not a FamilyInstance is passed as null.
                if (elementIDs.Count > 0)
                {
                    var collectorElements = elementIDs.Where(id => FenbeVo.IsFenbeVo(uiDocument.Document.GetElement(id))).Select(x => uiDocument.Document.GetElement(x)).ToList();

                    if (collectorElements.Count > 0)
                    {
                        return collectorElements;
                    }
                }
                else
                {
                    Reference pickedElement = selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, string.Format("Select a {0} to adjust its parameters", description));
                    Element element = uiDocument.Document.GetElement(pickedElement.ElementId);
                    FenbeVo.IsZenneRia(element as FamilyInstance);
                    if (FenbeVo.IsZenneRia(element as FamilyInstance))
                    {
                        return new List<Element> { element };
                    }
                }

                return new List<Element>();
            }
            catch
            {
                return new List<Element>();
            }
        }

        /// <summary>
        /// Tests the current selection with IsFenbeVo; with nothing selected it asks for one pick.
        /// A non-empty selection with no match, a rejected pick or a cancelled pick all give an
        /// empty list.
        /// </summary>
        public static List<Element> GetSelectedFenbeVos(UIDocument uiDocument, string description)
        {
            try
            {
                Autodesk.Revit.UI.Selection.Selection selection = uiDocument.Selection;
                ICollection<ElementId> elementIds = uiDocument.Selection.GetElementIds();
                if (elementIds.Count > 0)
                {
                    var collectorElements = elementIds.Where(id => FenbeVo.IsFenbeVo(uiDocument.Document.GetElement(id))).Select(x => uiDocument.Document.GetElement(x)).ToList();

                    if (collectorElements.Count > 0)
                    {
                        return collectorElements;
                    }
                }
                else
                {
                    Reference pickedElement = selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, string.Format("Select a {0} to adjust its parameters", description));
                    Element element = uiDocument.Document.GetElement(pickedElement.ElementId);
                    FenbeVo.IsZenneRia(element as FamilyInstance);
                    if (FenbeVo.IsZenneRia(element as FamilyInstance))
                    {
                        return new List<Element> { element };
                    }
                }

                return new List<Element>();
            }
            catch
            {
                return new List<Element>();
            }
        }


        /// <summary>
        /// This uses the same two categories as GetAllFenbeVos, but with a caller-supplied name
        /// filter.
        /// </summary>
        public static List<Element> GetElements(UIDocument uiDocument, string FilterOnName)
        {
            // Unlike GetAllFenbeVos, the name is read straight from each collected element instead
            // of fetching it again by id.
            try
            {
                List<BuiltInCategory> builtInCategories = new List<BuiltInCategory>();
                builtInCategories.Add(BuiltInCategory.OST_SecurityDevices);
                builtInCategories.Add(BuiltInCategory.OST_ElectricalEquipment);
                List<Element> allCamerasInView = uiDocument.Document.GetElements(builtInCategories, true);
                List<Element> collectorElements = allCamerasInView.Where(e => e.Name.Contains(FilterOnName)).ToList();

                return collectorElements;
            }
            catch
            {
                return new List<Element>();
            }
        }

        /// <summary>
        /// Every View3D in the document is returned; no IsTemplate filter is applied, so 3D view
        /// templates come back together with ordinary views.
        /// </summary>
        public static List<View3D> Get3DViews(Document document)
        {
            try
            {
                var returnViews = new FilteredElementCollector(document)
                    .OfClass(typeof(View3D))
                    .Cast<View3D>()
                    .ToList();

                return returnViews;
            }
            catch
            {
                return new List<View3D>();
            }
        }

        /// <summary>
        /// Collects element instances, not types, of Revit's built-in Cameras category, unlike the
        /// two device categories and the "Camera" name filter used by GetAllFenbeVos.
        /// </summary>
        public static List<Element> GetCameras(Document document)
        {
            try
            {
                List<BuiltInCategory> builtInCategories = new List<BuiltInCategory>();
                builtInCategories.Add(BuiltInCategory.OST_Cameras);
                ElementCategoryFilter categoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_Cameras);

                FilteredElementCollector collector = new FilteredElementCollector(document);
                var elements = collector.WhereElementIsNotElementType().WherePasses(categoryFilter).ToElements().ToList();
                return elements;
            }
            catch
            {
                return new List<Element>();
            }
        }

        /// <summary>
        /// Filters the given ids by name with no try block, so a null list, an id with no element
        /// or a null FilterOnName raises an exception to the caller; an empty id list returns an
        /// empty list.
        /// </summary>
        public static List<Element> GetCamera(Document doc, List<ElementId> elements, string FilterOnName, string description)
        {
            List<Element> collectorElements = new List<Element>();

            if (elements.Count > 0)
            {
                collectorElements = elements.Where(id => doc.GetElement(id).Name.Contains(FilterOnName)).Select(x => doc.GetElement(x)).ToList();
            }

            return collectorElements;
        }
        /// <summary>
        /// Works like GetCamera but tests each id with FenbeVo.IsFenbeVo; each kept id is looked up
        /// twice, once for the test and once for the result.
        /// </summary>
        public static List<Element> GetFenbeVo(Document doc, List<ElementId> elements, string description)
        {
            List<Element> collectorElements = new List<Element>();

            if (elements.Count > 0)
            {
                collectorElements = elements.Where(id => FenbeVo.IsFenbeVo(doc.GetElement(id))).Select(x => doc.GetElement(x)).ToList();
            }

            return collectorElements;
        }
    }
}
