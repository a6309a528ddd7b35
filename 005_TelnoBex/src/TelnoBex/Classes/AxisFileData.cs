using System.Collections.Generic;
using Newtonsoft.Json;

namespace TelnoBex.Classes
{
    public class AxisFileData
  {
        [JsonProperty("families", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public List<AxisFamily> Families
        {
            get;
            set;
        }

        /// <summary>
        /// Accepts two shapes: an object with a families array, or a bare array of families.
        /// </summary>
        public static AxisFileData FromJson(string json)
        {
            AxisFileData fd;
            try
            {
                // Throws when the JSON is a bare array or is missing the required families key,
                // which sends control to the fallback.
                fd = JsonConvert.DeserializeObject<AxisFileData>(json, JsonIsoSettings.Settings);
            }
            catch
            {
                // If this second parse also fails, its exception propagates to the caller.
                List<AxisFamily> fdlist = JsonConvert.DeserializeObject<List<AxisFamily>>(json, JsonIsoSettings.Settings);
                fd = new AxisFileData() { Families = fdlist };
            }
            return fd;
        }
    }
}
