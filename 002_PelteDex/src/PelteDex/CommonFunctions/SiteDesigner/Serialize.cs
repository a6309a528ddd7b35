/*
 * Adds a ToJson extension that serializes SiteDesignerData using the shared
 * PelteDex.UpML.Converter settings.
 */
using Newtonsoft.Json;
using System;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public static class Serialize
    {
        public static string ToJson(this SiteDesignerData self) 
            => JsonConvert.SerializeObject(self, PelteDex.UpML.Converter.Settings);
    }
}
