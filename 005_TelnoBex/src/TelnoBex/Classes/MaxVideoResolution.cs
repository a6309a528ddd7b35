/*
 * Models a video-resolution option list read from JSON as a dictionary, and mirrors that
 * dictionary as an array of key/text items so the XML config can store it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TelnoBex.Classes {
    public class MaxVideoResolution {
        [JsonProperty("text", NullValueHandling = NullValueHandling.Ignore)]
        public string Text { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        /// <summary>
        /// XML ignores this property, and ValuesXml carries the same entries there.
        /// </summary>
        [JsonProperty("values", NullValueHandling = NullValueHandling.Ignore)]
        [XmlIgnore]
        public Dictionary<string, string> Values { get; set; }

        /// <summary>
        /// Values in the XML config file (SaveConfigXML/LoadConfigXML): XmlSerializer takes no
        /// dictionary, so the options are written as key/text pairs.
        /// </summary>
        [JsonIgnore]
        [XmlArray("values"), XmlArrayItem("value")]
        public Option[] ValuesXml
        {
            // A null dictionary gives a null array, and each entry becomes one Option in the
            // dictionary's enumeration order.
            get => Values?.Select(v => new Option { Key = v.Key, Text = v.Value }).ToArray();
            // Rebuilding the dictionary throws if two options share a key or a key is null.
            set => Values = value?.ToDictionary(v => v.Key, v => v.Text);
        }

        /// <summary>
        /// One dictionary entry in XML, with the key as an attribute and the text as element
        /// content.
        /// </summary>
        public class Option
        {
            [XmlAttribute("key")] public string Key { get; set; }
            [XmlText] public string Text { get; set; }
        }
    }
}
