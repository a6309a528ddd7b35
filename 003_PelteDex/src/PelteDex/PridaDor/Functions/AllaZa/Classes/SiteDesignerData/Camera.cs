/*
 * Models a camera entry for JSON exchange as a filter of placement and image criteria, an optional
 * profile name and an optional profile override. CameraFilter nests inside Camera under the filter
 * key. Nullable scalars let each criterion be absent, and null values are skipped both when
 * writing and when reading.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class Camera
    {
        /// <summary>
        /// Because null values are also skipped on reading, a deserialized Camera keeps this
        /// default instance when filter is missing or null.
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
        /// Starts empty rather than null, so it is written as an empty array instead of being
        /// omitted.
        /// </summary>
        [JsonProperty("lightConditions", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> LightConditions { get; set; } = [];

        [JsonProperty("corridorFormat", NullValueHandling = NullValueHandling.Ignore)]
        public bool? CorridorFormat { get; set; }

        [JsonProperty("distanceToTarget", NullValueHandling = NullValueHandling.Ignore)]
        public long? DistanceToTarget { get; set; }

        /// <summary>
        /// The elements are untyped, so any JSON value passes through without conversion.
        /// </summary>
        [JsonProperty("cameraTypes", NullValueHandling = NullValueHandling.Ignore)]
        public List<object> CameraTypes { get; set; } = [];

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
