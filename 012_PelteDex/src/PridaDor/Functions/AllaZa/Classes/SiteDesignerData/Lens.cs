/*
 * Stores one lens's sensor index for JSON, starting at 0 rather than null.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class Lens
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _sensorIndex = 0;

        public Lens()
        {
        }

        /// <summary>
        /// A new Lens writes "sensorIndex": 0. Only an explicit null assignment drops the key, and
        /// a JSON null keeps the 0.
        /// </summary>
        [JsonProperty("sensorIndex", NullValueHandling = NullValueHandling.Ignore)]
        public int? SensorIndex
        {
            get => _sensorIndex;
            set => _sensorIndex = value;
        }
    }
}
