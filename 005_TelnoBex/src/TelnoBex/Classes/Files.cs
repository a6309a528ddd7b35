/*
 * Serializable record with the same fields as FileData plus an extra "file" key, each JSON key
 * mapped to the property of matching name.
 */
using System;
using Newtonsoft.Json;

namespace TelnoBex.Classes
{
    [Serializable]
    public class Files
    {
        [JsonProperty("file")]
        public string File { get; set; }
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
