/*
 * Groups a site's settings items into one list per device kind, and the All property flattens them
 * into a single list of SettingsItem. Each list starts empty, so All can add every list without a
 * null check. If any list has been set to null, AddRange throws when All is read.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
		public class Items
		{

				/// <summary>
				/// Cameras carries an explicit Json.NET serialization order of 1 and is left out of
				/// the output when null, while the other lists use Json.NET's defaults.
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

				[JsonIgnore]
				public List<SettingsItem> All
				{
						get
						{
								// The order of the AddRange calls sets the order of the result,
								// from cameras first to pagingConsoles last.
								var allItems = new List<SettingsItem>();

								// Add all device types
								allItems.AddRange(cameras);
								allItems.AddRange(encoders);
								allItems.AddRange(mainUnits);
								allItems.AddRange(speakers);
								allItems.AddRange(doorStations);
								allItems.AddRange(physicalAccessControllers);
								allItems.AddRange(radars);
								allItems.AddRange(decoders);
								allItems.AddRange(peopleCounters);
								allItems.AddRange(alerters);
								allItems.AddRange(connectivityDevices);
								allItems.AddRange(pagingConsoles);

								return allItems;
						}
				}
		}
}
