/*
 * Extension methods that turn an AxisFileData, a Config or a list of ProductNew into JSON text.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TelnoBex.Classes
{
    public static class SerializeAxisFileData
    {
        /// <summary>
        /// Only this overload passes JsonIsoSettings.Settings; the Config and ProductNew overloads
        /// use Json.NET's default settings.
        /// </summary>
        public static string ToJson(this AxisFileData self) => JsonConvert.SerializeObject(self, JsonIsoSettings.Settings);
    }

    public static class SerializeConfig
    {
        public static string ToJson(this Config self) => JsonConvert.SerializeObject(self);
    }

    public static class SerializeProductNew
    {
        public static string ToJson(this List<ProductNew> self) => JsonConvert.SerializeObject(self);
    }
}
