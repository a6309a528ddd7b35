/*
 * Extension method that turns SiteDesignerSettings into indented JSON.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public static class Serialize
    {
        public static string ToJson(this SiteDesignerSettings self)
        {
            // DefaultValueHandling.Ignore omits nulls, zeros and false, so dhcp=false is dropped
            // from the output.
            return JsonConvert.SerializeObject(self, Formatting.Indented, new JsonSerializerSettings {DefaultValueHandling = DefaultValueHandling.Ignore });
        }
    }
}
