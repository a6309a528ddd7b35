/*
 * Models the root of a site designer file: header fields, a project and a list of child items.
 * FromJson reads it with the shared UpML converter settings. ToJson(path, format) writes it with
 * its own serializer through a temporary file and reports whether the write succeeded.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using PelteDex.UpML;
using System.IO;
using System.Globalization;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class SiteDesignerData
    {
        /// <summary>
        /// The Order values fix the key order on output: fileVersion, fileType, application,
        /// project, children.
        /// </summary>
        [JsonProperty("fileVersion", NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public long? FileVersion { get; set; } = null;

        [JsonProperty("fileType", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public string FileType { get; set; } = null;

        [JsonProperty("application", NullValueHandling = NullValueHandling.Ignore, Order = 3)]
        public string Application { get; set; } = null;

        [JsonProperty("project", NullValueHandling = NullValueHandling.Ignore, Order = 4)]
        public Project Project { get; set; } = null;

        /// <summary>
        /// Starts as an empty list, so "children" is written as [] rather than omitted.
        /// </summary>
        [JsonProperty("children", NullValueHandling = NullValueHandling.Ignore, Order = 5)]
        public List<Child> Children { get; set; } = new List<Child>();

        /// <summary>
        /// Returns false if building the .tmp file fails. Errors from deleting the old file or
        /// moving the new one propagate to the caller.
        /// </summary>
        public bool ToJson(string path, JsonFormat jsonFormat)
        {
            // The JSON is written to a .tmp file beside the path first, so a failed write leaves an
            // existing file as it was.
            string tmp = path + ".tmp";

            // This serializer is built here rather than taken from the Converter.Settings that
            // FromJson uses.
            JsonSerializer serializer = new JsonSerializer()
            {
                Converters = {
                        new Newtonsoft.Json.Converters.IsoDateTimeConverter
                        {
                            // Dates are shifted to UTC and written with a lowercase 't' separator
                            // and up to seven fraction digits, with trailing zeros dropped.
                            DateTimeFormat = "yyyy'-'MM'-'dd't'HH':'mm':'ss.FFFFFFFK",
                            DateTimeStyles = DateTimeStyles.AdjustToUniversal
                        }
                },
                NullValueHandling = NullValueHandling.Ignore
            };

            try
            {
                using StreamWriter sw = new StreamWriter(tmp);
                using JsonTextWriter writer = new JsonTextWriter(sw);
                // Any other format value keeps the writer's default Formatting.None, which puts
                // everything on one line.
                switch (jsonFormat)
                {
                    case JsonFormat.Pretty:
                        writer.Formatting = Newtonsoft.Json.Formatting.Indented;
                        writer.Indentation = 4;
                        break;

                    case JsonFormat.PrettyTabbed:
                        // Indentation stays at the writer's default count of 2, so each nesting
                        // level gets two tabs.
                        writer.IndentChar = '\t';
                        writer.Formatting = Newtonsoft.Json.Formatting.Indented;
                        break;
                }

                // Disposing the writers at the end of the try flushes the file. Errors raised
                // then are still inside the try, so the method returns false.
                serializer.Serialize(writer, this);
            }
            catch 
            {
                return false;
            }
            // The target is removed first because File.Move without an overwrite flag throws when
            // the destination exists. Between the delete and the move, no file exists at the path.
            if (File.Exists(path)) { try { File.Delete(path); } catch { throw; } }
            File.Move(tmp, path);
            return true;

        }

        public static SiteDesignerData FromJson(string json) 
            => JsonConvert.DeserializeObject<SiteDesignerData>(json, PelteDex.UpML.Converter.Settings);

    }

}
