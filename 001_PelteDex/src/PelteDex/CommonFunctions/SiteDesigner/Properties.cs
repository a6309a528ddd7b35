/*
 * Holds the per-item property blocks of the site designer JSON, one nullable member per kind of
 * device or setting. Every member carries NullValueHandling.Ignore, so a block that is null is
 * left out of the output rather than written as null. Camera, Speaker, RadarDetector, PAC,
 * PeopleCounter, Encoder, Decoder, Lens and Environment start as new empty objects, so they are
 * written even when never filled. SensorUnit, MainUnit, Door, Alerter, Accessory and
 * DoorController start as null and appear only once assigned.
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Properties
    {
        /// <summary>
        /// The sensorUnit block reuses the Camera type, so it has the same shape as the camera
        /// block.
        /// </summary>
        [JsonProperty("sensorUnit", NullValueHandling = NullValueHandling.Ignore)]
        public Camera SensorUnit { get; set; }

        [JsonProperty("mainUnit", NullValueHandling = NullValueHandling.Ignore)]
        public MainUnit MainUnit { get; set; }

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
        /// The "environment" key is read into a CustomItemPrices object.
        /// </summary>
        [JsonProperty("environment", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Environment { get; set; } = new CustomItemPrices();

        [JsonProperty("accessory", NullValueHandling = NullValueHandling.Ignore)]
        public Accessory Accessory { get; set; } = null;

        [JsonProperty("doorController", NullValueHandling = NullValueHandling.Ignore)]
        public DoorController DoorController { get; set; } = null;
    }
}
