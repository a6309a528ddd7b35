/*
 * Holds a site's device settings as one list per device type, and offers a flattened view, add and
 * remove by type, and parent lookup. Door readers sit inside the door sides of physical access
 * controllers, and sensor units sit inside main units. They have no lists of their own and reach
 * callers only through All. All also writes parent link ids, item types and generated linkedIds
 * onto those nested objects, so these values are set only once All has been read. Remove
 * dispatches on runtime type; a nested item is searched for in the controllers first, then in the
 * main units.
 */
using TelnoBex;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Items
    {
        /// <summary>
        /// Logger named after this class; All writes its reader and sensor summaries and each
        /// generated id to it at debug level.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Each backing list starts empty, so All, Add and Remove work on a fresh instance without
        /// null checks. The setters accept any value, and All's AddRange calls would fail if a list
        /// were set to null. The attribute hides the field in the debugger, so only the property
        /// shows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Camera> _cameras = new List<Camera>();
        public List<Camera> cameras { get => _cameras; set => _cameras = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Encoder> _encoders = new List<Encoder>();
        public List<Encoder> encoders { get => _encoders; set => _encoders = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<MainUnit> _mainUnits = new List<MainUnit>();
        public List<MainUnit> mainUnits { get => _mainUnits; set => _mainUnits = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Speaker> _speakers = new List<Speaker>();
        public List<Speaker> speakers { get => _speakers; set => _speakers = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<DoorStation> _doorStations = new List<DoorStation>();
        public List<DoorStation> doorStations { get => _doorStations; set => _doorStations = value; }

        /// <summary>
        /// Controllers here own doors whose two sides carry the reader lists that All flattens and
        /// that Remove and GetParent search.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Physicalaccesscontroller> _physicalAccessControllers = new List<Physicalaccesscontroller>();
        public List<Physicalaccesscontroller> physicalAccessControllers { get => _physicalAccessControllers; set => _physicalAccessControllers = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Radar> _radars = new List<Radar>();
        public List<Radar> radars { get => _radars; set => _radars = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Decoder> _decoders = new List<Decoder>();
        public List<Decoder> decoders { get => _decoders; set => _decoders = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Peoplecounter> _peopleCounters = new List<Peoplecounter>();
        public List<Peoplecounter> peopleCounters { get => _peopleCounters; set => _peopleCounters = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Alerter> _alerters = new List<Alerter>();
        public List<Alerter> alerters { get => _alerters; set => _alerters = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<ConnectivityDevice> _connectivityDevices = new List<ConnectivityDevice>();
        public List<ConnectivityDevice> connectivityDevices { get => _connectivityDevices; set => _connectivityDevices = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<PagingConsole> _pagingConsoles = new List<PagingConsole>();
        public List<PagingConsole> pagingConsoles { get => _pagingConsoles; set => _pagingConsoles = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<BodyWornCamera> _bodyWornCameras = new List<BodyWornCamera>();
        public List<BodyWornCamera> bodyWornCameras { get => _bodyWornCameras; set => _bodyWornCameras = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<DockingStation> _dockingStations = new List<DockingStation>();
        public List<DockingStation> dockingStations { get => _dockingStations; set => _dockingStations = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<SystemController> _systemControllers = new List<SystemController>();
        public List<SystemController> systemControllers { get => _systemControllers; set => _systemControllers = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<CameraExtension> _cameraExtensions = new List<CameraExtension>();
        public List<CameraExtension> cameraExtensions { get => _cameraExtensions; set => _cameraExtensions = value; }

        /// <summary>
        /// Newtonsoft skips this property, so only the typed lists take part in JSON, and the
        /// combined list is never written out or read back.
        /// </summary>
        [JsonIgnore]
        public List<SettingsItem> All
        {
            // Builds a new list on every read: the typed lists in the order below, then side A
            // readers, then side B readers, then sensor units. Each read also mutates the items it
            // returns.
            get
            {
                var list = new List<SettingsItem>();
                list.AddRange(this.cameras);
                list.AddRange(this.encoders);
                list.AddRange(this.mainUnits);
                list.AddRange(this.speakers);
                list.AddRange(this.doorStations);
                // Every read overwrites ItemType on each controller, whatever value it held
                // before.
                foreach (Physicalaccesscontroller pac in this.physicalAccessControllers)
                    pac.ItemType = "PhysicalAccessController";
                list.AddRange(this.physicalAccessControllers);
                list.AddRange(this.radars);
                list.AddRange(this.decoders);
                list.AddRange(this.peopleCounters);
                list.AddRange(this.alerters);
                list.AddRange(this.connectivityDevices);
                list.AddRange(this.pagingConsoles);
                list.AddRange(this.bodyWornCameras);
                list.AddRange(this.dockingStations);
                list.AddRange(this.systemControllers);
                list.AddRange(this.cameraExtensions);

                // Collect door readers + build reader→parent lookup
                var allReaders = this.physicalAccessControllers
                    .Where(a => a?.doors != null)
                    .SelectMany(a => a.doors
                        .Where(d => d.sideA?.readers != null)
                        .SelectMany(d => d.sideA.readers))
                    .ToList();

                // allReaders holds side A readers only, so when the controllers have only side B
                // readers the banner and summary lines are skipped. Those side B readers are still
                // processed and added further down.
                bool hasReaders = allReaders.Count > 0;
                if (hasReaders)
                {
                    // A line of 80 '=' characters framing the reader summary.
                    log.Debug("".PadRight(80, '='));
                    log.Debug("ALL READERS");
                    // Label left-aligned to 15 characters and count right-aligned to 3. With 7
                    // items this logs "TOTAL          : [  7] Items found", taken before any
                    // reader is added.
                    log.Debug($"{$"TOTAL",-15}: [{list.Count,3}] {"Items found",-20}");
                    log.Debug($"{$"Readers",-15}: [{allReaders.Count,3}] {"Readers found",-20}");
                }

                // Build reader→PAC lookup for parent tagging
                var readerParentLookup = new Dictionary<SettingsItem, SettingsItem>();
                // Covers both door sides, so the side A and side B loops below share one lookup.
                // If a reader appears under two controllers, the later controller overwrites the
                // earlier entry.
                foreach (var pac in this.physicalAccessControllers)
                {
                    if (pac?.doors == null) continue;
                    foreach (var door in pac.doors)
                    {
                        if (door.sideA?.readers != null)
                            foreach (var r in door.sideA.readers) readerParentLookup[r] = pac;
                        if (door.sideB?.readers != null)
                            foreach (var r in door.sideB.readers) readerParentLookup[r] = pac;
                    }
                }

                // Set ParentLinkId + ItemType on from reader lookup
                int readerGenCount = 0;
                foreach (SettingsItem reader in allReaders)
                {
                    // Every side A reader came from some controller's doors, so the lookup is
                    // expected to hit. The type and parent are written only when it does.
                    if (readerParentLookup.TryGetValue(reader, out SettingsItem parent))
                    {
                        // Copies the controller's linkedId as it is right now; this getter never
                        // generates one for controllers, so it may be null or empty.
                        reader.ParentLinkId = parent.linkedId;
                        reader.ItemType = "Reader";
                    }
                    // Auto-generate missing linkedId
                    if (string.IsNullOrEmpty(reader.linkedId))
                    {
                        // A reader with id "42" gets linkedId "ard-42"; one with no id gets "ard-"
                        // plus a new GUID. The value is written back onto the reader, so later
                        // reads find it set and keep the same id, even a GUID-based one.
                        string id = string.IsNullOrEmpty(reader.id) ? Guid.NewGuid().ToString() : reader.id;
                        reader.linkedId = "ard-" + id;
                        readerGenCount++;
                        log.Debug($"[AUTO-ID] {reader.modelShortName ?? reader.modelName ?? "Reader"} = {reader.linkedId}");
                    }
                }

                if (readerGenCount > 0)
                    log.Debug($"{$"Readers",-15}: [{readerGenCount,3}] {"Readers found w/ ids",-20}");

                // Readers are appended after all the typed lists, so top-level items keep their
                // positions at the front.
                list.AddRange(allReaders);

                // The same walk as allReaders but over side B; these readers reuse the lookup
                // built above from both sides.
                var sideBReaders = this.physicalAccessControllers.Where(static pac => pac?.doors != null).SelectMany(static pac => pac.doors.Where(static door => door.sideB?.readers != null).SelectMany(static door => door.sideB.readers)).ToList();
                // Logged only when side A readers also exist, since hasReaders comes from side A
                // alone.
                if (hasReaders && sideBReaders.Count > 0) log.Debug($"{$"Reader 2",-15}: [{sideBReaders.Count,3}] {"Readers found",-20}");

                int reader2Count = 0;
                foreach (var reader in sideBReaders)
                {
                    if (readerParentLookup.TryGetValue(reader, out SettingsItem parent))
                    {
                        reader.ParentLinkId = parent.linkedId;
                        reader.ItemType = "Reader";
                    }
                    // Auto-generate missing linkedId
                    if (string.IsNullOrEmpty(reader.linkedId))
                    {
                        // Same scheme as side A: "ard-" plus the id, or plus a new GUID when the
                        // id is empty.
                        string id = string.IsNullOrEmpty(reader.id) ? Guid.NewGuid().ToString() : reader.id;
                        reader.linkedId = "ard-" + id;
                        reader2Count++;
                        log.Debug($"[AUTO-ID] {reader.modelShortName ?? reader.modelName ?? "Reader"} = {reader.linkedId}");
                    }
                }
                if (reader2Count > 0) log.Debug($"{$"Reader 2",-15}: [{reader2Count,3}] {"Readers found w/ ids",-20}");
                // Side B readers follow side A readers. The closing TOTAL below includes both.
                list.AddRange(sideBReaders);
                if (hasReaders)
                {
                    log.Debug($"{$"TOTAL",-15}: [{list.Count,3}] {"Items found",-20}");
                    log.Debug("".PadRight(80, '='));
                }

                // Build sensor→parent lookup
                var sensorParentLookup = new Dictionary<SettingsItem, SettingsItem>();
                // Maps each sensor unit to its main unit. A sensor listed under two main units
                // keeps the later one.
                foreach (var mainUnit in this.mainUnits)
                {
                    if (mainUnit?.sensorUnits == null) continue;
                    foreach (var s in mainUnit.sensorUnits)
                        sensorParentLookup[s] = mainUnit;
                }

                // Collect sensors, set ParentLinkId + ItemType using lookup
                var allSensors = this.mainUnits.Where(a => a?.sensorUnits != null).SelectMany(a => a.sensorUnits).ToList();

                // Unlike the reader summary, the TOTAL line here already includes all readers
                // added above.
                bool hasSensors = allSensors.Count > 0;
                if (hasSensors)
                {
                    log.Debug("".PadRight(80, '='));
                    log.Debug("ALL SENSORS");
                    log.Debug($"{$"TOTAL",-15}: [{list.Count,3}] {"Items found",-20}");
                    log.Debug($"{$"Sensors",-15}: [{allSensors.Count,3}] {"Items found",-20}");
                }
                // Auto-generate missing linkedId for sensors
                int sensorGenCount = 0;
                foreach (SettingsItem sensor in allSensors)
                {
                    // Parent linking uses the main unit's current linkedId, which this getter
                    // never fills in.
                    if (sensorParentLookup.TryGetValue(sensor, out SettingsItem parent))
                    {
                        sensor.ParentLinkId = parent.linkedId;
                        sensor.ItemType = "Sensor";
                    }
                    if (string.IsNullOrEmpty(sensor.linkedId))
                    {
                        string id = string.IsNullOrEmpty(sensor.id) ? Guid.NewGuid().ToString() : sensor.id;
                        // Sensors use the prefix "asu-" instead of "ard-": a sensor with id "42"
                        // becomes "asu-42", and one with no id becomes "asu-" plus a GUID.
                        sensor.linkedId = "asu-" + id;
                        sensorGenCount++;
                        log.Debug($"[AUTO-ID] {sensor.modelShortName ?? sensor.modelName ?? "Sensor"} = {sensor.linkedId}");
                    }
                }
                if (sensorGenCount > 0) log.Debug($"{$"Sensors",-15}: [{sensorGenCount,3}] {"Sensors found w/ ids",-20}");

                // Sensors are appended last, after both reader groups.
                list.AddRange(allSensors);
                if (hasSensors)
                {
                    log.Debug($"{$"TOTAL",-15}: [{list.Count,3}] {"Items found",-20}");
                    log.Debug("".PadRight(80, '='));
                }

                // The returned list is a fresh container, so adding to or removing from it leaves
                // the typed lists unchanged. The items in it are the same objects held by the
                // typed lists and door sides.
                return list;
            }
        }

        /// <summary>
        /// Removes the item from the list that matches its runtime type. List.Remove drops only the
        /// first equal entry and does nothing if the item is absent. Anything that matches no case
        /// falls to the default branch, which searches door readers and sensor units.
        /// </summary>
        public void Remove(SettingsItem settingsItem)
        {
            switch (settingsItem)
            {
                case Camera:
                    cameras.Remove((Camera)settingsItem);
                    break;
                case Encoder:
                    encoders.Remove((Encoder)settingsItem);
                    break;
                case MainUnit:
                    mainUnits.Remove((MainUnit)settingsItem);
                    break;
                case Speaker:
                    speakers.Remove((Speaker)settingsItem);
                    break;
                case DoorStation:
                    doorStations.Remove((DoorStation)settingsItem);
                    break;
                case Radar:
                    radars.Remove((Radar)settingsItem);
                    break;
                case Peoplecounter:
                    peopleCounters.Remove((Peoplecounter)settingsItem);
                    break;
                case Alerter:
                    alerters.Remove((Alerter)settingsItem);
                    break;
                case ConnectivityDevice:
                    connectivityDevices.Remove((ConnectivityDevice)settingsItem);
                    break;
                case PagingConsole:
                    pagingConsoles.Remove((PagingConsole)settingsItem);
                    break;
                case BodyWornCamera:
                    bodyWornCameras.Remove((BodyWornCamera)settingsItem);
                    break;
                case DockingStation:
                    dockingStations.Remove((DockingStation)settingsItem);
                    break;
                case SystemController:
                    systemControllers.Remove((SystemController)settingsItem);
                    break;
                case CameraExtension:
                    cameraExtensions.Remove((CameraExtension)settingsItem);
                    break;
                case Physicalaccesscontroller pac:
                    // Empties every reader list on the controller's doors before it leaves the
                    // list. A caller still holding that controller object sees its doors with no
                    // readers.
                    RemoveDoorReader(pac); // remove from the door sides first
                    physicalAccessControllers.Remove((Physicalaccesscontroller)settingsItem); // remove from the pac container
                    break;
                case Decoder:
                    decoders.Remove((Decoder)settingsItem);
                    break;
                default:
                    // The loop stops at the first controller holding the item; the next loop
                    // likewise at the first main unit holding it as a sensor unit. If none holds
                    // it, nothing changes and no error is raised.
                    foreach (Physicalaccesscontroller controller in physicalAccessControllers)
                        if (RemoveDoorReader(controller, settingsItem))
                            break;
                    foreach (MainUnit unit in mainUnits)
                        if (unit?.sensorUnits?.Remove(settingsItem) == true)
                            break;
                    break;
            }
        }

        /// <summary>
        /// Clears every door side of the given controller. Doors and sides stay in place; only
        /// their reader lists are emptied.
        /// </summary>
        private static void RemoveDoorReader(Physicalaccesscontroller pac)
        {
            for (int x = 0; x < (pac.doors?.Count ?? 0); x++)
            {
                // A null doors list means zero iterations and a null side is skipped. A side that
                // exists must have a non-null readers list, and each door must be non-null.
                Door door = pac.doors[x];

                // remove door readers from door sides
                for (int i = (door.sideA?.readers.Count ?? 0) - 1; i >= 0; i--)
                    door.sideA.readers.RemoveAt(i);

                for (int i = (door.sideB?.readers.Count ?? 0) - 1; i >= 0; i--)
                    door.sideB.readers.RemoveAt(i);
            }

        }

        /// <summary>
        /// Removes one reader from the controller's doors and reports whether it found it. Doors
        /// are scanned in order, with side A before side B on each door, and the method returns at
        /// the first match.
        /// </summary>
        private static bool RemoveDoorReader(Physicalaccesscontroller pac, SettingsItem item)
        {
            for (int x = 0; x < (pac.doors?.Count ?? 0); x++)
            {
                Door door = pac.doors[x];

                // When sideA is null the count compares as null, so the condition is false and the
                // loop does not run.
                for (int i = 0; i < door.sideA?.readers.Count; i++)
                    if (door.sideA?.readers[i] == item)
                    {
                        // Returning immediately after the removal also avoids continuing an index
                        // loop over a list that just shrank.
                        door.sideA?.readers.Remove(door.sideA?.readers[i]);
                        return true;
                    }

                for (int i = 0; i < door.sideB?.readers.Count; i++)
                    if (door.sideB?.readers[i] == item)
                    {
                        door.sideB?.readers.Remove(door.sideB?.readers[i]);
                        return true;
                    }
            }
            // False tells Remove's default branch to try the next controller.
            return false;
        }

        /// <summary>
        /// Finds the controller or main unit that holds the child by comparing ids, not references,
        /// so a separate object with the same id also finds the parent. Side A is searched across
        /// all controllers before side B, and sensor units are searched last.
        /// </summary>
        public SettingsItem GetParent(SettingsItem child)
        {
            SettingsItem parent;

            // A controller without a doors list and a main unit without a sensorUnits list are
            // skipped; every non-null side is expected to have a readers list.
            if (physicalAccessControllers.Where(a => a.doors != null && a.doors.Where(b => b.sideA != null).Any(b => b.sideA.readers.Any(v => v.id == child.id))).FirstOrDefault() is SettingsItem reader1)
                parent = reader1;

            else if (physicalAccessControllers.Where(a => a.doors != null && a.doors.Where(b => b.sideB != null).Any(b => b.sideB.readers.Any(v => v.id == child.id))).FirstOrDefault() is SettingsItem reader2)
                parent = reader2;

            else if (mainUnits.Where(a => a.sensorUnits != null && a.sensorUnits.Any(v => v.id == child.id)).FirstOrDefault() is SettingsItem mainUnit)
                parent = mainUnit;

            else
                parent = null;

            // Null when no controller door side or main unit lists a matching id.
            return parent;
        }

        /// <summary>
        /// Appends the item to the list matching its runtime type, with no duplicate check, so
        /// adding the same item twice lists it twice. An item of any other type is silently
        /// ignored. Nested readers and sensors belong inside their parents rather than here.
        /// </summary>
        public void Add(SettingsItem item)
        {
            switch (item)
            {
                case Camera:
                    cameras.Add((Camera)item);
                    break;
                case Encoder:
                    encoders.Add((Encoder)item);
                    break;
                case MainUnit:
                    mainUnits.Add((MainUnit)item);
                    break;
                case Speaker:
                    speakers.Add((Speaker)item);
                    break;
                case DoorStation:
                    doorStations.Add((DoorStation)item);
                    break;
                case Radar:
                    radars.Add((Radar)item);
                    break;
                case Peoplecounter:
                    peopleCounters.Add((Peoplecounter)item);
                    break;
                case Alerter:
                    alerters.Add((Alerter)item);
                    break;
                case ConnectivityDevice:
                    connectivityDevices.Add((ConnectivityDevice)item);
                    break;
                case PagingConsole:
                    pagingConsoles.Add((PagingConsole)item);
                    break;
                case BodyWornCamera:
                    bodyWornCameras.Add((BodyWornCamera)item);
                    break;
                case DockingStation:
                    dockingStations.Add((DockingStation)item);
                    break;
                case SystemController:
                    systemControllers.Add((SystemController)item);
                    break;
                case CameraExtension:
                    cameraExtensions.Add((CameraExtension)item);
                    break;
                case Physicalaccesscontroller:
                    physicalAccessControllers.Add((Physicalaccesscontroller)item);
                    break;
                case Decoder:
                    decoders.Add((Decoder)item);
                    break;
            }
        }
    }
}
