/*
 * Holds the four identifying fields of a camera item and converts them to and from JSON with
 * Newtonsoft.Json. FromJson and ToJsonString switch the thread's current culture to en-US during
 * the conversion and restore the caller's culture once it returns, so number text does not follow
 * the user's locale. ToJsonString returns the text, while ToJson writes the same output to a file
 * through a temporary file and reports success as a bool. In both writers the JsonFormat value
 * picks four-space, tabbed or unindented output.
 */
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo
{
    public class CameraItemInfo
    {
        /// <summary>
        /// Order fixes where each property appears in the written JSON, and Include makes a null
        /// value appear as an explicit null rather than being left out.
        /// </summary>
        [JsonProperty("SiteDesignerLinkId", NullValueHandling = NullValueHandling.Include, Order = 1)]
        public string SiteDesignerLinkId { get; set; }
        [JsonProperty("ParentLinkId", NullValueHandling = NullValueHandling.Include, Order = 2)]
        public string ParentLinkId { get; set; }
        [JsonProperty("ItemType", NullValueHandling = NullValueHandling.Include, Order = 3)]
        public string ItemType { get; set; }
        /// <summary>
        /// Nullable, so a JSON null for this id can be read and written.
        /// </summary>
        [JsonProperty("ElementId", NullValueHandling = NullValueHandling.Include, Order = 4)]
        public long? ElementId { get; set; }  

        /// <summary>
        /// Parses the text with SerializerConfig.JsonSettings under the en-US culture.
        /// </summary>
        public static CameraItemInfo FromJson(string json)
        {
            var culture = CultureInfo.CurrentCulture;
            // The caller's culture is captured before the switch so that the later assignment
            // hands it back unchanged.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            CameraItemInfo itemInfo = JsonConvert.DeserializeObject<CameraItemInfo>(json, SerializerConfig.JsonSettings);
            CultureInfo.CurrentCulture = culture;
            return itemInfo;
        }


        /// <summary>
        /// Builds its own serializer instead of using SerializerConfig, with an ISO date converter
        /// and nulls included.
        /// </summary>
        public string ToJsonString(JsonFormat jsonFormat)
        {

            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            var serializer = new JsonSerializer();
            // AdjustToUniversal converts DateTime values to UTC before they are formatted.
            serializer.Converters.Add(new IsoDateTimeConverter { DateTimeFormat = "yyyy-MM-yy HH:mm:ss", DateTimeStyles = DateTimeStyles.AdjustToUniversal });
            serializer.NullValueHandling = NullValueHandling.Include;

            var sw = new StringWriter();

            using (var jw = new JsonTextWriter(sw))
            {
                // Pretty gives four spaces per level; PrettyTabbed keeps the writer's default
                // indent count but with tab characters; any other value leaves the output
                // unindented.
                switch (jsonFormat)
                {
                    case JsonFormat.Pretty:
                        jw.Formatting = Newtonsoft.Json.Formatting.Indented;
                        jw.Indentation = 4;
                        break;
                    case JsonFormat.PrettyTabbed:
                        jw.IndentChar = '\t';
                        jw.Formatting = Newtonsoft.Json.Formatting.Indented;
                        break;
                    default:
                        break;
                }
                // Serialization finishes inside the using block, so the writer has flushed into
                // the StringWriter before its text is read.
                serializer.Serialize(jw, this);
            }

            CultureInfo.CurrentCulture = culture;
            var json = sw.ToString();
            return json;
        }

        /// <summary>
        /// Returns false only if creating or writing the temporary file throws; errors while
        /// replacing the target file are not caught here and reach the caller.
        /// </summary>
        public bool ToJson(string path, JsonFormat jsonFormat)
        {
            // The JSON is written to a .tmp file beside the path first, so a failed write leaves an
            // existing file as it was.
            var tmp = path + ".tmp";
            
            var serializer = new JsonSerializer();
            serializer.Converters.Add(new IsoDateTimeConverter { 
                DateTimeFormat = "yyyy-MM-yy HH:mm:ss", 
                DateTimeStyles = DateTimeStyles.AdjustToUniversal });
            serializer.NullValueHandling = NullValueHandling.Include;

            try
            {
                using (var sw = new StreamWriter(tmp))
                {
                    using (var jw = new JsonTextWriter(sw))
                    {
                        switch (jsonFormat)
                        {
                            case JsonFormat.Pretty:
                                jw.Formatting = Newtonsoft.Json.Formatting.Indented;
                                jw.Indentation = 4;
                                break;
                            case JsonFormat.PrettyTabbed:
                                jw.IndentChar = '\t';
                                jw.Formatting = Newtonsoft.Json.Formatting.Indented;
                                break;
                            default:
                                break;
                        }
                        serializer.Serialize(jw, this);
                    }
                }
            }
            catch
            {
                return false;
            }

            // The old file is deleted first because File.Move does not overwrite an existing
            // destination.
            if (File.Exists(path))
            {
                try
                {
                    File.Delete(path);
                }
                catch
                {
                    throw;
                }
            }
            // The finished temporary file takes the target's name.
            File.Move(tmp, path);

            return true;
        }

    }
}
