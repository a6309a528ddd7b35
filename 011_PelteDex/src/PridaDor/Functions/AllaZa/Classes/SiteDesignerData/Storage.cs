/*
 * Holds one optional retentionTime value, omitted from the JSON while null and passed through
 * unchecked.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    using Newtonsoft.Json;

    public class Storage
    {
        private long? retentionTime;

        [JsonProperty("retentionTime", NullValueHandling = NullValueHandling.Ignore)]
        public long? RetentionTime
        {
            get => this.retentionTime;
            set => this.retentionTime = value;
        }
    }
}
