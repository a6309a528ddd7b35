/*
 * Holds the device property groups of a site designer item, each mapped to the JSON key named in
 * its attribute. Some groups start as new empty objects, so they are written as {} even if never
 * filled in, and callers can set their members without a null check. Others start null and appear
 * in the output only once assigned. NullValueHandling.Ignore also applies when reading, so a JSON
 * null for a group that starts as a new object leaves that empty object in place.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    public class Properties
    {
        /// <summary>
        /// SensorUnit uses the Camera type, so "sensorUnit" has the same shape as "camera". Unlike
        /// Camera, it starts null and is omitted until set.
        /// </summary>
        [JsonProperty("sensorUnit", NullValueHandling = NullValueHandling.Ignore)]
        public Camera SensorUnit { get; set; }

        [JsonProperty("mainUnit", NullValueHandling = NullValueHandling.Ignore)]
        public MainUnit MainUnit { get; set; }

        [JsonProperty("camera", NullValueHandling = NullValueHandling.Ignore)]
        public Camera Camera { get; set; } = new Camera();

        /// <summary>
        /// Door, Accessory and DoorController are null by default, so a new instance writes none of
        /// these keys.
        /// </summary>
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
        /// The "environment" key is read into and written from a CustomItemPrices object.
        /// </summary>
        [JsonProperty("environment", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Environment { get; set; } = new CustomItemPrices();

        [JsonProperty("accessory", NullValueHandling = NullValueHandling.Ignore)]
        public Accessory Accessory { get; set; } = null;

        [JsonProperty("doorController", NullValueHandling = NullValueHandling.Ignore)]
        public DoorController DoorController { get; set; } = null;
    }
}
