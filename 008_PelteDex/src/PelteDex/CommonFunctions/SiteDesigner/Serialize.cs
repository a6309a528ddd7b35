/*
 * Adds a ToJson extension that writes SiteDesignerData with the shared serializer settings.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner;

public static class Serialize
{
    public static string ToJson(this SiteDesignerData self) => JsonConvert.SerializeObject(self, JsonConfig.SerializerSettings);
}
