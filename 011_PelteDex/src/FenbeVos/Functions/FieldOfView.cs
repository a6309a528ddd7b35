/*
 * Reads a Revit camera family instance into a field-of-view model: its position, transform, tilt,
 * frame size, range, view angles and a list of distance-banded resolution guides. The constructor
 * runs LoadParameters first, then GetLocation and the transform, so every property is filled once
 * from the element and not re-read later unless those methods are called again. The view
 * orientation and the near/far limits of each guide are derived from this snapshot on demand.
 * Missing required parameters are gathered in MissingParameters instead of throwing, and
 * ParametersValidated records whether all of them were found.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using PelteDex.Classes.RevitExtensions;
using ResolutionGuide = PelteDex.FenbeVos.Functions.ResolutionGuide;

#endregion

namespace PelteDex.FenbeVos.Functions
{
    public class FieldOfView : IDisposable
    {
        /// <summary>
        /// The element id must resolve to a FamilyInstance; otherwise the cast gives null and the
        /// first parameter access in LoadParameters throws. DistanceToObject is loaded here before
        /// anything reads BehindWindowZone, which copies it into a new guide.
        /// </summary>
        public FieldOfView(Autodesk.Revit.DB.Document document, Autodesk.Revit.DB.ElementId elementId, FenbeVo owner)
        {
            FamilyInstance = document.GetElement(elementId) as Autodesk.Revit.DB.FamilyInstance;
            Owner = owner;

            LoadParameters();

            GetLocation();

            Transform = FamilyInstance.GetTransform();

            // IDFOV keeps its empty-string default when the extension finds no such parameter.
            var iDFOVParameter = FamilyInstanceExtension.GetIDFOVParameter(FamilyInstance);
            if (iDFOVParameter != null)
            {
                IDFOV = iDFOVParameter.AsString();
            }
        }


        /// <summary>
        /// Filled by LoadParameters; most entries are bare parameter names, while the tilt entry is
        /// a full sentence.
        /// </summary>
        public List<string> MissingParameters = new List<string>();

        public bool ParametersValidated { get; set; } = false;


        /// <summary>
        /// Releases the wrapped Revit element and nulls it, after which any member that reads
        /// FamilyInstance will throw.
        /// </summary>
        public void Dispose()
        {
            if (FamilyInstance != null)
            {
                FamilyInstance.Dispose();
                FamilyInstance = null;
            }
        }

        public FenbeVo Owner { get; set; }
        public Autodesk.Revit.DB.Transform Transform { get; set; }
        public Autodesk.Revit.DB.FamilyInstance FamilyInstance { get; set; }

        public double Tilt { get; set; }

        /// <summary>
        /// Insertion point captured by GetLocation at construction; moving the element later does
        /// not update these.
        /// </summary>
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public Autodesk.Revit.DB.XYZ Eye => new Autodesk.Revit.DB.XYZ(X, Y, Z);
        /// <summary>
        /// Local view direction is (0, sin(-Tilt), cos(-Tilt)), rotated into model space by the
        /// instance transform. For Tilt 0 it is local +Z; for Tilt 0.5236 it is (0, -0.5, 0.866).
        /// </summary>
        public Autodesk.Revit.DB.XYZ Forward => Transform.OfVector(new Autodesk.Revit.DB.XYZ(
            0.0,
            Math.Sin(-Tilt),
            Math.Cos(-Tilt)
        ));
        /// <summary>
        /// Perpendicular to Forward for every tilt, since the dot product sin·cos − cos·sin is
        /// zero. For Tilt 0.5236 the local vector is (0, 0.866, 0.5).
        /// </summary>
        public Autodesk.Revit.DB.XYZ Up => Transform.OfVector(new Autodesk.Revit.DB.XYZ(
            0.0,
            Math.Cos(-Tilt),
            -Math.Sin(-Tilt)
        ));
        public string IDFOV { get; set; } = string.Empty;
        public string ViewName { get; set; } = string.Empty;

        public Autodesk.Revit.DB.View3D CurrentView3D { get; set; }

        public Autodesk.Revit.DB.ViewOrientation3D ViewOrientation3D
        {
            // For a mirrored instance the tilt sign is flipped only while Up and Forward are
            // computed, then restored, so the stored Tilt never changes. An up vector pointing
            // below the horizon is negated so the view is never upside down.
            get
            {
                var tilt = Tilt;
                if (FamilyInstance.Mirrored)
                    Tilt = -Tilt;
                var up = Up;
                var forward = Forward;
                Tilt = tilt;
                if (up.Z < 0)
                    return new Autodesk.Revit.DB.ViewOrientation3D(Eye, -up, forward);
                return new Autodesk.Revit.DB.ViewOrientation3D(Eye, up, forward);
            }
        }

        public int FOVVersion { get; set; }

        public double ResolutionGuideDistanceMax
        {
            get
            {
                // Returns 0 when there are no guides. Otherwise it takes the first Max-zone
                // guide's far distance, falling back to the largest far distance of any guide:
                // with Detect 40 and Observe 20 and no Max, the result is 40.
                if (ResolutionGuides.Count == 0)
                    return 0.0;
                return ResolutionGuides
                           .Where(a => a.ZoneType == ResolutionGuideZoneType.Max)
                           .FirstOrDefault()?.FarDistance
                       ?? ResolutionGuides.Max(a => a.FarDistance);
            }
        }

        public ResolutionGuide DeadZone
        {
            get
            {
                // Reading this property has a side effect: when no dead-zone guide exists, a
                // visible one is created and appended to ResolutionGuides, so later reads return
                // that same object.
                var deadZone = ResolutionGuides.Where(a => a.ZoneType == ResolutionGuideZoneType.DeadZone)
                    .FirstOrDefault();
                if (deadZone == null)
                {
                    deadZone = new ResolutionGuide();
                    deadZone.ZoneType = ResolutionGuideZoneType.DeadZone;
                    deadZone.Visible = true;
                    ResolutionGuides.Add(deadZone);
                }

                return deadZone;
            }
        }

        public ResolutionGuide BehindWindowZone
        {
            get
            {
                // Also creates and appends a guide when none exists, seeding its far distance from
                // DistanceToObject. After a version 2 load a BehindWindow guide with far distance
                // 0 is already in the list, so that one is returned instead.
                var behindWindow = ResolutionGuides.Where(a => a.ZoneType == ResolutionGuideZoneType.BehindWindow)
                    .FirstOrDefault();
                if (behindWindow == null)
                {
                    behindWindow = new ResolutionGuide();
                    behindWindow.ZoneType = ResolutionGuideZoneType.BehindWindow;
                    behindWindow.Visible = true;
                    behindWindow.FarDistance = DistanceToObject;
                    ResolutionGuides.Add(behindWindow);
                }

                return behindWindow;
            }
        }

        public double GetResolutionGuideNearDistance(ResolutionGuide rg)
        {
            // A guide starts where the previous visible guide ends. With visible far distances 10,
            // 25 and 40, the 40 guide gets 25. The first guide, a hidden one, or one with far
            // distance 0 (index 0 or -1) gets 0.
            var resolutionGuideDistance = 0.0;
            var num = VisibleResolutionGuidesInOrder.IndexOf(rg);
            if (num > 0)
                resolutionGuideDistance = VisibleResolutionGuidesInOrder[num - 1]?.FarDistance ?? 0.0;

            return resolutionGuideDistance;
        }

        public List<ResolutionGuide> ResolutionGuides { get; set; } = new List<ResolutionGuide>();
        

        public void CloseAllRsolutionGuideRegions(Autodesk.Revit.DB.Document doc)
        {
            ResolutionGuide resolutionGuide;
            // Lets each guide close its own open region in the given document.
            foreach (var resolutionGuide1 in ResolutionGuides)
            {
                resolutionGuide = resolutionGuide1;
                resolutionGuide.CloseCurrentRegion(doc);
            }
        }

        /// <summary>
        /// Rebuilt on every access, so callers comparing by index must not let ResolutionGuides
        /// change in between. Guides with no positive far distance are excluded, which keeps
        /// zero-distance placeholders out of the near/far chain.
        /// </summary>
        public List<ResolutionGuide> VisibleResolutionGuidesInOrder => ResolutionGuides
            .Where(a => a.Visible)
            .Where(a => a.FarDistance > 0.0)
            .OrderBy(a => a.FarDistance)
            .ToList();

        /// <summary>
        /// Ordered by the numeric value of the zone type, not by distance, and unlike the list
        /// above it keeps guides whose far distance is 0.
        /// </summary>
        public List<ResolutionGuide> VisibleResolutionGuidesInDrawOrder =>
            ResolutionGuides
                .Where(a => a.Visible)
                .OrderBy(a => a.ZoneType)
                .ToList();

        public double FOVHorisontalAngle { get; set; }

        public double FOVVerticalAngle { get; set; }

        public double Distance { get; set; }

        /// <summary>
        /// Also used as the far distance of the version 2 Max guide and of a newly created
        /// behind-window guide.
        /// </summary>
        public double DistanceToObject { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }


        public bool CorridorFormat { get; set; } = false;


        public void GetLocation()
        {
            // Requires a point-based instance; a Location that is not a LocationPoint makes the
            // cast null and the next line throws.
            var location = FamilyInstance.Location as Autodesk.Revit.DB.LocationPoint;
            X = location.Point.X;
            Y = location.Point.Y;
            Z = location.Point.Z;
        }

        public bool Inverted()
        {
            var flag = false;
            // True when exactly one of facing and hand is flipped; two flips cancel out, so both
            // flipped returns false.
            if (FamilyInstance.FacingFlipped ^ FamilyInstance.HandFlipped)
                flag = true;

            return flag;
        }

        public void LoadParameters()
        {
            // Starts true and is cleared by each required parameter that is absent; the result is
            // stored only at the end.
            var flag = true;
            if (HelperFunctions.CheckForParameter("Om_Camera_Tilt_Vert (rad)", FamilyInstance.ParametersMap))
            {
                if (FamilyInstance.ParametersMap.Contains("Om_Camera_Tilt_Vert (rad)"))
                    Tilt = FamilyInstance.LookupParameter("Om_Camera_Tilt_Vert (rad)").AsDouble();
            }
            else
            {
                MissingParameters.Add(string.Format("{0} is not found on camera element.", "Om_Camera_Tilt_Vert (rad)"));
                flag = false;
            }

            if (HelperFunctions.CheckForParameter("Om_Camera_Bredd (m)", FamilyInstance.ParametersMap))
                Width = FamilyInstance.LookupParameter("Om_Camera_Bredd (m)").AsDouble();
            else
            {
                MissingParameters.Add("Om_Camera_Bredd (m)");
                flag = false;
            }

            if (HelperFunctions.CheckForParameter("Om_Camera_Höjd (m)", FamilyInstance.ParametersMap))
                Height = FamilyInstance.LookupParameter("Om_Camera_Höjd (m)").AsDouble();
            else
            {
                MissingParameters.Add("Om_Camera_Höjd (m)");
                flag = false;
            }

            if (HelperFunctions.CheckForParameter("Om_Camera_DistanceToObject (m)", FamilyInstance.ParametersMap))
                DistanceToObject = FamilyInstance.LookupParameter("Om_Camera_DistanceToObject (m)").AsDouble();
            else
            {
                MissingParameters.Add("Om_Camera_DistanceToObject (m)");
                flag = false;
            }

            // The vertical angle is optional: when it is absent nothing is recorded as missing and
            // the angle stays 0.
            if (HelperFunctions.CheckForParameter("Om_Camera_Vy (rad)", FamilyInstance.ParametersMap))
                FOVVerticalAngle = FamilyInstance.LookupParameter("Om_Camera_Vy (rad)").AsDouble();

            // The horizontal angle is looked up under three alternative names in turn, and only
            // when all three are absent is it reported as missing, under the first name.
            if (HelperFunctions.CheckForParameter("Om_Camera_Hy (rad)", FamilyInstance.ParametersMap))
            {
                FOVHorisontalAngle = FamilyInstance.LookupParameter("Om_Camera_Hy (rad)").AsDouble();
            }
            else
            {
                if (HelperFunctions.CheckForParameter("Om_Camera_Hy_rad_ (þ)", FamilyInstance.ParametersMap))
                {
                    FOVHorisontalAngle = FamilyInstance.LookupParameter("Om_Camera_Hy_rad_ (þ)").AsDouble();
                }
                else
                {
                    if (HelperFunctions.CheckForParameter("Om_Camera_Hy_rad_ (?)", FamilyInstance.ParametersMap))
                    {
                        FOVHorisontalAngle = FamilyInstance.LookupParameter("Om_Camera_Hy_rad_ (?)").AsDouble();
                    }
                    else
                    {
                        MissingParameters.Add("Om_Camera_Hy (rad)");
                        flag = false;
                    }
                }
            }


            if (HelperFunctions.CheckForParameter("Om_Camera_MaxRange (m)", FamilyInstance.ParametersMap))
                Distance = FamilyInstance.LookupParameter("Om_Camera_MaxRange (m)").AsDouble();
            else
            {
                MissingParameters.Add("Om_Camera_MaxRange (m)");
                flag = false;
            }

            // Version 1 families expose a single maximum distance, which becomes the only guide
            // loaded here.
            if (HelperFunctions.CheckForParameter("Om_Camera_ResolutionGuide_Max (m)", FamilyInstance.ParametersMap))
            {
                var resolutionGuide = new ResolutionGuide();
                resolutionGuide.FarDistance =
                    FamilyInstance.LookupParameter("Om_Camera_ResolutionGuide_Max (m)").AsDouble();
                resolutionGuide.ZoneType = ResolutionGuideZoneType.Max;
                ResolutionGuides.Add(resolutionGuide);
                FOVVersion = 1;
            }
            else if (HelperFunctions.CheckForParameter("Om_Camera_ResolutionGuide_Recognize (m)",
                         FamilyInstance.ParametersMap))
            {
                var resolutionGuide1 = new ResolutionGuide();
                resolutionGuide1.FarDistance =
                    FamilyInstance.LookupParameter("Om_Camera_ResolutionGuide_Detect (m)")?.AsDouble() ?? 0.0;
                resolutionGuide1.Visible =
                    (FamilyInstance.LookupParameter("Om_Camera_ResolutionGuide_Detect (m) Vis")?.AsInteger() ?? 1) == 1;
                resolutionGuide1.ZoneType = ResolutionGuideZoneType.Detect;
                if (resolutionGuide1.FarDistance > 0.0)
                    ResolutionGuides.Add(resolutionGuide1);
                var resolutionGuide2 = new ResolutionGuide();
                resolutionGuide2.FarDistance =
                    FamilyInstance.LookupParameter("Om_Camera_ResolutionGuide_Observe (m)")?.AsDouble() ?? 0.0;
                resolutionGuide2.Visible =
                    (FamilyInstance.LookupParameter("Om_Camera_ResolutionGuide_Observe (m) Vis")?.AsInteger() ?? 1) == 1;
                resolutionGuide2.ZoneType = ResolutionGuideZoneType.Observe;
                if (resolutionGuide2.FarDistance > 0.0)
                    ResolutionGuides.Add(resolutionGuide2);

                var resolutionGuide3 = new ResolutionGuide();
                resolutionGuide3.FarDistance =
                    FamilyInstance.LookupParameter("Om_Camera_ResolutionGuide_Recognize (m)")?.AsDouble() ?? 0.0;
                resolutionGuide3.Visible =
                    (FamilyInstance.LookupParameter("Om_Camera_ResolutionGuide_Recognize (m) Vis")?.AsInteger() ?? 1) ==
                    1;
                resolutionGuide3.ZoneType = ResolutionGuideZoneType.Recognize;
                if (resolutionGuide3.FarDistance > 0.0)
                    ResolutionGuides.Add(resolutionGuide3);
                var resolutionGuide4 = new ResolutionGuide();
                resolutionGuide4.FarDistance =
                    FamilyInstance.LookupParameter("Om_Camera_ResolutionGuide_Identify (m)")?.AsDouble() ?? 0.0;
                resolutionGuide4.Visible =
                    (FamilyInstance.LookupParameter("Om_Camera_ResolutionGuide_Identify (m) Vis")?.AsInteger() ?? 1) ==
                    1;
                resolutionGuide4.ZoneType = ResolutionGuideZoneType.Identify;
                if (resolutionGuide4.FarDistance > 0.0)
                    ResolutionGuides.Add(resolutionGuide4);
                var resolutionGuide5 = new ResolutionGuide();
                resolutionGuide5.FarDistance =
                    FamilyInstance.LookupParameter("Om_Camera_ResolutionGuide_UserDefined (m)")?.AsDouble() ?? 0.0;
                resolutionGuide5.Visible =
                    (FamilyInstance.LookupParameter("Om_Camera_ResolutionGuide_UserDefined (m) Vis")?.AsInteger() ??
                     1) == 1;
                resolutionGuide5.ZoneType = ResolutionGuideZoneType.UserDefined;
                if (resolutionGuide5.FarDistance > 0.0)
                    ResolutionGuides.Add(resolutionGuide5);
                // The Max guide in version 2 takes its distance from DistanceToObject, so
                // ResolutionGuideDistanceMax then returns that value whenever it is positive.
                var resolutionGuide6 = new ResolutionGuide();
                resolutionGuide6.FarDistance =
                    FamilyInstance.LookupParameter("Om_Camera_DistanceToObject (m)")?.AsDouble() ?? 0.0;
                resolutionGuide6.ZoneType = ResolutionGuideZoneType.Max;
                if (resolutionGuide6.FarDistance > 0.0)
                    ResolutionGuides.Add(resolutionGuide6);

                // Always added with far distance 0, which keeps it out of
                // VisibleResolutionGuidesInOrder until its distance is set.
                var resolutionGuide7 = new ResolutionGuide();
                resolutionGuide7.FarDistance = 0;
                resolutionGuide7.ZoneType = ResolutionGuideZoneType.BehindWindow;
                ResolutionGuides.Add(resolutionGuide7);

                FOVVersion = 2;
            }
            else
            {
                // When neither version's key parameter exists, both names are reported, no guides
                // are loaded and FOVVersion keeps its default of 0.
                MissingParameters.Add("Om_Camera_ResolutionGuide_Max (m)");
                MissingParameters.Add("Om_Camera_ResolutionGuide_Recognize (m)");
                flag = false;
            }

            if (HelperFunctions.CheckForParameter("Om_Camera_Korridorformat (ja/nej)", FamilyInstance.ParametersMap))
            {
                // Any nonzero integer value converts to true and 0 converts to false.
                CorridorFormat = Convert.ToBoolean(
                    FamilyInstance.LookupParameter("Om_Camera_Korridorformat (ja/nej)").AsInteger());
            }
            else
            {
                MissingParameters.Add("Om_Camera_Korridorformat (ja/nej)");
                flag = false;
            }

            ParametersValidated = flag;
        }
    }
}
