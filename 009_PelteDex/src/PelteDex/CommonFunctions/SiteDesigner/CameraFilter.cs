/*
 * Json.NET model of the filter criteria attached to a camera: light conditions, camera types,
 * corridor format, outdoor use, distance to target, horizontal field of view, installation and
 * target heights, and pixel density. Each value is either nullable or a reference type, and each
 * key is left out of the output when its value is null. The two lists start empty rather than
 * null, so they are written as empty arrays unless someone sets them to null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner;

public class CameraFilter
{

    /// <summary>
    /// Starts as an empty list, so a new filter writes "lightConditions" as []; only assigning null
    /// removes the key.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<string> _lightConditions = [];

    /// <summary>
    /// Tri-state flag: null means unset and is not written, which keeps it distinct from an
    /// explicit false; the outdoor flag below follows the same rule.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool? _corridorFormat;

    /// <summary>
    /// Distance to target and horizontal field of view are held as whole numbers only, unlike the
    /// double heights below.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long? _distanceToTarget;

    /// <summary>
    /// Items are typed as object, so they are not converted to any fixed element type and callers
    /// must check each one before use.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<object> _cameraTypes = [];

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long? _horizontalFov;

    /// <summary>
    /// The installation height and the target height both accept fractional values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double? _installationHeight;

    /// <summary>
    /// Pixel density is a 32-bit int, which is narrower than the long fields above.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int? _pixelDensity;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double? _targetHeight;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool? _outdoor;

    [JsonProperty("lightConditions", NullValueHandling = NullValueHandling.Ignore)]
    public List<string> LightConditions
    {
        get
        {
            return this._lightConditions;
        }
        set
        {
            this._lightConditions = value;
        }
    }

    [JsonProperty("corridorFormat", NullValueHandling = NullValueHandling.Ignore)]
    public bool? CorridorFormat
    {
        get
        {
            return this._corridorFormat;
        }
        set
        {
            this._corridorFormat = value;
        }
    }

    [JsonProperty("distanceToTarget", NullValueHandling = NullValueHandling.Ignore)]
    public long? DistanceToTarget
    {
        get
        {
            return this._distanceToTarget;
        }
        set
        {
            this._distanceToTarget = value;
        }
    }

    [JsonProperty("cameraTypes", NullValueHandling = NullValueHandling.Ignore)]
    public List<object> CameraTypes
    {
        get
        {
            return this._cameraTypes;
        }
        set
        {
            this._cameraTypes = value;
        }
    }

    [JsonProperty("horizontalFov", NullValueHandling = NullValueHandling.Ignore)]
    public long? HorizontalFov
    {
        get
        {
            return this._horizontalFov;
        }
        set
        {
            this._horizontalFov = value;
        }
    }

    [JsonProperty("installationHeight", NullValueHandling = NullValueHandling.Ignore)]
    public double? InstallationHeight
    {
        get
        {
            return this._installationHeight;
        }
        set
        {
            this._installationHeight = value;
        }
    }

    [JsonProperty("pixelDensity", NullValueHandling = NullValueHandling.Ignore)]
    public int? PixelDensity
    {
        get
        {
            return this._pixelDensity;
        }
        set
        {
            this._pixelDensity = value;
        }
    }

    [JsonProperty("targetHeight", NullValueHandling = NullValueHandling.Ignore)]
    public double? TargetHeight
    {
        get
        {
            return this._targetHeight;
        }
        set
        {
            this._targetHeight = value;
        }
    }

    [JsonProperty("outdoor", NullValueHandling = NullValueHandling.Ignore)]
    public bool? Outdoor
    {
        get
        {
            return this._outdoor;
        }
        set
        {
            this._outdoor = value;
        }
    }
}
