/*
 * Wraps an EncoderFilter under the JSON key "filter", creating an empty one at construction so
 * Filter starts non-null.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class Encoder
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EncoderFilter _filter = new EncoderFilter();

        public Encoder()
        {
        }

        /// <summary>
        /// A JSON null keeps that default filter, while assigning null in code makes serialization
        /// omit "filter".
        /// </summary>
        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public EncoderFilter Filter
        {
            get => _filter;
            set => _filter = value;
        }
    }
}
