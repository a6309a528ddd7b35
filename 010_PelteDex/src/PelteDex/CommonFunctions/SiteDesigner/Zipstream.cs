/*
 * Groups four Zipstream settings, three integers and one string mode, under camel-case JSON keys.
 * Each is nullable and left out of serialized output while null.
 */
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Zipstream
    {
        [JsonProperty("gopDefault", NullValueHandling = NullValueHandling.Ignore)]
        public long? GopDefault { get; set; }

        [JsonProperty("gopMax", NullValueHandling = NullValueHandling.Ignore)]
        public long? GopMax { get; set; }

        [JsonProperty("gopMode", NullValueHandling = NullValueHandling.Ignore)]
        public string GopMode { get; set; }

        [JsonProperty("zipStrength", NullValueHandling = NullValueHandling.Ignore)]
        public long? ZipStrength { get; set; }
    }

}
