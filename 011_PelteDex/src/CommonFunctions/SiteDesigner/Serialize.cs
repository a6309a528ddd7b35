/*
 * Turns site-designer data into a JSON string using the serializer settings shared through
 * SiteDesignerConfigLoader.
 */
using PelteDex.CommonFunctions.CustomUIs;
using PelteDex.CommonFunctions.Settings;
using Newtonsoft.Json;
using PelteDex.CommonFunctions.Constants;
using DevExpress.Office.Model;
using PelteDex.CommonFunctions.SiteDesigner.Settings;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public static class Serialize
    {
        /// <summary>
        /// An extension method, so callers can write data.ToJson(); per-property NullValueHandling
        /// attributes still decide which null members are omitted.
        /// </summary>
        public static string ToJson(this SiteDesignerData self)
        {
            return JsonConvert.SerializeObject(self, Constants.SiteDesignerConfigLoader.JsonSerializerSettings);
        }
    }

}
