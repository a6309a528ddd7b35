/*
 * Extension that turns a SiteDesignerSettings into a JSON string using the shared
 * Converter.Settings.
 */
using Newtonsoft.Json;
using System;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public static class Serialize
    {
        public static string ToJson(this SiteDesignerSettings self)
        {
            return JsonConvert.SerializeObject(self, Converter.Settings);
        } 
    }
}
