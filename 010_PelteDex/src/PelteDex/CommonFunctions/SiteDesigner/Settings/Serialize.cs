/*
 * Turns a whole SiteDesignerSettings graph into JSON text with Newtonsoft, using the shared
 * serializer settings held in JsonSettingsHolder.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public static class Serialize
{
    public static string ToJson(this SiteDesignerSettings self)
    {
        return JsonConvert.SerializeObject(self, JsonSettingsHolder.JsonSettings);
    }

}
