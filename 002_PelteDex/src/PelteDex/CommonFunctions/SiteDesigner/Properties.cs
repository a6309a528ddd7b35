/*
 * Groups the optional per-device property sections that a site designer item can carry, each
 * mapped to a camelCase JSON key. Null sections are left out of the output. Sections created with
 * a fresh object are always written, even when empty. The sensorUnit, mainUnit, door, alerter,
 * accessory and doorController sections start null and appear only once assigned.
 */
using Newtonsoft.Json;
using System;
using System.Text;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Properties
    {
        /// <summary>
        /// SensorUnit is typed as Camera and is stored under "sensorUnit".
        /// </summary>
        [JsonProperty("sensorUnit", NullValueHandling = NullValueHandling.Ignore)]
        public Camera SensorUnit { get; set; }

        [JsonProperty("mainUnit", NullValueHandling = NullValueHandling.Ignore)]
        public MainUnit MainUnit { get; set; }

        /// <summary>
        /// The null-ignore rule also applies on reading, so a JSON "camera": null keeps this new
        /// Camera instead of clearing it.
        /// </summary>
        [JsonProperty("camera", NullValueHandling = NullValueHandling.Ignore)]
        public Camera Camera { get; set; } = new Camera();

        [JsonProperty("door", NullValueHandling = NullValueHandling.Ignore)]
        public Door Door { get; set; } = null;

        [JsonProperty("speaker", NullValueHandling = NullValueHandling.Ignore)]
        public Speaker Speaker { get; set; } = new Speaker();

        [JsonProperty("radarDetector", NullValueHandling = NullValueHandling.Ignore)]
        public RadarDetector RadarDetector { get; set; } = new RadarDetector();

        [JsonProperty("alerter", NullValueHandling = NullValueHandling.Ignore)]
        public Alerter Alerter { get; set; }

        [JsonProperty("pac", NullValueHandling = NullValueHandling.Ignore)]
        public PAC PAC { get; set; } = new PAC();

        [JsonProperty("peopleCounter", NullValueHandling = NullValueHandling.Ignore)]
        public PeopleCounter PeopleCounter { get; set; } = new PeopleCounter();

        [JsonProperty("encoder", NullValueHandling = NullValueHandling.Ignore)]
        public Encoder Encoder { get; set; } = new Encoder();

        [JsonProperty("decoder", NullValueHandling = NullValueHandling.Ignore)]
        public Decoder Decoder { get; set; } = new Decoder();
        
        [JsonProperty("lens", NullValueHandling = NullValueHandling.Ignore)]
        public Lens Lens { get; set; } = new Lens();

        /// <summary>
        /// The "environment" key maps to a CustomItemPrices instance.
        /// </summary>
        [JsonProperty("environment", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Environment { get; set; } = new CustomItemPrices();

        [JsonProperty("accessory", NullValueHandling = NullValueHandling.Ignore)]
        public Accessory Accessory { get; set; } = null;

        [JsonProperty("doorController", NullValueHandling = NullValueHandling.Ignore)]
        public DoorController DoorController { get; set; } = null;
    }
}
