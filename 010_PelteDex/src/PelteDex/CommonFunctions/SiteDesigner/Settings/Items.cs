/*
 * Holds the settings devices, one list per device kind. The lists start empty, so JSON that leaves
 * a kind out still yields an empty list. The All property flattens every kind into one list of the
 * shared SettingsItem base type. Callers can then walk every device without knowing its concrete
 * class.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Items
    {
        /// <summary>
        /// When reading JSON, a null "cameras" value is skipped and the empty list stays. When
        /// writing, a null list is left out. Order 1 puts cameras after the properties that have no
        /// explicit order.
        /// </summary>
        [JsonProperty("cameras", NullValueHandling = NullValueHandling.Ignore, Order = 1)]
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
        /// Neither written to nor read from JSON, since it is derived from the lists above.
        /// </summary>
        [JsonIgnore]
        public List<SettingsItem> All
        {
            get
            {
                // A new list is built on every get, in the fixed order below, so adding to or
                // removing from it leaves these lists unchanged. The items themselves are the same
                // objects. Every list must be non-null, or AddRange throws ArgumentNullException.
                List<SettingsItem> items = new List<SettingsItem>();
                items.AddRange(cameras);
                items.AddRange(encoders);
                items.AddRange(mainUnits);
                items.AddRange(speakers);
                items.AddRange(doorStations);
                items.AddRange(physicalAccessControllers);
                items.AddRange(radars);
                items.AddRange(decoders);
                items.AddRange(peopleCounters);
                items.AddRange(alerters);
                items.AddRange(connectivityDevices);
                items.AddRange(pagingConsoles);
                return items;
            }
        }
    }
}
