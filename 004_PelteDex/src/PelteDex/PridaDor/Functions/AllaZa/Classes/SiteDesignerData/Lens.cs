/*
 * Keeps a lens sensor index for JSON. It starts at 0, and a JSON null keeps that 0; only a null
 * set in code omits it.
 */
using System.Diagnostics;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class Lens
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? sensorIndex = 0;

        [JsonProperty("sensorIndex", NullValueHandling = NullValueHandling.Ignore)]
        public int? SensorIndex { get => sensorIndex; set => sensorIndex = value; }
    }
}
