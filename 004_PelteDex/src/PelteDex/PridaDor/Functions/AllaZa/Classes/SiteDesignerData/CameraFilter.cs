/*
 * Groups the optional selection criteria for a camera as nullable JSON fields; unset numbers and
 * flags are dropped on serialization, while the two lists start empty and are written as empty
 * arrays.
 */
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;
public class CameraFilter
{
    public CameraFilter()
    {
    }

    /// <summary>
    /// Starts empty rather than null, so callers can add without a check; a JSON null leaves this
    /// empty list in place.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("lightConditions", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public List<string> LightConditions { get; set; } = new List<string>();

    [Newtonsoft.Json.JsonProperty("corridorFormat", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public bool? CorridorFormat { get; set; }

    [Newtonsoft.Json.JsonProperty("distanceToTarget", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public long? DistanceToTarget { get; set; }

    /// <summary>
    /// Holds untyped elements, so the JSON content is not checked against any type here.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("cameraTypes", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public List<object> CameraTypes { get; set; } = new List<object>();

    [Newtonsoft.Json.JsonProperty("horizontalFov", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public long? HorizontalFov { get; set; }

    /// <summary>
    /// Fractional, unlike the whole-number distance and field of view fields.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("installationHeight", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public double? InstallationHeight { get; set; }

    [Newtonsoft.Json.JsonProperty("pixelDensity", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public int? PixelDensity { get; set; }

    [Newtonsoft.Json.JsonProperty("targetHeight", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public double? TargetHeight { get; set; }

    [Newtonsoft.Json.JsonProperty("outdoor", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public bool? Outdoor { get; set; }
}
