using Autodesk.Revit.DB;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PelteDex.Classes.RevitExtensions;
using Patterns = PelteDex.CommonFunctions.Patterns;
using Settings = PelteDex.RenraBex.Settings;

namespace PelteDex.PridaDor.Functions
{
    public static partial class HelperFunctions
    {
#if false // never called; the host stand-in has no detail curves
        public static DetailCurveArray CreateDetailCurveArray(Document doc, View planview,
            List<XYZ> points)
        {
            //Create CurveArray to add curves to
            CurveArray curveArray = new CurveArray();

            //Create curves for the outer area
            XYZ last = null;
            XYZ first = null;

            foreach (XYZ point in points)
            {
                // The first point is captured once so the curve array can be closed back to it.
                if (null == first)
                    first = point;

                if (null == last)
                {
                    last = point;
                }
                else
                {
                    Line curve = Line.CreateBound(last.PushDown(), point.PushDown());
                    curveArray.Append(curve);

                    last = point;
                }
            }

            // The closing line is added only once more than two segments exist. Two segments would
            // just retrace the path back to the start.
            if (curveArray.Size > 2)
            {
                Line curve = Line.CreateBound(first.PushDown(), last.PushDown());
                curveArray.Append(curve);
            }

            return doc.Create.NewDetailCurveArray(planview, curveArray);
        }
#endif

        public static FilledRegion CreateFilledRegion(Document doc, View planview, List<XYZ> points,
            FilledRegionType regionType)
        {
            // FilledRegion.Create takes a list of loops. Only one outer loop is supplied, with no
            // holes.
            IList<CurveLoop> fiCurveloops = new List<CurveLoop>();

            CurveLoop curveLoop = new CurveLoop();

            //Create curves for the outer area
            XYZ last = null;

            foreach (XYZ point in points)
            {
                if (null == last)
                {
                    last = point;
                }
                else
                {
                    Line curve = Line.CreateBound(PushDown(last), PushDown(point));
                    curveLoop.Append(curve);
                    last = point;
                }
            }

            // The loop is closed from the last point back to the first. An empty list throws at
            // First(), and a single point has no segment to close.
            Line closingCurve = Line.CreateBound(PushDown(last), PushDown(points.First()));
            curveLoop.Append(closingCurve);
            fiCurveloops.Add(curveLoop);

            return FilledRegion.Create(
                doc,
                regionType.Id,
                planview.Id,
                fiCurveloops);
        }

        public static void DrawTest(FieldOfView fov, AxisCamera cam, Document doc, View planview, View3D view3D,
                                    XYZ eye, XYZ forward, double fovMaxAngle, double fovDistance,
                                    double IntervalDegrees, double ClosenessToLineToBeRemoved)
        {
            try
            {
                if (planview == null) return;

                double z = planview.GetCutHeight();
                // The eye is moved to the plan's cut height and the forward direction is flattened
                // to Z = 0, so all region points lie in the plan's cut plane.
                var PlaneEye = new XYZ(eye.X, eye.Y, z);
                var PlaneForward = new XYZ(forward.X, forward.Y, 0);

                // The sweep runs symmetrically from minus half to plus half of the maximum angle
                // around the forward direction.
                var RotateAngleArc = -fovMaxAngle / 2;
                var RotateAngleArcMax = fovMaxAngle / 2;
                // Converts degrees to radians. For example, 1 degree becomes 2π/360, about
                // 0.01745.
                var RotateAngleArcIntervalRadians = GetNiceIntervalRadians(IntervalDegrees * 2 * Math.PI / 360, fovMaxAngle);
                var ListGeneral = new List<XYZ>();
                var ListDiscreteRegions = new List<List<XYZ>>();
                var ListVisualisationRegions = new List<XYZ>();

                Debugritning(fov, cam, doc, view3D, fovDistance, PlaneEye, PlaneForward, RotateAngleArc, RotateAngleArcMax, RotateAngleArcIntervalRadians, ListGeneral, ListDiscreteRegions, ListVisualisationRegions, ClosenessToLineToBeRemoved);

                // Appending the eye closes the sampled arc into a wedge. Cleanup runs afterwards
                // so the eye point takes part in it.
                ListGeneral.Add(PlaneEye);
                ListGeneral = ClenupPointsList(doc, ListGeneral, ClosenessToLineToBeRemoved);

                ListVisualisationRegions.Add(PlaneEye);
                // Cleanup runs only when there are more than two points. The boundary region is
                // likewise skipped below three points.
                if (ListVisualisationRegions.Count > 2) ListVisualisationRegions = ClenupPointsList(doc, ListVisualisationRegions, ClosenessToLineToBeRemoved);

                DrawFovRegions(cam, doc, planview, ListGeneral, ListDiscreteRegions, ListVisualisationRegions);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private static void DrawFovRegions(AxisCamera cam, Document doc, View planview, List<XYZ> fovPoints, List<List<XYZ>> discreteRegions,
                                List<XYZ> visualisationPoints)
        {
            List<FilledRegionType> regionTypes = doc.GetElements<FilledRegionType>();
            List<Patterns> patterns = doc.GetFillPatterns();

            var solidPattern = patterns
                      .Where(e => e.Name == "Solid fill")
                      .FirstOrDefault();

            FilledRegionType magnifiedType = null;
            FilledRegionType fovType = null;
            FilledRegionType discreteType = null;

            try
            {
                magnifiedType = GetOrCreateFilledRegionType(solidPattern, doc, regionTypes, "Magnified Field of view Type", new Color(196, 59, 59), true);
                fovType  = GetOrCreateFilledRegionType(solidPattern, doc, regionTypes, "Axis Field of view Type", new Color(153, 235, 255), true);
                // This uses the same type name and colour as the field-of-view type, but with no
                // pattern.
                discreteType  = GetOrCreateFilledRegionType(null, doc, regionTypes, "Axis Field of view Type", new Color(153, 235, 255), true);
            }
            catch (Exception ex)
            {
                // On failure the region types may stay null, and drawing still continues below.
                LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(ex.Message ?? string.Empty);
            }

            GraphicsStyle graphicsStyle = doc.GetInvisibleLineStyle();
            // Nothing is drawn when the document has no invisible line style.
            if (graphicsStyle != null)
            {
                AddFovRegion(cam, doc, planview, fovPoints, fovType, graphicsStyle);
                AddSubRegionRegions(cam, doc, planview, discreteRegions, discreteType, graphicsStyle);
                AddBoundaryRegion(cam, doc, planview, visualisationPoints, magnifiedType, graphicsStyle);
            }
        }

        private static void AddSubRegionRegions(AxisCamera cam, Document doc, View planview, List<List<XYZ>> regions, FilledRegionType regionType,
                                GraphicsStyle lineStyle)
        {
            foreach ( var discreteRegion in regions )
            {
                FilledRegion region = CreateFilledRegion(doc, planview, discreteRegion, regionType);
                if (region != null)
                {
                    // Regions are pinned so they are not moved by accident in the plan.
                    region.Pinned = true;
                    region.SetLineStyle(lineStyle);
                    // The comment holds the camera instance's integer element id, which ties each
                    // region to its camera.
                    region.SetComment((cam.FamilyInstance.Id.IntegerValue).ToString());
                }
            }
        }

        private static void AddBoundaryRegion(AxisCamera cam, Document doc, View planview, List<XYZ> points, FilledRegionType regionType,
                                GraphicsStyle lineStyle)
        {
            if (points.Count > 2)
            {
                FilledRegion  region = CreateFilledRegion(doc, planview, points, regionType);
                if (region != null)
                {
                    region.Pinned = true;
                    region.SetLineStyle(lineStyle);
                    region.SetComment((cam.FamilyInstance.Id.IntegerValue).ToString());
                }
            }
        }

        private static void AddFovRegion(AxisCamera cam, Document doc, View planview, List<XYZ> points, FilledRegionType regionType,
                                GraphicsStyle lineStyle)
        {
            FilledRegion region = CreateFilledRegion(doc, planview, points, regionType);
            if ( region != null )
            {
                region.Pinned = true;
                region.SetLineStyle(lineStyle);
                region.SetComment((cam.FamilyInstance.Id.IntegerValue).ToString());
            }
        }

        public static void CreateCameraRegionsFOVv2(FieldOfView fov, AxisCamera cam, Document doc, View planview,
                                                    View3D view3D, out DirectShape ds)
        {
            ds = null;
            try
            {
                if (planview == null) return;

                var z = planview.GetCutHeight();
                var PlaneForward = new XYZ(fov.Forward.X, fov.Forward.Y, 0);
                var PlaneEye = new XYZ(fov.Eye.X, fov.Eye.Y, z);

                // FOVHorisontalAngle is doubled, so it is treated as a half-angle. A value of 30
                // gives a sweep from -30 to +30. A zero angle falls back to the owner's MaxAngle.
                double fovAngle = fov.FOVHorisontalAngle != 0 ? fov.FOVHorisontalAngle * 2 : fov.Owner.MaxAngle;

                var RotateAngleArc = -fovAngle / 2;
                var RotateAngleArcMax = fovAngle / 2;

                // This is a quarter degree in radians, about 0.004363. It is then adjusted against
                // the full sweep angle.
                var RotateAngleArcIntervalRadians = Math.PI / 180 * 0.25;
                RotateAngleArcIntervalRadians = GetNiceIntervalRadians(RotateAngleArcIntervalRadians, fovAngle);

                CollectRegions(fov, cam, doc, view3D, PlaneEye, PlaneForward, RotateAngleArc, RotateAngleArcMax, RotateAngleArcIntervalRadians);

                List<FilledRegionType> listFilledRegionTypes = doc.GetElements<FilledRegionType>();
                List<FillPatternElement> listFillPatterns = doc.GetElements<FillPatternElement>();

                List<Patterns> patterns = doc.GetFillPatterns();

                Patterns SolidRegionPattern = patterns.Where(e => e.Name == "Solid fill").FirstOrDefault();

                Patterns ResolutionGuideRegionPattern = patterns.Where(e => e.Name == "Magnified Field of view Type").FirstOrDefault();

                // The guide pattern is looked up through three names in turn and ends at solid
                // fill. Solid fill can itself be null if the document has no pattern with that
                // name.
                if (ResolutionGuideRegionPattern == null)
                {
                    ResolutionGuideRegionPattern = patterns.Where(e => e.Name == "Magnified Field of view Type - 2").FirstOrDefault();
                }

                if (ResolutionGuideRegionPattern == null)
                {
                    ResolutionGuideRegionPattern = patterns.Where(e => e.Name == "Mag Field of view Type").FirstOrDefault();
                }

                if (ResolutionGuideRegionPattern == null)
                {
                    ResolutionGuideRegionPattern = SolidRegionPattern;
                }

                List<ResolutionGuide> resolutionGuides = fov.VisibleResolutionGuidesInDrawOrder;

                // The drawing order is rebuilt here. The list is reversed, a missing behind-window
                // guide is appended, then the 25 px/ft guide is moved to the end and the head ring
                // to the front. The 25 px/ft move comes after the behind-window append, so it
                // always ends up last.
                resolutionGuides.Reverse();

                //Take away and add in the back again
                var rg25 = resolutionGuides.Where(x => x.ZoneType == ResolutionGuideZoneType.R25PixelsPerFoot).FirstOrDefault();
                var rgHead = resolutionGuides.Where(x => x.ZoneType == ResolutionGuideZoneType.HeadRing).FirstOrDefault();
                var rgBehind = resolutionGuides.Where(x => x.ZoneType == ResolutionGuideZoneType.BehindWindow).FirstOrDefault();

                if (rgBehind== null)
                {
                    // The behind-window guide is taken from all guides, not just the visible ones,
                    // so it is drawn even when it is not in the visible draw order.
                    rgBehind = fov.ResolutionGuides.Where(a => a.ZoneType == ResolutionGuideZoneType.BehindWindow).FirstOrDefault();
                    if (rgBehind != null)
                    {
                        resolutionGuides.Add(rgBehind);
                    }
                }

                if (rg25 != null)
                {
                    resolutionGuides.Remove(rg25);
                    resolutionGuides.Add(rg25);
                }

                if (rgHead != null)
                {
                    resolutionGuides.Remove(rgHead);
                    resolutionGuides.Insert(0, rgHead);
                }

                RemovePanoramicGuide(fov, cam, resolutionGuides, rgHead);

                //Update filled region types
                AssignFilledRegionTypes(doc, listFilledRegionTypes, SolidRegionPattern, ResolutionGuideRegionPattern, resolutionGuides);

                List<FilledRegion> ListRegions = new List<FilledRegion>();

                CreateResolutionGuideRegions(cam, doc, planview, resolutionGuides, out ListRegions);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

#if false // repeats the built GetSolids (002 HelperFunctions.CameraRegions.cs)
        public static List<Solid> GetSolids(Element element)
        {
            List<Solid> list = new List<Solid>();
            // Non-visible objects are included, so hidden solids are returned too.
            GeometryElement geomElement = element.get_Geometry(new Options
            {
                IncludeNonVisibleObjects = true
            });
            if (geomElement != null)
            {
                foreach (GeometryObject geomObj in geomElement)
                {
                    // Top-level solids must have faces, edges and a positive volume. Solids inside
                    // instances are not checked for volume.
                    if (geomObj is Solid s && (s.Faces.Size > 0 && s.Edges.Size > 0) && s.Volume > 0)
                    {
                        list.Add(s);
                        continue;
                    }

                    if (geomObj is GeometryInstance i)
                    {
                        GeometryElement instGeomElem = i.GetInstanceGeometry();

                        // Instance geometry is used only for element geometry with a conformal
                        // transform.
                        if (instGeomElem != null && i.IsElementGeometry && i.Transform.IsConformal)
                        {
                            foreach (GeometryObject o in instGeomElem)
                            {
                                if (o is Solid solid && (solid.Faces.Size > 0 && solid.Edges.Size > 0))
                                {
                                    list.Add(solid);
                                }
                            }
                        }
                    }
                }
            }

            return list;
        }
#endif

        private static void CreateResolutionGuideRegions(AxisCamera cam, Document doc, View planview, List<ResolutionGuide> resolutionGuides,
                                out List<FilledRegion> regions)
        {
            GraphicsStyle invisibleLineStyle = doc.GetInvisibleLineStyle();
            GraphicsStyle lineStyle = doc.GetLineStyle();

            regions = new List<FilledRegion>();

            foreach (var pd in resolutionGuides)
            {
                if ( pd.SubRegions != null )
                {
                    foreach (var subregion in pd.SubRegions)
                    {
                        // Each subregion has its own try block, so one failed region is logged and
                        // the rest are still created.
                        try
                        {
                            var filledRegion = CreateFilledRegion(doc, planview, subregion, pd.FilledRegionType);
                            filledRegion.Pinned = true;
                            // Only user-defined zones keep a visible outline. Every other zone
                            // gets the invisible line style.
                            if (pd.ZoneType == ResolutionGuideZoneType.UserDefined)
                            {
                                filledRegion.SetLineStyle(lineStyle);
                            }
                            else
                            {
                                filledRegion.SetLineStyle(invisibleLineStyle);
                            }

                            filledRegion.SetComment((cam.FamilyInstance.Id.IntegerValue).ToString());
                            regions.Add(filledRegion);
                        }
                        catch (Exception ex)
                        {
                            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error("Failed to create FilledRegions for Axis cam. " + ex.Message);
                        }
                    }
                }
            }
        }

        private static void RemovePanoramicGuide(FieldOfView fov, AxisCamera cam, List<ResolutionGuide> resolutionGuides,
                                ResolutionGuide firstGuide)
        {
            try
            {
                if (cam.Panoramic)
                {
                    ResolutionGuide visualisationGuide = (from pd in fov.ResolutionGuides
                                         where pd.ZoneType == ResolutionGuideZoneType.Visualisation
                                         select pd)
                                         .FirstOrDefault();

                    // In panoramic mode the visualisation guide is dropped only when a head ring
                    // guide exists.
                    if (visualisationGuide != null && firstGuide != null)
                    {
                        resolutionGuides.Remove(visualisationGuide);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error("Failed to update FOV in panoramic mode" + ex.Message);
            }
        }

        private static void AssignFilledRegionTypes(
                                Document doc, List<FilledRegionType> regionTypes, Patterns solidPattern, Patterns guidePattern,
                                List<ResolutionGuide> resolutionGuides
                               )
        {
            try
            {
                foreach ( var guide in resolutionGuides)
                {
                    try
                    {
                        // User-defined and behind-window zones use the resolution-guide pattern.
                        // All other zones use solid fill.
                        if (guide.ZoneType == ResolutionGuideZoneType.UserDefined || guide.ZoneType == ResolutionGuideZoneType.BehindWindow)
                            guide.FilledRegionType = GetOrCreateFilledRegionType(guidePattern, doc, regionTypes, guide.FilledRegionTypeNameDORI, guide.FilledRegionTypeColor, true);
                        else
                            guide.FilledRegionType = GetOrCreateFilledRegionType(solidPattern, doc, regionTypes, guide.FilledRegionTypeNameDORI, guide.FilledRegionTypeColor, true);
                    }
                    catch (Exception ex)
                    {
                        LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error("Failed to set region type" + ex.Message);
                    }

                }
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Error("Failed to set region types" + ex.Message);
            }
        }

#if false // repeat the built 010 HelperFunctions.ViewsAndSelection.cs methods (SetFarClip, SetGraphicStyle, CreateCropBox, SetActiveView)
        public static void SetFarClip(View3D view3D, double distance)
        {
            try
            {
                //Set 3d view to use far clip
                Parameter CropViewParameter = view3D.get_Parameter(BuiltInParameter.VIEWER_BOUND_ACTIVE_FAR);
                Parameter FOVParameter = view3D.get_Parameter(BuiltInParameter.VIEWER_BOUND_OFFSET_FAR);

                // If the view lacks either far-clip parameter, it is left unchanged.
                if (CropViewParameter == null || FOVParameter == null) return;


                // Settings are reloaded on each call, so the current 3D cut option is used.
                Settings.Load();

                if (Settings.CutFOVin3dView)
                {
                    // 1 turns the far clip on at the given distance. 0 turns it off, and the
                    // offset is then left as it was.
                    CropViewParameter.Set(1);
                    FOVParameter.Set(distance);
                }
                else
                    CropViewParameter.Set(0);
            }
            catch (Exception)
            {

            }
        }

        public static void SetGraphicStyle(View3D view3D, DisplayStyle style)
        {
            var isSetOk = view3D.get_Parameter(BuiltInParameter.MODEL_GRAPHICS_STYLE).Set((int) style);
        }

        public static BoundingBoxXYZ CreateCropBox(View3D view3D, double fovWidth, double fovHeight, double fovDistance, double fovResolutionGuideDistance, bool corridorFormat)
        {
            // The crop size is scaled by width and height over distance, divided by 10. For
            // example, width 20 and distance 10 give 0.2.
            var widthOffset = fovWidth / fovDistance / 10;
            var heightOffset = fovHeight / fovDistance / 10;
            // The new box is centred on the middle of the current crop box.
            var originPoint = new XYZ((view3D.CropBox.Max.X + view3D.CropBox.Min.X) / 2, (view3D.CropBox.Max.Y + view3D.CropBox.Min.Y) / 2, (view3D.CropBox.Max.Z + view3D.CropBox.Min.Z) / 2);

            // Z runs from 1 to the resolution-guide distance, which limits depth to the guide
            // range.
            var cropBoxMin = new XYZ(originPoint.X - (widthOffset / 2), originPoint.Y - (heightOffset / 2), 1);
            var cropBoxMax = new XYZ(originPoint.X + (widthOffset / 2), originPoint.Y + (heightOffset / 2), fovResolutionGuideDistance);
            // Corridor format swaps the X and Y extents for a portrait frame.
            if (corridorFormat)
            {
                cropBoxMin = new XYZ(originPoint.X - (heightOffset / 2), originPoint.Y - (widthOffset / 2), 1);
                cropBoxMax = new XYZ(originPoint.X + (heightOffset / 2), originPoint.Y + (widthOffset / 2), fovResolutionGuideDistance);
            }

            // The existing crop box transform is reused, so Min and Max are in that box's local
            // coordinates.
            return new BoundingBoxXYZ { Transform = view3D.CropBox.Transform, Min = cropBoxMin, Max = cropBoxMax };
        }

        public static void SetActiveView(Autodesk.Revit.UI.UIDocument uiDocument, View3D view3D)
        {
            // A null view leaves the active view as it is.
            if (view3D != null)
            {
                uiDocument.ActiveView = view3D;
            }
        }
#endif
    }
}
