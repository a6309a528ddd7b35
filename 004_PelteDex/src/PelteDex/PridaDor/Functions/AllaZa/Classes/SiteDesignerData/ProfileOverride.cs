/*
 * Groups seven optional CustomItemPrices entries under their JSON keys. Every field starts null
 * and each property ignores nulls. Serializing an instance therefore writes only the entries that
 * were set: with just Storage assigned, the output holds only a "storage" key. On reading, a key
 * that is absent or null leaves its property null.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class ProfileOverride
    {
        /// <summary>
        /// None of the seven slots is created by default, so code reading any of them, say
        /// LiveView, must handle null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CustomItemPrices scenario;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CustomItemPrices triggeredRecording;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CustomItemPrices continuousRecording;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CustomItemPrices liveView;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CustomItemPrices storage;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CustomItemPrices audio;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CustomItemPrices zipstream;

        /// <summary>
        /// Adding another entry takes a private field plus a property whose JsonProperty name is
        /// the exact key for the JSON. The camel-case key, not the C# name, is what gets written.
        /// </summary>
        [JsonProperty("scenario", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Scenario { get => scenario; set => scenario = value; }

        [JsonProperty("triggeredRecording", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices TriggeredRecording { get => triggeredRecording; set => triggeredRecording = value; }

        [JsonProperty("continuousRecording", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices ContinuousRecording { get => continuousRecording; set => continuousRecording = value; }

        [JsonProperty("liveView", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices LiveView { get => liveView; set => liveView = value; }

        [JsonProperty("storage", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Storage { get => storage; set => storage = value; }

        [JsonProperty("audio", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Audio { get => audio; set => audio = value; }

        [JsonProperty("zipstream", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Zipstream { get => zipstream; set => zipstream = value; }
    }
}
