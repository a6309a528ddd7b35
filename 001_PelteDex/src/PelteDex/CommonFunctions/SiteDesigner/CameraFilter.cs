/*
 * JSON model for camera filter criteria. Every scalar is nullable, so unset values are dropped
 * from serialized output. The lists start empty rather than null, so they are always written, even
 * with no items.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class CameraFilter
    {
        /// <summary>
        /// Null handling only affects nulls, so an empty list is still written as [].
        /// </summary>
        [JsonProperty("lightConditions", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> LightConditions {get;set;} = new List<string>();
        
        [JsonProperty("corridorFormat", NullValueHandling = NullValueHandling.Ignore)]
        public bool? CorridorFormat {get;set;}
        
        [JsonProperty("distanceToTarget", NullValueHandling = NullValueHandling.Ignore)]
        public long? DistanceToTarget {get;set;}
        
        /// <summary>
        /// Elements are typed as object, so Json.NET gives strings and numbers as primitives and
        /// nested objects as JSON tokens.
        /// </summary>
        [JsonProperty("cameraTypes", NullValueHandling = NullValueHandling.Ignore)]
        public List<object> CameraTypes {get;set;} = new List<object>();
        
        [JsonProperty("horizontalFov", NullValueHandling = NullValueHandling.Ignore)]
        public long? HorizontalFov {get;set;}
        
        /// <summary>
        /// Heights are double, but distance and field of view are long and pixel density is int.
        /// </summary>
        [JsonProperty("installationHeight", NullValueHandling = NullValueHandling.Ignore)]
        public double? InstallationHeight {get;set;}
        
        [JsonProperty("pixelDensity", NullValueHandling = NullValueHandling.Ignore)]
        public int? PixelDensity {get;set;}
        
        [JsonProperty("targetHeight", NullValueHandling = NullValueHandling.Ignore)]
        public double? TargetHeight {get;set;}

        [JsonProperty("outdoor", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Outdoor {get;set;}
    }
}
