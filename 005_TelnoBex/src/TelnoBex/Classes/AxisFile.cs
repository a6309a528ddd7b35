/*
 * Holds one file entry of a family read from JSON: a file reference, a system string and a numeric
 * version.
 */
using Newtonsoft.Json;

namespace TelnoBex.Classes
{
    public class AxisFile
  {
        /// <summary>
        /// Maps the JSON key "file"; like "system" and "version", it must be present or
        /// deserialization throws.
        /// </summary>
        [JsonProperty("file", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public string FileFile
        {
            get;
            set;
        }

        [JsonProperty("system", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public string System
        {
            get;
            set;
        }

        [JsonProperty("version", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public long Version
        {
            get;
            set;
        }
    }
}
