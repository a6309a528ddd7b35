/*
 * Shared helpers for field-of-view work in a Revit add-in. They hold device-type labels, GUID-form
 * identifier strings and tolerances, and apply a DevExpress skin and SVG palette. Plan-geometry
 * helpers flatten points, split angles into even steps, read the project base point, draw a debug
 * sight line, thin point lists and build sweep directions. FindObstacle and isSubZone run the same
 * filter on an element hit by a ray: they drop field-of-view and camera items, the field of view's
 * own instances and matching security devices. Then they compare the element's category with a
 * list from RenraBex.Settings, or a default list when that is empty.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using DevExpress.XtraEditors;
using System.Reflection;

using Autodesk.Revit.Attributes;
using DevExpress.XtraLayout;

using log4net;
using PelteDex.PridaDor.Functions;
using Color = System.Drawing.Color;

namespace PelteDex.PridaDor.Functions
{
    public static partial class HelperFunctions
    {
        /// <summary>
        /// Tolerance of the kind ClenupPointsList takes as its last argument: a middle point whose
        /// distance to the line joining its neighbours is below it gets dropped.
        /// </summary>
        public const double DBL_ClosenessToLineToBeRemoved = 0.0001;
        public const double DBL_AngleInterval = 0.25;

        /// <summary>
        /// Device-type labels; every one is lower case except STR_Radars.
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

        /// <summary>
        /// Fixed identifier strings in GUID form, declared static rather than const so they can be
        /// reassigned.
        /// </summary>
        public static string cameraViewGUID = "2AA800A1-0A66-43C2-8DD9-AF22DED9D5E1";

        public static string cameraSchemaElementId = "3D2ED030-AEAA-4ADE-AB11-52F9AEC56EBF";
        public static string cameraSchemaName = "3D2ED030-AEAA-4ADE-AB11-52F9AEC56EBF-NAME";

        // Json Documentations
        public static string cameraSchemaElementIdDocumentation = "EB8835FF-B49D-4CDF-8760-D606A7CF60A2";
        // Field of View for Master
        public static string cameraSchemaFOVID = "CB7E5CF2-6AB9-48D5-9D9A-BEA69FF65552";
        /// <summary>
        /// Same GUID text as cameraSchemaFOVID with a -NAME suffix, the same pattern
        /// cameraSchemaName follows for cameraSchemaElementId.
        /// </summary>
        public static string cameraSchemaFOVIDDocumentation = "CB7E5CF2-6AB9-48D5-9D9A-BEA69FF65552-NAME";

        // Auto update 3d view name parameter
        public const string STR_AutoUpdate3dViewParameterName = "Auto Update 3d View Name";

        /// <summary>
        /// Builds a fixed SVG palette, optionally registers it on the named skin, then makes that
        /// skin the application-wide default and, when a form is given, that form's own skin too.
        /// </summary>
        public static void SetDefaultAxisSkin(
            bool addPalette = false,
            XtraForm form = null
            )
        {

            DevExpress.Skins.CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default);

            // Each entry maps a hex colour string to the Color with the same RGB values, e.g.
            // "#EDE9E4" to (237, 233, 228); both the short "#000" and long "#000000" forms map to
            // black.
            DevExpress.Utils.Svg.SvgPalette palette = new DevExpress.Utils.Svg.SvgPalette();
            palette.Colors.Add( new DevExpress.Utils.Svg.SvgColor(@"#EDE9E4", Color.FromArgb(237, 233, 228)));

            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#FFFFFF", Color.FromArgb(255, 255, 255)));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#E6E1D5", Color.FromArgb(230, 225, 213)));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#454545", Color.FromArgb(69, 69, 69)));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#8a8a8a", Color.FromArgb(138, 138, 138)));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#454545", Color.FromArgb(69, 69, 69)));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#BFB8A8", Color.FromArgb(191, 184, 168)));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#DBD5CA", Color.FromArgb(219, 213, 202)));

            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#F0B400", Color.FromArgb(240, 180, 00)));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#D6A100", Color.FromArgb(214, 161, 00)));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#FFCC33", Color.FromArgb(255, 204, 51)));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#FFE9A9", Color.FromArgb(255, 233, 169)));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#000", Color.Black));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#000000", Color.Black));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#FFCC33", Color.FromArgb(255, 204, 51)));
            // more
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#454545", Color.FromArgb(69, 69, 69)));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#B17E23", Color.FromArgb(177, 126, 35)));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#E23642", Color.FromArgb(226, 54, 66)));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#3C925C", Color.FromArgb(60, 146, 92)));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#3A74C2", Color.FromArgb(58, 116, 194)));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#FFCC33", Color.FromArgb(255, 204, 51)));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#636363", Color.FromArgb(99, 99, 99)));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#BFBBB0", Color.FromArgb(191, 187, 176)));
            palette.Colors.Add(new DevExpress.Utils.Svg.SvgColor(@"#FFFFFF", Color.FromArgb(255, 255, 255)));

            // The skin is looked up by its registered name, so the same name string must match in
            // the SetSkinStyle calls below.
            DevExpress.Skins.Skin skin = DevExpress.Skins.CommonSkins.GetSkin(DevExpress.Skins.SkinProviderHelper.GetSkinProvider("AxisTheme_Light"));

            if (addPalette)
            {
                // The key index is the current palette count, so each call with addPalette true
                // adds one more palette, e.g. with two already present the new key gets index 2.
                skin.CustomSvgPalettes.Add(new DevExpress.Utils.Svg.SvgPaletteKey(skin.CustomSvgPalettes.Count, "AxisTheme_Light"), palette);
            }
                
            // Sets the global default look and feel, which every control still using the default
            // follows.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(DevExpress.LookAndFeel.SkinStyle.Basic, "AxisTheme_Light");

            if (form != null)
            {
                
                // UseDefaultLookAndFeel must be false, or the form keeps following the global
                // default and ignores its own SetSkinStyle call below.
                form.LookAndFeel.UseDefaultLookAndFeel = false;
                form.LookAndFeel.SetSkinStyle(DevExpress.LookAndFeel.SkinStyle.Basic, "AxisTheme_Light");
            }
            
        }

        /// <summary>
        /// Keeps X and Y and sets Z to zero, e.g. (3, 4, 7) becomes (3, 4, 0), so plan calculations
        /// ignore elevation.
        /// </summary>
        public static XYZ PushDown(XYZ xyz)
        {
            return new XYZ(xyz.X, xyz.Y, 0);
        }

            /// <summary>
            /// Splits TotalAngleDegrees into the fewest equal steps that are no larger than
            /// ApproxDegrees, e.g. approx 7, total 90: 90/7 = 12.86, rounded up to 13 steps, giving
            /// 6.923.
            /// </summary>
            public static double GetNiceInterval(double ApproxDegrees, double TotalAngleDegrees)
            {
                double fixedIntervalsRatio = TotalAngleDegrees / ApproxDegrees;

                // Rounding up rather than to nearest keeps each step at or below the requested
                // size; an exact fit stays put, e.g. approx 10, total 90 gives 9 steps of 10.
                double actualIntervalsNeeded = Math.Ceiling(fixedIntervalsRatio);

                // With a total of 0 the step count is 0 and the result is NaN (0/0); with
                // ApproxDegrees 0 and a positive total the count is infinite and the result is 0.
                return TotalAngleDegrees / actualIntervalsNeeded;
            }

            /// <summary>
            /// Radian wrapper: converts both inputs to degrees, calls GetNiceInterval and converts
            /// back, e.g. approx π/36 (5°) over π/2 (90°) gives 18 steps of π/36.
            /// </summary>
            public static double GetNiceIntervalRadians(double ApproxRad, double TotalAngleRad)
            {
                double ApproxDegrees = ApproxRad * 360 / (2 * Math.PI);
                double TotalAngleDegrees = TotalAngleRad * 360 / 2 / Math.PI;
                double niceInterval = GetNiceInterval(ApproxDegrees, TotalAngleDegrees);

                return ( niceInterval * 2 * Math.PI )/ 360;


            }

        /// <summary>
        /// Reads the east-west, north-south and elevation parameters of the first element in the
        /// project base point category; XYZ.Zero is returned when the document has none.
        /// </summary>
        public static XYZ GetProjectBasePoint(Document doc)
        {
            BuiltInCategory drawType = BuiltInCategory.OST_ProjectBasePoint;
            ElementCategoryFilter filterBasePoint = new ElementCategoryFilter(drawType);
            FilteredElementCollector collector = new FilteredElementCollector(doc);

            IList<Element> basePoints = collector.WherePasses(filterBasePoint).ToElements();

            foreach (Element elem in basePoints)
            {
                Parameter xParameter = elem.get_Parameter(BuiltInParameter.BASEPOINT_EASTWEST_PARAM);
                double x = xParameter.AsDouble();
                Parameter yParameter = elem.get_Parameter(BuiltInParameter.BASEPOINT_NORTHSOUTH_PARAM);
                double y = yParameter.AsDouble();
                Parameter zParameter = elem.get_Parameter(BuiltInParameter.BASEPOINT_ELEVATION_PARAM);
                double z = zParameter.AsDouble();
                // Returning inside the loop means only the first collected base point is ever
                // read.
                return new XYZ(x, y, z);
            }
            return XYZ.Zero;
        }
        /// <summary>
        /// Draws the sight line for angle (radians) in plan. Points are flattened to z = 0,
        /// rotated about the vertical axis through the eye, and cut to fovDistance from the eye.
        /// NewDetailCurve needs an open transaction and a view that accepts detail curves.
        /// </summary>
        public static DetailCurve DebugDrawDetailLine(Document doc, View planview, double fovDistance, XYZ eyeplane, XYZ forwardplane, double angle)
        {
            Line myLine;
            // Line.CreateUnbound takes an origin and a direction, so forwardplane is treated as a
            // direction vector; after flattening, it must still have a non-zero X or Y.
            myLine = Line.CreateUnbound(PushDown(eyeplane), PushDown(forwardplane));
            // Rotation about the vertical axis through the flattened eye; by the right-hand rule a
            // positive angle turns counter-clockwise as seen from above.
            Transform rotation = Transform.CreateRotationAtPoint(new XYZ(0.0,0.0,1.0), angle, PushDown(eyeplane));
            myLine = myLine.CreateTransformed(rotation) as Line;
            myLine.MakeBound(0.0, fovDistance);
            return doc.Create.NewDetailCurve(planview, myLine);
        }


        /// <summary>
        /// Thins an ordered point list and returns a new list, or null after logging if anything
        /// throws. Repeats of the last kept point are skipped. When a new point arrives, the last
        /// kept point is dropped if it lies near the line from the point before it to the new
        /// point. It is also dropped if that earlier point is within the document's short curve
        /// tolerance of the new point. A closing point equal to the first is removed at the end.
        /// </summary>
        public static List<XYZ> ClenupPointsList(Document doc, List<XYZ> subregion, double ClosenessToLineToBeRemoved)
        {
            try
            {
                List<XYZ> neworder = new List<XYZ>();
                bool first;
                foreach (XYZ pt in subregion)
                {
                    // The first point is always kept, since there is nothing to compare it with.
                    first = neworder.Count == 0;
                    if (first)
                    {
                        neworder.Add(pt);
                        continue;
                    }
             

                    // Points almost equal to the last kept point are skipped, so runs of repeats
                    // collapse to one.
                    if (pt.IsAlmostEqualTo(neworder.Last()))
                    {
                        // this point is equal to last point
                    }else{
                        // new  point not equal, check if there are previous points to illiminate
                        bool bhasPrevious = neworder.Count > 1;
                        // Needs at least two kept points, because the test looks at the last kept
                        // point between its predecessor and the new point.
                        if (bhasPrevious)
                        {
                            // When the new point equals the one two back (a back-and-forth such as
                            // A, B, A), nothing is removed and A is appended again.
                            bool previousDifferent = !pt.IsAlmostEqualTo(neworder[neworder.Count - 2]); // the current one
                            if (previousDifferent)
                            {
                                try
                                {
                                    // Also guards the Line.CreateBound call below, which Revit
                                    // rejects for endpoints closer than the short curve tolerance.
                                    bool DistancePointCloseToPoint = neworder[neworder.Count - 2].DistanceTo(pt) < doc.Application.ShortCurveTolerance;
                                    if (DistancePointCloseToPoint)
                                    {
                                        neworder.Remove(neworder.Last());
                                    }
                                    else
                                    {
                                        // Example: kept (0,0,0),(1,0,0), new (2,0,0): (1,0,0) lies
                                        // on the segment (distance 0) and is dropped, leaving
                                        // (0,0,0),(2,0,0). Next (2,1,0): (2,0,0) is 2/√5 ≈ 0.894
                                        // from the segment to (2,1,0), so it stays.
                                        Line SameCurve = Line.CreateBound(neworder[neworder.Count - 2], pt);

                                        double CurveDistance = SameCurve.Distance(neworder.Last()) ;
                                        bool CloseToCurve = CurveDistance < ClosenessToLineToBeRemoved;
                                        if (CloseToCurve)
                                        {
                                            // this is close to the last point , remove = mid point
                                            neworder.Remove(neworder.Last());
                                        }
                                    }
                                }catch( Exception )
                                {
                                }
                            }
                        }
                        // The new point is appended in every non-duplicate case, even when the
                        // inner catch swallowed a geometry error and nothing was removed.
                        neworder.Add(pt);
                    }
                        
                }

                neworder.Distinct();
                // For an empty input First throws; the outer catch logs it and the method returns
                // null.
                bool first2Last = neworder.First().IsAlmostEqualTo(neworder.Last());
                if (first2Last)
                {
                    // this is an enclosed set, the first and last point are close
                    neworder.Remove(neworder.Last());
                }
                return neworder;
            }catch( Exception ex )
            {
                // The logger is keyed on the declaring type, so messages go to this class's
                // log4net logger.
                log4net.ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error(ex.Message??string.Empty);
                return null;
            }
            
        }

        /// <summary>
        /// Returns every document category that is cuttable, plus non-cuttable ones whose Id
        /// matches a built-in category in the list below. The order follows the document's own
        /// category enumeration.
        /// </summary>
        public static List<Category> GetListOfCollidableCategories(Document doc)
        {
            // ok we can get all categories and filter the Suitable ones;
            List<Category> returnlist = new List<Category>();
            Categories cats = doc.Settings.Categories;
            List<string> cuttableNames = new List<string>();
            foreach ( Category myCat in cats)
            {
                bool isCuttable = myCat.IsCuttable;
                if( isCuttable)
                {
                    cuttableNames.Add(myCat.Name);
                    returnlist.Add(myCat);
                    continue;
                }
                // Compares integer category ids, so built-in categories are matched by value and
                // not by name.
                bool favorite = 
                    (myCat.Id.IntegerValue == (int)BuiltInCategory.OST_CurtainGridsRoof 
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_Planting
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_ElectricalEquipment
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_CableTrayFitting
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_CableTray
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_CommunicationDevices
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_ConduitFitting
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_Conduit
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_DataDevices
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_DuctAccessory
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_DuctFitting
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_DuctInsulations
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_DuctLinings
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_DuctCurves
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_ElectricalFixtures
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_Entourage
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_FireAlarmDevices
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_FlexDuctCurves
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_FlexPipeCurves
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_LightingDevices
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_LightingFixtures
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_FabricationContainment
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_FabricationDuctwork
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_FabricationHangers
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_FabricationPipework
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_PipeCurves
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_PipeAccessory
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_PipeFitting
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_PipeInsulations
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_PlaceHolderPipes
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_PipeInsulations
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_RailingTopRail
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_SecurityDevices
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_Sprinklers
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_FabricReinforcement
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_Coupler
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralStiffener
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralTruss
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_TelephoneDevices
                    || myCat.Id.IntegerValue == (int)BuiltInCategory.OST_MechanicalEquipment

                    );

                if (favorite)
                {
                    returnlist.Add(myCat);
                }
            }
            return returnlist;
        }

        /// <summary>
        /// Fallback obstacle categories, used by FindObstacle when the settings list is null or
        /// empty; a new list is built on each call, so callers may change it freely.
        /// </summary>
        public static List<BuiltInCategory> GetDefaultObstacleCategories()
        {
            List<BuiltInCategory> output = new List<BuiltInCategory>();

            // floors
            output.Add(BuiltInCategory.OST_Floors);

            // ceilings
            output.Add(BuiltInCategory.OST_Ceilings);

            // roofs
            output.Add(BuiltInCategory.OST_Roofs);

            // walls
            output.Add(BuiltInCategory.OST_Walls);

            // columns
            output.Add(BuiltInCategory.OST_Columns);

            // structural columns
            output.Add(BuiltInCategory.OST_StructuralColumns);

            // ramps
            output.Add(BuiltInCategory.OST_Ramps);

            // stairs
            output.Add(BuiltInCategory.OST_Stairs);

            // structural framing
            output.Add(BuiltInCategory.OST_StructuralFraming);

            return output;
        }
        /// <summary>
        /// Fallback sub-zone categories, used by isSubZone when its settings list is null or empty;
        /// OST_CurtainGridsRoof also appears in GetListOfCollidableCategories.
        /// </summary>
        public static List<BuiltInCategory> GetDefaultSubZoneCategories()
        {
            List<BuiltInCategory> output = new List<BuiltInCategory>();

            // windows
            output.Add(BuiltInCategory.OST_Windows);

            // doors
            output.Add(BuiltInCategory.OST_Doors);

            // curtain wall
            output.Add(BuiltInCategory.OST_CurtainWallPanels);
            output.Add(BuiltInCategory.OST_CurtainWallMullions);
            output.Add(BuiltInCategory.OST_CurtainGridsRoof);
            output.Add(BuiltInCategory.OST_CurtainWallMullionsCut);
            output.Add(BuiltInCategory.OST_CurtainGrids);
            output.Add(BuiltInCategory.OST_CurtainGridsWall);

            return output;
        }
        /// <summary>
        /// Reports true for family instances whose upper-cased family name starts with "A _ FOV" or
        /// "A_FOV". For generic-model instances it is also true when the referenced geometry's
        /// graphics style is named "A _ Analysis…" or "Cameras".
        /// </summary>
        public static bool IsFOVorFOA(Element el, Reference myref)
        {
            // Only need to do extra work if numerous FOVs are embedded in model.
            FamilyInstance fi = el as FamilyInstance;
            bool isFovFamily;
            if (fi != null && fi.Symbol != null && fi.Symbol.FamilyName != null)
            {
                // The family name test ignores case, while the graphics style name tests below are
                // case-sensitive.
                isFovFamily = fi.Symbol.FamilyName.ToUpper().StartsWith("A _ FOV") || fi.Symbol.FamilyName.ToUpper().StartsWith("A_FOV");
            }
            else
            {
                isFovFamily = false;
            }

            if (isFovFamily)
            {
                return isFovFamily;
            }

            // When Symbol or Category is null, the null-conditional chain yields null, which is
            // not equal to the category id, so the check is false.
            if (fi != null && fi?.Symbol?.Category?.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel)
            {
                try
                {
                    
                    // The reference must point into this element's geometry; any failure here,
                    // including a null geometry object, is caught and the method falls through to
                    // false.
                    GeometryObject pick = el.GetGeometryObjectFromReference(myref);
                    GraphicsStyle gStyle = el.Document.GetElement(pick.GraphicsStyleId) as GraphicsStyle;

                    if (gStyle != null)
                    {
                        if (gStyle.Name.StartsWith("A _ Analysis")
                            || gStyle.Name == "Cameras")
                        {
                            return true;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }


            return false;
        }
        /// <summary>
        /// True only for a DirectShape whose name, upper-cased, starts with "COLLISION"; every
        /// other element gives false.
        /// </summary>
        public static bool IsCollisionDirectShape(Element el, Reference myref)
        {


            // Only need to do extra work if numerous FOVs are embedded in model.
            DirectShape ds = el as DirectShape;
            bool isCollisionShape;
            if (ds != null) 
            {
                isCollisionShape = el.Name.ToUpper().StartsWith("COLLISION");
            }
            else
            {
                isCollisionShape = false;
            }

            if (isCollisionShape)
            {
                return isCollisionShape;
            }
             
            return false;
        }
        /// <summary>
        /// Decides whether a ray hit blocks the view. Exclusions run first: field-of-view items,
        /// the fov's own instances and matching security devices, and named collision DirectShapes.
        /// Then the element's category is checked against the configured or default obstacle list.
        /// </summary>
        public static bool FindObstacle(FieldOfView fov, Element el, Reference myref)
        {
            // Only need to do extra work if numerous FOVs are embedded in model.
            bool isCameraIcon = IsFOVorFOA(el, myref);
            if (isCameraIcon)
            {
                return false;
            }

            // not the owners field of view element or family instance owner itself
            bool isOtherFov = IsFovComponent(fov, el);

            if (isOtherFov)
            {
                return false;
            }

            bool isC2Fov = IsCollisionDirectShape(el, myref);
            if (isC2Fov)
            {
                return false;
            }

            // Settings are loaded on every call, so a changed category list takes effect on the
            // next hit tested.
            PelteDex.RenraBex.Settings.Load();
            List<BuiltInCategory> ls = PelteDex.RenraBex.Settings.GetCollisionCategoriesList2();
            if( ls == null || ls.Count == 0 )
            {
                ls = GetDefaultObstacleCategories();
            }

            // Elements without a category can never match, and returning here avoids dereferencing
            // el.Category below.
            if(el.Category == null)
            {
                return false;
            }
            // Category ids are compared as integers, e.g. a wall matches when the list contains
            // OST_Walls.
            bool isAcceptableCollisionCategory = ls.Select(a => (int)a).Any(i => i == el.Category.Id.IntegerValue);

            if (isAcceptableCollisionCategory)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the element is either of the fov's own family instances (Compare returns 0 on
        /// equal ids), or a security device for which AxisCamera.IsZenneRia returns true.
        /// </summary>
        private static bool IsFovComponent(FieldOfView fov, Element el)
        {
            // the owners field of view element or family instance owner itself
            bool isOwnFov = fov.FamilyInstance.Id.Compare(el.Id) == 0
                || fov.Owner.FamilyInstance.Id.Compare(el.Id) == 0;

            if (isOwnFov)
            {
                return true;
            }

            if (el.Category != null && el.Category.Id.IntegerValue == (int)BuiltInCategory.OST_SecurityDevices)
            {
                // axis devices do not block the view
                bool axis = AxisCamera.IsZenneRia(el as FamilyInstance);
                if (axis)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same filter as FindObstacle without the collision DirectShape exclusion, checked against
        /// the sub-zone category list. An element whose category is on both lists passes both
        /// tests.
        /// </summary>
        public static bool isSubZone(FieldOfView fov, Element el, Reference myref)
        {
            // Only need to do extra work if numerous FOVs are embedded in model.
            bool isCameraIcon = IsFOVorFOA(el, myref);
            if (isCameraIcon)
            {
                return false;
            }

            // not the owners field of view element or family instance owner itself
            bool isOtherFov = IsFovComponent(fov, el);

            if (isOtherFov)
            {
                return false;
            }

            List<BuiltInCategory> ls;
            PelteDex.RenraBex.Settings.Load();
            ls = PelteDex.RenraBex.Settings.GetCollisionCategoriesSubZonesList2();
            if (ls == null || ls.Count == 0)
            {
                ls = GetDefaultSubZoneCategories();
            }

            if (el.Category == null)
            {
                return false;
            }
            bool isAcceptableCollisionCategory = ls.Select(a => (int)a).Any(i => i == el.Category.Id.IntegerValue);

            if (isAcceptableCollisionCategory)
            {
                return true;
            }
            return false;
            
        }

        /// <summary>
        /// Returns one direction per angle, from lowestAngle to highestAngle inclusive, each paired
        /// with its angle. The final step is snapped to highestAngle, so the last ray lies exactly
        /// on the upper bound. stepsize must be positive for the loop to end, and lowestAngle above
        /// highestAngle gives an empty list.
        /// </summary>
        private static List<XYZDirection> GetSweepDirections(double lowestAngle, double highestAngle, double stepsize, XYZ eyePlane, XYZ forwardPlane)
        {
            List<XYZDirection> output = new List<XYZDirection> ();

            double currentangle = lowestAngle;
            while (currentangle <= highestAngle)
            {
                // Example: 0 to 1 with step 0.4 gives 0, 0.4, then 0.8, which is snapped to 1.0
                // because only 0.2 remains; the next value, 1.4, ends the loop.
                bool complete = highestAngle - currentangle < stepsize;
                if (complete)
                {
                    currentangle = highestAngle;
                }

                // Unlike DebugDrawDetailLine the inputs are not flattened; the vertical rotation
                // axis leaves the direction's Z unchanged, and only the pivot's Z is zeroed.
                Line myLine = Line.CreateUnbound(eyePlane, forwardPlane);
                Transform rotation = Transform.CreateRotationAtPoint(new XYZ(0.0, 0.0, 1.0), currentangle, new XYZ(eyePlane.X, eyePlane.Y, 0.0));
                Line newLine = myLine.CreateTransformed(rotation) as Line;
                output.Add(new XYZDirection(newLine.Direction, currentangle));

                currentangle += stepsize;
                continue;
            }
            return output;
        }
    }
}
