/*
 * Serializable record of one file, mapping the JSON keys filename, txt, rfa and version to
 * properties.
 */
using System;
using Newtonsoft.Json;

namespace TelnoBex.Classes
{
    [Serializable]
    public class FileData
    {
        [JsonProperty("filename")]
        public string Filename { get; set; }

        [JsonProperty("txt")]
        public string Txt { get; set; }

        [JsonProperty("rfa")]
        public string Rfa { get; set; }

        [JsonProperty("version")]
        public long Version { get; set; }
    }
}
