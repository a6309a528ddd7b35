/*
 * Wraps one Revit family instance that models a field of view and turns its parameters into camera
 * geometry and a list of distance zones. The constructor resolves the element, caches its location
 * point and transform, and reads the IDFOV value; most other values load lazily from the
 * instance's parameters on first read. Eye, Forward and Up combine the cached location, transform
 * and Tilt into a ViewOrientation3D for a 3D view. ResolutionGuides is built once from one of two
 * parameter layouts, and FOVVersion records which layout was found. Every getter that cannot find
 * its parameter appends a name to MissingParameters, so ParametersValidated only reflects the
 * getters that have already run.
 */
using Autodesk.Revit.DB;
using PelteDex.CalviRix.Class.Extensions;
using PelteDex.Classes.RevitExtensions;
using PelteDex.PridaDor.Functions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.FenbeVos.Functions
{

    /// <summary>
    /// Disposing releases the wrapped FamilyInstance, after which any getter that still needs to
    /// read a parameter will throw.
    /// </summary>
    public class FieldOfView : IDisposable
    {
        #region Schedulable Parameters
        /// <summary>
        /// True only while no getter has recorded a missing parameter, so read it after the values
        /// of interest have been accessed.
        /// </summary>
        public bool ParametersValidated => MissingParameters.Count == 0;
        /// <summary>
        /// Entries are appended by the lazy getters and never removed; a getter whose cached value
        /// stays zero looks again on each access and can add the same name more than once.
        /// </summary>
        public List<string> MissingParameters = new List<string>();
        #endregion 
        #region parameter Name data 
        /// <summary>
        /// Each array holds alternative parameter names for one value and is passed as a set to the
        /// helper and lookup overloads that take several names.
        /// </summary>
        private readonly string[] ParameterNameSetDetectMin = { "Detect_Distance", "Detect_min_dist" };
        private readonly string[] ParameterNameSetDetectMax = { "Detect_max_dist", "Detect_Max_DIstance" };
        private readonly string[] ParameterNameSetObserveMax = { "Observe_max_distance", "Observe_Max_Distance" };
        private readonly string[] ParameterNameSetRecognizeMax = { "Rec_Max_DIstance", "Rec_Max_Distance" };
        private readonly string[] ParameterNameSetIdentifyMax = { "Identify_max_distance", "Identify_Max_Distiguish_DIst" };
        private readonly string[] ParameterNameSetDetectVisible = { "Detect_visible", "Detect_Visible" };
        private readonly string[] ParameterNameSetObserveVisible = { "Observe_visible", "Observe_Visible" };
        private readonly string[] ParameterNameSetRecognizeVisible = { "Recognize_visible", "Recognize_Visible" };
        private readonly string[] ParameterNameSetIdentifyVisible = { "Identify_visible", "Identify_Visible" };
        private readonly string[] ParameterNameSetUserDefinedVisible = { "Custom_Distance_visiuble", "Custom_Distance_Visible" };
        #endregion
        private bool _paramsNotFound = false;
        /// <summary>
        /// Filled by SetupResolutionGuides on first access through ResolutionGuides, or replaced
        /// wholesale through its setter.
        /// </summary>
        private List<ResolutionGuide> _resolutionGuides = new List<ResolutionGuide>();

        /// <summary>
        /// FamilyInstance must be assigned first, because GetLocation and GetTransform both read
        /// it.
        /// </summary>
        public FieldOfView(Document document, ElementId elementId, FenbeVo owner)
        {
            // The as cast yields null when the element is not a FamilyInstance, and the next call
            // then fails with a NullReferenceException.
            FamilyInstance = document.GetElement(elementId) as FamilyInstance;
            this.Owner = owner;
            GetLocation();
            Transform = this.FamilyInstance.GetTransform();
            // IDFOV keeps its empty-string default when the instance has no such parameter.
            var idfovParam = this.FamilyInstance.GetIDFOVParameter();
            if (idfovParam != null)
            {
                IDFOV = idfovParam.AsString();
            }
        }

        /// <summary>
        /// The reference is cleared so a second Dispose call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.FamilyInstance != null)
            {
                this.FamilyInstance.Dispose();
                FamilyInstance = null;
            }
        }

        public FenbeVo Owner { get; set; }
        public Transform Transform { get; set; }
        public FamilyInstance FamilyInstance { get; set; }
        private double? _fovTilt;
        /// <summary>
        /// Lazily read and cached in a nullable field, so a stored tilt of 0 is still read only
        /// once; the setter also lets ViewOrientation3D override it temporarily.
        /// </summary>
        public double Tilt
        {
            get
            {
                if (_fovTilt == null)
                {
                    // When the helper accepts the name but ParametersMap has no "Tilt" entry, the
                    // tilt falls back to 0 without being recorded as missing.
                    if (PridaDor.Functions.HelperFunctions.CheckForParameter("Tilt", FamilyInstance.ParametersMap))
                    {
                        if (FamilyInstance.ParametersMap.Contains("Tilt"))
                        {
                            _fovTilt = FamilyInstance.LookupParameter("Tilt").AsDouble();
                        }
                        else
                        {
                            _fovTilt = 0;
                        }
                    }
                    else
                    {
                        // Unlike the other getters, this name is stored wrapped in double quotes.
                        MissingParameters.Add(string.Format("\"{0}\"", "Tilt"));
                        _fovTilt = 0;
                    }
                }
                return _fovTilt.Value;
            }
            set
            {
                _fovTilt = value;
            }
        }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        /// <summary>
        /// Built from X, Y and Z as captured by GetLocation, so it does not follow the instance if
        /// it moves unless GetLocation runs again.
        /// </summary>
        public XYZ Eye { get { return new XYZ(X, Y, Z); } }
        public XYZ Forward
        {
            get
            {
                // In local coordinates forward is (0, sin(-t), cos(-t)): at tilt 0 it is the local
                // Z axis, and at t = π/2 it becomes (0, -1, 0); OfVector rotates it into model
                // space without translation.
                return Transform.OfVector(new XYZ(0, Math.Sin(-Tilt), Math.Cos(-Tilt)));
            }
        }
        public XYZ Up
        {
            get
            {
                // Always perpendicular to Forward, because their dot product is sin·cos − cos·sin
                // = 0; at tilt 0 it is the local Y axis, and at t = π/2 it is (0, 0, 1).
                return Transform.OfVector(new XYZ(0, Math.Cos(-Tilt), -Math.Sin(-Tilt)));
            }
        }
        public string IDFOV { get; set; } = string.Empty;
        public string ViewName { get; set; } = string.Empty;
        /// <summary>
        /// Checks the owner's instance, not this one, and returns false when Owner or its instance
        /// is null, thanks to the null-conditional chain.
        /// </summary>
        public bool isDORI
        {
            get
            {
                return
                    Owner?.FamilyInstance?.LookupParameter("Detect_visible") != null
                    || Owner?.FamilyInstance?.LookupParameter("Color") != null
                    || Owner?.FamilyInstance?.LookupParameter("Gray_Color") != null
                    || Owner?.FamilyInstance?.LookupParameter("Grey_Color") != null
                    || Owner?.FamilyInstance?.LookupParameter("Grey_Conspicuity_Color") != null;
            }
        }

        public View3D CurrentView3D { get; set; }

        /// <summary>
        /// Reads Tilt before anything else so the lazy load happens first and the original value
        /// can be restored afterwards.
        /// </summary>
        public ViewOrientation3D ViewOrientation3D
        {
            get
            {
                double storedTilt = Tilt;
                // For a mirrored instance the tilt is negated only while Up and Forward are
                // computed; the setter writes the cache, so both properties see the negated value.
                if (FamilyInstance.Mirrored)
                {
                    Tilt = -storedTilt;
                }
                XYZ up = Up;
                XYZ forward = Forward;
                Tilt = storedTilt;
                // A downward-pointing up vector is negated; this keeps it perpendicular to forward
                // but stops the view from being upside down.
                if (up.Z < 0.0)
                {
                    return new
                      ViewOrientation3D(Eye, -up, forward);
                }
                return new ViewOrientation3D(Eye, up, forward);
            }
        }

        private int? _fovVersion;
        /// <summary>
        /// Reading ResolutionGuides forces SetupResolutionGuides, which always assigns _fovVersion:
        /// 1 for the single-distance layout, 2 for the per-zone layout, 0 when neither is found.
        /// </summary>
        public int FOVVersion
        {
            get
            {
                if (_fovVersion == null)
                {
                    // The discard exists only to trigger the ResolutionGuides getter for its side
                    // effect.
                    var _ = ResolutionGuides;
                }
                return _fovVersion ?? 0;
            }
            set
            {
                _fovVersion = value;
            }
        }
        /// <summary>
        /// Returns 0 with no guides; otherwise the Max zone's far distance, or the largest far
        /// distance when no Max zone exists, e.g. Detect 50 and Observe 30 give 50.
        /// </summary>
        public double ResolutionGuideDistanceMax
        {
            get
            {
                if (this.ResolutionGuides.Count == 0)
                    return 0;
                else
                {
                    ResolutionGuide rgm = this.ResolutionGuides.Where(a => a.ZoneType == ResolutionGuideZoneType.Max).FirstOrDefault();
                    return rgm != null ? rgm.FarDistance : _resolutionGuides.Max(a => a.FarDistance);
                }
            }
        }
        /// <summary>
        /// Get-or-create: when no DeadZone guide exists, a visible one with FarDistance 0 is
        /// appended to the shared list, so later enumerations include it.
        /// </summary>
        public ResolutionGuide DeadZone
        {
            get
            {
                ResolutionGuide rgm = this.ResolutionGuides.Where(a => a.ZoneType == ResolutionGuideZoneType.DeadZone).FirstOrDefault();
                if (rgm == null)
                {
                    rgm = new ResolutionGuide() { ZoneType = ResolutionGuideZoneType.DeadZone, Visible = true };
                    this.ResolutionGuides.Add(rgm);
                }
                return rgm;
            }
        }
        public ResolutionGuide BehindWindowZone
        {
            get
            {
                ResolutionGuide rgm = this.ResolutionGuides.Where(a => a.ZoneType == ResolutionGuideZoneType.BehindWindow).FirstOrDefault();
                if (rgm == null)
                {
                    // A new BehindWindow guide starts at DistanceToObject, but the per-zone layout
                    // already adds one at 0, and that existing guide is returned instead.
                    rgm = new ResolutionGuide() { ZoneType = ResolutionGuideZoneType.BehindWindow, Visible = true, FarDistance = DistanceToObject };
                    this.ResolutionGuides.Add(rgm);
                }
                return rgm;
            }
        }
        /// <summary>
        /// The near edge of a zone is the far edge of the previous visible zone in distance order;
        /// for far distances 10, 25 and 40, the 40 guide gets 25.
        /// </summary>
        public double GetResolutionGuideNearDistance(ResolutionGuide rg)
        {
            int i = VisibleResolutionGuidesInOrder.IndexOf(rg);
            // A guide that is hidden, has FarDistance 0 or is absent gives index -1, and the first
            // guide gives 0; both get a near distance of 0.
            if (i <= 0) return 0;
            return VisibleResolutionGuidesInOrder[i - 1]?.FarDistance ?? 0;
        }

        public List<ResolutionGuide> ResolutionGuides
        {
            get
            {
                // Setup runs only while the list is empty and no version has been set; since setup
                // always sets a version, it runs at most once unless a new empty list is assigned
                // before first access.
                if (_resolutionGuides.Count == 0 && _fovVersion == null)
                {
                    SetupResolutionGuides();
                }

                return _resolutionGuides;
            }
            set { _resolutionGuides = value; }
        }

        private void SetupResolutionGuides()
        {
            // The single-distance layout takes priority whenever this parameter is present,
            // producing exactly one Max guide.
            if (PridaDor.Functions.HelperFunctions.CheckForParameter("Max_Distance_to_which_object_can_be_seen",
                    FamilyInstance.ParametersMap))
            {
                _resolutionGuides.Add(new ResolutionGuide
                {
                    FarDistance =
                        FamilyInstance.LookupParameter("Max_Distance_to_which_object_can_be_seen")
                            .AsDouble(),
                    ZoneType = ResolutionGuideZoneType.Max
                });
                _fovVersion = 1;
            }
            else if (PridaDor.Functions.HelperFunctions.CheckForParameter(ParameterNameSetDetectMin, FamilyInstance.ParametersMap))
            {
                // The per-zone layout is selected by a detect-minimum name, but the Detect zone's
                // far edge comes from the detect-maximum names; a missing distance becomes 0.
                var detect = new ResolutionGuide
                {
                    FarDistance = FamilyInstance.LookupParameter(ParameterNameSetDetectMax)?.AsDouble() ?? 0,
                    Visible = ((FamilyInstance.LookupParameter(ParameterNameSetDetectVisible)?.AsInteger() ?? 1) == 1),
                    ZoneType = ResolutionGuideZoneType.Detect
                };
                // Each zone is added only with a positive far distance; a missing visibility
                // parameter defaults to 1, which counts as visible.
                if (detect.FarDistance > 0)
                    _resolutionGuides.Add(detect);
                var observe = new ResolutionGuide
                {
                    FarDistance = FamilyInstance.LookupParameter(ParameterNameSetObserveMax)?.AsDouble() ?? 0,
                    Visible = ((FamilyInstance.LookupParameter(ParameterNameSetObserveVisible)?.AsInteger() ?? 1) == 1),
                    ZoneType = ResolutionGuideZoneType.Observe
                };
                if (observe.FarDistance > 0)
                    _resolutionGuides.Add(observe);
                var recognize = new ResolutionGuide
                {
                    FarDistance = FamilyInstance.LookupParameter(ParameterNameSetRecognizeMax)?.AsDouble() ?? 0,
                    Visible = ((FamilyInstance.LookupParameter(ParameterNameSetRecognizeVisible)?.AsInteger() ?? 1) == 1),
                    ZoneType = ResolutionGuideZoneType.Recognize
                };
                if (recognize.FarDistance > 0)
                    _resolutionGuides.Add(recognize);
                var identify = new ResolutionGuide
                {
                    FarDistance = FamilyInstance.LookupParameter(ParameterNameSetIdentifyMax)?.AsDouble() ?? 0,
                    Visible =
                        ((FamilyInstance.LookupParameter(ParameterNameSetIdentifyVisible)?.AsInteger() ?? 1) == 1),
                    ZoneType = ResolutionGuideZoneType.Identify
                };
                if (identify.FarDistance > 0)
                    _resolutionGuides.Add(identify);
                var custom = new ResolutionGuide
                {
                    FarDistance = FamilyInstance.LookupParameter("Custom_Distance")?.AsDouble() ?? 0,
                    Visible =
                        ((FamilyInstance.LookupParameter(ParameterNameSetUserDefinedVisible)?.AsInteger() ?? 1) == 1),
                    ZoneType = ResolutionGuideZoneType.UserDefined
                };
                if (custom.FarDistance > 0)
                    _resolutionGuides.Add(custom);
                var max = new ResolutionGuide
                {
                    FarDistance = FamilyInstance.LookupParameter("Distance_to_Object")?.AsDouble() ?? 0,
                    ZoneType = ResolutionGuideZoneType.Max
                };
                if (max.FarDistance > 0)
                    _resolutionGuides.Add(max);
                var _behindWindow = new ResolutionGuide
                {
                    FarDistance = 0,
                    ZoneType = ResolutionGuideZoneType.BehindWindow
                };
                // A BehindWindow guide with FarDistance 0 is always added in this layout, so the
                // list is never empty after version 2 setup.
                _resolutionGuides.Add(_behindWindow);
                _ = new ResolutionGuide
                {
                    FarDistance = 0,
                    ZoneType = ResolutionGuideZoneType.DeadZone
                };
                _fovVersion = 2;
            }
            else
            {
                // Neither layout was found, so the single-distance name and every detect-minimum
                // alternative are recorded, leaving the list empty at version 0.
                MissingParameters.Add("Max_Distance_to_which_object_can_be_seen");
                foreach (string item in ParameterNameSetDetectMin)
                {
                    MissingParameters.Add(item);
                }
                _fovVersion = 0;
            }
        }

        /// <summary>
        /// Goes through the ResolutionGuides getter, so it can trigger the initial setup before
        /// closing anything.
        /// </summary>
        public void CloseAllRsolutionGuideRegions(Document doc)
        {
            foreach (var rg in ResolutionGuides)
            {
                rg.CloseCurrentRegion(doc);
            }
        }
        /// <summary>
        /// Rebuilt on every access; guides with FarDistance 0, such as an unsized BehindWindow
        /// zone, are excluded, and GetResolutionGuideNearDistance depends on this order.
        /// </summary>
        public List<ResolutionGuide> VisibleResolutionGuidesInOrder => ResolutionGuides.Where(a => a.Visible && a.FarDistance > 0).OrderBy(a => a.FarDistance).ToList();
        /// <summary>
        /// Also rebuilt on every access; unlike the distance order it keeps zero-distance guides
        /// and sorts by the ZoneType enum value.
        /// </summary>
        public List<ResolutionGuide> VisibleResolutionGuidesInDrawOrder => ResolutionGuides.Where(a => a.Visible).OrderBy(a => a.ZoneType).ToList();

        private double _fovHorisontalAngle;
        public double FOVHorisontalAngle
        {
            get
            {
                // A zero cache means "not loaded", so a stored angle of 0 is looked up again on
                // every read.
                if (_fovHorisontalAngle == 0 && !_paramsNotFound)
                {
                    // The three names are tried in order, and the first one the helper accepts
                    // wins.
                    if (PridaDor.Functions.HelperFunctions.CheckForParameter("Horizontal_Field_of_View", FamilyInstance.ParametersMap))
                    {
                        _fovHorisontalAngle =
                            FamilyInstance.LookupParameter("Horizontal_Field_of_View").AsDouble();
                    }
                    else if (PridaDor.Functions.HelperFunctions.CheckForParameter("Horiz_FOV__d", FamilyInstance.ParametersMap))
                    {
                        _fovHorisontalAngle =
                            FamilyInstance.LookupParameter("Horiz_FOV__d").AsDouble();
                    }
                    else if (PridaDor.Functions.HelperFunctions.CheckForParameter("Horizontal_FoV___d", FamilyInstance.ParametersMap))
                    {
                        _fovHorisontalAngle =
                            FamilyInstance.LookupParameter("Horizontal_FoV___d").AsDouble();
                    }
                    else
                    {
                        MissingParameters.Add("Horizontal_Field_of_View");
                    }
                }
                return _fovHorisontalAngle;
            }
            set { _fovHorisontalAngle = value; }
        }
        private double _fovVerticalAngle;
        public double FOVVerticalAngle
        {
            get
            {
                // Unlike the horizontal angle, a missing vertical parameter is not recorded in
                // MissingParameters and simply leaves 0.
                if (_fovVerticalAngle == 0 && !_paramsNotFound)
                {
                    if (PridaDor.Functions.HelperFunctions.CheckForParameter("Vertical_FoV___d", FamilyInstance.ParametersMap))
                    {
                        _fovVerticalAngle =
                            FamilyInstance.LookupParameter("Vertical_FoV___d").AsDouble();
                    };
                }
                return _fovVerticalAngle;
            }
            set { _fovVerticalAngle = value; }
        }
        /// <summary>
        /// These two maxima are plain storage and are never loaded from parameters here.
        /// </summary>
        public double FOVVerticalAngleMax { get; set; }
        public double FOVHorizontalAngleMax { get; set; }

        private double _fovDistance;
        public double Distance
        {
            get
            {
                // Same zero-as-unloaded rule as the angles: a missing parameter keeps 0 and adds
                // another MissingParameters entry on each read.
                if (_fovDistance == 0 && !_paramsNotFound)
                {
                    if (PridaDor.Functions.HelperFunctions.CheckForParameter("FOV_Distance", FamilyInstance.ParametersMap))
                    {
                        _fovDistance = FamilyInstance.LookupParameter("FOV_Distance").AsDouble();
                    }
                    else
                        MissingParameters.Add("FOV_Distance");
                }
                return _fovDistance;
            }
            set { _fovDistance = value; }
        }

        private int _verticalResolution;
        public int VerticalResolution
        {
            get
            {
                if (_verticalResolution == 0 && !_paramsNotFound)
                {
                    if (PridaDor.Functions.HelperFunctions.CheckForParameter("Vertical_Resolution", FamilyInstance.ParametersMap))
                    {
                        // The resolutions are read as integers, unlike the distance parameters,
                        // which use AsDouble.
                        _verticalResolution = FamilyInstance.LookupParameter("Vertical_Resolution").AsInteger();
                    }
                    else
                        MissingParameters.Add("Vertical_Resolution");
                }
                return _verticalResolution;
            }
            set { _verticalResolution = value; }
        }

        private int _horizontalResolution;
        public int HorizontalResolution
        {
            get
            {
                if (_horizontalResolution == 0 && !_paramsNotFound)
                {
                    if (PridaDor.Functions.HelperFunctions.CheckForParameter("Horizontal_Resolution", FamilyInstance.ParametersMap))
                    {
                        _horizontalResolution = FamilyInstance.LookupParameter("Horizontal_Resolution").AsInteger();
                    }
                    else
                        MissingParameters.Add("Horizontal_Resolution");
                }
                return _horizontalResolution;
            }
            set { _horizontalResolution = value; }
        }
        /// <summary>
        /// Double division, so a zero VerticalResolution gives Infinity, or NaN when both
        /// resolutions are zero; reading it may also record both names as missing.
        /// </summary>
        public double AspectRatio => (double)this.HorizontalResolution /
                                     (double)this.VerticalResolution;

        private double _distanceToObject;
        public double DistanceToObject
        {
            get
            {
                if (_distanceToObject == 0 && !_paramsNotFound)
                {
                    if (PridaDor.Functions.HelperFunctions.CheckForParameter("Distance_to_Object",
                            FamilyInstance.ParametersMap))
                    {
                        // BehindWindowZone also reads this value when it creates a new
                        // BehindWindow guide.
                        _distanceToObject =
                            FamilyInstance.LookupParameter("Distance_to_Object").AsDouble();
                    }
                    else
                        MissingParameters.Add("Distance_to_Object");
                }
                return _distanceToObject;

            }
            set
            {
                _distanceToObject = value;
            }
        }
        private double _width;
        public double Width
        {
            get
            {
                if (_width == 0 && !_paramsNotFound)
                {
                    if (PridaDor.Functions.HelperFunctions.CheckForParameter("Shape_Width", FamilyInstance.ParametersMap))
                    {
                        // Width and Height follow the same lazy zero-as-unloaded pattern with
                        // their own parameter names.
                        _width = FamilyInstance.LookupParameter("Shape_Width").AsDouble();
                    }
                    else
                        MissingParameters.Add("Shape_Width");
                }
                return _width;
            }
            set
            {
                _width = value;
            }
        }
        private double _height;
        public double Height
        {
            get
            {
                if (_height == 0 && !_paramsNotFound)
                {
                    if (PridaDor.Functions.HelperFunctions.CheckForParameter("Shape_Height", FamilyInstance.ParametersMap))
                    {
                        _height = FamilyInstance.LookupParameter("Shape_Height").AsDouble();
                    }
                    else
                        MissingParameters.Add("Shape_Height");
                }
                return _height;
            }
            set
            {
                _height = value;
            }
        }

        private bool? _corridorFormat;
        public bool CorridorFormat
        {
            get
            {
                // A nullable cache lets a stored false load only once, and a missing parameter is
                // recorded a single time before defaulting to false.
                if (_corridorFormat == null)
                {
                    if (PridaDor.Functions.HelperFunctions.CheckForParameter("Corridor_Format", FamilyInstance.ParametersMap))
                    {
                        // Convert.ToBoolean maps any nonzero integer to true and 0 to false.
                        _corridorFormat = Convert.ToBoolean(FamilyInstance.LookupParameter("Corridor_Format").AsInteger());
                    }
                    else
                    {
                        MissingParameters.Add("Corridor_Format");
                        _corridorFormat = false;
                    }
                }
                return _corridorFormat.Value;
            }
            set
            {
                _corridorFormat = value;
            }
        }
        public void GetLocation()
        {
            // Assumes a point-based placement; for any other Location the cast gives null and
            // reading Point throws.
            var location = FamilyInstance.Location as LocationPoint;
            this.X = location.Point.X;
            this.Y = location.Point.Y;
            this.Z = location.Point.Z;
        }
        public bool Inverted()
        {
            bool Inverted = false;

            // XOR: true when exactly one of facing and hand is flipped, so flipping both counts as
            // not inverted.
            if (FamilyInstance.FacingFlipped ^ FamilyInstance.HandFlipped)
            {
                Inverted = true;
            }

            return Inverted;
        }
    }
}
