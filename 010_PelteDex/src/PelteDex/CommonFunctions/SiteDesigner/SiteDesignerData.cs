/*
 * Holds the root of a site-design JSON document: version, type, application, a project and a list
 * of children. It moves that document to and from disk with Newtonsoft.Json. ToJson serializes the
 * instance in compact or indented form and swaps the result into place. Load reads a file and
 * deserializes it with the shared JsonConfig.SerializerSettings, and FromJson does the same from a
 * string. Null-valued properties are left out of the written JSON.
 */
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using static System.Net.Mime.MediaTypeNames;
using PelteDex.Classes.RevitExtensions;
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class SiteDesignerData
    {
        [JsonProperty("fileVersion", NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public long? FileVersion { get; set; }

        [JsonProperty("fileType", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public string FileType { get; set; }

        [JsonProperty("application", NullValueHandling = NullValueHandling.Ignore, Order = 3)]
        public string Application { get; set; }

        [JsonProperty("project", NullValueHandling = NullValueHandling.Ignore, Order = 4)]
        public Project Project { get; set; }

        [JsonProperty("children", NullValueHandling = NullValueHandling.Ignore, Order = 5)]
        public List<Child> Children { get; set; } = new List<Child>();
        /// <summary>
        /// Returns false only when writing the .tmp file throws. Exceptions from deleting the old
        /// file or moving the .tmp file reach the caller.
        /// </summary>
        public bool ToJson(string path, JsonFormat jsonFormat)
        {
            // The JSON is written to a .tmp file beside the path first, so a failed write leaves an
            // existing file as it was.
            string tmp = path + ".tmp";

            JsonSerializer serializer = new JsonSerializer();
            // DateTime values are converted to UTC and written with milliseconds and a literal
            // trailing Z.
            serializer.Converters.Add(new Newtonsoft.Json.Converters.IsoDateTimeConverter { DateTimeFormat = "yyyy-MM-dd'T'HH:mm:ss.fffZ", DateTimeStyles = System.Globalization.DateTimeStyles.AdjustToUniversal });
            serializer.NullValueHandling = NullValueHandling.Ignore;
            try
            {
                using (var streamWriter = new StreamWriter(tmp))
                {
                    using (var jsonWriter = new JsonTextWriter(streamWriter))
                    {
                        // Compact keeps the writer's default of no whitespace. Pretty indents four
                        // spaces per level. PrettyTabbed keeps the default Indentation of 2, so
                        // each level gets two tab characters. Any other value falls through with
                        // no formatting set.
                        switch (jsonFormat)
                        {
                            case JsonFormat.Compact:
                                break;
                            case JsonFormat.Pretty:
                                jsonWriter.Formatting = Newtonsoft.Json.Formatting.Indented;
                                jsonWriter.Indentation = 4;
                                break;
                            case JsonFormat.PrettyTabbed:
                                jsonWriter.IndentChar = '\t';
                                jsonWriter.Formatting = Newtonsoft.Json.Formatting.Indented;
                                break;

                        }

                        serializer.Serialize(jsonWriter, this);
                    }
                }
            }
            catch
            {
                return false;
            }
            // File.Move throws when the target already exists, so any existing file is deleted
            // first.
            if (System.IO.File.Exists(path))
            {
                try
                {
                    System.IO.File.Delete(path);
                }
                catch
                {
                    throw;
                }
            }
            System.IO.File.Move(tmp, path);
            return true;
        }

        /// <summary>
        /// Returns null when the file does not exist. CurrentCulture is switched to en-US while the
        /// file is parsed, so culture-sensitive number and date parsing does not depend on the
        /// user's locale. The previous culture is restored before each return.
        /// </summary>
        public static SiteDesignerData Load(string path)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");

            FileInfo file = new System.IO.FileInfo(path);
            if (!file.Exists)
            {
                CultureInfo.CurrentCulture = culture;
                return null;
            }
            var json = System.IO.File.ReadAllText(path);
            var response = Newtonsoft.Json.JsonConvert.DeserializeObject<SiteDesignerData>(json, JsonConfig.SerializerSettings);
            CultureInfo.CurrentCulture = culture;
            return response;
        }
        /// <summary>
        /// Unlike Load, this does not change CurrentCulture around deserialization.
        /// </summary>
        public static SiteDesignerData FromJson(string json) => Newtonsoft.Json.JsonConvert.DeserializeObject<SiteDesignerData>(json, JsonConfig.SerializerSettings);
    }
}
