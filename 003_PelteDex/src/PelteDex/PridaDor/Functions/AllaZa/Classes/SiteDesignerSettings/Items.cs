/*
 * Holds a site design's devices as one list per device kind and offers a flattened view of all of
 * them. Add and Remove send an item to its list by runtime type, using the same chain of type
 * checks. The All getter merges the lists. It then walks the doors of physical access controllers
 * and the sensor units of main units, giving those nested items a parent link, an item type and,
 * where missing, a linkedId before appending them. GetParent finds the owner of a nested item by
 * id, and Remove finds a nested item in those same doors and main units.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// The properties hand out the backing lists themselves, so a caller that adds to a returned
    /// list changes this object without going through Add.
    /// </summary>
    public class Items
    {
        /// <summary>
        /// Logger named after the declaring type. All writes its debug trace of reader and sensor
        /// unit counts through it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Each backing list starts empty, so Add, Remove and All work on a fresh instance. The
        /// attribute hides these fields in the debugger, where the matching properties show the
        /// same lists.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Camera> _cameras = new List<Camera>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Encoder> _encoders = new List<Encoder>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<MainUnit> _mainUnits = new List<MainUnit>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Speaker> _speakers = new List<Speaker>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<DoorStation> _doorStations = new List<DoorStation>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Physicalaccesscontroller> _physicalAccessControllers = new List<Physicalaccesscontroller>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Radar> _radars = new List<Radar>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Decoder> _decoders = new List<Decoder>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Peoplecounter> _peopleCounters = new List<Peoplecounter>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Alerter> _alerters = new List<Alerter>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ConnectivityDevice> _connectivityDevices = new List<ConnectivityDevice>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<PagingConsole> _pagingConsoles = new List<PagingConsole>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<BodyWornCamera> _bodyWornCameras = new List<BodyWornCamera>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<DockingStation> _dockingStations = new List<DockingStation>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<SystemController> _systemControllers = new List<SystemController>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<CameraExtension> _cameraExtensions = new List<CameraExtension>();


        /// <summary>
        /// Setters store the given list as is, with no null check. A null list makes All throw when
        /// it reaches that list.
        /// </summary>
        public List<Camera> cameras
        {
            get { return _cameras; }
            set { _cameras = value; }
        }

        public List<Encoder> encoders
        {
            get { return _encoders; }
            set { _encoders = value; }
        }

        public List<MainUnit> mainUnits
        {
            get { return _mainUnits; }
            set { _mainUnits = value; }
        }

        public List<Speaker> speakers
        {
            get { return _speakers; }
            set { _speakers = value; }
        }

        public List<DoorStation> doorStations
        {
            get { return _doorStations; }
            set { _doorStations = value; }
        }

        public List<Physicalaccesscontroller> physicalAccessControllers
        {
            get { return _physicalAccessControllers; }
            set { _physicalAccessControllers = value; }
        }

        public List<Radar> radars
        {
            get { return _radars; }
            set { _radars = value; }
        }

        public List<Decoder> decoders
        {
            get { return _decoders; }
            set { _decoders = value; }
        }

        public List<Peoplecounter> peopleCounters
        {
            get { return _peopleCounters; }
            set { _peopleCounters = value; }
        }

        public List<Alerter> alerters
        {
            get { return _alerters; }
            set { _alerters = value; }
        }

        public List<ConnectivityDevice> connectivityDevices
        {
            get { return _connectivityDevices; }
            set { _connectivityDevices = value; }
        }

        public List<PagingConsole> pagingConsoles
        {
            get { return _pagingConsoles; }
            set { _pagingConsoles = value; }
        }

        public List<BodyWornCamera> bodyWornCameras
        {
            get { return _bodyWornCameras; }
            set { _bodyWornCameras = value; }
        }

        public List<DockingStation> dockingStations
        {
            get { return _dockingStations; }
            set { _dockingStations = value; }
        }

        public List<SystemController> systemControllers
        {
            get { return _systemControllers; }
            set { _systemControllers = value; }
        }

        public List<CameraExtension> cameraExtensions
        {
            get { return _cameraExtensions; }
            set { _cameraExtensions = value; }
        }

        /// <summary>
        /// Keeps this computed, merged view out of Newtonsoft.Json serialization of the object.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<SettingsItem> All
        {
            // Builds a new list on every read, but writes into the items themselves: controller
            // ItemType, and reader and sensor unit ParentLinkId, ItemType and linkedId. A later
            // read reuses linkedIds stored by an earlier one, because they are created only when
            // empty.
            get
            {
                var items = new List<SettingsItem>();

                // The result has a fixed order: the per-kind lists in this sequence, then side A
                // readers, then side B readers, then sensor units. Every nested item therefore
                // comes after the list that holds its parent.
                items.AddRange(cameras);
                items.AddRange(encoders);
                items.AddRange(mainUnits);
                items.AddRange(speakers);
                items.AddRange(doorStations);

                // Physical Access Controllers with ItemType
                foreach (Physicalaccesscontroller pac in physicalAccessControllers)
                {
                    // The tag is rewritten on every read, replacing whatever ItemType the
                    // controller held before.
                    pac.ItemType = "ph p.a";
                }
                items.AddRange(physicalAccessControllers);

                items.AddRange(radars);
                items.AddRange(decoders);
                items.AddRange(peopleCounters);
                items.AddRange(alerters);
                items.AddRange(connectivityDevices);
                items.AddRange(pagingConsoles);
                items.AddRange(bodyWornCameras);
                items.AddRange(dockingStations);
                items.AddRange(systemControllers);
                items.AddRange(cameraExtensions);

                // ✅ Extract Readers inside Doors of Physical Access Controllers
                var readers = physicalAccessControllers
                    ?.SelectMany(a => a?.doors?.Where(x => x.sideA != null).SelectMany(d => d.sideA.readers ?? Enumerable.Empty<SettingsItem>()) ?? Enumerable.Empty<SettingsItem>())
                    ?? Enumerable.Empty<SettingsItem>();

                // Materialised once, so the same reader objects are counted, stamped and appended.
                // A door whose sideA is null adds nothing here.
                var readersList = readers.ToList();

                // set readers ParentLinkId to the parent physical access controller's linkedId
                int index = 0;

                // Only side A readers set this flag. It also decides whether the side B count and
                // the closing banner are logged.
                bool hasReaders = readersList.Count > 0;

                if (hasReaders)
                {
                    log.Debug($"{"items: ".PadRight(80, '=')}");
                    log.Debug("readers:");
                    log.Debug($"Items will be exported: Size={items.Count()}");
                    log.Debug($" - Size={readersList.Count()} readers");
                }

                // Create mapping from readers to parent
                var readerParentMap = new Dictionary<SettingsItem, SettingsItem>();

                // The map covers both sides and is built before either reader loop runs. If a
                // reader appears under two controllers, the indexer overwrites, so the later
                // controller becomes its parent.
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

                // Assign ParentLinkId
                foreach (var item in readersList)
                {
                    // The lookup uses the readers as dictionary keys, so it relies on their own
                    // Equals and GetHashCode.
                    if (readerParentMap.TryGetValue(item, out var parent))
                    {
                        // ParentLinkId copies the controller's linkedId as it stands. This getter
                        // never creates linkedIds for controllers or main units, so an empty
                        // controller linkedId passes through empty.
                        item.ParentLinkId = parent.linkedId;
                        item.ItemType = "readers";
                    }
                    if (string.IsNullOrEmpty(item.linkedId))
                    {
                        // With id "r7" the result is "linkedId-r7". With an empty id a new GUID is
                        // used, so two instances that never stored a linkedId end up with
                        // different ones.
                        string linkedIdSource = string.IsNullOrEmpty(item.id)
                        ? System.Guid.NewGuid().ToString()  // Generate a random GUID if item.id is empty
                        : item.id; // Use the existing id

                        item.linkedId = $"linkedId-{linkedIdSource}";
                        // Counts only linkedIds created in this read, for the summary log line.
                        index++;
                        log.Debug($" - Created reader {item.modelShortName ?? item.modelName ?? "-NoName-"} - {item.linkedId} - ");
                    }
                }

                if (index > 0)
                {
                    log.Debug($" - Create {index} new items - ");
                }
                // Side A readers are appended before side B readers are collected.
                items.AddRange(readersList);

                // Extract the readers on side B of the doors of Physical Access Controllers
                var sensorUnits = physicalAccessControllers?
                    .SelectMany(a => a?.doors?.Where(x => x.sideB != null).SelectMany(d => d.sideB.readers ?? Enumerable.Empty<SettingsItem>()) ?? Enumerable.Empty<SettingsItem>())
                    ?? Enumerable.Empty<SettingsItem>();

                // A door whose sideB is null adds nothing. These are readers, not main unit sensor
                // units.
                var sensorList = sensorUnits.ToList();

                if (hasReaders && sensorList.Count > 0)
                {
                    log.Debug($" - Size={sensorList.Count()} readers B");
                }

                // set side B readers ParentLinkId to the parent physical access controller's linkedId
                int sideBIndex = 0;
                foreach (var item in sensorList)
                {
                    // Uses the same map as side A, so a side B reader gets its controller's
                    // linkedId and the same "readers" type.
                    if (readerParentMap.TryGetValue(item, out var parent))
                    {
                        item.ParentLinkId = parent.linkedId;
                        item.ItemType = "readers";
                    }
                    if (string.IsNullOrEmpty(item.linkedId))
                    {
                        string linkedIdSource = string.IsNullOrEmpty(item.id)
                        ? System.Guid.NewGuid().ToString()  // Generate a random GUID if item.id is empty
                        : item.id; // Use the existing id

                        item.linkedId = $"linkedId-{linkedIdSource}";
                        sideBIndex++;
                        log.Debug($" - Created side B reader {item.modelShortName ?? item.modelName ?? "-NoName-"} - {item.linkedId} - ");
                    }
                }

                if (sideBIndex > 0)
                {
                    log.Debug($" - Create {sideBIndex} new side B items - ");
                }
                // Side B readers follow side A readers in the result.
                items.AddRange(sensorList);

                if (hasReaders)
                {
                    log.Debug($" - Items with readers: Size={items.Count()}");
                    log.Debug($"{"items: ".PadRight(80, '=')}");
                }

                // Create mapping from sensor units to parent main unit
                var sensorParentMap = new Dictionary<SettingsItem, SettingsItem>();

                // Maps each sensor unit to its main unit. A sensor unit listed under two main
                // units maps to the later one.
                foreach (var mainUnit in mainUnits)
                {
                    if (mainUnit?.sensorUnits == null) continue;

                    foreach (var item in mainUnit.sensorUnits)
                    {
                        sensorParentMap[item] = mainUnit;
                    }
                }

                // A null main unit, or one with a null sensorUnits list, adds no entries to this
                // flattened list.
                var itemList = mainUnits
                    .SelectMany(a => a?.sensorUnits ?? Enumerable.Empty<SettingsItem>())
                    .ToList();

                bool hasItems= itemList.Count > 0;

                if (hasItems)
                {
                    log.Debug($"{"items: ".PadRight(80, '=')}");
                    log.Debug("sensorUnits:");
                    log.Debug($" - Items will be exported: Size={items.Count()}");
                    log.Debug($" - Size={itemList.Count()} sensorUnits");

                }

                // assign the parent of sensor units to the mainUnit 
                // Assign ParentLinkId
                index = 0;
                // index was reset just before this loop, so the count logged below covers sensor
                // units only.
                foreach (var item in itemList)
                {
                    if (sensorParentMap.TryGetValue(item, out var parent))
                    {
                        // As with readers, the main unit's linkedId is copied as it is, even when
                        // empty.
                        item.ParentLinkId = parent.linkedId;
                        item.ItemType = "sensorUnits";
                    }
                    if (string.IsNullOrEmpty(item.linkedId))
                    {
                        string linkedIdSource = string.IsNullOrEmpty(item.id)
                        ? System.Guid.NewGuid().ToString()  // Generate a random GUID if item.id is empty
                        : item.id; // Use the existing id

                        item.linkedId = $"linkedId-{linkedIdSource}";
                        index++;
                        log.Debug($" - Created sensorUnit {item.modelShortName ?? item.modelName ?? "-NoName-"} - {item.linkedId} - ");
                    }
                }
                if (index > 0)
                {
                    log.Debug($" - Create {index} new items - ");
                }

                // add all sensor units to the list
                items.AddRange(itemList);

                
                if (hasItems)
                { 
                    log.Debug($" - Items will be exported: Size={items.Count()}");
                    log.Debug($"{"items: ".PadRight(80, '=')}");
                }

                // The list is new, but its elements are the live objects, so changes made through
                // it reach this object's items.
                return items;
            }
        }


        // Removes the item from the list of its type. Any other item is removed as a reader from the doors of the Physical Access Controllers, or as a sensor unit from its main unit.
        public void Remove(SettingsItem settingsItem)
        {
            SettingsItem item = settingsItem;
            // The first matching is check wins, so the order of this chain decides which list
            // takes an instance of a derived type. Add uses the same order. List.Remove drops the
            // first equal element and does nothing when the item is absent.
            if (item is Camera)
            {
                cameras.Remove((Camera)settingsItem);
            }
            else if (item is Encoder)
            {
                encoders.Remove((Encoder)settingsItem);
            }
            else if (item is MainUnit)
            {
                mainUnits.Remove((MainUnit)settingsItem);
            }
            else if (item is Speaker)
            {
                speakers.Remove((Speaker)settingsItem);
            }
            else if (item is DoorStation)
            {
                doorStations.Remove((DoorStation)settingsItem);
            }
            else if (item is Radar)
            {
                radars.Remove((Radar)settingsItem);
            }
            else if (item is Peoplecounter)
            {
                peopleCounters.Remove((Peoplecounter)settingsItem);
            }
            else if (item is Alerter)
            {
                alerters.Remove((Alerter)settingsItem);
            }
            else if (item is ConnectivityDevice)
            {
                connectivityDevices.Remove((ConnectivityDevice)settingsItem);
            }
            else if (item is PagingConsole)
            {
                pagingConsoles.Remove((PagingConsole)settingsItem);
            }
            else if (item is BodyWornCamera)
            {
                bodyWornCameras.Remove((BodyWornCamera)settingsItem);
            }
            else if (item is DockingStation)
            {
                dockingStations.Remove((DockingStation)settingsItem);
            }
            else if (item is SystemController)
            {
                systemControllers.Remove((SystemController)settingsItem);
            }
            else if (item is CameraExtension)
            {
                cameraExtensions.Remove((CameraExtension)settingsItem);
            }
            else if (item is Physicalaccesscontroller)
            {
                // clean up the readers of the doors too
                RemoveDoorReaders((Physicalaccesscontroller)settingsItem);

                // The controller's doors have already been emptied in place, so the controller
                // object no longer holds any readers.
                physicalAccessControllers.Remove((Physicalaccesscontroller)settingsItem);
            }
            else if (item is Decoder)
            {
                decoders.Remove((Decoder)settingsItem);
            }
            else
            {
                // ✅ Remove the item if it's a reader inside Physical Access Controllers
                foreach (var pac in physicalAccessControllers)
                {
                    // Stops at the first controller where one occurrence was removed. Copies held
                    // by later controllers stay.
                    if (RemoveReaderFromDoors(pac, settingsItem))
                    {

                        break; // Stop because we found and removed the item
                    }
                }
                // A sensor unit is removed from the first main unit that holds it.
                foreach (var mainUnit in mainUnits)
                {
                    // Runs even when a reader was just removed, so an item held both by a door and
                    // a main unit is taken from both. For a null sensorUnits list the result is
                    // null, which is not true, so the search moves on.
                    if (mainUnit?.sensorUnits?.Remove(settingsItem) == true)
                    {
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Empties every reader list on both sides of each door, in place. The doors themselves
        /// stay.
        /// </summary>
        private static void RemoveDoorReaders(Physicalaccesscontroller a)
        {
            // do not loop collections changed
            for (int i = 0; i < (a.doors?.Count ?? 0); i++)
            {
                var door = a.doors[i];
                // Counting down keeps j in range as the list shrinks: with 3 readers, j runs 2, 1,
                // 0 while Count goes 3, 2, 1, 0. A null side starts j at -1, so the loop is
                // skipped.
                for (int j = (door.sideA?.readers.Count ?? 0) - 1; j >= 0; j--)
                {
                    door.sideA.readers.Remove(door.sideA.readers[j]);
                }
                for (int j = (door.sideB?.readers.Count ?? 0) - 1; j >= 0; j--)
                {
                    door.sideB.readers.Remove(door.sideB.readers[j]);
                }
            }
        }

        /// <summary>
        /// Returns true right after the first removal. Doors are searched in list order, side A
        /// before side B within each door.
        /// </summary>
        private static bool RemoveReaderFromDoors(Physicalaccesscontroller a, SettingsItem b)
        {
            // ✅ Iterate through doors and filter out the readers equal to `b`
            for (int i = 0; i < (a.doors?.Count ?? 0); ++i)
            {
                var door = a.doors[i];

                // When sideA is null the bound is compared with a null int?, which is false, so
                // the loop does not run.
                for (int j = 0; j < door.sideA?.readers.Count; j++)
                {
                    // A match here uses the == operator, while the removal below uses List.Remove,
                    // which matches by Equals.
                    if (door.sideA?.readers[j] == b)
                    {
                        door.sideA?.readers.Remove(door.sideA?.readers[j]);
                        return true; // Stop because we found and removed the item
                    }
                }

                for (int j = 0; j < door.sideB?.readers.Count; j++)
                {
                    if (door.sideB?.readers[j] == b)
                    {
                        door.sideB?.readers.Remove(door.sideB?.readers[j]);
                        return true; // Stop because we found and removed the item
                    }
                }
            }

            return false; // Nothing was removed
        }

        /// <summary>
        /// Finds the owner by id, not by object. Controllers with the child on a side A reader are
        /// checked first, then side B, then main units whose sensor units contain it. The first
        /// match in list order is returned, or null. Items sharing an id resolve to the same
        /// parent, and a null id matches another null id.
        /// </summary>
        public SettingsItem GetParent(SettingsItem child)
        {
            // Check all parent types
            SettingsItem parent =
                physicalAccessControllers.Where(a => a.doors != null && a.doors.Where(x => x.sideA != null)
                .Any(d => d.sideA.readers.Any(r => r.id == child.id))).FirstOrDefault()
                ??
                physicalAccessControllers.Where(a => a.doors != null && a.doors.Where(x => x.sideB != null)
                .Any(d => d.sideB.readers.Any(r => r.id == child.id))).FirstOrDefault()
                ??
                mainUnits.Where(a => a.sensorUnits != null && a.sensorUnits.Any(s => s.id == child.id)).FirstOrDefault();

            return parent!=null ? parent : null;
        }


        // Adds the item to the list of its type.
        public void Add(SettingsItem item)
        {
            // An item of any other type, such as a reader or sensor unit, is ignored without
            // error. Such items enter All only through their parent's doors or sensor units.
            if (item is Camera)
            {
                cameras.Add((Camera)item);
            }
            else if (item is Encoder)
            {
                encoders.Add((Encoder)item);
            }
            else if (item is MainUnit)
            {
                mainUnits.Add((MainUnit)item);
            }
            else if (item is Speaker)
            {
                speakers.Add((Speaker)item);
            }
            else if (item is DoorStation)
            {
                doorStations.Add((DoorStation)item);
            }
            else if (item is Radar)
            {
                radars.Add((Radar)item);
            }
            else if (item is Peoplecounter)
            {
                peopleCounters.Add((Peoplecounter)item);
            }
            else if (item is Alerter)
            {
                alerters.Add((Alerter)item);
            }
            else if (item is ConnectivityDevice)
            {
                connectivityDevices.Add((ConnectivityDevice)item);
            }
            else if (item is PagingConsole)
            {
                pagingConsoles.Add((PagingConsole)item);
            }
            else if (item is BodyWornCamera)
            {
                bodyWornCameras.Add((BodyWornCamera)item);
            }
            else if (item is DockingStation)
            {
                dockingStations.Add((DockingStation)item);
            }
            else if (item is SystemController)
            {
                systemControllers.Add((SystemController)item);
            }
            else if (item is CameraExtension)
            {
                cameraExtensions.Add((CameraExtension)item);
            }
            else if (item is Physicalaccesscontroller)
            {
                physicalAccessControllers.Add((Physicalaccesscontroller)item);
            }
            else if (item is Decoder)
            {
                decoders.Add((Decoder)item);
            }
        }
    }
}
