/*
 * Wraps an optional MainUnitFilter under the JSON key "filter".
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class MainUnit
    {
        /// <summary>
        /// No constructor sets this, so Filter is null until assigned or read from JSON, and a null
        /// filter is left out when serializing; callers must check it before use.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MainUnitFilter _filter;

        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public MainUnitFilter Filter
        {
            get => _filter;
            set => _filter = value;
        }
    }
}
