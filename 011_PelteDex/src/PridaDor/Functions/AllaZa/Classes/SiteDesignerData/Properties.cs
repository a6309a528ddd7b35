/*
 * Groups fifteen optional sections under one JSON object, each exposed as a plain get/set property
 * over its backing field with no checks. Every property uses NullValueHandling.Ignore, so a null
 * section is left out of the written JSON, and an explicit JSON null is skipped on reading, which
 * leaves the field at its initial value. Sections whose field starts as a new instance are
 * therefore written even when empty, unless a caller sets them to null. Sections that start null
 * appear only after something assigns them.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    using System;
    using Newtonsoft.Json;

    public class Properties
    {
        /// <summary>
        /// Starts null, like mainUnit and alerter, so no sensorUnit key is written until one is
        /// assigned. It has the Camera type but is a separate object from camera.
        /// </summary>
        private Camera sensorUnit;
        private MainUnit mainUnit;
        private Camera camera = new Camera();
        /// <summary>
        /// door, accessory and doorController are explicitly null, unlike the neighbouring sections
        /// that start as empty instances. An object that never has them assigned omits these keys
        /// entirely.
        /// </summary>
        private Door door = null;
        private Speaker speaker = new Speaker();
        private RadarDetector radarDetector = new RadarDetector();
        private Alerter alerter;
        private PAC pac = new PAC();
        private PeopleCounter peopleCounter = new PeopleCounter();
        private Encoder encoder = new Encoder();
        private Decoder decoder = new Decoder();
        private Lens lens = new Lens();
        /// <summary>
        /// The JSON key "environment" maps to a CustomItemPrices instance, so the key and the type
        /// name differ when tracing this section.
        /// </summary>
        private CustomItemPrices environment = new CustomItemPrices();
        private Accessory accessory = null;
        private DoorController doorController = null;

        [JsonProperty("sensorUnit", NullValueHandling = NullValueHandling.Ignore)]
        public Camera SensorUnit
        {
            get => this.sensorUnit;
            set => this.sensorUnit = value;
        }

        [JsonProperty("mainUnit", NullValueHandling = NullValueHandling.Ignore)]
        public MainUnit MainUnit
        {
            get => this.mainUnit;
            set => this.mainUnit = value;
        }

        /// <summary>
        /// camera starts as an empty Camera. Reading JSON with no camera key, or with "camera":
        /// null, still leaves a non-null Camera here.
        /// </summary>
        [JsonProperty("camera", NullValueHandling = NullValueHandling.Ignore)]
        public Camera Camera
        {
            get => this.camera;
            set => this.camera = value;
        }

        [JsonProperty("door", NullValueHandling = NullValueHandling.Ignore)]
        public Door Door
        {
            get => this.door;
            set => this.door = value;
        }

        [JsonProperty("speaker", NullValueHandling = NullValueHandling.Ignore)]
        public Speaker Speaker
        {
            get => this.speaker;
            set => this.speaker = value;
        }

        [JsonProperty("radarDetector", NullValueHandling = NullValueHandling.Ignore)]
        public RadarDetector RadarDetector
        {
            get => this.radarDetector;
            set => this.radarDetector = value;
        }

        [JsonProperty("alerter", NullValueHandling = NullValueHandling.Ignore)]
        public Alerter Alerter
        {
            get => this.alerter;
            set => this.alerter = value;
        }

        [JsonProperty("pac", NullValueHandling = NullValueHandling.Ignore)]
        public PAC PAC
        {
            get => this.pac;
            set => this.pac = value;
        }

        [JsonProperty("peopleCounter", NullValueHandling = NullValueHandling.Ignore)]
        public PeopleCounter PeopleCounter
        {
            get => this.peopleCounter;
            set => this.peopleCounter = value;
        }

        [JsonProperty("encoder", NullValueHandling = NullValueHandling.Ignore)]
        public Encoder Encoder
        {
            get => this.encoder;
            set => this.encoder = value;
        }

        [JsonProperty("decoder", NullValueHandling = NullValueHandling.Ignore)]
        public Decoder Decoder
        {
            get => this.decoder;
            set => this.decoder = value;
        }

        [JsonProperty("lens", NullValueHandling = NullValueHandling.Ignore)]
        public Lens Lens
        {
            get => this.lens;
            set => this.lens = value;
        }

        [JsonProperty("environment", NullValueHandling = NullValueHandling.Ignore)]
        public CustomItemPrices Environment
        {
            get => this.environment;
            set => this.environment = value;
        }

        [JsonProperty("accessory", NullValueHandling = NullValueHandling.Ignore)]
        public Accessory Accessory
        {
            get => this.accessory;
            set => this.accessory = value;
        }

        [JsonProperty("doorController", NullValueHandling = NullValueHandling.Ignore)]
        public DoorController DoorController
        {
            get => this.doorController;
            set => this.doorController = value;
        }
    }
}
