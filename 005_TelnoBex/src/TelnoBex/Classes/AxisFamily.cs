/*
 * Holds one family entry read from JSON: its file name, numeric id and its list of AxisFile
 * entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TelnoBex.Classes
{
    public class AxisFamily
  {
        /// <summary>
        /// Required.Always makes deserialization throw when "filename" is absent, and the same
        /// holds for "files" and "id".
        /// </summary>
        [JsonProperty("filename", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public string Filename
        {
            get;
            set;
        }

        [JsonProperty("files", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public List<AxisFile> Files
        {
            get;
            set;
        }

        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public long Id
        {
            get;
            set;
        }
    }
}
