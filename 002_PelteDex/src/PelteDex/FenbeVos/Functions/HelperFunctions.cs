using log4net;
using DevExpress.Skins;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Color = System.Drawing.Color;

namespace PelteDex.FenbeVos.Functions
{
    /// <summary>
    /// Summary description for HelperFunctions.
    /// </summary>
    static public class HelperFunctions
    {
        /// <summary>
        /// This value determines the distance from a wall a Camera FOV must be in order to be created
        /// </summary>
        public const double DBL_ClosenessToLineToBeRemoved = 0.0001;

        /// <summary>
        /// The DBL_ angle interval
        /// </summary>
        public const double DBL_AngleInterval = 0.25;

        /// <summary>
        /// The string_ camera
        /// </summary>
        public const string STR_Camera = @"camera";
        /// <summary>
        /// The str_ thermal camera
        /// </summary>
        public const string STR_ThermalCamera = @"thermal cameras";
        /// <summary>
        /// The str_ thermal camera pia
        /// </summary>
        public const string STR_ThermalCameraPIA = @"thermalcameras";
        /// <summary>
        /// The str_ thermal camera pia2
        /// </summary>
        public const string STR_ThermalCameraPIA2 = "thermal";
        /// <summary>
        /// The string_ controller
        /// </summary>
        public const string STR_Controller = @"door controller";
        /// <summary>
        /// The str_ controller pia
        /// </summary>
        public const string STR_ControllerPIA = @"doorcontroller";
        /// <summary>
        /// The string_ controllers
        /// </summary>
        public const string STR_Controllers = @"door controllers";
        /// <summary>
        /// The str_ controllers pia
        /// </summary>
        public const string STR_ControllersPIA = @"doorcontrollers";
        /// <summary>
        /// The string_ unit
        /// </summary>
        public const string STR_Unit = @"main unit";
        /// <summary>
        /// The str_ unit pia
        /// </summary>
        public const string STR_UnitPIA = @"mainunit";
        /// <summary>
        /// The string_ units
        /// </summary>
        public const string STR_Units = @"main units";
        /// <summary>
        /// The str_ units pia
        /// </summary>
        public const string STR_UnitsPIA = @"mainunits";
        /// <summary>
        /// The string_ relay
        /// </summary>
        public const string STR_Relay = @"network io relay";
        /// <summary>
        /// The str_ relay pia
        /// </summary>
        public const string STR_RelayPIA = @"networkiorelay";
        /// <summary>
        /// The string_ network switches
        /// </summary>
        public const string STR_NetworkSwitches = @"network switches";
        /// <summary>
        /// The str_ network switches pia
        /// </summary>
        public const string STR_NetworkSwitchesPIA = @"networkswitches";
        /// <summary>
        /// The string_ counter
        /// </summary>
        public const string STR_Counter = @"people counter";
        /// <summary>
        /// The str_ counter pia
        /// </summary>
        public const string STR_CounterPIA = @"peoplecounter";
        /// <summary>
        /// The string_ detector
        /// </summary>
        public const string STR_Detector = @"radar detector";
        /// <summary>
        /// The str_ detector pia
        /// </summary>
        public const string STR_DetectorPIA = @"radardetector";
        /// <summary>
        /// The string_ card readers
        /// </summary>
        public const string STR_CardReaders = @"card readers";
        /// <summary>
        /// The str_ card readers pia
        /// </summary>
        public const string STR_CardReadersPIA = @"cardreaders";
        /// <summary>
        /// The string_ security radars
        /// </summary>
        public const string STR_SecurityRadars = @"security radars";
        /// <summary>
        /// The string_ security radars pia
        /// </summary>
        public const string STR_SecurityRadarsPIA = @"securityradars";
        /// <summary>
        /// The string_ radars
        /// </summary>
        public const string STR_Radars = @"Radars";
        /// <summary>
        /// The string_ radars pia
        /// </summary>
        public const string STR_RadarsPIA = @"radars";
        /// <summary>
        /// The string_ radar
        /// </summary>
        public const string STR_Radar = @"radardetectors";
        /// <summary>
        /// The string_ radar pia
        /// </summary>
        public const string STR_RadarPIA = @"radar detectors";
        /// <summary>
        /// The string_ alerters
        /// </summary>
        public const string STR_Alerters = @"alerter";
        /// <summary>
        /// The string_ alerter
        /// </summary>
        public const string STR_Alerter = @"alerters";
        /// <summary>
        /// The string_ unit1
        /// </summary>
        public const string STR_Unit1 = @"sensor unit";
        /// <summary>
        /// The str_ unit1 pia
        /// </summary>
        public const string STR_Unit1PIA = @"sensorunit";
        /// <summary>
        /// The string_ unit1s
        /// </summary>
        public const string STR_Unit1s = @"sensor units";
        /// <summary>
        /// The str_ unit1s pia
        /// </summary>
        public const string STR_Unit1sPIA = @"sensorunits";
        /// <summary>
        /// The string_ speaker
        /// </summary>
        public const string STR_Speaker = @"speaker";
        /// <summary>
        /// The string_ speakers
        /// </summary>
        public const string STR_Speakers = @"speakers";
        /// <summary>
        /// The string_ encoder
        /// </summary>
        public const string STR_Encoder = @"video encoder";
        /// <summary>
        /// The str_ encoder pia
        /// </summary>
        public const string STR_EncoderPIA = @"videoencoder";
        /// <summary>
        /// The string_ decoder
        /// </summary>
        public const string STR_Decoder = @"video decoder";
        /// <summary>
        /// The str_ decoder pia
        /// </summary>
        public const string STR_DecoderPIA = @"videodecoder";
        /// <summary>
        /// The string_ reader
        /// </summary>
        public const string STR_Reader = @"readers";
        /// <summary>
        /// The string_ readers
        /// </summary>
        public const string STR_Readers = @"network readers";
        /// <summary>
        /// The str_ readers pia
        /// </summary>
        public const string STR_ReadersPIA = @"networkreaders";
        /// <summary>
        /// The string_ accessory readers
        /// </summary>
        public const string STR_AccessoryReaders = @"accessory readers";
        /// <summary>
        /// The string_ intercoms
        /// </summary>
        public const string STR_Intercoms = @"intercoms";
        /// <summary>
        /// The string_2 n door stations
        /// </summary>
        public const string STR_2NDoorStations = @"door stations";
        /// <summary>
        /// The str_2N door stations pia
        /// </summary>
        public const string STR_2NDoorStationsPIA = @"doorstations";
        /// <summary>
        /// The string_2 n answering units
        /// </summary>
        public const string STR_2NAnsweringUnits = @"answering units";
        /// <summary>
        /// The str_2N answering units pia
        /// </summary>
        public const string STR_2NAnsweringUnitsPIA = @"answeringunits";
        /// <summary>
        /// The string_2 n paging console
        /// </summary>
        public const string STR_2NPagingConsole = @"paging console";
        /// <summary>
        /// The str_2N paging console pia
        /// </summary>
        public const string STR_2NPagingConsolePIA = @"pagingconsole";
        /// <summary>
        /// The string_2 n answering units2
        /// </summary>
        public const string STR_2NAnsweringUnits2 = @"answering units";

        /// <summary>
        /// Tag added to camera to update the 3D view after rotating camera
        /// </summary>
        public const string STR_AutoUpdate3dViewParameterName = @"Auto Update 3d View Name";

        /// <summary>
        /// GUID for Camera View
        /// </summary>
        public static string cameraViewGUID = @"8628d81b-13c4-44e7-9ce3-cbcdfd6682ff";

        /// <summary>
        /// GUID for Camera Schema Element ID
        /// </summary>
        public static string cameraSchemaElementId = @"9bd46457-8eb4-43ef-8617-873e5ad3fde3";
        /// <summary>
        /// GUID for Camera Schema Name
        /// </summary>
        public static string cameraSchemaName = @"d6338357-6907-4acc-bd96-ecefa4e91ccb";
        /// <summary>
        /// A documentation string
        /// </summary>
        public static string cameraSchemaElementIdDocumentation = @"Referenced Element ID";
        /// <summary>
        /// GUID for Camera Schema FOV ID
        /// </summary>
        public static string cameraSchemaFOVID = @"aa76b3f3-93fb-4ba0-b984-07c54d99f50b";
        /// <summary>
        /// A documentation string
        /// </summary>
        public static string cameraSchemaFOVIDDocumentation = @"Owning FOV ID";

        /// <summary>
        /// Builds the dialog palette, optionally registers it on the common skin, and switches the
        /// application default look and feel to it. When a form is given, it also fixes that form
        /// to the same style.
        /// </summary>
        public static void SetDefaultNormeLia(bool addPalette = false, XtraForm form = null)
        {
            CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default);

            // Each entry pairs a hex name with the colour drawn for it. The two agree entry by
            // entry; for example, #EDE9E4 is 237, 233, 228.
            SvgPalette newLanveVia = new SvgPalette();
            newLanveVia.Colors.Add(new SvgColor(@"#EDE9E4", Color.FromArgb(237, 233, 228)));
            newLanveVia.Colors.Add(new SvgColor("#FFFFFF", Color.FromArgb(255, 255, 255)));
            newLanveVia.Colors.Add(new SvgColor("#E6E1D5", Color.FromArgb(230, 225, 213)));
            newLanveVia.Colors.Add(new SvgColor("#454545", Color.FromArgb(69, 69, 69)));
            newLanveVia.Colors.Add(new SvgColor("#8A8A8A", Color.FromArgb(138, 138, 138)));
            newLanveVia.Colors.Add(new SvgColor("#454545", Color.FromArgb(69, 69, 69)));
            newLanveVia.Colors.Add(new SvgColor("#BFB8A8", Color.FromArgb(191, 184, 168)));
            newLanveVia.Colors.Add(new SvgColor("#DBD5CA", Color.FromArgb(219, 213, 202)));
            newLanveVia.Colors.Add(new SvgColor("#F0B400", Color.FromArgb(240, 180, 0)));
            newLanveVia.Colors.Add(new SvgColor("#D6A100", Color.FromArgb(214, 161, 0)));
            newLanveVia.Colors.Add(new SvgColor("#FFCC33", Color.FromArgb(255, 204, 51)));
            newLanveVia.Colors.Add(new SvgColor("#FFE9A9", Color.FromArgb(255, 233, 169)));
            newLanveVia.Colors.Add(new SvgColor("#000000", Color.Black));
            newLanveVia.Colors.Add(new SvgColor("#000000", Color.Black));
            newLanveVia.Colors.Add(new SvgColor("#FFCC33", Color.FromArgb(255, 204, 51)));
            newLanveVia.Colors.Add(new SvgColor("#454545", Color.FromArgb(69, 69, 69)));
            newLanveVia.Colors.Add(new SvgColor("#B17E23", Color.FromArgb(177, 126, 35)));
            newLanveVia.Colors.Add(new SvgColor("#E23642", Color.FromArgb(226, 54, 66)));
            newLanveVia.Colors.Add(new SvgColor("#3C925C", Color.FromArgb(60, 146, 92)));
            newLanveVia.Colors.Add(new SvgColor("#3A74C2", Color.FromArgb(58, 116, 194)));
            newLanveVia.Colors.Add(new SvgColor("#FFCC33", Color.FromArgb(255, 204, 51)));
            newLanveVia.Colors.Add(new SvgColor("#636363", Color.FromArgb(99, 99, 99)));
            newLanveVia.Colors.Add(new SvgColor("#BFBBB0", Color.FromArgb(191, 187, 176)));
            newLanveVia.Colors.Add(new SvgColor("#FFFFFF", Color.FromArgb(255, 255, 255)));

            Skin skin = CommonSkins.GetSkin(SkinProviderHelper.GetSkinProvider(DevExpress.Skins.CommonSkins.SkinName));

            // The key index is the current palette count, so each call with addPalette true
            // appends another entry under the same name instead of replacing one.
            if (addPalette)
                skin.CustomSvgPalettes.Add(new SvgPaletteKey(skin.CustomSvgPalettes.Count, "Axis"), newLanveVia);

            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(DevExpress.LookAndFeel.SkinStyle.WXI);
            // This selects the Basic skin with the named palette, so it has to run after the
            // palette is added above.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(DevExpress.LookAndFeel.SkinStyle.Basic, "Axis");

            // With no form passed, only the application default changes. Forms that still follow
            // the default pick it up from there.
            if (form != null)
            {
                // The form stops following the default look and feel, so later changes to the
                // default do not alter this form's style.
                form.LookAndFeel.UseDefaultLookAndFeel = false;
                form.LookAndFeel.SetSkinStyle(DevExpress.LookAndFeel.SkinStyle.Basic, "Axis");
            }


        }

        /// <summary>
        /// Sets the Z coordinate to 0, for an XYZ
        /// </summary>
        /// <param name="xyz">a row in a 3 row xyz value</param>
        /// <returns>The pushed down point</returns>
        static public XYZ PushDown(XYZ xyz)
        {
            // Builds a new point and leaves the input unchanged. For example, (3, 4, 7) becomes
            // (3, 4, 0).
            XYZ active = new XYZ(xyz.X, xyz.Y, 0);
            return active;
        }
        /// <summary>
        /// Gets the nice interval.
        /// </summary>
        /// <param name="ApproxDegrees">The approx degrees.</param>
        /// <param name="TotalAngleDegrees">The total angle degrees.</param>
        /// <returns>System.Double</returns>
        static public double GetNiceInterval(double ApproxDegrees, double TotalAngleDegrees)
        {
            // Number of intervals we would get for requested approximate degree interval
            double NumInts = TotalAngleDegrees / ApproxDegrees;
            // Round up to nearest integer
            double Niceints = Math.Ceiling(NumInts);
            // Return equally spaced interval
            double Inter = TotalAngleDegrees / Niceints;
            return Inter;
        }
        /// <summary>
        /// Gets the nice interval radians.
        /// </summary>
        /// <param name="ApproxRad">The approx rad.</param>
        /// <param name="TotalAngleRad">The total angle rad.</param>
        /// <returns>System.Double</returns>
        static public double GetNiceIntervalRadians(double ApproxRad, double TotalAngleRad)
        {
            // convert to degrees as nice intervals are nicer in degrees then radians ( 6, 15, 30, 45, 90, 180 )
            double ApproxDeg = ApproxRad * 360 / (2 * Math.PI);
            // Same conversion as the line above, written in a different order.
            double TotalAngleDeg = TotalAngleRad * 360 / 2 / Math.PI;

            // Get nice interval in degrees.
            double NiceDeg = GetNiceInterval(ApproxDeg, TotalAngleDeg);

            // Convert back to radians and return.
            double radians = NiceDeg * 2 * Math.PI / 360;

            return radians;
        }
        /// <summary>
        /// Gets the project base point.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns>XYZ.</returns>
        public static XYZ GetProjectBasePoint(Document doc)
        {
            // Returns the coordinates of the first project base point found, in Revit internal
            // units.
            ElementCategoryFilter elementCategoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_ProjectBasePoint);
            FilteredElementCollector elementCollector = new FilteredElementCollector(doc);
            IList<Element> elements = elementCollector.WherePasses(elementCategoryFilter).ToElements();

            foreach (Element element in elements)
            {

                // East/west maps to X, north/south to Y, and elevation to Z.
                double x = element.get_Parameter(BuiltInParameter.BASEPOINT_EASTWEST_PARAM).AsDouble();
                double y = element.get_Parameter(BuiltInParameter.BASEPOINT_NORTHSOUTH_PARAM).AsDouble();
                double z = element.get_Parameter(BuiltInParameter.BASEPOINT_ELEVATION_PARAM).AsDouble();

                return new XYZ(x, y, z);
            }

            // A document with no base point gives the origin, which callers cannot tell apart from
            // a base point placed at the origin.
            return XYZ.Zero;
        }
        /// <summary>
        /// Debugs the draw detail line.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="planview">The planview.</param>
        /// <param name="fovDistance">The fov distance.</param>
        /// <param name="eyeplane">The eyeplane.</param>
        /// <param name="forwardplane">The forwardplane.</param>
        /// <param name="d">A double value</param>
        /// <returns>DetailCurve.</returns>
        public static DetailCurve DebugDrawDetailLine(Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.View planview, double fovDistance, Autodesk.Revit.DB.XYZ eyeplane, Autodesk.Revit.DB.XYZ forwardplane, double d)
        {
            // Line.CreateUnbound takes an origin and a direction, so forwardplane is used as a
            // direction here, not as a second point. Both are flattened so the line lies in plan
            // at Z 0.
            Autodesk.Revit.DB.Line curject = Autodesk.Revit.DB.Line.CreateUnbound(PushDown(eyeplane), PushDown(forwardplane));
            // Rotates by d radians about the vertical axis through the flattened eye point, so the
            // line turns in plan around the camera position.
            Autodesk.Revit.DB.Transform trans = Autodesk.Revit.DB.Transform.CreateRotationAtPoint(new Autodesk.Revit.DB.XYZ(0, 0, 1), d, PushDown(eyeplane));
            Autodesk.Revit.DB.Line curp = curject.CreateTransformed(trans) as Autodesk.Revit.DB.Line;
            Autodesk.Revit.DB.Line cury = null;
            cury = curp;
            // Bounds the rotated line from the eye point out to fovDistance along its direction.
            cury.MakeBound(0, fovDistance);
            // Creating a detail curve changes the document, so the caller must have a transaction
            // open, and planview must accept detail curves.
            Autodesk.Revit.DB.DetailCurve docIcd = doc.Create.NewDetailCurve(planview, cury);

            return docIcd;
        }
        /// <summary>
        /// Cleanups the points list.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="subregion">The subregion.</param>
        /// <param name="ClosenessToLineToBeRemoved">The closeness tobe removed.</param>
        /// <returns>List&lt;XYZ&gt;.</returns>
        public static List<XYZ> ClenupPointsList(Document doc, List<XYZ> subregion, double ClosenessToLineToBeRemoved)
        {
            try
            {
                List<XYZ> subregionMod = new List<XYZ>();
                foreach (XYZ p in subregion)
                {
                    bool IsFirst = subregionMod.Count == 0;
                    if (IsFirst)
                    {
                        subregionMod.Add(p);
                        continue;
                    }
                    else
                    {
                        // Consecutive points that are almost equal are collapsed to the first of
                        // them.
                        if (p.IsAlmostEqualTo(subregionMod.Last()))
                            continue;
                        if (subregionMod.Count > 1)
                        {
                            // When p returns to the point before last, the collinearity test is
                            // skipped, because a bound line from a point to itself cannot be
                            // created.
                            if (p.IsAlmostEqualTo(subregionMod[subregionMod.Count - 2]) == false)
                            {
                                try
                                {
                                    // Revit cannot create a line shorter than ShortCurveTolerance,
                                    // so a span this short from the point before last to p drops
                                    // the last point instead of testing it against that span.
                                    if (subregionMod[subregionMod.Count - 2].DistanceTo(p) < doc.Application.ShortCurveTolerance)
                                    {
                                        subregionMod.Remove(subregionMod.Last());
                                        continue;
                                    }
                                    else
                                    {
                                        Autodesk.Revit.DB.Line good = Autodesk.Revit.DB.Line.CreateBound(subregionMod[subregionMod.Count - 2], p);
                                        double distance = good.Distance(subregionMod.Last());
                                        // The last point is removed when it lies within
                                        // ClosenessToLineToBeRemoved of the segment from the point
                                        // before it to p. For example, with 0.0001 as the limit,
                                        // (0,0), (5,0.00005), (10,0) gives a distance of 0.00005,
                                        // so (5,0.00005) is removed.
                                        if (distance < ClosenessToLineToBeRemoved)
                                        {
                                            subregionMod.Remove(subregionMod.Last());
                                            continue;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                        }

                        subregionMod.Add(p);
                        continue;
                    }

                }
                subregionMod.Distinct();
                // A closing point equal to the first is removed, so the list describes the loop
                // without repeating its start. An empty input makes First() throw, which ends in
                // the catch below.
                if (subregionMod.First().IsAlmostEqualTo(subregionMod.Last()))
                    subregionMod.Remove(subregionMod.Last());

                return subregionMod;
            }
            catch (Exception e)
            {
                // Only the message is logged. The method then returns null, so callers must handle
                // null as well as a list.
                ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                logger.Error(e.Message ?? string.Empty);
                return null;
            }
        }

        /// <summary>
        /// Get list of collidable categories and their names for the ComboBox control.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns>List&lt;Category&gt;.</returns>
        public static List<Category> GetListOfCollidableCategories(Document doc)
        {
            // Every cuttable category is included. Non-cuttable categories are included only if
            // they appear in the fixed list below. The order follows the document's category
            // enumeration.
            List<Category> named_categories = new List<Category>();

            Categories categories = doc.Settings.Categories;
            List<string> categoryNames = new List<string>();

            foreach (Category category in categories)
            {
                if (category.IsCuttable)
                {
                    categoryNames.Add(category.Name);
                    named_categories.Add(category);
                }
                else
                {
                    // A category that is not built in never matches any value here, so
                    // user-defined categories can enter only through IsCuttable.
                    if (category.BuiltInCategory == BuiltInCategory.OST_StackedWalls ||
                        category.BuiltInCategory == BuiltInCategory.OST_Planting ||
                        category.BuiltInCategory == BuiltInCategory.OST_ElectricalEquipment ||
                        category.BuiltInCategory == BuiltInCategory.OST_CableTrayFitting ||
                        category.BuiltInCategory == BuiltInCategory.OST_CableTray ||
                        category.BuiltInCategory == BuiltInCategory.OST_CommunicationDevices ||
                        category.BuiltInCategory == BuiltInCategory.OST_ConduitFitting ||
                        category.BuiltInCategory == BuiltInCategory.OST_Conduit ||
                        category.BuiltInCategory == BuiltInCategory.OST_DataDevices ||
                        category.BuiltInCategory == BuiltInCategory.OST_DuctAccessory ||
                        category.BuiltInCategory == BuiltInCategory.OST_DuctFitting ||
                        category.BuiltInCategory == BuiltInCategory.OST_DuctInsulations ||
                        category.BuiltInCategory == BuiltInCategory.OST_DuctLinings ||
                        category.BuiltInCategory == BuiltInCategory.OST_DuctCurves ||
                        category.BuiltInCategory == BuiltInCategory.OST_ElectricalFixtures ||
                        category.BuiltInCategory == BuiltInCategory.OST_Entourage ||
                        category.BuiltInCategory == BuiltInCategory.OST_FireAlarmDevices ||
                        category.BuiltInCategory == BuiltInCategory.OST_FlexDuctCurves ||
                        category.BuiltInCategory == BuiltInCategory.OST_FlexPipeCurves ||
                        category.BuiltInCategory == BuiltInCategory.OST_LightingDevices ||
                        category.BuiltInCategory == BuiltInCategory.OST_LightingFixtures ||
                        category.BuiltInCategory == BuiltInCategory.OST_FabricationContainment ||
                        category.BuiltInCategory == BuiltInCategory.OST_FabricationDuctwork ||
                        category.BuiltInCategory == BuiltInCategory.OST_FabricationHangers ||
                        category.BuiltInCategory == BuiltInCategory.OST_FabricationPipework ||
                        category.BuiltInCategory == BuiltInCategory.OST_PipeCurves ||
                        category.BuiltInCategory == BuiltInCategory.OST_PipeAccessory ||
                        category.BuiltInCategory == BuiltInCategory.OST_PipeFitting ||
                        category.BuiltInCategory == BuiltInCategory.OST_PipeInsulations ||
                        category.BuiltInCategory == BuiltInCategory.OST_PlaceHolderPipes ||
                        category.BuiltInCategory == BuiltInCategory.OST_PlumbingEquipment ||
                        category.BuiltInCategory == BuiltInCategory.OST_PipeInsulations ||
                        category.BuiltInCategory == BuiltInCategory.OST_StairsRailing ||
                        category.BuiltInCategory == BuiltInCategory.OST_SecurityDevices ||
                        category.BuiltInCategory == BuiltInCategory.OST_Sprinklers ||
                        category.BuiltInCategory == BuiltInCategory.OST_FabricReinforcement ||
                        category.BuiltInCategory == BuiltInCategory.OST_Coupler ||
                        category.BuiltInCategory == BuiltInCategory.OST_StructuralStiffener ||
                        category.BuiltInCategory == BuiltInCategory.OST_StructuralTruss ||
                        category.BuiltInCategory == BuiltInCategory.OST_TelephoneDevices ||
                        category.BuiltInCategory == BuiltInCategory.OST_MechanicalEquipment ||
                        category.BuiltInCategory == BuiltInCategory.OST_SpecialityEquipment)
                    {
                        named_categories.Add(category);
                    }
                }
            }
            return named_categories;
        }
        /// <summary>
        /// Gets the default obstacle categories.
        /// </summary>
        /// <returns>List&lt;BuiltInCategory&gt;.</returns>
        public static List<BuiltInCategory> GetDefaultObstacleCategories()
        {
            // Fallback obstacle categories used when the settings give none. A new list is built
            // on each call, so callers may change it freely.
            List<BuiltInCategory> defaultBICs = new List<BuiltInCategory>();

            defaultBICs.Add(BuiltInCategory.OST_Floors);
            defaultBICs.Add(BuiltInCategory.OST_Ceilings);
            defaultBICs.Add(BuiltInCategory.OST_Roofs);
            defaultBICs.Add(BuiltInCategory.OST_Walls);
            defaultBICs.Add(BuiltInCategory.OST_Columns);
            defaultBICs.Add(BuiltInCategory.OST_StructuralColumns);
            defaultBICs.Add(BuiltInCategory.OST_Ramps);
            defaultBICs.Add(BuiltInCategory.OST_Stairs);
            defaultBICs.Add(BuiltInCategory.OST_StructuralFraming);

            return defaultBICs;
        }
        /// <summary>
        /// Gets the default sub zone categories.
        /// </summary>
        /// <returns>List&lt;BuiltInCategory&gt;.</returns>
        public static List<BuiltInCategory> GetDefaultSubZoneCategories()
        {
            // Categories that divide a view into sub zones rather than block it. Stacked walls
            // also appear in the non-cuttable collidable set above.
            List<BuiltInCategory> defaultBICs = new List<BuiltInCategory>();

            defaultBICs.Add(BuiltInCategory.OST_Windows);
            defaultBICs.Add(BuiltInCategory.OST_Doors);
            defaultBICs.Add(BuiltInCategory.OST_CurtainWallPanels);
            defaultBICs.Add(BuiltInCategory.OST_CurtainWallMullions);
            defaultBICs.Add(BuiltInCategory.OST_StackedWalls);
            defaultBICs.Add(BuiltInCategory.OST_Curtain_Systems);
            defaultBICs.Add(BuiltInCategory.OST_RailingTopRail);
            defaultBICs.Add(BuiltInCategory.OST_RailingHandRail);

            return defaultBICs;
        }
        /// <summary>
        /// Determines whether [is fo vor fo a] [the specified el].
        /// </summary>
        /// <param name="el">The el.</param>
        /// <param name="myref">The myref.</param>
        /// <returns><c>true</c> if [is fo vor fo a] [the specified el]; otherwise, <c>false</c>.</returns>
        public static bool IsFOVorFOA(Autodesk.Revit.DB.Element el, Autodesk.Revit.DB.Reference myref)
        {
            FamilyInstance fi = el as FamilyInstance;
            // Only the family name is upper-cased before the prefix test, so the compared prefixes
            // match only if they are written in upper case.
            if (fi != null && fi.Symbol != null && fi.Symbol.FamilyName != null && (fi.Symbol.FamilyName.ToUpper().StartsWith(EvneRel.STR_POAFamilyName) || (fi.Symbol.FamilyName.ToUpper().StartsWith(EvneRel.STR_FOVFamilyIconName))))
            {
                return true;
            }
            else if (fi != null && fi.Symbol?.Category?.BuiltInCategory == BuiltInCategory.OST_GenericModel)
            {
                try
                {
                    // For generic model instances, the graphics style of the hit geometry decides.
                    // Any exception, such as a reference that does not belong to this element,
                    // leaves the result false.
                    GeometryObject geoObject = el.GetGeometryObjectFromReference(myref);

                    // If Line object, try to get the element of the line.
                    GraphicsStyle curveStyle = el.Document.GetElement(geoObject.GraphicsStyleId) as GraphicsStyle;

                    if (curveStyle != null)
                    {
                        // The building line style is matched by prefix and the ground line style
                        // by exact name.
                        if (curveStyle.Name.StartsWith(EvneRel.STR_FOVBuldingLineStyle) || curveStyle.Name == EvneRel.STR_FOVGroundLineStyle)
                            return true;
                    }
                }
                catch (Exception ex)
                {
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether [is collision direct shape] [the specified el].
        /// </summary>
        /// <param name="el">The el.</param>
        /// <param name="myref">The myref.</param>
        /// <returns><c>true</c> if [is collision direct shape] [the specified el]; otherwise, <c>false</c>.</returns>
        public static bool IsCollisionDirectShape(Autodesk.Revit.DB.Element el, Autodesk.Revit.DB.Reference myref)
        {
            DirectShape directShape = el as DirectShape;
            // The name is upper-cased first, so the prefix matches in any letter case.
            if (directShape != null && directShape.Name.ToUpper().StartsWith("RAYTCHECK"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the obstacle.
        /// </summary>
        /// <param name="fov">The fov.</param>
        /// <param name="el">The el.</param>
        /// <param name="myref">The myref.</param>
        /// <returns><c>true</c> if the element is an obstacle, <c>false</c> otherwise</returns>
        public static bool FindObstacle(FieldOfView fov, Autodesk.Revit.DB.Element el, Autodesk.Revit.DB.Reference myref)
        {
            // The checks run from cheapest to most specific. Field-of-view and field-of-area
            // graphics are excluded before any category test.
            if (IsFOVorFOA(el, myref))
                return false;
            // Compare returning 0 means the same element id. The camera's own field-of-view
            // instance and its owner's instance are never obstacles to themselves.
            if (fov.FamilyInstance.Id.Compare(el.Id) == 0 || fov.Owner.FamilyInstance.Id.Compare(el.Id) == 0 || (el.Category?.BuiltInCategory == BuiltInCategory.OST_SecurityDevices && FenbeVo.IsZenneRia(el as FamilyInstance)))//if self, or FOA ignore
                return false;

            if (IsCollisionDirectShape(el, myref))
                return false;

            // Settings are loaded again on every call, so a change to the collision categories
            // applies to the next hit without a restart.
            PluginSettings.Settings.Load();
            var bics = PluginSettings.Settings.GetCollisionCategoriesList2();
            // A null or empty settings list falls back to the defaults, so an empty selection
            // never means that nothing blocks the view.
            if (bics == null || bics.Count == 0)
                bics = GetDefaultObstacleCategories();
            if (el.Category == null)
                return false;

            // Only the category decides from here on. Any element whose category is not in the
            // list is not an obstacle.
            if (bics.Any(p => el.Category.BuiltInCategory == p))
                return true;
            else
                return false;
        }
    }
}
