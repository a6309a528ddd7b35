/*
 * Wraps one camera family instance from a Revit document and turns its parameters and placement
 * into the data needed to draw a field of view. The constructor resolves the element, then
 * LoadParameters copies its size, tilt and angle values and builds the resolution guide list,
 * GetLocation copies the insertion point, and the instance transform is stored. Eye, Forward, Up
 * and ViewOrientation3D combine that point, the transform and Tilt into camera vectors. Guides
 * live in one list that the zone getters may append to and that the visible-guide views sort by
 * distance or by zone type. Names of absent parameters collect in MissingParameters, and
 * ParametersValidated reports whether any were missing.
 */
using PelteDex.Classes.RevitExtensions;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace PelteDex.PridaDor.Functions
{
    public class FieldOfView : IDisposable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_ParametersValidated;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AxisCamera m_AxisCamera;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Transform m_Transform;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FamilyInstance m_FamilyInstance;

        /// <summary>
        /// Read from "Wall display distance at 3m"; the value is stored as read and is not
        /// recomputed here.
        /// </summary>
        private double m_Distance;

        private double m_FOVHorisontalAngle;

        /// <summary>
        /// Read from "Distance To Object". It is also the default far edge of a BehindWindow guide
        /// created by BehindWindowZone.
        /// </summary>
        private double m_DistanceToObject;

        private double m_Width;

        private double m_Height;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double m_Tilt;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double m_X;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double m_Y;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double m_Z;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_IDFOV = string.Empty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_ViewName = string.Empty;

        /// <summary>
        /// Holds every guide, hidden or zero-length. The visible-guide properties filter and sort
        /// it into new lists, so edits to their results do not reach this list.
        /// </summary>
        private List<ResolutionGuide> m_ResolutionGuides = new List<ResolutionGuide>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private View3D m_CurrentView3D;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_CorridorFormat = false;

        /// <summary>
        /// Stays 0 when LoadParameters finds neither guide scheme, 1 for the single observe
        /// distance scheme, and 2 for the DORI scheme.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_FOVVersion;

        /// <summary>
        /// Filled only by LoadParameters, one entry per failed check. The horizontal angle check
        /// adds one name even though three names are tried, and the guide check adds two names.
        /// </summary>
        public List<string> MissingParameters = new List<string>();

        public FieldOfView(Document document,ElementId elementId, AxisCamera owner)
        {
            // The element must be a FamilyInstance. With any other element the cast yields null,
            // and the first parameter read in LoadParameters throws.
            FamilyInstance = document.GetElement(elementId) as FamilyInstance;
            Owner = owner;
            // MissingParameters and ResolutionGuides are already empty lists from their
            // initializers, so this call starts from a clean state. It sets ParametersValidated
            // but does not stop construction when checks fail.
            LoadParameters();
            GetLocation();
            Transform = FamilyInstance.GetTransform();

            // IDFOV keeps its empty-string default when the instance has no such parameter.
            Parameter p = FamilyInstance.GetIDFOVParameter();
            if (p != null)
            {
                IDFOV = p.AsString();
            }
        }

        public bool ParametersValidated
        {
            get
            {
                return m_ParametersValidated;
            }
            set
            {
                m_ParametersValidated = value;
            }
        }

        public void Dispose()
        {
            // After disposal FamilyInstance is null, so ViewOrientation3D, Inverted, GetLocation
            // and LoadParameters throw if called on this object.
            if (FamilyInstance != null)
            {
                FamilyInstance.Dispose();
                FamilyInstance = null;
            }
        }

        public AxisCamera Owner
        {
            get
            {
                return m_AxisCamera;
            }
            set
            {
                m_AxisCamera = value;
            }
        }

        public Transform Transform
        {
            get
            {
                return m_Transform;
            }
            set
            {
                m_Transform = value;
            }
        }

        public FamilyInstance FamilyInstance
        {
            get
            {
                return m_FamilyInstance;
            }
            set
            {
                m_FamilyInstance = value;
            }
        }

        public double Tilt
        {
            get
            {
                return m_Tilt;
            }
            set
            {
                m_Tilt = value;
            }
        }

        /// <summary>
        /// Get X coordinate for location point
        /// </summary>
        public double X
        {
            get
            {
                return m_X;
            }
            set
            {
                m_X = value;
            }
        }

        /// <summary>
        /// Get Y coordinate for location point
        /// </summary>
        public double Y
        {
            get
            {
                return m_Y;
            }
            set
            {
                m_Y = value;
            }
        }

        /// <summary>
        /// Get Z coordinate for location point
        /// </summary>
        public double Z
        {
            get
            {
                return m_Z;
            }
            set
            {
                m_Z = value;
            }
        }

        /// <summary>
        /// Built from the coordinates copied by GetLocation. Moving the element in the model does
        /// not change Eye until GetLocation runs again.
        /// </summary>
        public XYZ Eye
        {
            get
            {
                XYZ eye = new XYZ(X, Y, Z);
                return eye;
            }
        }

        /// <summary>
        /// The local vector turns in the local YZ plane by Tilt, treated as radians by Math.Sin. At
        /// Tilt 0 it is local +Z. At Tilt = π/6 it is (0, -0.5, 0.866) before the instance
        /// transform is applied. This property ignores Mirrored, unlike ViewOrientation3D.
        /// </summary>
        public XYZ Forward
        {
            get
            {
                XYZ forward = Transform.OfVector(new XYZ(0.0, Math.Sin(-Tilt), Math.Cos(-Tilt)));
                return forward;
            }
        }

        /// <summary>
        /// The local vector stays perpendicular to Forward. At Tilt = π/6 it is (0, 0.866, 0.5),
        /// and its dot product with (0, -0.5, 0.866) is -0.433 + 0.433 = 0. Like Forward, it uses
        /// the stored Tilt even on a mirrored instance.
        /// </summary>
        public XYZ Up
        {
            get
            {
                XYZ up = Transform.OfVector(new XYZ(0.0, Math.Cos(-Tilt), -Math.Sin(-Tilt)));
                return up;
            }
        }

        /// <summary>
        /// Get and Set IDFOV parameter value
        /// </summary>
        public string IDFOV
        {
            get
            {
                return m_IDFOV;
            }
            set
            {
                m_IDFOV = value;
            }
        }

        /// <summary>
        /// Get and Set View name parameter value
        /// </summary>
        public string ViewName
        {
            get
            {
                return m_ViewName;
            }
            set
            {
                m_ViewName = value;
            }
        }

        public View3D CurrentView3D
        {
            get
            {
                return m_CurrentView3D;
            }
            set
            {
                m_CurrentView3D = value;
            }
        }

        public ViewOrientation3D ViewOrientation3D
        {
            get
            {
                // A mirrored instance uses the negated Tilt for this orientation only. The stored
                // Tilt is not changed by this read.
                double tilt = Tilt;
                if (FamilyInstance.Mirrored)
                {
                    tilt = -tilt;
                }
                // The same local vectors as Forward and Up, but built from the possibly negated
                // tilt.
                XYZ forward = Transform.OfVector(new XYZ(0.0, Math.Sin(-tilt), Math.Cos(-tilt)));
                XYZ up = Transform.OfVector(new XYZ(0.0, Math.Cos(-tilt), -Math.Sin(-tilt)));

                // When the transformed up vector points below the horizon, it is negated so the
                // view is not upside down. Negation keeps it perpendicular to forward, which the
                // ViewOrientation3D constructor needs. Forward is never flipped.
                if (up.Z < 0)
                {
                    return new ViewOrientation3D(Eye, -up, forward);
                }
                else
                {
                    ViewOrientation3D vo = new ViewOrientation3D(Eye, up, forward);
                    return vo;
                }
            }
        }

        public int FOVVersion
        {
            get
            {
                return m_FOVVersion;
            }
            set
            {
                m_FOVVersion = value;
            }
        }

        public double ResolutionGuideDistanceMax
        {
            get
            {
                // An empty list gives 0.
                if (m_ResolutionGuides.Count == 0)
                {
                    return 0;
                }
                else
                {
                    // A guide of type Max wins, and only the first one found counts. Without one,
                    // the largest far distance is used. For guides at 5, 10 and 20 with no Max
                    // guide, the result is 20.
                    var a = m_ResolutionGuides.Where(r => r.ZoneType == ResolutionGuideZoneType.Max).FirstOrDefault();
                    if (a == null)
                    {
                        return m_ResolutionGuides.Max(r => r.FarDistance);
                    }
                    else
                    {
                        return a.FarDistance;
                    }
                }
            }
        }

        public ResolutionGuide DeadZone
        {
            get
            {
                // Reading this property can change the list. On the first read with no DeadZone
                // guide, a visible one is appended, and later reads return that same object.
                var a = ResolutionGuides.Where(r => r.ZoneType == ResolutionGuideZoneType.DeadZone).FirstOrDefault();
                if (a == null)
                {
                    a = new ResolutionGuide();
                    a.ZoneType = ResolutionGuideZoneType.DeadZone;
                    a.Visible = true;
                    ResolutionGuides.Add(a);
                }
                return a;
            }
        }

        public ResolutionGuide BehindWindowZone
        {
            get
            {
                // Like DeadZone, this property appends a visible guide on the first read. Only a
                // newly created guide takes DistanceToObject as its far distance. In version 2
                // LoadParameters has already added a BehindWindow guide with distance 0, so this
                // property returns that guide with 0.
                var a = ResolutionGuides.Where(r => r.ZoneType == ResolutionGuideZoneType.BehindWindow).FirstOrDefault();
                if (a == null)
                {
                    a = new ResolutionGuide();
                    a.ZoneType = ResolutionGuideZoneType.BehindWindow;
                    a.Visible = true;
                    a.FarDistance = DistanceToObject;
                    ResolutionGuides.Add(a);
                }
                return a;
            }
        }

        public double GetResolutionGuideNearDistance(ResolutionGuide rg)
        {
            double start = 0;
            // The ordered list is rebuilt on each read. A guide that is hidden, has a far distance
            // of 0 or less, or is not in ResolutionGuides gets -1 here.
            int i = VisibleResolutionGuidesInOrder.IndexOf(rg);
            // The first visible guide starts at 0, and so does any guide missing from the ordered
            // list.
            if (i <= 0)
            {
                return start;
            }
            // The near edge is the far edge of the previous visible guide. With visible far
            // distances 10, 25 and 40, the guide at 25 starts at 10. Guides with equal distances
            // keep their list order, because OrderBy is stable.
            return VisibleResolutionGuidesInOrder[i - 1]?.FarDistance ?? 0;
        }

        public List<ResolutionGuide> ResolutionGuides
        {
            get
            {
                return m_ResolutionGuides;
            }
            set
            {
                // Replacing the list also changes what DeadZone, BehindWindowZone and the distance
                // queries search and append to.
                m_ResolutionGuides = value;
            }
        }

        public void CloseAllRsolutionGuideRegions(Document doc)
        {
            // Every guide is included, hidden ones too, and each closes its region in the given
            // document.
            foreach (ResolutionGuide rg in ResolutionGuides)
            {
                rg.CloseCurrentRegion(doc);
            }
        }

        /// <summary>
        /// Reolution Guide zone are returned in order of near to far.
        /// </summary>
        /// <remarks>This may not be the order they are draw so see VisibleResolutionGuidesInDrawOrder</remarks>
        public List<ResolutionGuide> VisibleResolutionGuidesInOrder
        {
            get
            {
                // Guides at 0, such as the BehindWindow guide added by LoadParameters, are left
                // out, so GetResolutionGuideNearDistance never sees them.
                var a = ResolutionGuides.Where(r => r.Visible).Where(r => r.FarDistance > 0).OrderBy(r => r.FarDistance).ToList();
                return a;
            }
        }

        /// <summary>
        /// Reolution Guide zone are returned ordered for correct display.
        /// </summary>

        public List<ResolutionGuide> VisibleResolutionGuidesInDrawOrder
        {
            get
            {
                // Sorts by the zone type's enum value, not by distance, and keeps zero-distance
                // guides that the near-to-far list drops.
                var a = ResolutionGuides.Where(r => r.Visible).OrderBy(r => r.ZoneType).ToList();
                return a;
            }
        }

        /// <summary>
        /// Get Horisontal angle for Field of View
        /// </summary>
        public double FOVHorisontalAngle
        {
            get
            {
                return m_FOVHorisontalAngle;
            }
            set
            {
                m_FOVHorisontalAngle = value;
            }
        }

        /// <summary>
        /// Get Distance (calculated distance to where field of view is 3 meters wide) for Field of View
        /// </summary>
        public double Distance
        {
            get
            {
                return m_Distance;
            }
            set
            {
                m_Distance = value;
            }
        }

        /// <summary>
        /// Get Distance to the detection line
        /// </summary>
        public double DistanceToObject
        {
            get
            {
                return m_DistanceToObject;
            }
            set
            {
                m_DistanceToObject = value;
            }
        }

        /// <summary>
        /// Get Width (horizontal size at DistanceToObject) for Field of View
        /// </summary>
        public double Width
        {
            get
            {
                return m_Width;
            }
            set
            {
                m_Width = value;
            }
        }

        /// <summary>
        /// Get Height (vertical size at DistanceToObject) for Field of View
        /// </summary>
        public double Height
        {
            get
            {
                return m_Height;
            }
            set
            {
                m_Height = value;
            }
        }

        /// <summary>
        /// T/F flag for corridor format
        /// </summary>
        public bool CorridorFormat
        {
            get
            {
                return m_CorridorFormat;
            }
            set
            {
                m_CorridorFormat = value;
            }
        }

        /// <summary>
        /// Get global coordinate from the three dimensional axis camera model
        /// </summary>
        public void GetLocation()
        {
            // The element must be placed by a point. With any other location kind the cast yields
            // null and reading Point throws. The three values are copied once and do not follow
            // later moves.
            LocationPoint location = FamilyInstance.Location as LocationPoint;
            X = location.Point.X;
            Y = location.Point.Y;
            Z = location.Point.Z;
        }

        /// <summary>
        /// Return T/F depending on the family being Invverted
        /// </summary>
        public bool Inverted()
        {
            bool isInverted = false;
            // Inverted means exactly one of the two flips is set. Both flipped, or neither, gives
            // false.
            if (FamilyInstance.FacingFlipped != FamilyInstance.HandFlipped)
            {
                isInverted = true;
            }

            return isInverted;
        }

        /// <summary>
        /// Load and validate parameters from the model
        /// </summary>
        public void LoadParameters()
        {
            // Each check below runs regardless of earlier failures, so one call gathers every
            // missing name before the flag is set at the end.
            bool passedChecks = true;

            // Tilt is looked up a second time in ParametersMap before it is read. When either
            // lookup fails, Tilt stays 0.
            if (HelperFunctions.CheckForParameter("Tilt", FamilyInstance.ParametersMap))
            {
                if (FamilyInstance.ParametersMap.Contains("Tilt"))
                {
                    Tilt = FamilyInstance.LookupParameter("Tilt").AsDouble();
                }
            }
            else
            {
                MissingParameters.Add(string.Format(
                        @"Missing Parameters: Tilt", "Tilt"));
                passedChecks = false;
            }

            if (HelperFunctions.CheckForParameter("Width", FamilyInstance.ParametersMap))
            {
                Width = FamilyInstance.LookupParameter("Width").AsDouble();
            }
            else
            {
                MissingParameters.Add("Width");
                passedChecks = false;
            }
            if (HelperFunctions.CheckForParameter("Height", FamilyInstance.ParametersMap))
            {
                Height = FamilyInstance.LookupParameter("Height").AsDouble();
            }
            else
            {
                MissingParameters.Add("Height");
                passedChecks = false;
            }
            if (HelperFunctions.CheckForParameter("Distance To Object", FamilyInstance.ParametersMap))
            {
                DistanceToObject = FamilyInstance.LookupParameter("Distance To Object").AsDouble();
            }
            else
            {
                MissingParameters.Add("Distance To Object");
                passedChecks = false;
            }

            // The first of three alternative names that exists supplies the angle. Only when none
            // exists is a single name recorded as missing.
            if (HelperFunctions.CheckForParameter("Field of view horizontal angle", FamilyInstance.ParametersMap))
            {
                FOVHorisontalAngle = FamilyInstance.LookupParameter("Field of view horizontal angle").AsDouble();
            }
            else if (HelperFunctions.CheckForParameter("Wall display FOV horizontal angle", FamilyInstance.ParametersMap))
            {
                FOVHorisontalAngle = FamilyInstance.LookupParameter("Wall display FOV horizontal angle").AsDouble();
            }
            else if (HelperFunctions.CheckForParameter("Wall display horizontal angle", FamilyInstance.ParametersMap))
            {
                FOVHorisontalAngle = FamilyInstance.LookupParameter("Wall display horizontal angle").AsDouble();
            }
            else
            {
                MissingParameters.Add("Field of view horizontal angle");
                passedChecks = false;
            }

            if (HelperFunctions.CheckForParameter("Wall display distance at 3m", FamilyInstance.ParametersMap))
            {
                Distance = FamilyInstance.LookupParameter("Wall display distance at 3m").AsDouble();
            }
            else
            {
                MissingParameters.Add("Wall display distance at 3m");
                passedChecks = false;
            }

            // Version 1 is chosen first when the observe distance exists, even if the DORI
            // parameters are present too. Its single Max guide is added whatever its distance,
            // including 0.
            if (HelperFunctions.CheckForParameter("Wall display observe distance", FamilyInstance.ParametersMap))
            {
                var rgMax = new ResolutionGuide()
                {
                    FarDistance = FamilyInstance.LookupParameter("Wall display observe distance").AsDouble(),
                    ZoneType = ResolutionGuideZoneType.Max
                };
                ResolutionGuides.Add(rgMax);

                FOVVersion = 1;
            }
            else if (HelperFunctions.CheckForParameter("Wall display DORI identify distance", FamilyInstance.ParametersMap))
            {

                // In version 2 each DORI parameter is optional. A missing distance reads as 0 and
                // the guide is skipped. A missing visibility flag falls back to 1, so the guide is
                // visible.
                var rgDetect = new ResolutionGuide()
                {
                    FarDistance = FamilyInstance.LookupParameter("Wall display DORI detect distance")?.AsDouble() ?? 0,
                    Visible = (FamilyInstance.LookupParameter("Wall display DORI detect visible")?.AsInteger() ?? 1) == 1,
                    ZoneType = ResolutionGuideZoneType.Detect
                };
                if (rgDetect.FarDistance > 0)
                {
                    ResolutionGuides.Add(rgDetect);
                }

                var rgObserve = new ResolutionGuide()
                {
                    FarDistance = FamilyInstance.LookupParameter("Wall display DORI observe distance")?.AsDouble() ?? 0,
                    Visible = (FamilyInstance.LookupParameter("Wall display DORI observe visible")?.AsInteger() ?? 1) == 1,
                    ZoneType = ResolutionGuideZoneType.Observe
                };
                if (rgObserve.FarDistance > 0)
                {
                    ResolutionGuides.Add(rgObserve);
                }

                var rgRecognise = new ResolutionGuide()
                {
                    FarDistance = FamilyInstance.LookupParameter("Wall display DORI recognise distance")?.AsDouble() ?? 0,
                    Visible = (FamilyInstance.LookupParameter("Wall display DORI recognise visible")?.AsInteger() ?? 1) == 1,
                    ZoneType = ResolutionGuideZoneType.Recognize
                };
                if (rgRecognise.FarDistance > 0)
                {
                    ResolutionGuides.Add(rgRecognise);
                }

                var rgIdentify = new ResolutionGuide()
                {
                    FarDistance = FamilyInstance.LookupParameter("Wall display DORI identify distance")?.AsDouble() ?? 0,
                    Visible = (FamilyInstance.LookupParameter("Wall display DORI identify visible")?.AsInteger() ?? 1) == 1,
                    ZoneType = ResolutionGuideZoneType.Identify
                };
                if (rgIdentify.FarDistance > 0)
                {
                    ResolutionGuides.Add(rgIdentify);
                }

                var rgu = new ResolutionGuide()
                {
                    FarDistance = FamilyInstance.LookupParameter("Wall display user guide distance")?.AsDouble() ?? 0,
                    Visible = (FamilyInstance.LookupParameter("Wall display user guide visible")?.AsInteger() ?? 1) == 1,
                    ZoneType = ResolutionGuideZoneType.UserDefined
                };
                if (rgu.FarDistance > 0)
                {
                    ResolutionGuides.Add(rgu);
                }

                // This guide takes its distance from "Distance To Object", the same value held in
                // DistanceToObject, and is added only when that value is above 0.
                var rgMax = new ResolutionGuide()
                {
                    FarDistance = FamilyInstance.LookupParameter("Distance To Object")?.AsDouble() ?? 0,
                    ZoneType = ResolutionGuideZoneType.Max
                };
                if (rgMax.FarDistance > 0)
                {
                    ResolutionGuides.Add(rgMax);
                }

                // This guide is always added with distance 0. VisibleResolutionGuidesInOrder
                // therefore excludes it, while VisibleResolutionGuidesInDrawOrder includes it if
                // it is visible.
                var rgBehindWindow = new ResolutionGuide()
                {
                    FarDistance = 0,
                    ZoneType = ResolutionGuideZoneType.BehindWindow
                };
                ResolutionGuides.Add(rgBehindWindow);


                FOVVersion = 2;
            }
            else
            {
                // With neither scheme, no guides are added and FOVVersion keeps its default of 0,
                // so ResolutionGuideDistanceMax returns 0.
                MissingParameters.Add("Wall display observe distance");
                MissingParameters.Add("Wall display DORI identify distance");
                passedChecks = false;
            }


            if (HelperFunctions.CheckForParameter("Wall display corridor format", FamilyInstance.ParametersMap))
            {
                // Any nonzero integer value counts as corridor format.
                CorridorFormat = Convert.ToBoolean(FamilyInstance.LookupParameter("Wall display corridor format").AsInteger());
            }
            else
            {
                MissingParameters.Add("Wall display corridor format");
                passedChecks = false;
            }

            // The call only appends to MissingParameters and ResolutionGuides. Running it again on
            // the same object duplicates guides and missing entries.
            ParametersValidated = passedChecks;
        }
    }
}
