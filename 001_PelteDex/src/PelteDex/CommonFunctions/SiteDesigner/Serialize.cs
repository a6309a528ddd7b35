using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public static class Serialize
    {
        /// <summary>
        /// Uses the shared JsonSettingsHolder.JsonSettings, unlike the file writer.
        /// </summary>
        public static string ToJson(this SiteDesignerData self) => JsonConvert.SerializeObject(self, JsonSettingsHolder.JsonSettings);
    }
}
