using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    /// <summary>
    /// Serialized as a JSON object with a single optional "sensorIndex" member.
    /// </summary>
    public class Lens
    {
        /// <summary>
        /// Defaults to 0, so the field is written unless set to null. Setting null omits it from
        /// the JSON.
        /// </summary>
        private int? sensorIndex = 0;

        /// <summary>
        /// Indicates sensor index for the sensor that the lens is intended to be used with.
        /// hemiSphericalLens - lens 0 and lens 1
        /// quadLens - lens 0, lens 1, lens 2 and lens 3.
        /// </summary>
        [JsonProperty("sensorIndex", NullValueHandling = NullValueHandling.Ignore)]
        public int? SensorIndex { get => sensorIndex; set => this.sensorIndex = value; }
    }
}
