/*
 * Holds a site design's devices in one list per device kind. Each list starts empty, so a new
 * instance has no null lists. The All property flattens every list into one list of the shared
 * SettingsItem base, for code that treats all devices alike.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Items
    {
        /// <summary>
        /// Newtonsoft writes this list under the name cameras and omits it when it is null. On
        /// read, a null value is skipped, so the empty default stays. Order sets its place among
        /// the serialized members.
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
        /// JsonIgnore keeps this computed view out of both writing and reading.
        /// </summary>
        [JsonIgnore]
        public List<SettingsItem> All
        {
            get
            {
                // A new list is built on each get. Adding to it or removing from it leaves the
                // per-kind lists alone, but the items are the same objects.
                var items = new List<SettingsItem>();

                // Kinds come in a fixed order, cameras first and paging consoles last. A list set
                // to null makes AddRange throw.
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
