using Autodesk.Revit.DB;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Svg;
using log4net;
using Simplifynet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PelteDex.PridaDor.Functions
{
    public static partial class HelperFunctions
    {
        public const double DBL_ClosenessToLineToBeRemoved = 0.0001;

        public const double DBL_AngleInterval = 0.25;

        /// <summary>
        /// These identifiers are stored with cameras and their views, so changing any of them stops
        /// existing data from being found.
        /// </summary>
        public static string cameraViewGUID = "6b88fe8c-9ad2-4a66-8658-cc35560a05f4";

        public static string cameraSchemaElementId = "AXISAXIS-8454-5544-A276-AXIS1ELEVAXIS";
        public static string cameraSchemaName = "AxisAxis";

        public static string cameraSchemaElementIdDocumentation = "Element Ids relating to each of the camera type";

        public static string cameraSchemaFOVID = "AXISAXIS-FOV-GRAP-ASSO-CIAT12345678";
        public static string cameraSchemaFOVIDDocumentation = "The graphic style Id associated with a FOV";

        /// <summary>
        /// These names are matched against product and parameter names elsewhere, so their exact
        /// spelling and case matter.
        /// </summary>
        public const string STR_Camera = "camera";
        public const string STR_Controller = "door controller";
        public const string STR_Controllers = "door controllers";
        public const string STR_Unit = "main unit";
        public const string STR_Relay = "network io relay";
        public const string STR_Counter = "people counter";
        public const string STR_Detector = "radar detector";
        public const string STR_CardReaders = "card readers";
        public const string STR_SecurityRadars = "security radars";
        public const string STR_Radars = "Radars";
        public const string STR_Alerters = "alerter";
        public const string STR_Unit1 = "sensor unit";
        public const string STR_Speaker = "speaker";
        public const string STR_Speakers = "speakers";
        public const string STR_Encoder = "video encoder";
        public const string STR_Decoder = "video decoder";
        public const string STR_Readers = "network readers";
        public const string STR_AutoUpdate3dViewParameterName = "Auto Update 3d View Name";

        /// <summary>
        /// Palette colours are looked up by name, so each name must match the one the SVG images
        /// use. The palette is only registered when addPalette is true, but the skin style below is
        /// always set by the same palette name, so both names must stay in step.
        /// </summary>
        public static void SetDefaultAxisSkin(bool addPalette = false)
        {
            CommonSkins.GetSkin(UserLookAndFeel.Default);

            // Save skin Palette for Dark Themes for use with Revit drawings
            SvgPalette pal = new SvgPalette();
            pal.Colors.Add(new SvgColor("countraction103", System.Drawing.Color.FromArgb(237, 233, 228)));
            pal.Colors.Add(new SvgColor("gPanel", System.Drawing.Color.FromArgb(255, 255, 255)));
            pal.Colors.Add(new SvgColor("gGroupdivider", System.Drawing.Color.FromArgb(230, 225, 213)));
            pal.Colors.Add(new SvgColor("titlePanelText", System.Drawing.Color.FromArgb(69, 69, 69)));
            pal.Colors.Add(new SvgColor("panelText", System.Drawing.Color.FromArgb(138, 138, 138)));
            pal.Colors.Add(new SvgColor("panelHeaderText", System.Drawing.Color.FromArgb(69, 69, 69)));
            pal.Colors.Add(new SvgColor("primary", System.Drawing.Color.FromArgb(191, 184, 168)));
            pal.Colors.Add(new SvgColor("backgroundSecondary", System.Drawing.Color.FromArgb(219, 213, 202)));
            pal.Colors.Add(new SvgColor("accentPrimary", System.Drawing.Color.FromArgb(240, 180, 0)));
            pal.Colors.Add(new SvgColor("accentSecondary2", System.Drawing.Color.FromArgb(214, 161, 0)));
            pal.Colors.Add(new SvgColor("accentSecondary", System.Drawing.Color.FromArgb(255, 204, 51)));
            pal.Colors.Add(new SvgColor("offWhite", System.Drawing.Color.FromArgb(255, 233, 169)));
            pal.Colors.Add(new SvgColor("backgroundColorPrimary", System.Drawing.Color.Black));
            pal.Colors.Add(new SvgColor("backgroundColorSecondary", System.Drawing.Color.Black));
            pal.Colors.Add(new SvgColor("backgroundColorSecondaryDark01", System.Drawing.Color.FromArgb(255, 204, 51)));
            pal.Colors.Add(new SvgColor("textColorPrimary", System.Drawing.Color.FromArgb(69, 69, 69)));
            pal.Colors.Add(new SvgColor("textColorSecondary", System.Drawing.Color.FromArgb(177, 126, 35)));
            pal.Colors.Add(new SvgColor("labelColorAlertDanger", System.Drawing.Color.FromArgb(226, 54, 66)));
            pal.Colors.Add(new SvgColor("labelColorAlertSuccess", System.Drawing.Color.FromArgb(60, 146, 92)));
            pal.Colors.Add(new SvgColor("labelColorAlertInfo", System.Drawing.Color.FromArgb(58, 116, 194)));
            pal.Colors.Add(new SvgColor("linkColorStatusWarn", System.Drawing.Color.FromArgb(255, 204, 51)));
            pal.Colors.Add(new SvgColor("borderColorSecondary", System.Drawing.Color.FromArgb(99, 99, 99)));
            pal.Colors.Add(new SvgColor("disabledColorBgPrimary", System.Drawing.Color.FromArgb(191, 187, 176)));
            pal.Colors.Add(new SvgColor("bgColorWhite", System.Drawing.Color.FromArgb(255, 255, 255)));

            // Change the default skin
            var skin = CommonSkins.GetSkin(SkinProviderHelper.GetSkinProvider(SkinStyle.Basic));

            // Add our palette to the Axis Skin
            if (addPalette)
            {
                // The key index is the current count, which appends the palette after any already
                // on the skin. Calling this twice with addPalette set adds it a second time under
                // the same name.
                skin.CustomSvgPalettes.Add(new SvgPaletteKey(skin.CustomSvgPalettes.Count, "Google Dark"), pal);
            }

            // Set this skin via LookAndFeel to the Default Theme
            UserLookAndFeel.Default.SetSkinStyle(SkinStyle.Basic, "Google Dark");
        }

        /// <summary>
        /// Takes an XYZ coordinate and removes its height component
        /// </summary>
        public static XYZ PushDown(XYZ xyz)
        {
            // Only the height is dropped, and X and Y are kept as given. All plan-level
            // comparisons and rotations rely on points at z = 0.
            return new XYZ(xyz.X, xyz.Y, 0);
        }

        /// <summary>
        /// Takes some range of values and returns 'nice' evenly-spaced increments of that range, with an approx spacing.
	    /// i.e. GetNiceInterval(0.25, 1.5)=0.16666 (repeating), as this gives 9 values of 0, 0.1666, 0.333,... , 1.333, 1.5.
	    /// while GetNiceInterval(0.25, 1.75)=0.25 as {0, 0.25, 0.5, 0.75, 1, 1.25, 1.5, 1.75} is perfect, closest to goal of 0.25.
        /// </summary>
        public static double GetNiceInterval(double ApproxDegrees, double TotalAngleDegrees)
        {
            // The count of steps is rounded up, so the returned spacing is never larger than the
            // approximate spacing and always divides the total exactly. With total 1.0 and approx
            // 0.3, 3.33 rounds up to 4 steps of 0.25. A total of zero gives 0/0, which is NaN.
            double numOfTicks = Math.Ceiling(TotalAngleDegrees / ApproxDegrees);
            return TotalAngleDegrees / numOfTicks;
        }

        /// <summary>
        /// GetNiceIntervalRadians wraps GetNiceInterval, but deals with Radians, while GetNiceInterval deals with Degrees.
        /// </summary>
        public static double GetNiceIntervalRadians(double ApproxRad, double TotalAngleRad)
        {
            // 360 / (2π) is the same factor as 180 / π. The result is converted back with the
            // inverse factor so the caller stays in radians.
            double ApproxDeg = ApproxRad * 360 / (Math.PI * 2);
            double TotalAngleDeg = TotalAngleRad * 360 / 2 / Math.PI;
            return GetNiceInterval(ApproxDeg, TotalAngleDeg) * 2 * Math.PI / 360;
        }

        /// <summary>
        /// Gets the revit project base point, safely.
        /// </summary>
        public static XYZ GetProjectBasePoint(Document doc)
        {
            ElementCategoryFilter basePointCat = new ElementCategoryFilter(BuiltInCategory.OST_ProjectBasePoint);
            var allBasePoints = new FilteredElementCollector(doc).WherePasses(basePointCat).ToElements();
            // Only the first base point found is used. XYZ.Zero is returned when the document has
            // none.
            foreach (var point in allBasePoints)
            {
                double x = point.get_Parameter(BuiltInParameter.BASEPOINT_EASTWEST_PARAM).AsDouble();
                double y = point.get_Parameter(BuiltInParameter.BASEPOINT_NORTHSOUTH_PARAM).AsDouble();
                double z = point.get_Parameter(BuiltInParameter.BASEPOINT_ELEVATION_PARAM).AsDouble();
                return new XYZ(x, y, z);
            }
            return XYZ.Zero;
        }

        /// <summary>
        /// Draws a detail line in a plan view (for debugging). You can test the end of this with the last line found,
        /// to work out how off angles are.
        /// </summary>
        public static DetailCurve DebugDrawDetailLine(Document doc, View planview, double fovDistance, XYZ eyeplane, XYZ forwardplane, double d)
        {
            // The unbound line starts at the flattened eye, so bounding it from 0 to fovDistance
            // gives a segment of that length from the eye. d is the rotation in radians about the
            // vertical axis.
            Line newline = Line.CreateUnbound(PushDown(eyeplane), PushDown(forwardplane));
            Transform t = Transform.CreateRotationAtPoint(new XYZ(0, 0, 1), d, PushDown(eyeplane));
            Line l = newline.CreateTransformed(t) as Line;
            l.MakeBound(0, fovDistance);
            DetailCurve detailCurveHandle = doc.Create.NewDetailCurve(planview, l);
            return detailCurveHandle;
        }

        /// <summary>
        /// Cleans up a list of XYZ points used to make many lines by...
        /// Deleting any points which are exactly the same... Two points with the same position, resulting in a very, very
        /// short line.
        /// Deleting any points which are exactly in the middle of an existing line... The midpoint is still implied,
        /// so don't have lots of points, because as above, it can break things.
        /// 
        /// </summary>
        public static List<XYZ> ClenupPointsList(Document doc, List<XYZ> subregion, double ClosenessToLineToBeRemoved = DBL_ClosenessToLineToBeRemoved)
        {
            try
            {
                List<XYZ> reformedSubregion = new List<XYZ>();
                foreach (XYZ point in subregion)
                {
                    XYZ reformedPoint = point;
                    if (reformedSubregion.Count == 0)
                    {
                        reformedSubregion.Add(reformedPoint);
                        continue;
                    }
                    //last point
                    if (!reformedPoint.IsAlmostEqualTo(reformedSubregion.Last()))
                    {
                        //Check that there are more than 2 lines left to avoid any issues when we remove points
                        if (reformedSubregion.Count > 1 && !reformedPoint.IsAlmostEqualTo(reformedSubregion[reformedSubregion.Count - 2]))
                        {
                            try
                            {
                                // If the new point is within Revit's short-curve tolerance of the
                                // point two back, the middle point would leave a segment Revit
                                // rejects, so the middle point is dropped. For example, with A, B,
                                // C where A to C is shorter than the tolerance, B is removed and C
                                // follows A.
                                if (reformedSubregion[reformedSubregion.Count - 2].DistanceTo(reformedPoint) < doc.Application.ShortCurveTolerance)
                                {
                                    //Delete the last one of the points, if the distance is less than our approx scale tolerance
                                    reformedSubregion.Remove(reformedSubregion.Last());
                                }
                                //Is the point we just found exactly in the middle of a line? - There's no good way of checking this...
                                //If so, we're probably using too many unneeded points.
                                else if (Line.CreateBound(reformedSubregion[reformedSubregion.Count - 2], reformedPoint).Distance(reformedSubregion.Last()) < ClosenessToLineToBeRemoved)//gets the distance of the last point from the last line (excluding last point)
                                {
                                    reformedSubregion.Remove(reformedSubregion.Last());
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        reformedSubregion.Add(reformedPoint);
                    }
                }
                //Cleanup duplicates
                reformedSubregion.Distinct();

                //Deals with the above bug removing the last if closed
                if (reformedSubregion.First().IsAlmostEqualTo(reformedSubregion.Last()))
                {
                    reformedSubregion.Remove(reformedSubregion.Last());
                }
                return reformedSubregion;
            }
            catch (Exception e)
            {
                // Any failure is logged and null is returned, so callers must handle null as well
                // as a list.
                ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error(e.Message ?? string.Empty);
                return null;
            }
        }

        /// <summary>
        /// Gets a list of cuttable categories
        /// </summary>
        public static List<Category> GetListOfCollidableCategories(Document doc)
        {
            List<Category> CuttableCategories = new List<Category>();
            var categories = doc.Settings.Categories;
            // Categories that are cuttable are always included. The listed non-cuttable annotation
            // and detail categories are added as well so they are still picked up.
            foreach (Category c in categories)
            {
                List<string> d = new List<string>();
                if (c.IsCuttable)
                {
                    d.Add(c.Name);
                    CuttableCategories.Add(c);
                }
                //We need to include axis cameras as the cuttable isnt on
                else if (c.Id.IntegerValue == (int)BuiltInCategory.OST_GenericAnnotation ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_DetailComponents ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_DetailComponentTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_WhiteboardDevices ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_WindowTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_WindowTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_WallTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_DoorTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_DuctTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_RoomTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_AreaTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_CeilingTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_FurnitureTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_SpecialityEquipmentTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_CurtaSystemTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_RevisionCloudTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_LegendComponents ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_MechanicalEquipmentSetTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_MechanicalEquipmentTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_Cornices ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_IOS_AssemblyViews ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_SpotElevSymbols ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_GridHeadSymbols ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_GridHeads ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_PartTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_Rooms ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_MultiCategoryTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_ConduitTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_PipeTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_PipeZoneTags ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_CamerasLabel ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_MLEVDetectorHeadLabel ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_Materials ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_RefPtsTag ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_TextNotesLeader ||
                    c.Id.IntegerValue == (int)BuiltInCategory.OST_TextNotes
                    )
                {
                    CuttableCategories.Add(c);
                }
            }
            return CuttableCategories;
        }

        /// <summary>
        /// Gets a default list of obstacles (avoiding tags as in many) that are relevant to cameras in order to collide... This is also used
        /// in the fill field of view, which will get obstacles outside this list (attached family instances from the axis settings list)
        /// </summary>
        public static List<BuiltInCategory> GetDefaultObstacleCategories()
        {
            // These are the default obstacle categories, used when the user's collision list is
            // empty.
            return new List<BuiltInCategory>()
            {
                BuiltInCategory.OST_Floors,
                BuiltInCategory.OST_Ceilings,
                BuiltInCategory.OST_Roofs,
                BuiltInCategory.OST_Walls,
                BuiltInCategory.OST_Columns,
                BuiltInCategory.OST_StructuralColumns,
                BuiltInCategory.OST_Ramps,
                BuiltInCategory.OST_Stairs,
                BuiltInCategory.OST_StructuralFraming
            };
        }

        /// <summary>
        /// These are the default categories for partial zones, such as openings and curtain parts,
        /// that a view may partly see through. They are used when the user's sub-zone list is
        /// empty.
        /// </summary>
        public static List<BuiltInCategory> GetDefaultSubZoneCategories()
        {
            return new List<BuiltInCategory>()
            {
                BuiltInCategory.OST_Windows,
                BuiltInCategory.OST_Doors,
                BuiltInCategory.OST_CurtainWallPanels,
                BuiltInCategory.OST_CurtainWallMullions,
                BuiltInCategory.OST_CurtainGridsRoof,
                BuiltInCategory.OST_StackedWalls,
                BuiltInCategory.OST_CurtainGrids,
                BuiltInCategory.OST_CurtainGridsWall
            };
        }

        /// <summary>
        /// https://forums.autodesk.com/t5/revit-api-forum/how-to-check-if-point-found-is-exactly-the-first-or-last-point-of/m-p/9944301
        /// </summary>
        public static bool IsFOV(Element el, Reference myref)
        {
            FamilyInstance fi = el as FamilyInstance;

            // Matching on the family name prefix is case-insensitive, and it catches field-of-view
            // instances before their geometry is examined.
            if (fi != null && (fi.Symbol != null && fi.Symbol.FamilyName != null && fi.Symbol.FamilyName.ToUpper().StartsWith(AxisCamera.STR_FOVFamilyName.ToUpper())))
            {
                return true;
            }

            var go = el.GetGeometryObjectFromReference(myref);
            GraphicsStyle cat = el.Document.GetElement(go.GraphicsStyleId) as GraphicsStyle;
            if (cat != null)
            {
                string catName = cat.Name ?? string.Empty;
                // Geometry whose graphics style name starts with "+" or equals "/-+" is treated as
                // field-of-view graphics and never counts as a hit.
                if (catName.StartsWith("+") || catName == "/-+")
                {
                    return true;
                }
            }
            return false;
        }

        public static bool FindObstacle(FieldOfView fov, Element el, Reference myref)
        {
            // The field-of-view checks run before the category test. Otherwise the camera's own
            // view shape, the camera itself, or another security device would be reported as an
            // obstacle.
            if (IsFOV(el, myref))
            {
                return false;
            }
            if (IsFovCameraElement(fov, el))//Ensure not FOV being analysed
            {
                return false;
            }

            // Settings are reloaded on every call, so changes to the collision list take effect
            // without a restart. An empty user list falls back to the defaults.
            PelteDex.RenraBex.Settings.Load();
            var categoryIntegerValues = PelteDex.RenraBex.Settings.GetCollisionCategoriesList2();
            if (categoryIntegerValues.Count == 0)
            {
                categoryIntegerValues = HelperFunctions.GetDefaultObstacleCategories();
            }


            // Elements with no category can never match a category, so they are not obstacles.
            if (el.Category == null)
            {
                return false;
            }
            //collisions are anything in a category and not a tag
            if (categoryIntegerValues.Select(bic => (int)bic).Any(isIt => isIt == el.Category.Id.IntegerValue))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if the element is the field of view's own instance, its owning camera, or an axis security device
        /// </summary>
        private static bool IsFovCameraElement(FieldOfView fov, Element el)
        {
            // Compare returns 0 only for equal ids, so this matches the field-of-view instance
            // itself.
            if (fov.FamilyInstance.Id.Compare(el.Id) == 0)
            {
                return true;
            }
            if (fov.Owner.FamilyInstance.Id.Compare(el.Id) == 0)
            {
                return true;
            }
            // Other security devices are only excluded when they are also recognised as Axis
            // objects.
            if (el.Category != null && el.Category.Id.IntegerValue == (int)BuiltInCategory.OST_SecurityDevices && AxisCamera.IsZenneRia(el as FamilyInstance))
            {
                return true;
            }
            return false;
        }

        public static bool isSubZone(FieldOfView fov, Element el, Reference myref)
        {
            if (IsFOV(el, myref))
            {
                return false;
            }
            if (IsFovCameraElement(fov, el))//Ensure not FOV being analysed
            {
                return false;
            }

            // The sub-zone list is read from the same settings as the obstacle list and falls back
            // to its own defaults when empty. An element can count as both an obstacle and a
            // sub-zone if its category appears in both lists.
            PelteDex.RenraBex.Settings.Load();
            var categoryIntegerValues = PelteDex.RenraBex.Settings.GetCollisionCategoriesSubZonesList2();
            if (categoryIntegerValues.Count == 0)
            {
                categoryIntegerValues = HelperFunctions.GetDefaultSubZoneCategories();
            }
            if (el.Category == null)
            {
                return false;
            }
            if (categoryIntegerValues.Select(bic => (int)bic).Any(isIt => isIt == el.Category.Id.IntegerValue))
            {
                return true;
            }
            return false;
        }

        private static List<XYZDirection> CreateRotatedDirections(double startrad, double endrad, double angleinterval, XYZ eyeplx, XYZ forwardplx)
        {
            List<XYZDirection> xyzDirections = new List<XYZDirection>();

            // The last step is snapped onto endrad, so the end direction is always included even
            // when the span is not a whole number of steps. With start 0, end 1.0 and interval
            // 0.3, the angles are 0, 0.3, 0.6, then 0.9 is replaced by 1.0 because only 0.1 is
            // left, and the loop then ends. An interval of zero or less never advances the loop.
            for (double i = startrad; i <= endrad; i += angleinterval)
            {
                if (endrad - i < angleinterval)
                {
                    i = endrad;
                }
                Line line2 = Line.CreateUnbound(eyeplx, forwardplx);
                // The rotation is about the vertical axis through the eye point flattened to z =
                // 0. Each stored angle is the offset in radians from the forward line, and it is
                // paired with the direction it produced.
                Transform t = Transform.CreateRotationAtPoint(new XYZ(0, 0, 1), i,
                    new XYZ(eyeplx.X, eyeplx.Y, 0));
                Line l2 = line2.CreateTransformed(t) as Line;
                //MakeLine unbound causes normal vector issues
                xyzDirections.Add(new XYZDirection(l2.Direction, i));
            }

            return xyzDirections;
        }

        private static List<XYZDirection> SimplifyDirections(List<XYZDirection> xyzDirections, double SmallestAngle)
        {
            List<XYZDirection> simplifiedxyzDirections = new List<XYZDirection>();
            //Simplify the above using a package fetched from nuget
            var points = xyzDirections.Select(it => new Simplifynet.Point(it.XYZ.X, it.XYZ.Y, it.XYZ.Z)).ToArray();
            
            //Distance Tolerance should be smalled angle
            var simplifiedPoints = new SimplifyUtility3D().Simplify(points, SmallestAngle, true);


            //get the original xyzdirection back
            foreach (var sp in simplifiedPoints)
            {
                var point = new XYZ(sp.X, sp.Y, sp.Z);
                // The simplifier returns bare coordinates, so each one is matched back to its
                // source direction by near-equality to recover the angle. A point with no match is
                // dropped, and where two directions coincide the first one wins.
                var spaaa = xyzDirections.Where(it => it.XYZ.IsAlmostEqualTo(point)).FirstOrDefault();
                if (spaaa != null)
                    simplifiedxyzDirections.Add(spaaa);
            }
            return (simplifiedxyzDirections);
        }
    }
}
