/*
 * Root of a site designer document: header fields, a project, and a list of children. ToJson
 * writes the object to a file in compact, space-indented or tab-indented form, using its own
 * serializer with a UTC date converter. Load reads a file while the thread culture is switched,
 * and FromJson parses a string. Both use the dh.bar settings.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class SiteDesignerData
    {
        /// <summary>
        /// Order pins the key order of the output to fileVersion, fileType, application, project,
        /// then children.
        /// </summary>
        [JsonProperty("fileVersion", NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public long? FileVersion { get; set; }

        [JsonProperty("fileType", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public string FileType { get; set; }

        [JsonProperty("application", NullValueHandling = NullValueHandling.Ignore, Order = 3)]
        public string Application { get; set; }

        [JsonProperty("project", NullValueHandling = NullValueHandling.Ignore, Order = 4)]
        public Project Project { get; set; }

        /// <summary>
        /// Starts as an empty list, so a new document writes "children": [] and items can be added
        /// without a null check.
        /// </summary>
        [JsonProperty("children", NullValueHandling = NullValueHandling.Ignore, Order = 5)]
        public List<Child> Children { get; set; } = new List<Child>();

        /// <summary>
        /// Returns false only when creating or writing the temp file throws. Errors from the delete
        /// or the move reach the caller as exceptions.
        /// </summary>
        public bool ToJson(string path, Classes.SiteDesignerData.JsonFormat jsonFormat)
        {
            // The JSON is written to a .tmp file beside the path first, so a failed write leaves
            // an existing file as it was.
            var tmp = path + ".tmp";

            var serializer = new JsonSerializer();
            // Dates are written with the format from jp.cow after being converted to UTC.
            serializer.Converters.Add(new IsoDateTimeConverter()
            {
                DateTimeFormat = jp.cow(-1140894604),
                DateTimeStyles = DateTimeStyles.AdjustToUniversal
            });

            serializer.NullValueHandling = NullValueHandling.Ignore;

            try
            {

                using (StreamWriter sw = new StreamWriter(tmp))
                {
                    using (JsonTextWriter writer = new JsonTextWriter(sw))
                    {
                        // Any other JsonFormat value leaves the writer at its defaults, which
                        // gives compact output with no indentation.
                        switch (jsonFormat)
                        {
                            case Classes.SiteDesignerData.JsonFormat.Pretty:

                                writer.Formatting = Formatting.Indented;
                                // Four spaces per level: a value two levels deep is indented by 8
                                // spaces.
                                writer.Indentation = 4;
                                break;
                            case Classes.SiteDesignerData.JsonFormat.PrettyTabbed:

                                // Indentation stays at the writer's default of 2, so each level
                                // adds two tab characters.
                                writer.IndentChar = '\t';
                                writer.Formatting = Formatting.Indented;
                                break;
                        }

                        serializer.Serialize(writer, this);
                    }
                }
            }
            catch
            {
                return false;
            }

            try
            {

                // Only then is an existing file removed and the written one put in its place.
                if (File.Exists(path))
                    File.Delete(path);

            }
            catch { throw; }
            // File.Move throws if the destination exists, which is why any existing file is
            // deleted first.
            File.Move(tmp, path);

            return true;
        }

        /// <summary>
        /// Returns null when no file exists at the path. Otherwise it returns whatever the
        /// deserializer gives for the file's text.
        /// </summary>
        public static SiteDesignerData Load(string path)
        {
            var localizedCulture = CultureInfo.CurrentCulture;
            // The current thread's culture is swapped for the one named by jp.cow while the file
            // is read, and it is put back on every way out.
            CultureInfo.CurrentCulture = new CultureInfo(jp.cow(-1140894592));

            var fi = new FileInfo(path);

            if (!fi.Exists)
            {
                // The early return skips the finally below, so the culture is restored here as
                // well.
                CultureInfo.CurrentCulture = localizedCulture;
                return null;
            }

            SiteDesignerData data;
            try
            {
                var jsonString = File.ReadAllText(path);
                // If reading or parsing throws, the culture set above is still put back.
                data = JsonConvert.DeserializeObject<SiteDesignerData>(jsonString, dh.bar);
            }
            finally
            {
                CultureInfo.CurrentCulture = localizedCulture;
            }

            return data;

        }

        /// <summary>
        /// Uses the same settings as Load but with no culture swap and no file check. Malformed
        /// JSON makes the deserializer throw.
        /// </summary>
        public static SiteDesignerData FromJson(string json) => JsonConvert.DeserializeObject<SiteDesignerData>(json, dh.bar);
    }
}
