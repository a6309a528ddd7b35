/*
 * Root of the JSON document: it holds header fields, a Project and a list of Child entries, and
 * converts the whole tree to and from JSON text. ToJson writes through a .tmp file and then
 * replaces the target, applying the chosen indentation, ISO date formatting and dropping null
 * values. Load and FromJson both deserialize with the shared Converter.Settings. Load also
 * switches the thread's current culture while reading and restores it before returning. The Order
 * values make the header keys come out before project and children.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class SiteDesignerData
    {
        private long? fileVersion;
        private string fileType;
        private string application;
        private Project project;
        /// <summary>
        /// Starts as an empty list, so a new instance writes "children": []. A JSON null for
        /// children is skipped on reading and leaves this empty list in place.
        /// </summary>
        private List<Child> children = new List<Child>();

        [JsonProperty("fileVersion", NullValueHandling = NullValueHandling.Ignore, Order = 1)]
        public long? FileVersion
        {
            get => this.fileVersion;
            set => this.fileVersion = value;
        }

        [JsonProperty("fileType", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
        public string FileType
        {
            get => this.fileType;
            set => this.fileType = value;
        }

        [JsonProperty("application", NullValueHandling = NullValueHandling.Ignore, Order = 3)]
        public string Application
        {
            get => this.application;
            set => this.application = value;
        }

        [JsonProperty("project", NullValueHandling = NullValueHandling.Ignore, Order = 4)]
        public Project Project
        {
            get => this.project;
            set => this.project = value;
        }

        [JsonProperty("children", NullValueHandling = NullValueHandling.Ignore, Order = 5)]
        public List<Child> Children
        {
            get => this.children;
            set => this.children = value;
        }

        public bool ToJson(string path, JsonFormat jsonFormat)
        {
            // The JSON is written to a .tmp file beside the path first, so a failed write leaves an
            // existing file as it was.
            var tmp = path + ".tmp";

            var json = new JsonSerializer()
            {
                Converters =
                {
                    new IsoDateTimeConverter
                    {
                        // AdjustToUniversal converts each date to UTC before it is formatted with
                        // the pattern passed here.
                        DateTimeFormat = s.og(-938753697),
                        DateTimeStyles = DateTimeStyles.AdjustToUniversal,
                    },
                },

                NullValueHandling = NullValueHandling.Ignore,
            };

            // Any failure while writing returns false, and the partly written .tmp file is left on
            // disk.
            try
            {
                using (var sw = new StreamWriter(tmp))
                using (var jw = new JsonTextWriter(sw))
                {
                    // Pretty indents by four spaces. PrettyTabbed keeps the writer's default
                    // Indentation of 2, so each level gets two tab characters. Any other value
                    // leaves Formatting.None, which gives compact single-line JSON.
                    switch (jsonFormat)
                    {
                        case JsonFormat.Pretty:
                            jw.Formatting = Formatting.Indented; jw.Indentation = 4;
                            break;
                        case JsonFormat.PrettyTabbed:
                            jw.IndentChar = '\t'; jw.Formatting = Formatting.Indented;
                            break;
                    }

                    json.Serialize(jw, this);
                }
            }
            catch { return false; }

            // Only then is an existing file removed; if the delete fails the exception propagates
            // instead of returning false.
            if (File.Exists(path)) { try { File.Delete(path); } catch { throw; } }
            // The two-argument File.Move throws if path still exists, which is why the delete
            // above has to run first. After the move, the .tmp name no longer exists.
            File.Move(tmp, path);

            return true;
        }

        public static SiteDesignerData Load(string path)
        {
            var cur = CultureInfo.CurrentCulture;
            // Reading runs under the culture built here. The previous culture is put back on the
            // missing-file return and on the normal path.
            CultureInfo.CurrentCulture = new CultureInfo(s.og(-938753717));

            var fi = new FileInfo(path);

            // A missing file yields null rather than an exception, so callers must check the
            // result.
            if (!fi.Exists) { CultureInfo.CurrentCulture = cur; return null; }

            var output = File.ReadAllText(path);
            var ret = JsonConvert.DeserializeObject<SiteDesignerData>(output, Converter.Settings);

            CultureInfo.CurrentCulture = cur;
            return ret;
        }

        /// <summary>
        /// Unlike Load, this does not switch CurrentCulture. A null json string makes JsonConvert
        /// throw ArgumentNullException.
        /// </summary>
        public static SiteDesignerData FromJson(string json) => JsonConvert.DeserializeObject<SiteDesignerData>(json, Converter.Settings);
    }
}
