/*
 * Json.NET data classes mapping camelCase JSON spec objects, where every property set to null is
 * left out of the written JSON.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Accessory
    {
        [JsonProperty("category", NullValueHandling = NullValueHandling.Ignore)]
        public string Category { get; set; }
    }

    public class Audio
    {
        /// <summary>
        /// Nullable, so each flag has three states (true, false, or unset), and an unset flag is
        /// dropped from the output.
        /// </summary>
        [JsonProperty("liveViewEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? LiveViewEnabled { get; set; }

        [JsonProperty("recordingEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool? RecordingEnabled { get; set; }
    }

    public class Camera
    {
        /// <summary>
        /// Starts as an empty filter, and a JSON null is skipped on reading, so Filter stays
        /// non-null unless code assigns null.
        /// </summary>
        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public CameraFilter Filter { get; set; } = new CameraFilter();

        [JsonProperty("associatedProfile", NullValueHandling = NullValueHandling.Ignore)]
        public string AssociatedProfile { get; set; }

        [JsonProperty("profileOverride", NullValueHandling = NullValueHandling.Ignore)]
        public ProfileOverride ProfileOverride { get; set; }
    }

    public class CameraFilter
    {
        /// <summary>
        /// Initialized empty, so an empty list is written as [] rather than omitted; only an
        /// assigned null is dropped.
        /// </summary>
        [JsonProperty("lightConditions", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> LightConditions { get; set; } = new List<string>();

        [JsonProperty("corridorFormat", NullValueHandling = NullValueHandling.Ignore)]
        public bool? CorridorFormat { get; set; }

        [JsonProperty("distanceToTarget", NullValueHandling = NullValueHandling.Ignore)]
        public long? DistanceToTarget { get; set; }

        /// <summary>
        /// Elements are typed as object, so each item keeps the form Json.NET reads it as, such as
        /// long, string or JObject.
        /// </summary>
        [JsonProperty("cameraTypes", NullValueHandling = NullValueHandling.Ignore)]
        public List<object> CameraTypes { get; set; } = new List<object>();

        [JsonProperty("horizontalFov", NullValueHandling = NullValueHandling.Ignore)]
        public long? HorizontalFov { get; set; }

        [JsonProperty("installationHeight", NullValueHandling = NullValueHandling.Ignore)]
        public double? InstallationHeight { get; set; }

        [JsonProperty("pixelDensity", NullValueHandling = NullValueHandling.Ignore)]
        public int? PixelDensity { get; set; }

        [JsonProperty("targetHeight", NullValueHandling = NullValueHandling.Ignore)]
        public double? TargetHeight { get; set; }

        [JsonProperty("outdoor", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Outdoor { get; set; }
    }
}
