/*
 * Parses family data that may arrive either as an object with a "families" array or as a bare
 * array of families, and wraps both forms in one AxisFileData.
 */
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

        public static AxisFileData FromJson(string json)
        {
            AxisFileData fileData;
            try
            {
                fileData = JsonConvert.DeserializeObject<AxisFileData>(json, JsonIsoSettings.Settings);
            }
            catch
            {
                // Reached when the object form fails, for example on input "[{...}]"; an error in
                // this second attempt propagates to the caller.
                List<AxisFamily> families = JsonConvert.DeserializeObject<List<AxisFamily>>(json, JsonIsoSettings.Settings);
                fileData = new AxisFileData() { Families = families };
            }
            return fileData;
        }
    }
}
