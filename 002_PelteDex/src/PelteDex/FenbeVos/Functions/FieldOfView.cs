/*
 * Wraps a Revit family instance that models a camera's field of view. The constructor takes the
 * instance's location, transform and an identifier string. Tilt, viewing angles, resolutions and
 * distances are read from family parameters the first time they are needed and cached in fields,
 * and the name of any parameter that is absent is added to MissingParameters. The first read of
 * ResolutionGuides builds the zone list from one of two parameter layouts and sets FOVVersion to
 * match. ViewOrientation3D combines Eye with Up and Forward, which come from Tilt and the instance
 * transform.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;

using PelteDex.CalviRix.Class.Extensions;
using PelteDex.Classes.RevitExtensions;

using Parameter = Autodesk.Revit.DB.Parameter;


namespace PelteDex.FenbeVos.Functions;
public class FieldOfView : IDisposable
{
    public FieldOfView(Document document, ElementId elementId, FenbeVo owner)
    {
        // The as cast gives null when the element is not a FamilyInstance, and GetLocation and
        // GetTransform below then dereference it. The id must therefore name a family instance
        // that has a point location.
        FamilyInstance = document.GetElement(elementId) as FamilyInstance;
        Owner = owner;
        // Must run after FamilyInstance is assigned, because it reads that instance's Location to
        // fill X, Y and Z.
        GetLocation();
        Transform = FamilyInstance.GetTransform();
        // When the lookup returns null, IDFOV keeps its initial empty string.
        Parameter iDFOV = FamilyInstanceExtension.GetIDFOVParameter(FamilyInstance);
        if (iDFOV != null)
        {
            IDFOV = iDFOV.AsString();
        }
    }

    /// <summary>
    /// Reflects only the parameters read so far, because getters add entries lazily. Right after
    /// construction it is true, and it turns false once any getter finds an absent parameter.
    /// </summary>
    public bool ParametersValidated => MissingParameters.Count == 0;


    #region Parameters

    /// <summary>
    /// Each array holds two alternative parameter names for one zone distance and is passed whole
    /// to CheckForParameter and LookupParameter. End 1 is the dead zone, End 2 behind window, End 3
    /// observe, End 5 identify and End 4 recognize.
    /// </summary>
    private readonly string[] _deadZoneParameter = ["End 1 Value", "End 1: End Distance"];
    private readonly string[] _behindWindowZoneParameter = ["End 2 Value", "End 2: End Distance"];
    private readonly string[] _observeZoneParameter = ["End 3 Value", "End 3: End Distance"];
    private readonly string[] _identifyZoneParameter = ["End 5 Value", "End 5: End Distance"];
    private readonly string[] _recognizeZoneParameter = ["End 4 Value", "End 4: End Distance"];
    /// <summary>
    /// These are on/off flags read with AsInteger, where 1 makes the zone visible.
    /// </summary>
    private readonly string[] _behindWindowZoneParameter_On = ["End 2: Visible", "End 2: MCR - A"];
    private readonly string[] _observeZoneParameter_On = ["End 3: Visible", "End 3: OnOff"];
    private readonly string[] _identifyZoneParameter_On = ["End 5: Visible", "End 5: OnOff"];
    private readonly string[] _recognizeZoneParameter_On = ["End 4: Visible", "End 4: OnOff"];
    private readonly string[] _detectZoneParameter_On = ["Viewfinder?", "End 6: OnOff"];
    #endregion

    #region Private members
    private FenbeVo _owner;
    private Transform _transform;
    private FamilyInstance _fov;
    /// <summary>
    /// Entries accumulate and are never removed. A getter that keeps finding its parameter absent
    /// adds the same name again on every call while its cached value stays 0.
    /// </summary>
    public List<string> MissingParameters = new List<string>();
    private double _distance;
    private int _horizontalResolution;
    private int _verticalResolution;
    private double _fovHorizontalAngle;
    private double _fovVerticalAngle;
    /// <summary>
    /// Every lazy getter tests this flag; while it is true they return the cached field without
    /// reading parameters. It starts false.
    /// </summary>
    private bool _isFirstPassForRes = false;
    private double _fovVerticalAngleMax;
    private double _fovHorizontalAngleMax;
    private List<ResolutionGuide> _resolutionGuides = new List<ResolutionGuide>();
    /// <summary>
    /// Null means the guides have not been loaded yet; 0 means they were loaded and neither layout
    /// was found.
    /// </summary>
    private int? _FOVVersion;
    private double _distanceToObject;
    private double _width;
    private double _height;
    /// <summary>
    /// Nullable so that a cached false can be told apart from never read. The double fields use 0
    /// as the unread marker, so a parameter whose real value is 0 is looked up again on every
    /// access.
    /// </summary>
    private bool? _corridorFormat;
    private double? _tilt;
    private double _x;
    private double _y;
    private double _z;
    private string _iDFOV = string.Empty;
    private View3D _currentView3D;
    private string _viewName = string.Empty;
    #endregion



    #region Properties
    public FenbeVo Owner
    {
        get
        {
            return _owner;
        }
        set
        {
            _owner = value;
        }
    }
    public Transform Transform
    {
        get
        {
            return _transform;
        }
        set
        {
            _transform = value;
        }
    }
    public FamilyInstance FamilyInstance
    {
        get
        {
            return _fov;
        }
        set
        {
            _fov = value;
        }
    }

    public double Tilt
    {
        get
        {
            if (_tilt == null)
            {
                // Read once, then cached in _tilt. A missing parameter is recorded with a full
                // message, not a bare name, and Tilt becomes 0.
                if (HelperFunctions.CheckForParameter("Tilt - vertical", FamilyInstance.ParametersMap))
                {
                    _tilt = FamilyInstance.ParametersMap.Contains("Tilt - vertical") ? FamilyInstance.LookupParameter("Tilt - vertical").AsDouble() : (double?)0.0;
                }
                else
                {
                    MissingParameters.Add($"Missing required parameter '{"Tilt - vertical"}'");
                    _tilt = 0;
                }
            }
            return (double)_tilt;
        }
        set
        {
            _tilt = value;
        }
    }


    public double X
    {
        get
        {
            return _x;
        }
        set
        {
            _x = value;
        }
    }
    public double Y
    {
        get
        {
            return _y;
        }
        set
        {
            _y = value;
        }
    }
    public double Z
    {
        get
        {
            return _z;
        }
        set
        {
            _z = value;
        }
    }

    public XYZ Eye
    {
        get
        {
            // A new point is built on each access from the coordinates GetLocation stored.
            XYZ eye = new XYZ(X, Y, Z);
            return eye;
        }
    }

    /// <summary>
    /// The local vectors lie in the instance's YZ plane, are rotated by -Tilt and are mapped to
    /// world space by Transform. With Tilt 0, Forward is local Z and Up is local Y. With Tilt π/6,
    /// Forward is local (0, -0.5, 0.866) and Up is local (0, 0.866, 0.5), which stay perpendicular.
    /// </summary>
    public XYZ Forward => Transform.OfVector(new XYZ(0, Math.Sin(-Tilt), Math.Cos(-Tilt)));
    public XYZ Up => Transform.OfVector(new XYZ(0, Math.Cos(-Tilt), -Math.Sin(-Tilt)));

    public string IDFOV
    {
        get
        {
            return _iDFOV;
        }
        set
        {
            _iDFOV = value;
        }
    }

    public string ViewName
    {
        get
        {
            return _viewName;
        }
        set
        {
            _viewName = value;
        }
    }

    public bool isDORI
    {
        get
        {
            // Checks the owner's family instance, not this FOV's own instance. It is true if any
            // one of the five named parameters exists, and false when Owner or its instance is
            // null.
            return Owner?.FamilyInstance?.LookupParameter("Observe") != null ||
                   Owner?.FamilyInstance?.LookupParameter("Identify") != null ||
                   Owner?.FamilyInstance?.LookupParameter("Recognize") != null ||
                   Owner?.FamilyInstance?.LookupParameter("Detect") != null ||
                   Owner?.FamilyInstance?.LookupParameter("Identification") != null;
        }
    }

    /// <summary>
    /// The 3D view associated with this camera. When creating resolution guide lines, this 3D view is used as the basis for the view. If we can associate a 3D view with the camera, we can automate resolution guide generation. 
    /// </summary>
    public View3D CurrentView3D { get => _currentView3D; set => _currentView3D = value; }

    public ViewOrientation3D ViewOrientation3D
    {
        get
        {
            // On a mirrored instance Tilt is negated so that Forward and Up rotate the other way.
            // The second negation below writes the original value back through the setter. Reading
            // Tilt here also triggers its lazy load.
            if (FamilyInstance.Mirrored)
            {
                Tilt = -Tilt;
            }

            ViewOrientation3D voR3D;
            // Up is flipped when it points downward, so the view's up direction always has a
            // non-negative Z. The arguments follow the ViewOrientation3D order of eye, up and
            // forward.
            if (Up.Z < 0)
            {
                voR3D = new ViewOrientation3D(Eye, -Up, Forward);
            }
            else
            {
                voR3D = new ViewOrientation3D(Eye, Up, Forward);
            }

            if (FamilyInstance.Mirrored)
            {
                Tilt = -Tilt;
            }

            return voR3D;
        }
    }
    #endregion

    /// <summary>
    /// FOV version indicates the format used to hold the Resolution Guide zone information:
    /// 0 = The parameters were missing 
    /// 1 = Version 1 from ~2018 with "End 99 distance, value" parameter
    /// 2 = Version 2 from ~2019 with "End 1 ..." to "End 6 ..." parameters
    /// </summary>
    public int FOVVersion
    {
        get
        {
            if (_FOVVersion == null)
            {
                // Reading ResolutionGuides runs FillResolutionGuidesFromParameters, which sets
                // _FOVVersion. If a non-empty list was assigned through the setter, no fill
                // happens and this returns 0.
                _ = ResolutionGuides;
            }
            return _FOVVersion.GetValueOrDefault();
        }
        set
        {
            _FOVVersion = value;
        }
    }

    /// <summary>
    /// Returns the maximum distance from the camera of the resolution guides (so the guides can be queried from the document for modification)
    /// </summary>
    public double ResolutionGuideDistanceMax
    {
        get
        {
            if (ResolutionGuides.Count == 0)
                return 0.0;
            // A Max zone's far distance takes priority. Without one, the largest FarDistance of
            // all guides is used; for example, guides at 10, 25 and 40 with no Max give 40.
            var maxRes = ResolutionGuides.Where(a => a.ZoneType == ResolutionGuideZoneType.Max).FirstOrDefault();
            return maxRes == null ? _resolutionGuides.Max(a => a.FarDistance) : maxRes.FarDistance;
        }
    }

    public ResolutionGuide DeadZone
    {
        get
        {
            // A dead zone missing from the list is created and appended. From then on it is part
            // of ResolutionGuides and shows up in the visible lists.
            var zone = ResolutionGuides.Where(a => a.ZoneType == ResolutionGuideZoneType.DeadZone).FirstOrDefault();
            if (zone == null)
            {
                zone = new ResolutionGuide()
                {
                    ZoneType = ResolutionGuideZoneType.DeadZone,
                    Visible = true
                };
                ResolutionGuides.Add(zone);
            }
            return zone;
        }
    }

    public ResolutionGuide BehindWindowZone
    {
        get
        {
            var zone = ResolutionGuides.Where(a => a.ZoneType == ResolutionGuideZoneType.BehindWindow).FirstOrDefault();
            if (zone == null)
            {
                // The new zone's far distance comes from DistanceToObject, the "End 99 distance,
                // value" parameter. The version 2 layout already adds a BehindWindow zone, so this
                // branch only creates one after a version 0 or version 1 load.
                zone = new ResolutionGuide()
                {
                    ZoneType = ResolutionGuideZoneType.BehindWindow,
                    Visible = true,
                    FarDistance = DistanceToObject
                };
                ResolutionGuides.Add(zone);
            }
            return zone;
        }
    }

    //will return the distance to the closest visible resolution guide
    public double GetResolutionGuideNearDistance(ResolutionGuide rg)
    {
        // The list holds only visible guides with a positive distance, sorted by FarDistance.
        var resOrder = VisibleResolutionGuidesInOrder;
        var ix = resOrder.IndexOf(rg);

        // The near distance is the far distance of the guide just before rg. For visible far
        // distances 5, 12 and 30, the guide at 30 gives 12 and the guide at 5 gives 0. A guide not
        // in the list has IndexOf -1 and also gives 0.
        return ix > 0 ? resOrder[ix - 1]?.FarDistance ?? 0 : 0;
    }

    public List<ResolutionGuide> ResolutionGuides
    {
        get
        {
            // The list is loaded only while it is empty and the version is unknown. A load that
            // finds nothing still sets FOVVersion to 0, which stops later attempts. Assigning an
            // empty list before any load makes the next read load from parameters.
            if (_resolutionGuides.Count == 0 && _FOVVersion == null)
                FillResolutionGuidesFromParameters();

            return _resolutionGuides;
        }
        set
        {
            _resolutionGuides = value;
        }
    }
    private void FillResolutionGuidesFromParameters()
    {
        // The single "End 99" parameter is tested first, so an instance that has it is treated as
        // version 1 with one Max zone even if End 1 names exist. The End 1 names only select the
        // version 2 layout; no DeadZone guide is built from them here.
        if (HelperFunctions.CheckForParameter("End 99 distance, value", FamilyInstance.ParametersMap))
        {
            var res = new ResolutionGuide
            {
                FarDistance = FamilyInstance.LookupParameter("End 99 distance, value").AsDouble(),
                ZoneType = ResolutionGuideZoneType.Max
            };
            _resolutionGuides.Add(res);
            FOVVersion = 1;
        }
        else
        if (HelperFunctions.CheckForParameter(_deadZoneParameter, FamilyInstance.ParametersMap))
        {
            //Behind window (versions after 2013/12)
            var behindWindow = new ResolutionGuide
            {
                FarDistance = FamilyInstance.LookupParameter(_behindWindowZoneParameter)?.AsDouble() ?? 0,
                Visible = (FamilyInstance.LookupParameter(_behindWindowZoneParameter_On)?.AsInteger() ?? 1) == 1,
                ZoneType = ResolutionGuideZoneType.Detect,
            };
            // A zone whose distance is zero or whose parameter is absent is left out of the list
            // entirely. The same rule applies to the zones below.
            if (behindWindow.FarDistance > 0)
                _resolutionGuides.Add(behindWindow);

            //observe
            var observeWindow = new ResolutionGuide
            {
                FarDistance = FamilyInstance.LookupParameter(_observeZoneParameter)?.AsDouble() ?? 0,
                Visible = (FamilyInstance.LookupParameter(_observeZoneParameter_On)?.AsInteger() ?? 1) == 1,
                ZoneType = ResolutionGuideZoneType.Observe,
            };
            if (observeWindow.FarDistance > 0)
                _resolutionGuides.Add(observeWindow);

            //recognize 
            var recognizeWindow = new ResolutionGuide
            {
                FarDistance = FamilyInstance.LookupParameter(_recognizeZoneParameter)?.AsDouble() ?? 0,
                Visible = (FamilyInstance.LookupParameter(_recognizeZoneParameter_On)?.AsInteger() ?? 1) == 1,
                ZoneType = ResolutionGuideZoneType.Recognize
            };
            if (recognizeWindow.FarDistance > 0)
                _resolutionGuides.Add(recognizeWindow);

            //identify
            var identifyWindow = new ResolutionGuide
            {
                FarDistance = FamilyInstance.LookupParameter(_identifyZoneParameter)?.AsDouble() ?? 0,
                Visible = (FamilyInstance.LookupParameter(_identifyZoneParameter_On)?.AsInteger() ?? 1) == 1,
                ZoneType = ResolutionGuideZoneType.Identify
            };
            if (identifyWindow.FarDistance > 0)
                _resolutionGuides.Add(identifyWindow);

            //detect
            var detect = new ResolutionGuide
            {
                FarDistance = FamilyInstance.LookupParameter("End 6: End Distance")?.AsDouble() ?? 0,
                Visible = (FamilyInstance.LookupParameter(_detectZoneParameter_On)?.AsInteger() ?? 1) == 1,
                ZoneType = ResolutionGuideZoneType.UserDefined
            };
            if (detect.FarDistance > 0)
                _resolutionGuides.Add(detect);

            //max range
            var maxRange = new ResolutionGuide
            {
                FarDistance = FamilyInstance.LookupParameter("End 99 distance, value")?.AsDouble() ?? 0,
                ZoneType = ResolutionGuideZoneType.Max
            };
            if (maxRange.FarDistance > 0)
                _resolutionGuides.Add(maxRange);

            var behindWindow2 = new ResolutionGuide
            {
                FarDistance = 0,
                ZoneType = ResolutionGuideZoneType.BehindWindow
            };
            // A BehindWindow zone with distance 0 is always added here, so the BehindWindowZone
            // property finds it instead of creating one. VisibleResolutionGuidesInOrder drops it
            // because its distance is 0.
            _resolutionGuides.Add(behindWindow2);//add Behind Window zone to FOV

            FOVVersion = 2;
        }
        else
        {
            // Both layouts failed, so the version 1 name and both version 2 dead-zone names are
            // reported.
            MissingParameters.Add("End 99 distance, value");
            foreach (var param in _deadZoneParameter)
                MissingParameters.Add(param);
            FOVVersion = 0;
        }
    }

    public List<ResolutionGuide> VisibleResolutionGuidesInOrder
    {
        get
        {
            return ResolutionGuides.Where(a => a.Visible).Where(a => a.FarDistance > 0).OrderBy(a => a.FarDistance).ToList();
        }
    }

    public List<ResolutionGuide> VisibleResolutionGuidesInDrawOrder
    {
        get
        {
            // Unlike the ordered list above, zero-distance zones are kept, and they are sorted by
            // the numeric ZoneType value instead of by distance.
            return ResolutionGuides.Where(a => a.Visible).OrderBy(a => a.ZoneType).ToList();
        }
    }

    public double FOVHorisontalAngle
    {
        get
        {
            // Three names are tried in order: current, designed, then plain. Only the "current"
            // name is reported when none exists. A value of 0 counts as unread, so it is looked up
            // again on each call.
            if (_fovHorizontalAngle == 0 && !_isFirstPassForRes)
            {
                if (HelperFunctions.CheckForParameter("Horizontal viewing angle, current", FamilyInstance.ParametersMap))
                {
                    _fovHorizontalAngle = FamilyInstance.LookupParameter("Horizontal viewing angle, current").AsDouble();
                }
                else if (HelperFunctions.CheckForParameter("Horizontal viewing angle, designed", FamilyInstance.ParametersMap))
                {
                    _fovHorizontalAngle = FamilyInstance.LookupParameter("Horizontal viewing angle, designed").AsDouble();
                }
                else if (HelperFunctions.CheckForParameter("Horizontal viewing angle", FamilyInstance.ParametersMap))
                {
                    _fovHorizontalAngle = FamilyInstance.LookupParameter("Horizontal viewing angle").AsDouble();
                }
                else
                {
                    MissingParameters.Add("Horizontal viewing angle, current");
                }
            }
            return _fovHorizontalAngle;
        }
        set
        {
            _fovHorizontalAngle = value;
        }
    }
    public double FOVVerticalAngle
    {
        get
        {
            if (_fovVerticalAngle == 0 && !_isFirstPassForRes)
            {
                // An absent vertical angle is not recorded in MissingParameters; the value simply
                // stays 0.
                if (HelperFunctions.CheckForParameter("Vertical viewing angle", FamilyInstance.ParametersMap))
                {
                    _fovVerticalAngle = FamilyInstance.LookupParameter("Vertical viewing angle").AsDouble();
                }
            }
            return _fovVerticalAngle;
        }
        set
        {
            _fovVerticalAngle = value;
        }
    }

    public double FOVVerticalAngleMax
    {
        get
        {
            return _fovVerticalAngleMax;
        }
        set
        {
            _fovVerticalAngleMax = value;
        }
    }

    public double FOVHorizontalAngleMax
    {
        get
        {
            return _fovHorizontalAngleMax;
        }
        set
        {
            _fovHorizontalAngleMax = value;
        }
    }
    public double Distance
    {
        get
        {
            // Same lazy pattern: read on first access while 0, otherwise recorded as missing.
            if (_distance == 0 && !_isFirstPassForRes)
            {
                if (HelperFunctions.CheckForParameter("Distance", FamilyInstance.ParametersMap))
                {
                    _distance = FamilyInstance.LookupParameter("Distance").AsDouble();
                }
                else
                {
                    MissingParameters.Add("Distance");
                }
            }
            return _distance;
        }
        set
        {
            _distance = value;
        }
    }

    public int VerticalResolution
    {
        get
        {
            if (_verticalResolution == 0 && !_isFirstPassForRes)
            {
                if (HelperFunctions.CheckForParameter("Selected vertical resolution", FamilyInstance.ParametersMap))
                {
                    _verticalResolution = FamilyInstance.LookupParameter("Selected vertical resolution").AsInteger();
                }
                else
                {
                    MissingParameters.Add("Selected vertical resolution");
                }
            }
            return _verticalResolution;
        }
        set
        {
            _verticalResolution = value;
        }
    }
    public int HorizontalResolution
    {
        get
        {
            if (_horizontalResolution == 0 && !_isFirstPassForRes)
            {
                if (HelperFunctions.CheckForParameter("Selected horizontal resolution", FamilyInstance.ParametersMap))
                {
                    _horizontalResolution = FamilyInstance.LookupParameter("Selected horizontal resolution").AsInteger();
                }
                else
                {
                    MissingParameters.Add("Selected horizontal resolution");
                }
            }
            return _horizontalResolution;
        }
        set
        {
            _horizontalResolution = value;
        }
    }

    public double AspectRatio
    {
        get
        {
            // Both resolutions are converted to double before dividing, so 1920 by 1080 gives
            // about 1.778. A vertical resolution of 0 yields Infinity, or NaN when both are 0,
            // rather than an exception.
            double aspectRatio = (double)HorizontalResolution / (double)VerticalResolution;
            return aspectRatio;
        }
    }

    public double DistanceToObject
    {
        get
        {
            if (_distanceToObject == 0 && !_isFirstPassForRes)
            {
                // Reads the same "End 99 distance, value" parameter that provides the Max zone
                // distance.
                if (HelperFunctions.CheckForParameter("End 99 distance, value", FamilyInstance.ParametersMap))
                {
                    _distanceToObject = FamilyInstance.LookupParameter("End 99 distance, value").AsDouble();
                }
                else
                {
                    MissingParameters.Add("End 99 distance, value");
                }
            }
            return _distanceToObject;
        }
        set
        {
            _distanceToObject = value;
        }
    }

    public double Width
    {
        get
        {
            if (_width == 0 && !_isFirstPassForRes)
            {
                if (HelperFunctions.CheckForParameter("Width, maximum", FamilyInstance.ParametersMap))
                {
                    _width = FamilyInstance.LookupParameter("Width, maximum").AsDouble();
                }
                else
                {
                    MissingParameters.Add("Width, maximum");
                }
            }
            return _width;
        }
        set
        {
            _width = value;
        }
    }

    public double Height
    {
        get
        {
            if (_height == 0 && !_isFirstPassForRes)
            {
                if (HelperFunctions.CheckForParameter("Height, maximum", FamilyInstance.ParametersMap))
                {
                    _height = FamilyInstance.LookupParameter("Height, maximum").AsDouble();
                }
                else
                {
                    MissingParameters.Add("Height, maximum");
                }
            }
            return _height;
        }
        set
        {
            _height = value;
        }
    }

    public bool CorridorFormat
    {
        get
        {
            if (_corridorFormat == null)
            {
                if (HelperFunctions.CheckForParameter("Selected Orientation - Corridor Format", FamilyInstance.ParametersMap))
                {
                    // The integer parameter is converted to bool, so any non-zero value means
                    // corridor format. A missing parameter is cached as false.
                    _corridorFormat = Convert.ToBoolean(FamilyInstance.LookupParameter("Selected Orientation - Corridor Format").AsInteger());
                }
                else
                {
                    MissingParameters.Add("Selected Orientation - Corridor Format");
                    _corridorFormat = false;
                }
            }
            return (bool)_corridorFormat;
        }
        set
        {
            _corridorFormat = value;
        }
    }

    public void GetLocation()
    {
        // Requires a point-based instance; for any other location the cast gives null and the next
        // line throws.
        LocationPoint position = FamilyInstance.Location as LocationPoint;
        X = position.Point.X;
        Y = position.Point.Y;
        Z = position.Point.Z;
    }

    public bool Inverted()
    {
        bool flag = false;
        // True when exactly one of facing and hand is flipped; two flips cancel each other out.
        if (FamilyInstance.FacingFlipped ^ FamilyInstance.HandFlipped)
        {
            flag = true;
        }
        return flag;
    }
    public void CloseAllRsolutionGuideRegions(Document doc)
    {
        // Enumerating ResolutionGuides may first load the guides from parameters.
        foreach (var res in ResolutionGuides)
        {
            res.CloseCurrentRegion(doc);
        }
    }

    public void Dispose()
    {
        if (FamilyInstance != null)
        {
            // The property is set to null afterwards, so a second Dispose does nothing. Members
            // that read FamilyInstance after disposal will fail.
            FamilyInstance.Dispose();
            FamilyInstance = null;
        }
    }
}
