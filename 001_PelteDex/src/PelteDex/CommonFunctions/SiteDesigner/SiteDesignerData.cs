using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// Root of the project file; Order fixes the key sequence of the first five members.
    /// </summary>
    public class SiteDesignerData
    {
        [JsonProperty("fileVersion", NullValueHandling = NullValueHandling.Ignore,Order = 1)]
        public long? FileVersion { get; set; }

        [JsonProperty("fileType", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public string FileType { get; set; }

        [JsonProperty("application", NullValueHandling = NullValueHandling.Ignore, Order = 3)]
        public string Application { get; set; }

        [JsonProperty("project", NullValueHandling = NullValueHandling.Ignore, Order = 4)]
        public Project Project { get; set; }

        /// <summary>
        /// Starts empty, so a new object writes "children" as an empty array rather than omitting
        /// it.
        /// </summary>
        [JsonProperty("children", NullValueHandling = NullValueHandling.Ignore, Order = 5)]
        public List<Child> Children { get; set; } = new List<Child>();

        public bool ToJson(string path, JsonFormat jsonFormat)
        {
            // The JSON is written to a .tmp file beside the path first, so a failed write leaves an
            // existing file as it was.
            string tmp = path + ".tmp";
            // This serializer does not use JsonSettingsHolder.JsonSettings, so output can differ from the
            // string ToJson extension; dates are written as UTC without fractional seconds or
            // offset.
            JsonSerializer jsonSerializer = new JsonSerializer();
            jsonSerializer.Converters.Add(new IsoDateTimeConverter { DateTimeStyles = DateTimeStyles.AdjustToUniversal, DateTimeFormat = "yyyy'-'MM'-'dd'T'HH':'mm':'ss" });
            jsonSerializer.NullValueHandling = NullValueHandling.Ignore;
            try
            {
                using (StreamWriter streamWriter = new StreamWriter(tmp))
                using (JsonTextWriter writer = new JsonTextWriter(streamWriter))
                {
                    // Pretty indents with four spaces; PrettyTabbed indents with the writer's
                    // default count of tab characters; any other value writes compact JSON.
                    switch (jsonFormat)
                    {
                        case JsonFormat.Pretty:                            
                            writer.Formatting = Formatting.Indented;
                            writer.Indentation = 4;
                            break;
                        case JsonFormat.PrettyTabbed:
                            writer.IndentChar = '\t';
                            writer.Formatting = Formatting.Indented;
                            break;
                        default:
                            break;
                    }                    
                    jsonSerializer.Serialize(writer, this);
                }
            }
            catch
            {
                // Any write or serialization failure returns false; a partly written .tmp file
                // may remain.
                return false;
            }
            // Only then is an existing file deleted; an exception from the delete reaches the
            // caller rather than returning false.
            if (File.Exists(path))
            {
                try { File.Delete(path); } catch { throw; }
            }
            File.Move(tmp, path);
            return true;
        }

        public static SiteDesignerData FromJson(string json) => JsonConvert.DeserializeObject<SiteDesignerData>(json, JsonSettingsHolder.JsonSettings);
    }
}
