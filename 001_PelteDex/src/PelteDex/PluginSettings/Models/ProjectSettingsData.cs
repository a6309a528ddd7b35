using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PelteDex.PluginSettings.Core.Enums;

namespace PelteDex.PluginSettings.Models
{
    /// <summary>
    /// The settings of one project, kept by ProjectSettingsStore as JSON in the document (written
    /// from its callers; no copy was in the repo). The design standard is stored by its enum name;
    /// keys this version does not know are kept and written back unchanged.
    /// </summary>
    public class ProjectSettingsData
    {
        /// <summary>
        /// Format of the store's LastUpdated stamps (UTC, ISO 8601 round trip).
        /// </summary>
        public const string DATE_FORMAT = "o";

        [JsonProperty("designStandard", NullValueHandling = NullValueHandling.Ignore)]
        public string DesignStandard { get; set; }

        [JsonExtensionData]
        private IDictionary<string, JToken> _otherSettings = new Dictionary<string, JToken>();

        /// <summary>
        /// A project with no settings: no design standard chosen yet.
        /// </summary>
        public static ProjectSettingsData GetDefault()
        {
            return new ProjectSettingsData { DesignStandard = Core.Enums.DesignStandard.None.ToString() };
        }

        /// <summary>
        /// Reads the stored JSON; empty text or "null" gives the defaults. Malformed JSON throws.
        /// </summary>
        public static ProjectSettingsData FromJson(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
                return GetDefault();
            var data = JsonConvert.DeserializeObject<ProjectSettingsData>(json);
            if (data == null)
                return GetDefault();
            if (string.IsNullOrEmpty(data.DesignStandard))
                data.DesignStandard = Core.Enums.DesignStandard.None.ToString();
            return data;
        }

        public string ToJsonString(JsonFormat format)
        {
            if (format == JsonFormat.Compact)
                return JsonConvert.SerializeObject(this, Formatting.None);

            using (var text = new StringWriter())
            using (var writer = new JsonTextWriter(text) { Formatting = Formatting.Indented, IndentChar = '\t', Indentation = 1 })
            {
                JsonSerializer.CreateDefault().Serialize(writer, this);
                writer.Flush();
                return text.ToString();
            }
        }

        /// <summary>
        /// The stored design standard; a missing or unknown name reads as None.
        /// </summary>
        public DesignStandard GetDesignStandardEnum()
        {
            return Enum.TryParse(DesignStandard, true, out DesignStandard standard) && Enum.IsDefined(typeof(DesignStandard), standard)
                ? standard
                : Core.Enums.DesignStandard.None;
        }

        public void SetDesignStandardEnum(DesignStandard standard)
        {
            DesignStandard = standard.ToString();
        }
    }
}
