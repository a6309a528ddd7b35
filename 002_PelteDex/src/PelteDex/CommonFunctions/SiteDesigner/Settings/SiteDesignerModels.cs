/*
 * Plain data classes that describe a site design. A map holds images, blockers and installation
 * points, each point placed by latitude and longitude and carrying its image sensors, radars and
 * speakers, while Items groups the design's devices into one list per kind. Collection properties
 * start as empty lists, so code can add to a freshly created object without null checks. Items.All
 * merges the device lists into one SettingsItem list for code that treats every device alike, and
 * MainUnit can be built from a generic SettingsItem by copying its shared fields.
 */
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Imagesensor
    {
        public int index { get; set; }

        public double targetDistance { get; set; }

        public double targetHeight { get; set; }

        public double rotation { get; set; }

        public double horizontalFov { get; set; }

        public double verticalFov { get; set; }

        public bool corridorFormat { get; set; }
    }

    public class Installationpoint
    {
        public double height { get; set; }

        public string id { get; set; }

        public string revision { get; set; }
        public Location location { get; set; }

        public string color { get; set; }

        public string itemId { get; set; }

        /// <summary>
        /// The sensors, radars and speakers mounted at this point; like the other lists here, they
        /// start empty rather than null.
        /// </summary>
        public List<Imagesensor> imageSensors { get; set; } = new List<Imagesensor>();

        public List<Radar> radars { get; set; } = new List<Radar>();
        public List<Speaker> speakers { get; set; } = new List<Speaker>();
    }

    public class Ipv4
    {
        public string[] addresses { get; set; }

        public string subnetMask { get; set; }

        public string defaultRouter { get; set; }
    }

    public class Items
    {
        /// <summary>
        /// When writing JSON with Newtonsoft.Json, a null camera list is left out of the output
        /// instead of being written as null, and Order sets where cameras appears among the other
        /// properties.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cameras", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore, Order = 1)]
        public List<Camera> cameras { get; set; } = new List<Camera>();

        public List<Encoder> encoders { get; set; } = new List<Encoder>();

        public List<MainUnit> mainUnits { get; set; } = new List<MainUnit>();

        public List<Speaker> speakers { get; set; } = new List<Speaker>();

        public List<DoorStation> doorStations { get; set; } = new List<DoorStation>();

        public List<Physicalaccesscontroller> physicalAccessControllers { get; set; } = new List<Physicalaccesscontroller>();

        public List<Radar> radars { get; set; } = new List<Radar>();

        public List<Decoder> decoders { get; set; } = new List<Decoder>();

        public List<Peoplecounter> peopleCounters { get; set; } = new List<Peoplecounter>();

        public List<Alerter> alerters { get; set; } = new List<Alerter>();

        public List<ConnectivityDevices> connectivityDevices { get; set; } = new List<ConnectivityDevices>();

        public List<PagingConsoles> pagingConsoles { get; set; } = new List<PagingConsoles>();

        /// <summary>
        /// Kept out of JSON because it is derived. Each read builds a new list from the twelve
        /// device lists in the order below, so adding or removing entries in the result does not
        /// change the underlying lists, and a device held in two lists appears twice.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<SettingsItem> All
        {
            get
            {
                var all = new List<SettingsItem>();
                all.AddRange(cameras);
                all.AddRange(encoders);
                all.AddRange(mainUnits);
                all.AddRange(speakers);
                all.AddRange(doorStations);
                all.AddRange(physicalAccessControllers);
                all.AddRange(radars);
                all.AddRange(decoders);
                all.AddRange(peopleCounters);
                all.AddRange(alerters);
                all.AddRange(connectivityDevices);
                all.AddRange(pagingConsoles);
                return all;
            }
        }
    }

    public class Location
    {
        public double lat { get; set; }

        public double lng { get; set; }
    }

    public class MainUnit : SettingsItem
    {
        public List<object> sensorUnits { get; set; } = new List<object>();

        /// <summary>
        /// Copies the common identity, naming, notes, quantity, network and model fields from a
        /// generic item. A null baseItem returns early, leaving a MainUnit with default values and
        /// an empty sensorUnits list.
        /// </summary>
        public MainUnit(SettingsItem baseItem)
        {
            if (baseItem == null)
                return;
            this.id = baseItem.id;
            this.linkedId = baseItem.linkedId;
            this.revision = baseItem.revision;
            this.description = baseItem.description;
            this.name = baseItem.name;
            this.notes = baseItem.notes;
            this.quantity = baseItem.quantity;
            this.networkSettings = baseItem.networkSettings;
            this.modelName = baseItem.modelName;
            this.modelShortName = baseItem.modelShortName;
            this.productVariantName = baseItem.productVariantName;
            this.piaId = baseItem.piaId;
        }
    }

    public class Map
    {
        public string id { get; set; }

        public string name { get; set; }

        public string type { get; set; }

        public List<Image> images { get; set; } = new List<Image>();

        public List<Blocker> blockers { get; set; } = new List<Blocker>();

        /// <summary>
        /// The installation points drawn on this map, each giving its position as a Location and
        /// listing the devices mounted there.
        /// </summary>
        public List<Installationpoint> installationPoints { get; set; } = new List<Installationpoint>();

        public string revision { get; set; }
    }
}
