/*
 * Describes a version entry for a part number; Versions is one string rather than a list, and
 * State is a plain number.
 */
namespace TelnoBex.PIAAPI.Classes.DataSource
{
    using Newtonsoft.Json;

    public class Version
    {
        [JsonProperty("partno")]
        public string Partno { get; set; }

        [JsonProperty("versions")]
        public string Versions { get; set; }

        [JsonProperty("scaleQuantity")]
        public long ScaleQuantity { get; set; }

        [JsonProperty("state")]
        public long State { get; set; }
    }
}
