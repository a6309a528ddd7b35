/*
 * Maps an item's images, series, category, name and state from JSON, and derives a display text
 * for the series from State.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace TelnoBex.Classes {
    [Serializable]
    public class Information {
        [JsonProperty("images")]
        public Images Images { get; set; }

        [JsonProperty("series")]
        public string Series { get; set; }

        [JsonProperty("category")]
        public string Category { get; set; }

        [JsonProperty("name")]
        public object Name { get; set; }

        [JsonProperty("state")]
        public bool State { get; set; }

        /// <summary>
        /// Both serializers skip this computed property, and it is rebuilt from Series and State on
        /// each read.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public string SeriesCategory
        {
            get
            {
                // When State is false, Series is inserted into a format string looked up from
                // resources instead of being returned unchanged.
                if ( State )
                    return Series;
                else
                    return string.Format( ResourceStrings.Lookup( -1074922863 ), Series );
            }
        }
    }
}
