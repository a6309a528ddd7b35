/*
 * Data object for a camera filter exchanged as JSON through Newtonsoft.Json, one property per JSON
 * key. NullValueHandling.Ignore leaves null properties out when writing and skips null JSON values
 * when reading, so the nullable numbers and flags keep unset apart from zero or false.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class CameraFilter
    {
        #region -  Fields  -

        /// <summary>
        /// Both lists start empty, so they are written as [] rather than omitted unless set to
        /// null.
        /// </summary>
        private List<string> _lightConditions = new List<string>();
        private bool? _corridorFormat;
        private long? _distanceToTarget;
        /// <summary>
        /// Elements are untyped, so Newtonsoft fills them with primitive values or JSON tokens
        /// depending on the input.
        /// </summary>
        private List<object> _cameraTypes = new List<object>();
        private long? _horizontalFov;
        private double? _installationHeight;
        private int? _pixelDensity;
        private double? _targetHeight;
        private bool? _outdoor;
        #endregion
        
        #region -  Properties  -

        /// <summary>
        /// A JSON null here is skipped on reading, so the list keeps its empty default instead of
        /// becoming null.
        /// </summary>
        [JsonProperty("lightConditions", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> LightConditions { get => _lightConditions; set => _lightConditions = value; }

        [JsonProperty("corridorFormat", NullValueHandling = NullValueHandling.Ignore)]
        public bool? CorridorFormat { get => _corridorFormat; set => _corridorFormat = value; }

        [JsonProperty("distanceToTarget", NullValueHandling = NullValueHandling.Ignore)]
        public long? DistanceToTarget { get => _distanceToTarget; set => _distanceToTarget = value; }

        [JsonProperty("cameraTypes", NullValueHandling = NullValueHandling.Ignore)]
        public List<object> CameraTypes { get => _cameraTypes; set => _cameraTypes = value; }

        [JsonProperty("horizontalFov", NullValueHandling = NullValueHandling.Ignore)]
        public long? HorizontalFov { get => _horizontalFov; set => _horizontalFov = value; }

        [JsonProperty("installationHeight", NullValueHandling = NullValueHandling.Ignore)]
        public double? InstallationHeight { get => _installationHeight; set => _installationHeight = value; }

        [JsonProperty("pixelDensity", NullValueHandling = NullValueHandling.Ignore)]
        public int? PixelDensity { get => _pixelDensity; set => _pixelDensity = value; }

        [JsonProperty("targetHeight", NullValueHandling = NullValueHandling.Ignore)]
        public double? TargetHeight { get => _targetHeight; set => _targetHeight = value; }

        [JsonProperty("outdoor", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Outdoor { get => _outdoor; set => _outdoor = value; }

        #endregion

    }
}
