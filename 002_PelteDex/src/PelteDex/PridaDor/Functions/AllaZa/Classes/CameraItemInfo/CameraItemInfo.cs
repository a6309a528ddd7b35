using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Globalization;
using System.IO;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo
{
    /// <summary>
    /// A class representing Camera Item info in Site Designer
    /// </summary>
    public class CameraItemInfo
    {
        /// <summary>
        /// Site Designer link id
        /// </summary>
        [JsonProperty("SiteDesignerLinkId", NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public string SiteDesignerLinkId { get; set; }
        /// <summary>
        /// Parent Site Designer link id, null if none
        /// </summary>
        [JsonProperty("ParentLinkId", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public string ParentLinkId { get; set; }
        /// <summary>
        /// Item type in Site Designer
        /// </summary>
        [JsonProperty("ItemType", NullValueHandling = NullValueHandling.Ignore, Order = 3)]
        public string ItemType { get; set; }
        /// <summary>
        /// Revit element Id
        /// </summary>
        [JsonProperty("ElementId", NullValueHandling = NullValueHandling.Ignore, Order = 4)]
        public long? ElementId { get; set; }


        #region  Deserialize from JSON data

        /// <summary>
        /// Deserializes the object of this class from the given JSON string. The timestamps are supposed to be UTC, 
        /// otherwise the local time is being returned since the timezone is not specified in the JSON document.
        /// </summary>
        /// <param name="json">The JSON string</param>
        /// <returns>An object populated from the JSON string</returns>
        public static CameraItemInfo FromJson(string json)
        {
            // Culture is switched to en-US for the call so number and date parsing does not depend
            // on the user's regional settings. The previous culture is put back afterwards.
            var cultureBackup = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");

            // A JSON value of null gives back null rather than an object.
            var result = JsonConvert.DeserializeObject<CameraItemInfo>(json, JsonConfig.SerializerSettings);

            CultureInfo.CurrentCulture = cultureBackup;

            return result;
        }

        #endregion

        /// <summary>
        /// Serializes this object into a JSON string
        /// </summary>
        /// <param name="jsonFormat">Format of the output JSON</param>
        /// <returns>A JSON string encoding this object</returns>
        public string ToJsonString(JsonFormat jsonFormat)
        {
            var cultureBackup = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");

            var serialiser = new JsonSerializer();
            // Timestamps are converted to UTC and written with milliseconds and a zone marker. For
            // example, 14:05:09 local time at UTC+2 is written as 12:05:09.000Z.
            serialiser.Converters.Add(new IsoDateTimeConverter { DateTimeFormat = "yyyy-MM-dd'T'HH:mm:ss.fffK", DateTimeStyles = DateTimeStyles.AdjustToUniversal });
            serialiser.NullValueHandling = NullValueHandling.Ignore;

            var sw = new StringWriter();

            using (var writer = new JsonTextWriter(sw))
            {
                // Any JsonFormat other than Pretty or PrettyTabbed keeps the writer's default,
                // compact single-line output.
                switch (jsonFormat)
                {
                    case JsonFormat.Pretty:
                        writer.Formatting = Formatting.Indented;
                        writer.Indentation = 4;
                        break;
                    case JsonFormat.PrettyTabbed:
                        // Indentation is left at the writer's default of 2 here, so each nesting
                        // level gets two tab characters.
                        writer.IndentChar = '\t';
                        writer.Formatting = Formatting.Indented;
                        break;
                }

                serialiser.Serialize(writer, this);
            }

            CultureInfo.CurrentCulture = cultureBackup;
            return sw.ToString();

        }

        /// <summary>
        /// Serializes this object into a JSON file
        /// </summary>
        /// <param name="path">Path to the output JSON file</param>
        /// <param name="jsonFormat">Format of the output JSON</param>
        /// <returns>True if successful, false otherwise</returns>
        public bool ToJson(string path, JsonFormat jsonFormat)
        {
            // The JSON is written to a .tmp file beside the path first, so a failed write leaves an
            // existing file as it was.
            var tmp = path + ".tmp";

            var serialiser = new JsonSerializer();
            serialiser.Converters.Add(new IsoDateTimeConverter { DateTimeFormat = "yyyy-MM-dd'T'HH:mm:ss.fffK", DateTimeStyles = DateTimeStyles.AdjustToUniversal });
            serialiser.NullValueHandling = NullValueHandling.Ignore;

            // Any failure while opening or writing returns false. The .tmp file may already have
            // been created or partly written by then.
            try
            {
                using (var sw = new StreamWriter(tmp))
                using (var writer = new JsonTextWriter(sw))
                {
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
                    }

                    serialiser.Serialize(writer, this);
                }
            }
            catch
            {
                return false;
            }

            // Only then is the old file removed. A failure while deleting it is passed to the
            // caller instead of returning false.
            if (File.Exists(path))//delete old file if exists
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
            File.Move(tmp, path);

            return true;
        }
    }
}
