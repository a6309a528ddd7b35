/*
 * JSON model of camera selection criteria. Each scalar is nullable and left out when null, while
 * the two lists start empty and so are written as empty arrays.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class CameraFilter
    {
        /// <summary>
        /// A JSON null here is skipped on reading, which keeps the empty default list.
        /// </summary>
        [JsonProperty("lightConditions", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> LightConditions { get; set; } = new List<string>();

        [JsonProperty("corridorFormat", NullValueHandling = NullValueHandling.Ignore)]
        public bool? CorridorFormat { get; set; }

        [JsonProperty("distanceToTarget", NullValueHandling = NullValueHandling.Ignore)]
        public long? DistanceToTarget { get; set; }

        /// <summary>
        /// The elements are untyped: JSON objects read back as Json.NET token objects, while
        /// numbers and strings read back as plain values.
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
