using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public static class Serialize
    {
        /// <summary>
        /// Uses the shared Converter.Settings, unlike the file writer.
        /// </summary>
        public static string ToJson(this SiteDesignerData self) => JsonConvert.SerializeObject(self, PelteDex.CommonFunctions.SiteDesigner.Converter.Settings);
    }
}
