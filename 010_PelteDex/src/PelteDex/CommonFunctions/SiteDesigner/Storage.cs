/*
 * Holds a storage setting, a nullable retention time that is omitted from JSON when unset.
 */
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Storage
    {
        [JsonProperty("retentionTime", NullValueHandling = NullValueHandling.Ignore)]
        public long? RetentionTime { get; set; }
    }
}
