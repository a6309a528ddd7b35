/*
 * Groups seven optional CustomItemPrices values into one JSON object, one per category key such as
 * "liveView" or "zipstream". Each starts null, and nulls are skipped both when writing and when
 * reading, so only the categories actually assigned appear in the output. For example, setting
 * only Storage serializes to an object whose sole key is "storage", and reading that back leaves
 * the other six null. Code that reads these properties has to expect null for any category not
 * supplied.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class ProfileOverride
    {
        /// <summary>
        /// All seven fields share one type, so every category carries the same shape of data.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CustomItemPrices _scenario;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CustomItemPrices _triggeredRecording;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CustomItemPrices _continuousRecording;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CustomItemPrices _liveView;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CustomItemPrices _storage;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CustomItemPrices _audio;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CustomItemPrices _zipstream;

        /// <summary>
        /// Each key is the camelCase form of its property name; for example, TriggeredRecording
        /// maps to "triggeredRecording".
        /// </summary>
        [JsonProperty("scenario", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Scenario
        {
            get => _scenario;
            set => _scenario = value;
        }

        [JsonProperty("triggeredRecording", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices TriggeredRecording
        {
            get => _triggeredRecording;
            set => _triggeredRecording = value;
        }

        [JsonProperty("continuousRecording", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices ContinuousRecording
        {
            get => _continuousRecording;
            set => _continuousRecording = value;
        }

        [JsonProperty("liveView", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices LiveView
        {
            get => _liveView;
            set => _liveView = value;
        }

        [JsonProperty("storage", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Storage
        {
            get => _storage;
            set => _storage = value;
        }

        [JsonProperty("audio", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Audio
        {
            get => _audio;
            set => _audio = value;
        }

        [JsonProperty("zipstream", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Zipstream
        {
            get => _zipstream;
            set => _zipstream = value;
        }
    }
}
