/*
 * Describes the per-device properties of a site-designer item as a JSON-mapped class, where every
 * property is written under a fixed camelCase key and left out of the output when it is null. Some
 * properties start out as empty instances, so they are written even if nobody sets them.
 * SensorUnit, MainUnit, Alerter, Door, Accessory and DoorController start as null and are omitted
 * until they are assigned.
 */
using PelteDex.CommonFunctions.Constants;
using PelteDex.CommonFunctions.Settings;
using Newtonsoft.Json;
using System;
using PelteDex.CommonFunctions.SiteDesigner.Settings;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Properties
    {
        /// <summary>
        /// SensorUnit uses the Camera type, not a separate sensor class, so it carries the same
        /// fields and recording slot as Camera.
        /// </summary>
        [JsonProperty("sensorUnit", NullValueHandling = NullValueHandling.Ignore)]
        public Camera SensorUnit { get; set; }

        [JsonProperty("mainUnit", NullValueHandling = NullValueHandling.Ignore)]
        public MainUnit MainUnit { get; set; }

        /// <summary>
        /// Camera(null) returns before copying anything, so this default is a Camera with every
        /// inherited field at its default.
        /// </summary>
        [JsonProperty("camera", NullValueHandling = NullValueHandling.Ignore)]
        public Camera Camera { get; set; } = new Camera(null);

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
        /// Environment maps to the "environment" key but holds a CustomItemPrices object.
        /// </summary>
        [JsonProperty("environment", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Environment { get; set; } = new CustomItemPrices();

        [JsonProperty("accessory", NullValueHandling = NullValueHandling.Ignore)]
        public Accessory Accessory { get; set; } = null;

        [JsonProperty("doorController", NullValueHandling = NullValueHandling.Ignore)]
        public DoorController DoorController { get; set; } = null;
    }
}
