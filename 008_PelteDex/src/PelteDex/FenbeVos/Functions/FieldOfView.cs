/*
 * Wraps a Revit family instance that marks a camera field of view. It reads the instance's
 * parameters into plain properties and resolution-guide entries, and derives an eye point and a
 * view orientation for a 3D view. The constructor sets state in a fixed order: element lookup,
 * LoadParameters, GetLocation, then the transform and the IDFOV text. ResolutionGuides is shared
 * mutable state: LoadParameters appends to it, and the DeadZone and BehindWindowZone getters add
 * entries on first read. Dispose releases the instance, after which every member that reads
 * FamilyInstance throws.
 */
using Autodesk.Revit.DB;
using PelteDex.Classes.RevitExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.FenbeVos.Functions
{
    public class FieldOfView : IDisposable
    {
        #region Properties
        /// <summary>
        /// Filled only by LoadParameters, one entry per parameter it could not find. It is never
        /// cleared, so a second LoadParameters call appends the same names again.
        /// </summary>
        public List<string> MissingParameters = new List<string>();
        bool _ParametersValidated = false;
        public bool ParametersValidated { get => _ParametersValidated; set => _ParametersValidated = value; }
        /// <summary>
        /// Nulls the reference after disposing it, so a second Dispose call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (FamilyInstance != null)
            {
                FamilyInstance.Dispose();
                FamilyInstance = null;
            }
        }

        FenbeVo _Owner = null;
        public FenbeVo Owner { get => _Owner; set => _Owner = value; }

        Transform _Transform = null;
        public Transform Transform { get => _Transform; set => _Transform = value; }

        FamilyInstance _FamilyInstance = null;
        public FamilyInstance FamilyInstance { get => _FamilyInstance; set => _FamilyInstance = value; }

        double _Tilt = 0;
        public double Tilt { get => _Tilt; set => _Tilt = value; }


        double _X = 0;
        public double X { get => _X; set => _X = value; }

        double _Y = 0;
        public double Y { get => _Y; set => _Y = value; }

        double _Z = 0;
        public double Z { get => _Z; set => _Z = value; }

        /// <summary>
        /// Built from the coordinates copied by GetLocation, so it does not follow the instance if
        /// the instance later moves, until GetLocation runs again.
        /// </summary>
        public XYZ Eye => new XYZ(X, Y, Z);

        /// <summary>
        /// Rotates the local vector (0, sin(-Tilt), cos(-Tilt)) by the instance transform; OfVector
        /// ignores translation. Tilt is in Revit's internal radians. At tilt 0 this is local +Z; at
        /// tilt π/2 it is local (0, -1, 0). Needs Transform, which the constructor sets.
        /// </summary>
        public XYZ Forward => Transform.OfVector(new XYZ(0, Math.Sin(-Tilt), Math.Cos(-Tilt)));

        /// <summary>
        /// Local vector (0, cos(-Tilt), -sin(-Tilt)) has a dot product of zero with Forward's local
        /// vector, so the pair stays perpendicular and unit length before transformation. At tilt 0
        /// it is local +Y.
        /// </summary>
        public XYZ Up => Transform.OfVector(new XYZ(0, Math.Cos(-Tilt), -Math.Sin(-Tilt)));

        string _IDFOV = string.Empty;
        public string IDFOV { get => _IDFOV; set => _IDFOV = value; }

        string _ViewName = string.Empty;
        public string ViewName { get => _ViewName; set => _ViewName = value; }

        View3D _CurrentView3D = null;
        public View3D CurrentView3D { get => _CurrentView3D; set => _CurrentView3D = value; }

        public ViewOrientation3D ViewOrientation3D
        {
            get
            {
                // On a mirrored instance Forward and Up are read with the tilt sign flipped; the
                // stored tilt is restored afterwards.
                var tilt = Tilt;
                if (FamilyInstance.Mirrored)
                    Tilt = -Tilt;
                var up = Up;
                var forward = Forward;
                Tilt = tilt;

                // An up vector pointing below horizontal is negated so the resulting view is not
                // upside down. Negation keeps it perpendicular to forward, which ViewOrientation3D
                // requires.
                if (up.Z < 0)
                    return new ViewOrientation3D(Eye, -up, forward);
                else
                    return new ViewOrientation3D(Eye, up, forward);
            }
        }

        /// <summary>
        /// 0 when neither guide layout was found, 1 for the single Recognition layout, and 2 for
        /// the Detection-based layout set in LoadParameters.
        /// </summary>
        int _FOVVersion = 0;
        public int FOVVersion { get => _FOVVersion; set => _FOVVersion = value; }

        List<ResolutionGuide> _ResolutionGuides = new List<ResolutionGuide>();

        /// <summary>
        /// Prefers the first guide of type Max. Without one, it takes the largest FarDistance over
        /// all guides, invisible ones included. Example: Detect 30 and Observe 20 with no Max gives
        /// 30. An empty list gives 0.
        /// </summary>
        public double ResolutionGuideDistanceMax
        {
            get
            {
                if (ResolutionGuides.Count == 0)
                    return 0;

                ResolutionGuide MaxResolutionGuide = ResolutionGuides.Where(a => a.ZoneType == ResolutionGuideZoneType.Max).FirstOrDefault();
                if (MaxResolutionGuide == null)
                    return ResolutionGuides.Max(a => a.FarDistance);
                else
                    return MaxResolutionGuide.FarDistance;
            }
        }
        /// <summary>
        /// Reading this property can change ResolutionGuides: the first read adds a visible
        /// DeadZone guide with FarDistance 0. That guide appears in draw order but never in
        /// VisibleResolutionGuidesInOrder.
        /// </summary>
        public ResolutionGuide DeadZone
        {
            get
            {
                ResolutionGuide rg = ResolutionGuides.Where(a => a.ZoneType == ResolutionGuideZoneType.DeadZone).FirstOrDefault();
                if (rg == null)
                {
                    rg = new ResolutionGuide()
                        {ZoneType = ResolutionGuideZoneType.DeadZone, Visible = true};
                    ResolutionGuides.Add(rg);
                }

                return rg;
            }
        }

        /// <summary>
        /// On first read, adds a BehindWindow guide whose far distance is DistanceToObject at that
        /// moment. In layout 2, LoadParameters has already added one with FarDistance 0, so that
        /// entry is returned instead.
        /// </summary>
        public ResolutionGuide BehindWindowZone
        {
            get
            {
                ResolutionGuide rg = ResolutionGuides.Where(a => a.ZoneType == ResolutionGuideZoneType.BehindWindow).FirstOrDefault();
                if (rg == null)
                {
                    rg = new ResolutionGuide()
                        {ZoneType = ResolutionGuideZoneType.BehindWindow, Visible = true, FarDistance = DistanceToObject};
                    ResolutionGuides.Add(rg);
                }

                return rg;
            }
        }

        /// <summary>
        /// The near edge of a zone is the far edge of the guide just before it in distance order.
        /// Example: visible far distances 10, 25 and 40 give the 25 guide a near distance of 10. A
        /// first guide, or one absent from the list (IndexOf gives -1), gets 0.
        /// </summary>
        public double GetResolutionGuideNearDistance(ResolutionGuide rg)
        {
            int index = VisibleResolutionGuidesInOrder.IndexOf(rg);

            if (index <= 0)
                return 0;

            return VisibleResolutionGuidesInOrder[index - 1]?.FarDistance ?? 0;
        }

        public List<ResolutionGuide> ResolutionGuides { get => _ResolutionGuides; set => _ResolutionGuides = value; }

        /// <summary>
        /// Passes the document to CloseCurrentRegion on each guide in list order.
        /// </summary>
        public void CloseAllRsolutionGuideRegions(Document doc)
        {
            foreach (ResolutionGuide rg in ResolutionGuides)
                rg.CloseCurrentRegion(doc);
        }

        /// <summary>
        /// Rebuilt on every read. It keeps only visible guides with a positive distance. OrderBy is
        /// stable, so guides with equal distances keep their list order.
        /// </summary>
        public List<ResolutionGuide> VisibleResolutionGuidesInOrder =>
            ResolutionGuides.Where(a => a.Visible && a.FarDistance > 0).OrderBy(a => a.FarDistance).ToList();

        /// <summary>
        /// Sorts by the enum value of ZoneType, so the enum's declaration order decides painting
        /// order. Zero-distance guides are included here.
        /// </summary>
        public List<ResolutionGuide> VisibleResolutionGuidesInDrawOrder =>
            ResolutionGuides.Where(a => a.Visible).OrderBy(a => a.ZoneType).ToList();
        double _FOVHorisontalAngle = 0;
        public double FOVHorisontalAngle { get => _FOVHorisontalAngle; set => _FOVHorisontalAngle = value; }

        double _Distance = 0;
        public double Distance { get => _Distance; set => _Distance = value; }

        double _DistanceToObject = 0;
        public double DistanceToObject { get => _DistanceToObject; set => _DistanceToObject = value; }

        double _Width = 0;
        public double Width { get => _Width; set => _Width = value; }

        double _Height = 0;

        public double Height { get => _Height; set => _Height = value; }

        bool _CorridorFormat = false;
        public bool CorridorFormat { get => _CorridorFormat; set => _CorridorFormat = value; }
        #endregion Properties

        #region Constructor
        /// <summary>
        /// If the element is not a FamilyInstance, the cast yields null and LoadParameters throws.
        /// Transform is read after LoadParameters, and Forward, Up and ViewOrientation3D depend on
        /// it.
        /// </summary>
        public FieldOfView(Document document, ElementId elementId, FenbeVo owner)
        {
            FamilyInstance = document.GetElement(elementId) as FamilyInstance;
            Owner = owner;

            LoadParameters();
            GetLocation();
            Transform = FamilyInstance.GetTransform();

            Parameter param = FamilyInstance.GetIDFOVParameter();
            if (param != null)
                IDFOV = param.AsString();

        }
        #endregion Constructor

        #region Functions

        public void GetLocation()
        {
            // Assumes a point-based instance; a curve-located one makes ptLoc null.
            LocationPoint ptLoc = FamilyInstance.Location as LocationPoint;
            X = ptLoc.Point.X;
            Y = ptLoc.Point.Y;
            Z = ptLoc.Point.Z;
        }


        public bool Inverted()
        {
            bool inverted = false;
            // True when exactly one axis is flipped. Flipping both axes amounts to a rotation, so
            // facing plus hand flipped gives false.
            if (FamilyInstance.FacingFlipped ^ FamilyInstance.HandFlipped)
                inverted = true;

            return inverted;
        }

        /// <summary>
        /// Every check runs even after a failure, so MissingParameters lists all absent names in
        /// one pass. Any absence clears validate.
        /// </summary>
        public void LoadParameters()
        {
            bool validate = true;

            if (HelperFunctions.CheckForParameter(Params.TiltAngle, FamilyInstance.ParametersMap))                      
            {
                if (FamilyInstance.ParametersMap.Contains(Params.TiltAngle))
                {
                    Tilt = FamilyInstance.LookupParameter(Params.TiltAngle).AsDouble();
                }
            } 
            else
            {
                // Although the message calls tilt optional, its absence still makes
                // ParametersValidated false.
                MissingParameters.Add($"Optional Parameter:  {Params.TiltAngle}" );
                validate = false;
            }

            if (HelperFunctions.CheckForParameter(Params.VisibleWidth, FamilyInstance.ParametersMap))
                Width = FamilyInstance.LookupParameter(Params.VisibleWidth).AsDouble();
            else
            {
                MissingParameters.Add(Params.VisibleWidth);
                validate = false;
            }

            if (HelperFunctions.CheckForParameter(Params.VisibleHeight, FamilyInstance.ParametersMap))
                Height = FamilyInstance.LookupParameter(Params.VisibleHeight).AsDouble();
            else
            {
                MissingParameters.Add(Params.VisibleHeight);
                validate = false;
            }

            if (HelperFunctions.CheckForParameter(Params.DistanceToObject, FamilyInstance.ParametersMap))
                DistanceToObject = FamilyInstance.LookupParameter(Params.DistanceToObject).AsDouble();
            else
            {
                MissingParameters.Add(Params.DistanceToObject);
                validate = false;
            }



            // Three alternative names are tried in order and the first one found wins. Only the
            // first name is reported when all three are absent.
            if (HelperFunctions.CheckForParameter(Params.FovHorizontalAngle, FamilyInstance.ParametersMap))
                FOVHorisontalAngle = FamilyInstance.LookupParameter(Params.FovHorizontalAngle).AsDouble();
            else if (HelperFunctions.CheckForParameter(Params.FovHorizAngle, FamilyInstance.ParametersMap))
                FOVHorisontalAngle = FamilyInstance.LookupParameter(Params.FovHorizAngle).AsDouble();
            else if (HelperFunctions.CheckForParameter(Params.FieldOfViewHorisontalAngle, FamilyInstance.ParametersMap))
                FOVHorisontalAngle = FamilyInstance.LookupParameter(Params.FieldOfViewHorisontalAngle).AsDouble();
            else
            {
                MissingParameters.Add(Params.FovHorizontalAngle);
                validate = false;
            }

            if (HelperFunctions.CheckForParameter(Params.FOVDistance, FamilyInstance.ParametersMap))
                Distance = FamilyInstance.LookupParameter(Params.FOVDistance).AsDouble();
            else
            {
                MissingParameters.Add(Params.FOVDistance);
                validate = false;
            }


            // Recognition takes precedence: when present, the Detection family of parameters is
            // not read at all, and a single Max guide holds the recognition distance.
            if (HelperFunctions.CheckForParameter(Params.Recognition, FamilyInstance.ParametersMap))
            {
                ResolutionGuide recognition = new ResolutionGuide()
                {
                    FarDistance = FamilyInstance.LookupParameter(Params.Recognition).AsDouble(),
                    ZoneType = ResolutionGuideZoneType.Max
                };
                ResolutionGuides.Add(recognition);

                FOVVersion = 1;
            }
            else if (HelperFunctions.CheckForParameter(Params.Detection, FamilyInstance.ParametersMap))
            {
                // In layout 2, a missing distance parameter reads as 0 and a missing visibility
                // flag reads as 1 (visible). Zones with distance 0 are skipped.
                ResolutionGuide Detection = new ResolutionGuide()
                {
                    FarDistance = FamilyInstance.LookupParameter(Params.Detection)?.AsDouble() ?? 0,
                    Visible = (FamilyInstance.LookupParameter(Params.DetectionVisible)?.AsInteger() ?? 1) == 1,
                    ZoneType = ResolutionGuideZoneType.Detect
                };
                if (Detection.FarDistance > 0)
                    ResolutionGuides.Add(Detection);

                ResolutionGuide Observation = new ResolutionGuide()
                {
                    FarDistance = FamilyInstance.LookupParameter(Params.Observation)?.AsDouble() ?? 0,
                    Visible = (FamilyInstance.LookupParameter(Params.ObservationVisible)?.AsInteger() ?? 1) == 1,
                    ZoneType = ResolutionGuideZoneType.Observe
                };
                if (Observation.FarDistance > 0)
                    ResolutionGuides.Add(Observation);

                ResolutionGuide Recognition = new ResolutionGuide()
                {
                    FarDistance = FamilyInstance.LookupParameter(Params.RecognizeParameter)?.AsDouble() ?? 0,
                    Visible = (FamilyInstance.LookupParameter(Params.RecognizeVisisbleParameter)?.AsInteger() ?? 1) == 1,
                    ZoneType = ResolutionGuideZoneType.Recognize
                };
                if (Recognition.FarDistance > 0)
                    ResolutionGuides.Add(Recognition);

                ResolutionGuide Identification = new ResolutionGuide()
                {
                    FarDistance = FamilyInstance.LookupParameter(Params.IdentificationParameter)?.AsDouble() ?? 0,
                    Visible = (FamilyInstance.LookupParameter(Params.IdentificationVisibleParameter)?.AsInteger() ?? 1) == 1,
                    ZoneType = ResolutionGuideZoneType.Identify
                };
                if (Identification.FarDistance > 0)
                    ResolutionGuides.Add(Identification);

                ResolutionGuide UserDefined = new ResolutionGuide()
                {
                    FarDistance = FamilyInstance.LookupParameter(Params.UserDefined)?.AsDouble() ?? 0,
                    Visible = (FamilyInstance.LookupParameter(Params.UserDefinedVisible)?.AsInteger() ?? 1) == 1,
                    ZoneType = ResolutionGuideZoneType.UserDefined
                };
                if (UserDefined.FarDistance > 0)
                    ResolutionGuides.Add(UserDefined);

                // Reuses the DistanceToObject parameter as the Max zone's far distance, so
                // ResolutionGuideDistanceMax matches DistanceToObject when that distance is
                // positive.
                ResolutionGuide Max = new ResolutionGuide()
                {
                    FarDistance = FamilyInstance.LookupParameter(Params.DistanceToObject)?.AsDouble() ?? 0,
                    ZoneType = ResolutionGuideZoneType.Max
                };
                if (Max.FarDistance > 0)
                    ResolutionGuides.Add(Max);

                // Always added with distance 0, so it is drawn but never ranked in
                // VisibleResolutionGuidesInOrder.
                ResolutionGuide BehindWindow = new ResolutionGuide()
                {
                    FarDistance = 0,
                    ZoneType = ResolutionGuideZoneType.BehindWindow
                };
                ResolutionGuides.Add(BehindWindow);

                FOVVersion = 2;
            }
            else
            {
                // Both group names are reported when neither is present, and FOVVersion stays at
                // its prior value.
                MissingParameters.Add(Params.Recognition);
                MissingParameters.Add(Params.Detection);
                validate = false;
            }

            // Convert.ToBoolean maps any nonzero integer to true.
            if (HelperFunctions.CheckForParameter(Params.CorridorFormat, FamilyInstance.ParametersMap))
                CorridorFormat =
                    Convert.ToBoolean(FamilyInstance.LookupParameter(Params.CorridorFormat).AsInteger());
            else
            {
                MissingParameters.Add(Params.CorridorFormat);
                validate = false;
            }



            // Written once, after all checks, so it reflects every parameter read in this pass.
            ParametersValidated = validate;
        }

        #endregion Functions
    }
}
