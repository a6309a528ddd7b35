/*
 * Keeps the SiteDesigner's settings items in one JSON-serialized list per device type, and
 * flattens them into one list with the nested children included. The All getter joins the
 * top-level lists first. It then appends door readers from the access controllers, side A before
 * side B, and finally the sensor units from the main units. Each child gets its parent's linkedId
 * and an item type, and gets a "3d:" linkedId if it has none. Because reading All writes these
 * values onto the items, it changes state. Add and Remove pick a list by runtime type, Remove also
 * searches nested children, and GetParent finds a child's owner by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// Container for all settings items in the SiteDesigner
    /// </summary>
    public class Items
    {
        /// <summary>
        /// Logger used only for the diagnostic and regeneration messages written while All is being
        /// built.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

	    /// <summary>
	    /// Each list starts empty, so a new instance, or a JSON document that omits a list, still
	    /// has a list to add to.
	    /// </summary>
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
        public List<ConnectivityDevice> connectivityDevices { get; set; } = new List<ConnectivityDevice>();
        public List<PagingConsole> pagingConsoles { get; set; } = new List<PagingConsole>();
        public List<BodyWornCamera> bodyWornCameras { get; set; } = new List<BodyWornCamera>();
        public List<DockingStation> dockingStations { get; set; } = new List<DockingStation>();
        public List<SystemController> systemControllers { get; set; } = new List<SystemController>();
        public List<CameraExtension> cameraExtensions { get; set; } = new List<CameraExtension>();

        /// <summary>
        /// Not serialized: the list is rebuilt on every get from the stored lists, so editing the
        /// returned list does not change this container.
        /// </summary>
        [JsonIgnore]
		public List<SettingsItem> All
		{
			get
			{
                // The result has a fixed order: the top-level lists in the order below, then
                // side-A readers, side-B readers and sensor units.
                var all = new List<SettingsItem>();
                all.AddRange(cameras);
                all.AddRange(encoders);
                all.AddRange(mainUnits);
                all.AddRange(speakers);
                all.AddRange(doorStations);

                // Every get overwrites each controller's ItemType, so reading All also writes to
                // the controllers.
                foreach (var pac in physicalAccessControllers)
                {
                    pac.ItemType = "PhysicalAccessController";
                }
                all.AddRange(physicalAccessControllers);

                all.AddRange(radars);
                all.AddRange(decoders);
                all.AddRange(peopleCounters);
                all.AddRange(alerters);
                all.AddRange(connectivityDevices);
                all.AddRange(pagingConsoles);
                all.AddRange(bodyWornCameras);
                all.AddRange(dockingStations);
                all.AddRange(systemControllers);
                all.AddRange(cameraExtensions);

                // Door readers come from sideA only; a null doors list, a null sideA or a null
                // readers list is skipped.
                var readers = physicalAccessControllers
                    .Where(p => p?.doors != null)
                    .SelectMany(p => p.doors.Where(d => d.sideA?.readers != null).SelectMany(d => d.sideA.readers))
                    .ToList();

                // Counts only the readers that get a new linkedId on this get, not all readers.
                int regeneratedReaders = 0;
                // This flag gates the header and footer logs for both reader passes. If a site has
                // only side-B readers, the console count is not logged, but their regeneration
                // messages still are.
                bool hasReaders = readers.Count > 0;

                if (hasReaders)
                {
                    log.Debug("=".PadRight(80, '='));
                    log.Debug($"PRE-BUILD DIAGNOSTIC");
                    log.Debug($"Non-reader items count: {all.Count}");
                    log.Debug($"Reader items count: {readers.Count}");
                }

                // Both door sides go into one map, so the side-A and side-B passes below share it.
                // A reader listed under two controllers maps to the last one visited.
                var readerParentMap = new Dictionary<SettingsItem, SettingsItem>();
                foreach (var pac in physicalAccessControllers)
                {
                    if (pac?.doors == null) continue;

                    foreach (var door in pac.doors)
                    {
                        if (door.sideA?.readers != null)
                        {
                            foreach (var reader in door.sideA.readers)
                            {
                                readerParentMap[reader] = pac;
                            }
                        }
                        if (door.sideB?.readers != null)
                        {
                            foreach (var reader in door.sideB.readers)
                            {
                                readerParentMap[reader] = pac;
                            }
                        }
                    }
                }

                // The parent link is copied before any linkedId is generated, so it takes the
                // controller's linkedId as it stands, which this getter never changes.
                foreach (var reader in readers)
                {
                    if (readerParentMap.TryGetValue(reader, out var pac))
                    {
                        reader.ParentLinkId = pac.linkedId;
                        reader.ItemType = "Reader";
                    }

                    // Example: a reader with id "r7" and an empty linkedId becomes "3d:r7". If the
                    // id is empty too, it gets "3d:" plus a new GUID. The value is written onto
                    // the reader, so later reads keep it instead of making a new GUID.
                    if (string.IsNullOrEmpty(reader.linkedId))
                    {
                        var uniqueId = string.IsNullOrEmpty(reader.id) ? Guid.NewGuid().ToString() : reader.id;
                        reader.linkedId = $"3d:{uniqueId}";
                        regeneratedReaders++;
                        log.Debug($"Assigned to {reader.modelShortName ?? reader.modelName ?? "reader"}, NEW linkedId=\"{reader.linkedId}\"");
                    }
                }
                if (regeneratedReaders > 0)
                {
                    log.Debug($"Regenerated {regeneratedReaders} Reader linkedIds");
                }
                // Readers are added after all top-level items, so their positions in All depend on
                // how many top-level items there are.
                all.AddRange(readers);

                // Side-B readers are collected as a separate group, but the loop below gives them
                // the same ItemType, "Reader", as side-A readers.
                var consoles = physicalAccessControllers
                    .Where(p => p?.doors != null)
                    .SelectMany(p => p.doors.Where(d => d.sideB?.readers != null).SelectMany(d => d.sideB.readers))
                    .ToList();

                int regeneratedConsoles = 0;

                if (hasReaders && consoles.Count > 0)
                {
                    log.Debug($"Console items count: {consoles.Count}");
                }

                // Same steps as the side-A pass: parent link and type first, then a "3d:" linkedId
                // if it has none.
                foreach (var console in consoles)
                {
                    if (readerParentMap.TryGetValue(console, out var pac))
                    {
                        console.ParentLinkId = pac.linkedId;
                        console.ItemType = "Reader";
                    }

                    if (string.IsNullOrEmpty(console.linkedId))
                    {
                        var uniqueId = string.IsNullOrEmpty(console.id) ? Guid.NewGuid().ToString() : console.id;
                        console.linkedId = $"3d:{uniqueId}";
                        regeneratedConsoles++;
                        log.Debug($"Assigned to {console.modelShortName ?? console.modelName ?? "reader"}, NEW linkedId=\"{console.linkedId}\"");
                    }
                }

                if (regeneratedConsoles > 0)
                {
                    log.Debug($"Regenerated {regeneratedConsoles} Console linkedIds");
                }
                // Side-B readers follow all side-A readers, whatever door or controller they
                // belong to.
                all.AddRange(consoles);

                if (hasReaders)
                {
                    log.Debug($"Items count after readers: {all.Count}");
                    log.Debug("=".PadRight(80, '='));
                }

                // Maps each sensor unit to the main unit whose list holds it. A unit listed under
                // two main units maps to the last one visited.
                var sensorUnitParentMap = new Dictionary<SettingsItem, SettingsItem>();
                foreach (var mainUnit in mainUnits)
                {
                    if (mainUnit?.sensorUnits == null) continue;

                    foreach (var sensorUnit in mainUnit.sensorUnits)
                    {
                        sensorUnitParentMap[sensorUnit] = mainUnit;
                    }
                }

                // Like the loop above, this skips a main unit whose sensorUnits list is null.
                var sensorUnits = mainUnits
                    .Where(m => m?.sensorUnits != null)
                    .SelectMany(m => m.sensorUnits)
                    .ToList();

                int regeneratedSensorUnits = 0;
                bool hasSensorUnits = sensorUnits.Count > 0; 

                // This flag gates the sensor-unit logs only, separately from the reader flag
                // above.
                if (hasSensorUnits)
                {
                    log.Debug("=".PadRight(80, '='));
                    log.Debug($"INTERMEDIATE DIAGNOSTIC");
                    log.Debug($"Non-SensorUnit items count: {all.Count}");
                    log.Debug($"SensorUnit items count: {sensorUnits.Count}");
                }

                // Sensor units get the main unit's linkedId as their parent link and the type
                // "SensorUnit", then a "3d:" linkedId built from id or a new GUID if theirs is
                // empty.
                foreach (var sensorUnit in sensorUnits)
                {
                    if (sensorUnitParentMap.TryGetValue(sensorUnit, out var mainUnit))
                    {
                        sensorUnit.ParentLinkId = mainUnit.linkedId;
                        sensorUnit.ItemType = "SensorUnit";
                    }

                    if (string.IsNullOrEmpty(sensorUnit.linkedId))
                    {
                        var uniqueId = string.IsNullOrEmpty(sensorUnit.id) ? Guid.NewGuid().ToString() : sensorUnit.id;
                        sensorUnit.linkedId = $"3d:{uniqueId}";
                        regeneratedSensorUnits++;
                        log.Debug($"Assigned to {sensorUnit.modelShortName ?? sensorUnit.modelName ?? "sensorUnit"}, NEW linkedId=\"{sensorUnit.linkedId}\"");
                    }
                }
                if (regeneratedSensorUnits > 0)
                {
                    log.Debug($"Regenerated {regeneratedSensorUnits} sensorUnit linkedIds");
                }
                // Sensor units come last, after every reader.
                all.AddRange(sensorUnits);
                if (hasSensorUnits)
                {
                    log.Debug($"Final \'All\' items count: {all.Count}");
                    log.Debug("=".PadRight(80, '='));
                }

                return all;
            }
        }

        /// <summary>
        /// Removes a SettingsItem from it's proper collection.
        /// </summary>
        public void Remove(SettingsItem settingsItem)
	    {
		    // The first case whose type matches the runtime type wins. A null item matches no type
		    // pattern and falls to the default branch. List.Remove returns false when the item is
		    // absent, so removing an unknown item is a silent no-op.
		    switch (settingsItem)
            {
			    case Camera camera:
				    cameras.Remove(camera);
				    break;
			    case Encoder encoder:
				    encoders.Remove(encoder);
				    break;
			    case MainUnit mainUnit:
				    mainUnits.Remove(mainUnit);
				    break;
			    case Speaker speaker:
				    speakers.Remove(speaker);
				    break;
			    case DoorStation doorStation:
				    doorStations.Remove(doorStation);
				    break;
			    case Radar radar:
				    radars.Remove(radar);
				    break;
			    case Peoplecounter peopleCounter:
				    peopleCounters.Remove(peopleCounter);
				    break;
			    case Alerter alerter:
				    alerters.Remove(alerter);
				    break;
			    case ConnectivityDevice connectivityDevice:
				    connectivityDevices.Remove(connectivityDevice);
				    break;
			    case PagingConsole pagingConsole:
				    pagingConsoles.Remove(pagingConsole);
				    break;
			    case BodyWornCamera bodyWornCamera:
				    bodyWornCameras.Remove(bodyWornCamera);
				    break;
			    case DockingStation dockingStation:
				    dockingStations.Remove(dockingStation);
				    break;
			    case SystemController systemController:
				    systemControllers.Remove(systemController);
				    break;
			    case CameraExtension cameraExtension:
				    cameraExtensions.Remove(cameraExtension);
				    break;
			    case Physicalaccesscontroller pac:
					// The controller's door reader lists are cleared on the object itself before
					// it leaves the list, so anyone still holding the controller sees no readers.
					RemoveReadersFromPac(pac); // and children readers

                    physicalAccessControllers.Remove(pac);
				    break;
			    case Decoder decoder:
				    decoders.Remove(decoder);
				    break;
			    // Any type not listed above is treated as a door reader or a sensor unit: it is
			    // searched for on both sides of every door, then in every main unit's sensor units;
			    // each search stops at the first controller or main unit that held it.
			    default:
                    // Stops at the first controller that held the item, so a reader listed under
                    // several controllers leaves only that one.
                    foreach (var controller in physicalAccessControllers)
                    {
                        var hasRemovedReader = RemoveReaderFromPac(controller, settingsItem);

                        if (hasRemovedReader)
                        {
                            break;
                        }
                    }
                    // This search runs even if a reader was already removed above. It stops at the
                    // first main unit whose sensorUnits list removed the item.
                    foreach (var unit in mainUnits)
                    {
                        if (unit?.sensorUnits?.Remove(settingsItem) == true)
                        {
                            break;
                        }
                    }
				    break;
		    }
        }

        /// <summary>
        /// Empties both sides of every door in place rather than removing the doors.
        /// </summary>
        private static void RemoveReadersFromPac(Physicalaccesscontroller pac)
        {
            // A controller without a doors list has no readers to clear.
            if (pac.doors == null) return;

            for (int i = 0; i < pac.doors.Count; i++)
            {
                var door = pac.doors[i];
                // A null side is skipped by the null-conditional operator.
                door.sideA?.readers.Clear();
                door.sideB?.readers.Clear();
            }
        }

        /// <summary>
        /// Returns true after removing the first match, checking side A before side B on each door
        /// and doors in list order. Returns false if nothing matched or the controller has no doors
        /// list.
        /// </summary>
        private static bool RemoveReaderFromPac(Physicalaccesscontroller pac, SettingsItem reader)
        {
            if (pac.doors == null) return false;

            for (int i = 0; i < pac.doors.Count; i++)
            {
                var door = pac.doors[i];
                // When sideA is null, the lifted comparison with a null Count is false, so the
                // loop does not run.
                for (int j = 0; j < door.sideA?.readers.Count; j++)
                {
                    if (door.sideA?.readers[j] == reader)
                    {
                        door.sideA?.readers.Remove(door.sideA?.readers[j]);
                        return true;
                    }
                }
                // Same pattern for side B: a null sideB makes the condition false and skips the
                // loop.
                for (int j = 0; j < door.sideB?.readers.Count; j++)
                {
                    if (door.sideB?.readers[j] == reader)
                    {
                        door.sideB?.readers.Remove(door.sideB?.readers[j]);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the parent (PAC) or otherwise null
        /// Checks for inside the PAC controller first as they are most common
        /// Then checks for inside the MU (sensorUnits)
        /// </summary>
        public SettingsItem GetParent(SettingsItem child)
        {
            // search for the controller that contains the item's id

            var parentController = this.physicalAccessControllers
                .Where(q => q.doors != null && q.doors.Where(a => a.sideA?.readers.Where(r => r.id == child.id).Any() == true)
                .Any()).FirstOrDefault();

            // Parents are matched by id, not by reference. Side A is searched across all
            // controllers first, then side B, then sensor units. If two items share an id, the
            // first controller in list order wins.
            SettingsItem parent;

            if (parentController != null)
            {
                parent = parentController;

            }
            else
            {
                // Only reached when no side-A reader has the child's id, so a side-A match takes
                // precedence even if a later controller holds the id on side B.
                parentController = this.physicalAccessControllers
                .Where(q => q.doors != null && q.doors.Where(a => a.sideB?.readers.Where(r => r.id == child.id).Any() == true)
                .Any()).FirstOrDefault();

                if (parentController != null)
                {
                    parent = parentController;
                }
                else
                {
                    // A main unit without a sensorUnits list is skipped.
                    var parentMainUnit = this.mainUnits
                    .Where(q => q.sensorUnits != null && q.sensorUnits.Where(r => r.id == child.id).Any() == true).FirstOrDefault();

                    if (parentMainUnit != null)
                    {
                        parent = parentMainUnit;
                    }
                    else
                    {
                        // Also the result for a top-level item, since only door readers and sensor
                        // units are searched.
                        parent = null; // no parent
                    }
                }
            }

            return parent;
        }

        /// <summary>
        /// Adds the item to the list for its runtime type, using the first matching case as in
        /// Remove.
        /// </summary>
        public void Add(SettingsItem item)
		{
			// There is no default case: a reader, a sensor unit or any other unlisted type is
			// ignored without error. Nested children therefore have to be added through their
			// parent's lists.
			switch (item)
			{
				case Camera camera:
					cameras.Add(camera);
					break;
				case Encoder encoder:
					encoders.Add(encoder);
					break;
				case MainUnit mainUnit:
					mainUnits.Add(mainUnit);
					break;
				case Speaker speaker:
					speakers.Add(speaker);
					break;
				case DoorStation doorStation:
					doorStations.Add(doorStation);
					break;
				case Radar radar:
					radars.Add(radar);
					break;
				case Peoplecounter peopleCounter:
					peopleCounters.Add(peopleCounter);
					break;
				case Alerter alerter:
					alerters.Add(alerter);
					break;
				case ConnectivityDevice connectivityDevice:
					connectivityDevices.Add(connectivityDevice);
					break;
				case PagingConsole pagingConsole:
					pagingConsoles.Add(pagingConsole);
					break;
				case BodyWornCamera bodyWornCamera:
					bodyWornCameras.Add(bodyWornCamera);
					break;
				case DockingStation dockingStation:
					dockingStations.Add(dockingStation);
					break;
				case SystemController systemController:
					systemControllers.Add(systemController);
					break;
				case CameraExtension cameraExtension:
					cameraExtensions.Add(cameraExtension);
					break;
				case Physicalaccesscontroller physicalAccessController:
					physicalAccessControllers.Add(physicalAccessController);
					break;
				case Decoder decoder:
					decoders.Add(decoder);
					break;
			}
		}
	}
}
