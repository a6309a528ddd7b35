/*
 * Builds camera field-of-view filled regions in a Revit plan view and provides related helpers for
 * solids, 3D view crop, clipping and display style, and for collecting device elements.
 * CreateCameraRegionsFOVv2 takes the eye point at the plan's cut height and a sweep angle,
 * collects region geometry, and reorders the resolution guides. It then gives each guide a filled
 * region type and finally draws every guide's subregions. The guides carry state between these
 * steps: SetAxisFillPatternAndFillStyle writes each guide's FilledRegionType, which
 * CreateFilledRegions reads, so the steps must run in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.RenraBex;
using System.Windows.Forms;
using System.Reflection;
using Autodesk.Revit.DB.Architecture;
using DuoVia.FuzzyStrings;
using PelteDex.Classes.RevitExtensions;
using PelteDex.CommonFunctions;
using System.Windows.Media.Animation;
using DevExpress.XtraPrinting;
using Autodesk.Revit.DB.Mechanical;
using PelteDex.AxisDTO;
using DevExpress.XtraEditors.Mask.BoundMask;
using Microsoft.ApplicationInsights;
using PelteDex.Models;
using PelteDex.Extensions;
using PelteDex.FOV_Functions;
using PelteDex.Api.Geometry;
using log4net;
using View = Autodesk.Revit.DB.View;
using Document = Autodesk.Revit.DB.Document;


namespace PelteDex.FenbeVos.Functions
    {
    public static partial class HelperFunctions
        {
        #region CreateRegions
        /// <summary>
        /// Entry point for drawing one camera's field of view as pinned filled regions in the plan
        /// view. Any exception ends the run with a message box, so regions created before the
        /// failure stay in the document.
        /// </summary>
        public static void CreateCameraRegionsFOVv2(FieldOfView fov, FenbeVo cam, Document doc, View planview, View3D view3D, out DirectShape ds)
            {
            double max;
            XYZ start, end;
            // Assigned first so the out parameter has a value on every path, including the early
            // return and the catch; nothing below sets it.
            ds = null;

            try
                {
                // Without a plan view nothing is drawn and the method returns silently.
                if (planview == null) { return; }

                // The plan's cut height is used as the camera's Z. Only the eye's XY comes from
                // the field of view, and the forward vector is flattened to Z = 0 so the sweep
                // stays horizontal.
                double heightAboveFloor = planview.GetCutHeight();
                double heightCamera = heightAboveFloor;

                start = new XYZ(fov.Eye.X, fov.Eye.Y, heightCamera);
                end = new XYZ(fov.Forward.X, fov.Forward.Y, 0);

                max = 0;

                // A non-zero FOVHorisontalAngle is treated as a half angle, so it is doubled. For
                // example, 0.5 rad gives max = 1.0 and a sweep from -0.5 to +0.5. When it is zero,
                // the owner's MaxAngle is taken as the full sweep.
                bool hasFOV3D = (fov.FOVHorisontalAngle != 0);
                if (hasFOV3D)
                    {
                    max = fov.FOVHorisontalAngle * 2;
                    }
                else
                    {
                    max = fov.Owner.MaxAngle;
                    }

                double halfOfFOVHoriz = (max) / 2.0;
                double halfOfFOVHorizNeg = -halfOfFOVHoriz;


                // Angels to GENERATE regions in RADIANS
                // MaxAngle is in Radians
                // AKA
                // resolution steps
                double intervalRadians = GetNiceIntervalRadians(0.004363323129985824, max);

                // Generates list of regions
                CollectRegions(fov, cam, doc, view3D, start, end, halfOfFOVHorizNeg, halfOfFOVHoriz, intervalRadians);

                // GetList of FilledRegion FOV regions
                List<FilledRegionType> filledRegionTypes = doc.GetElements<FilledRegionType>();
                List<FillPatternElement> dd = doc.GetElements<FillPatternElement>();
                var fillPatterns = doc.GetFillPatterns();

                // Solid Fill Pattern
                Patterns solidPattern = fillPatterns.Where(a => (a.FillPattern.Name == "<Solid fill>")).FirstOrDefault();

                // Find an Axis style fill pattern
                Patterns axisPattern = fillPatterns.Where(a => (a.FillPattern.Name == "Axis_Diagonal_50mm")).FirstOrDefault();
                // Hatched pattern lookup order: the 50mm name, then the 25mm name, then any
                // pattern with two fill grids, and finally the solid pattern. If solid fill is
                // also absent, axisPattern can end up null.
                if (axisPattern == null)
                    {
                    axisPattern = fillPatterns.Where(a => (a.FillPattern.Name == "Axis_Diagonal_25mm")).FirstOrDefault();
                    }

                // Try to find a pattern with a 'X' pattern (2 grids)
                if (axisPattern == null)
                    {
                    axisPattern = fillPatterns.Where(a => (a.FillPattern.GetFillGrids().Count == 2)).FirstOrDefault();
                    }

                // Fall back to the solid pattern
                if (axisPattern == null)
                    {
                    axisPattern = solidPattern;
                    }

                // Sort so that User Defined ones are on top                
                var regions = fov.VisibleResolutionGuidesInDrawOrder;
                // Reversed in place so the last-drawn guide comes first. The Remove/Add/Insert
                // steps below then pin background last and recognition first.
                regions.Reverse();

                // Find resolution and detection BACKGROUND resolution guides
                ResolutionGuide detRes = regions.Where(a => (a.ZoneType == ResolutionGuideZoneType.Background)).FirstOrDefault();
                ResolutionGuide recRes = regions.Where(a => (a.ZoneType == ResolutionGuideZoneType.Recognition)).FirstOrDefault();
                ResolutionGuide behindWindow = regions.Where(a => (a.ZoneType == ResolutionGuideZoneType.BehindWindow)).FirstOrDefault();

                // Check for a behind Window
                if (behindWindow == null)
                    {
                    // A behind-window guide that is not among the visible ones is taken from the
                    // full guide list and appended. Because background is moved after it,
                    // background still ends up last.
                    behindWindow = fov.ResolutionGuides.Where(a => (a.ZoneType == ResolutionGuideZoneType.BehindWindow)).FirstOrDefault();
                    if (behindWindow != null)
                        {
                        regions.Add(behindWindow);
                        }
                    }

                // Move background resolution guide to end
                if (detRes != null)
                    {
                    // Remove then Add moves the background guide to the end. For example, [A, Bg,
                    // Rec] becomes [A, Rec, Bg], and the recognition step then gives [Rec, A, Bg].
                    regions.Remove(detRes);
                    regions.Add(detRes);
                    }

                // Move recognition resolution guide to front
                if (recRes != null)
                    {
                    regions.Remove(recRes);
                    // Insert at beginning
                    regions.Insert(0, recRes);
                    }

                // In the code shown, this only affects panoramic cameras: it drops their dead-zone
                // guide.
                HelperFunctions.CreateResolutionGuideRegionScalePattern(fov, cam, regions, recRes);

                // Must run before CreateFilledRegions, which reads the FilledRegionType this step
                // stores on each guide.
                SetAxisFillPatternAndFillStyle(doc, filledRegionTypes, solidPattern, axisPattern, regions);

                // Collect FilledRegions
                List<FilledRegion> regionsCreated = new List<FilledRegion>();

                // Create regions in Plan View 
                CreateFilledRegions(cam, doc, planview, regions, out regionsCreated);
                }
            catch (Exception ex)
                {
                // Any failure in the steps above is shown to the user as a message box rather than
                // passed on to the caller.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                }
            }

        /// <summary>
        /// Creates one filled region per subregion of each guide, in list order. A failure on a
        /// single subregion is logged and skipped, so regionsCreated can hold fewer regions than
        /// there are subregions.
        /// </summary>
        private static void CreateFilledRegions(FenbeVo cam, Document doc, View planview, List<ResolutionGuide> regions, out List<FilledRegion> regionsCreated)
            {
            // Get Graphic Styles
            GraphicsStyle invisibleLineStyle = doc.GetInvisibleLineStyle();
            GraphicsStyle userDefinedLineStyle = doc.GetLineStyle();

            // list of regions created
            regionsCreated = new List<FilledRegion>();

            // Create regions in Plan View 
            FilledRegion region = null;
            foreach (ResolutionGuide res in regions)
                {
                // Guides without subregions produce nothing.
                if (res.SubRegions == null) { continue; }
                foreach (var toMake in res.SubRegions)
                    {
                    try
                        {
                        // Pass in FilledRegionType from ResolutionGuide to speed up
                        region = CreateFilledRegion(doc, planview, toMake, res.FilledRegionType);
                        // Pinned so the generated regions are not moved by accident in the view.
                        region.Pinned = true;

                        // User defined zone should be line style, not element style
                        if (res.ZoneType == ResolutionGuideZoneType.UserDefined)
                            {
                            // User-defined zones get a visible outline; all other zones use the
                            // invisible line style, so only their fill shows.
                            region.SetLineStyle(userDefinedLineStyle);
                            }
                        else
                            {
                            region.SetLineStyle(invisibleLineStyle);
                            }                        

                        // The camera's family instance id is written as the region's comment,
                        // linking each region back to the camera it came from.
                        region.SetComment(cam.FamilyInstance.Id.IntegerValue.ToString());
                        regionsCreated.Add(region);
                        }
                    catch (Exception ex)
                        {
                        ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        logger.Error("CreateCameraRegionsFOVv2 - " + ex.Message);
                        }
                    }
                }
            }
        #endregion
        /// <summary>
        /// Returns the element's solids, including non-visible geometry. Top-level solids need
        /// faces, edges and positive volume. Solids inside an instance need only faces and edges.
        /// An instance is expanded only if it is element geometry with a conformal transform, and
        /// only one level deep. If there is no geometry, the list is empty.
        /// </summary>
        public static List<Solid> GetSolids(Element element)
            {
           
            List<Solid> ret = new List<Solid>();

            // This is important for family instances - we need to turn off View and just compute it from geometry
            Options opt = new Options { IncludeNonVisibleObjects = true };
            GeometryElement geomElem = element.get_Geometry(opt);
            if (geomElem != null)
                {
                foreach (GeometryObject obj in geomElem)
                    {
                    Solid solid = obj as Solid;
                    if ((solid != null) && (solid.Faces.Size > 0) && (solid.Edges.Size > 0) && (solid.Volume > 0))
                        {
                        ret.Add(solid);
                        // A top-level solid cannot also be a GeometryInstance, so the instance
                        // check is skipped.
                        continue;
                        }

                    GeometryInstance gi = obj as GeometryInstance;
                    if (gi != null)
                        {
                        // GetInstanceGeometry returns the instance's solids already transformed
                        // into model coordinates.
                        GeometryElement inst = gi.GetInstanceGeometry();
                        if ((inst != null) && (gi.IsElementGeometry) && (gi.Transform.IsConformal))
                            {
                            foreach (GeometryObject obj2 in inst)
                                {
                                Solid solid_2 = obj2 as Solid;
                                if ((solid_2 != null) && (solid_2.Faces.Size > 0) && (solid_2.Edges.Size > 0))
                                    {
                                    ret.Add(solid_2);
                                    }
                                }
                            }
                        }
                    }
                }

            return ret;
            }

        #region ResolutionGuideRegions
        /// <summary>
        /// For a panoramic camera, removes the dead-zone guide from the draw list, but only when a
        /// recognition guide exists. If there is no dead-zone guide, Remove is called with null and
        /// the list is unchanged.
        /// </summary>
        private static void CreateResolutionGuideRegionScalePattern(FieldOfView fov, FenbeVo cam, List<ResolutionGuide> regions, ResolutionGuide recognitionGuide)
            {
            try
                {
                
                if (cam.Panoramic)
                    {
                    // remove dead zone
                    ResolutionGuide deadRes = fov.ResolutionGuides.Where(ds => (ds.ZoneType == ResolutionGuideZoneType.DeadZone)).FirstOrDefault();
                    if (recognitionGuide != null)
                        {
                        regions.Remove(deadRes);
                        }

                    }
                }
            catch (Exception ex)
                {
                ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error("CreateCameraRegionsFOVv2: " + ex.Message);
                }
            }

        /// <summary>
        /// Gives each guide a filled region type built from its own name and color. UserDefined and
        /// BehindWindow guides use the hatched axis pattern; every other zone uses solid fill. A
        /// failure on one guide is logged and the loop moves on, leaving that guide's type as it
        /// was.
        /// </summary>
        private static void SetAxisFillPatternAndFillStyle(Document doc, List<FilledRegionType> filledRegionTypes, Patterns solidPattern, Patterns axisPattern, List<ResolutionGuide> regions)
            {
            try
                {
                foreach (ResolutionGuide rez in regions)
                    {
                    try
                        {
                        if ((rez.ZoneType == ResolutionGuideZoneType.UserDefined) || (rez.ZoneType == ResolutionGuideZoneType.BehindWindow))
                            {
                            rez.FilledRegionType = FindOrCreateFillRegionType(axisPattern, doc, filledRegionTypes, rez.FilledRegionTypeName, rez.FilledRegionTypeColor, true);
                            }
                        else
                            {
                            rez.FilledRegionType = FindOrCreateFillRegionType(solidPattern, doc, filledRegionTypes, rez.FilledRegionTypeName, rez.FilledRegionTypeColor, true);
                            }
                        }
                    catch (Exception ex)
                        {
                        ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                        logger.Error("CreateCameraRegionsFOVv2 - " + ex.Message);
                        }
                    }
                }
            catch (Exception ex)
                {
                ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error("CreateCameraRegionsFOVv2 - " + ex.Message);
                }
            }

        /// <summary>
        /// Controls whether the 3D view is cut at a far distance. If either parameter is missing,
        /// the view is left as it is. Exceptions are caught and discarded, so the caller gets no
        /// signal of failure.
        /// </summary>
        public static void SetFarClip(View3D view3D, double distance)
            {
            try
                {
                Parameter cropVisible = view3D.get_Parameter(BuiltInParameter.VIEWER_CROP_REGION_VISIBLE);
                Parameter farClip = view3D.get_Parameter(BuiltInParameter.VIEWER_BOUND_OFFSET_FAR);

                if ((farClip == null) || (cropVisible == null)) { return; }

                // Settings are reloaded so the current CutFOVin3dView value is read.
                Settings.Load();
                bool cutFar = Settings.CutFOVin3dView;
                if (cutFar)
                    {
                    cropVisible.Set(1);
                    farClip.Set(distance);
                    }
                else
                    {
                    // When cutting is off, only crop visibility is cleared; the far offset keeps
                    // its last value.
                    cropVisible.Set(0);
                    }
                }
            catch (Exception ex)
                {
                }
            }

        #endregion

        /// <summary>
        /// Writes the DisplayStyle enum's integer value straight into the view's graphics style
        /// parameter.
        /// </summary>
        public static void SetGraphicStyle(View3D view3D, DisplayStyle style)
            {
            Parameter p = view3D.get_Parameter(BuiltInParameter.MODEL_GRAPHICS_STYLE);
            p.Set((int)style);
            }

        /// <summary>
        /// Builds a crop box without assigning it to the view. It is centred on the current crop
        /// box's XY centre and runs in depth from 1 to fovResolutionGuideDistance. Sides scale as
        /// size / distance / 10; for example, fovWidth 4 and fovDistance 2 give a width of 0.2. The
        /// box reuses the existing crop box transform, so the coordinates are in that local frame.
        /// </summary>
        public static BoundingBoxXYZ CreateCropBox(View3D view3D, double fovWidth, double fovHeight, double fovDistance, double fovResolutionGuideDistance, bool corridorFormat)
            {
            double width = (fovWidth / fovDistance / 10.0);
            double height = (fovHeight / fovDistance / 10.0);

            XYZ centerOfOld = new XYZ(
                (view3D.CropBox.Max.X + view3D.CropBox.Min.X) / 2.0,
                (view3D.CropBox.Max.Y + view3D.CropBox.Min.Y) / 2.0,
                (view3D.CropBox.Max.Z + view3D.CropBox.Min.Z) / 2.0);
            XYZ min = new XYZ(centerOfOld.X - (width / 2.0), centerOfOld.Y - (height / 2.0), 1);
            XYZ max = new XYZ(centerOfOld.X + (width / 2.0), centerOfOld.Y + (height / 2.0), fovResolutionGuideDistance);
            // Corridor format swaps which axis takes the width and which takes the height.
            if (corridorFormat)
                {
                min = new XYZ(centerOfOld.X - (height / 2.0), centerOfOld.Y - (width / 2.0), 1);
                max = new XYZ(centerOfOld.X + (height / 2.0), centerOfOld.Y + (width / 2.0), fovResolutionGuideDistance);
                }
            BoundingBoxXYZ bbox = new BoundingBoxXYZ()
                {
                Transform = view3D.CropBox.Transform,
                Min = min,
                Max = max
                };

            return bbox;
            }

        public static void SetActiveView(UIDocument uiDocument, View3D view3D)
            {
            // A null view leaves the active view unchanged.
            if (view3D != null)
                {
                uiDocument.ActiveView = view3D;
                }
            }

        /// <summary>
        /// Resizes the crop box so its width matches new_width in millimetres, keeping the aspect
        /// ratio. line1 measures the top edge (X extent) and line2 the side edge (Y extent) in
        /// model coordinates. The new box keeps Min and extends Max from it. For example, a 2 ft by
        /// 1 ft box with new_width 1219.2 gives dist 609.6 and scale 2. Max.X then grows by 4 ft
        /// and Max.Y by 2 ft, each times the same factor, so the 2:1 ratio holds.
        /// </summary>
        public static void SetViewSize(UIDocument doc, View3D view3D, double new_width)
            {
            var cb = view3D.CropBox;
            Line line1 = Line.CreateBound(cb.Transform.OfPoint(new XYZ(cb.Min.X, cb.Max.Y, cb.Max.Z)), cb.Transform.OfPoint(new XYZ(cb.Max.X, cb.Max.Y, cb.Max.Z)));
            Line line2 = Line.CreateBound(cb.Transform.OfPoint(new XYZ(cb.Max.X, cb.Max.Y, cb.Max.Z)), cb.Transform.OfPoint(new XYZ(cb.Max.X, cb.Min.Y, cb.Max.Z)));

            // Line lengths are in feet, Revit's internal unit, so they are converted to
            // millimetres to compare with new_width.
            var dist = line1.Length * 12.0 * 25.4;//convert to mm from feet

            double scale = new_width / dist;
            double xtemp = line2.Length * scale;

            BoundingBoxXYZ btemp = new BoundingBoxXYZ();
            btemp.Min = new XYZ((cb.Min.X), cb.Min.Y, cb.Min.Z);
            btemp.Max = new XYZ((cb.Min.X) + ((((new_width) * (0.187420760140478)) / 12) / 25.4), ((cb.Min.Y) + ((xtemp * (0.187420760140478)))), cb.Max.Z);

            view3D.CropBox = btemp;
            }
        public static void SetViewSizeOld(UIDocument doc, View3D view3D, double new_width)
            {
            }

        /// <summary>
        /// Returns a new line starting at the original start point along its unit direction, with
        /// the given length in the line's units. The original line is not modified.
        /// </summary>
        public static Line SetLength(this Line ln, double length)
            {
            var p0 = ln.GetEndPoint(0);
            var p1 = ln.GetEndPoint(1);
            var newDirection = ln.Direction.Normalize();
            Line newLine = Line.CreateUnbound(p0, newDirection);
            newLine.MakeBound(0, length);
            return newLine;
            }


        /// <summary>
        /// Shows the missing parameter name and returns Failed, so a command can return this result
        /// directly.
        /// </summary>
        public static Autodesk.Revit.UI.Result MissingParameter(string ParameterName)
            {
            MessageBox.Show(string.Format("Missing Parameter {0}", ParameterName));

            return Autodesk.Revit.UI.Result.Failed;
            }

        /// <summary>
        /// Keeps selected elements whose name contains FilterOnName, using a case-sensitive match.
        /// An empty selection, no matches, or any exception all give an empty list, never null.
        /// </summary>
        public static List<Element> GetSelectedElementsNoPick(UIDocument uiDocument, string FilterOnName)
            {
            try
                {
                ICollection<ElementId> selectedIds = uiDocument.Selection.GetElementIds();

                if (selectedIds.Count > 0)
                    {
                    List<Element> elements = selectedIds
                                                    .Where(id => uiDocument.Document.GetElement(id).Name.Contains(FilterOnName))
                                                    .Select(id => uiDocument.Document.GetElement(id)).ToList();
                    if (elements.Count > 0)
                        {
                        return elements;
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
        /// Keeps selected elements in the Data Devices category. An element without a category
        /// raises an exception, which makes the whole call return an empty list.
        /// </summary>
        public static List<Element> GetSelectedFenbeVosNoPick(UIDocument uiDocument)
            {
            try
                {
                ICollection<ElementId> selectedIds = uiDocument.Selection.GetElementIds();

                if (selectedIds.Count > 0)
                    {
                    List<Element> elements = selectedIds
                                                    .Where(id => uiDocument.Document.GetElement(id).Category.Id == new ElementId((long)BuiltInCategory.OST_DataDevices))
                                                    .Select(id => uiDocument.Document.GetElement(id)).ToList();
                    if (elements.Count > 0)
                        {
                        return elements;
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
        /// Collects elements in the Security Devices and Electrical Equipment categories whose name
        /// contains "AXIS_". Any exception yields an empty list.
        /// </summary>
        public static List<Element> GetAllFenbeVos(UIDocument uiDocument)
            {
            try
                {
                List<BuiltInCategory> builtInCategories = new List<BuiltInCategory>();
                builtInCategories.Add(BuiltInCategory.OST_SecurityDevices);
                builtInCategories.Add(BuiltInCategory.OST_ElectricalEquipment);

                List<Element> elements = uiDocument.Document.GetElements(builtInCategories, true).Where(e => e.Name.Contains("AXIS_")).ToList();

                return elements;
                }
            catch
                {
                return new List<Element>();
                }
            }

        /// <summary>
        /// Same as the overload above, but the element lookup is limited to the given view.
        /// </summary>
        public static List<Element> GetAllFenbeVos(UIDocument uiDocument, View view)
            {
            try
                {
                List<BuiltInCategory> builtInCategories = new List<BuiltInCategory>();
                builtInCategories.Add(BuiltInCategory.OST_SecurityDevices);
                builtInCategories.Add(BuiltInCategory.OST_ElectricalEquipment);

                List<Element> elements = uiDocument.Document.GetElements(view, builtInCategories, true).Where(e => e.Name.Contains("AXIS_")).ToList();

                return elements;
                }
            catch
                {
                return new List<Element>();
                }
            }
        }
    }
