/*
 * Keeps one list per kind of device settings item and flattens them into a single SettingsItem
 * list through All. All also walks each access controller's doors to pull out the readers on both
 * door sides, and each main unit to pull out its sensor units. While flattening, All changes those
 * nested items: it sets their ItemType, links each one to its parent by copying the parent's
 * linkedId into ParentLinkId, and gives any item without a linkedId one built from "Axis:" plus
 * its id or a new GUID. Add and Remove pick the matching list by runtime type, and GetParent finds
 * the holder of a nested item by id.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using log4net;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Items
    {
        /// <summary>
        /// Keyed on the declaring type; only the All getter writes to it, and only at Debug level.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Each backing list starts empty, so a fresh instance never exposes a null list and All
        /// can call AddRange straight away. A setter can still replace a list with null, and All
        /// does not check for that.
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
        /// The setter stores the caller's list reference as is. Later changes to that list show up
        /// here, and the next read of All sees them.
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
        /// All is computed and has no setter, so without this attribute Newtonsoft would write
        /// every item a second time alongside its own list.
        /// </summary>
        [JsonIgnore]
        public List<SettingsItem> All
        {
            get
            {
                // A new list is built on every read. The getter has side effects, so each read
                // changes nested items again and logs again. Items go in this order: the top-level
                // lists, then side A readers, then side B inputs, then sensor units.
                var l = new List<SettingsItem>();
                l.AddRange(this.cameras);
                l.AddRange(this.encoders);
                l.AddRange(this.mainUnits);
                l.AddRange(this.speakers);
                l.AddRange(this.doorStations);
                // Every controller's ItemType is overwritten on each read, whatever value it held
                // before.
                foreach (Physicalaccesscontroller physicalAccessController in this.physicalAccessControllers)
                    physicalAccessController.ItemType = "Axis:pacs";
                l.AddRange(this.physicalAccessControllers);

                l.AddRange(this.radars);
                l.AddRange(this.decoders);
                l.AddRange(this.peopleCounters);
                l.AddRange(this.alerters);
                l.AddRange(this.connectivityDevices);
                l.AddRange(this.pagingConsoles);
                l.AddRange(this.bodyWornCameras);
                l.AddRange(this.dockingStations);
                l.AddRange(this.systemControllers);
                l.AddRange(this.cameraExtensions);

                // Look for Readers
                var readers = this.physicalAccessControllers
                    .Where(a => a?.doors != null)
                    .SelectMany(a => a.doors
                        .Where(d => d.sideA?.readers != null)
                        .SelectMany(d => d.sideA.readers))
                    .ToList();

                // The readers query above takes only side A readers; side B entries are gathered
                // later as inputs. It skips a controller whose doors are null and a door whose
                // sideA or readers are null. The counter below counts only readers that get a new
                // linkedId, not every reader found.
                int readersProcessed = 0;
                if (readers.Count > 0)
                {
                    // The banner and counts are logged only when at least one side A reader
                    // exists.
                    log.Debug("".PadRight(80, '='));
                    log.Debug("READER LOOKUP");
                    log.Debug($"Total settings items before readers: {l.Count}");
                    log.Debug($"Total readers found: {readers.Count}");
                }

                // Build reader -> parent controller map from both door sides
                var readerToParent = new Dictionary<SettingsItem, SettingsItem>();
                // The map covers both door sides so the input loop further down can reuse it. If
                // the same item is listed under more than one controller, the last controller
                // visited wins because the indexer overwrites.
                foreach (var pacs in this.physicalAccessControllers)
                {
                    // A null entry in the controller list is skipped here, matching the null
                    // filter in the readers query.
                    if (pacs?.doors == null) continue;
                    foreach (var door in pacs.doors)
                    {
                        if (door.sideA?.readers != null)
                            foreach (var r in door.sideA.readers)
                                readerToParent[r] = pacs;
                        if (door.sideB?.readers != null)
                            foreach (var r in door.sideB.readers)
                                readerToParent[r] = pacs;
                    }
                }

                // A reader takes its controller's linkedId as ParentLinkId, and its ItemType is
                // overwritten on every read, just like the controllers' ItemType.
                foreach (var reader in readers)
                {
                    if (readerToParent.TryGetValue(reader, out var reg))
                    {
                        reader.ParentLinkId = reg.linkedId;
                        reader.ItemType = "Axis:1000009";
                    }
                    // A linkedId is made only when missing, so once assigned it stays stable
                    // across later reads. For example, id "42" gives "Axis:42"; an empty id gives
                    // "Axis:" plus a fresh GUID, which is then kept on the object.
                    if (string.IsNullOrEmpty(reader.linkedId))
                    {
                        var baseId = string.IsNullOrEmpty(reader.id) ? Guid.NewGuid().ToString() : reader.id;
                        reader.linkedId = "Axis:" + baseId;
                        readersProcessed++;
                        log.Debug($"Created Reader linkedId: {reader.modelShortName ?? reader.modelName ?? "Unknown"} -> {reader.linkedId}");
                    }
                }

                {
                    // Process readers
                    if (readers.Count > 0)
                    {
                        // The count reports only ids made during this read; on the next read those
                        // readers already have ids, so the count drops to zero.
                        if (readersProcessed > 0)
                        {
                            log.Debug($"Auto-generated {readersProcessed} Reader linkedIds");
                        }
                        // Readers are added after all top-level items, so they come after their
                        // controllers in the result.
                        l.AddRange(readers);
                    }

                    // Look for inputs
                    var inputs = this.physicalAccessControllers
                        .Where(a => a?.doors != null)
                        .SelectMany(a => a.doors
                        .Where(d => d.sideB?.readers != null)
                        .SelectMany(d => d.sideB.readers))
                        .ToList();

                    {
                        // Process inputs
                        if (readers.Count > 0 && inputs.Count > 0)
                        {
                            // This message is logged only when side A readers also exist. Inputs
                            // on doors with no side A readers are still processed and added, just
                            // without this log line.
                            log.Debug($"Found {inputs.Count} inputs with linkedIds");
                        }

                        int inputsProcessed = 0;
                        // Inputs go through the same steps as readers: parent link and ItemType
                        // from the shared map, then the same "Axis:" plus id or GUID rule when
                        // linkedId is empty.
                        foreach (var input in inputs)
                        {
                            if (readerToParent.TryGetValue(input, out var reg))
                            {
                                input.ParentLinkId = reg.linkedId;
                                input.ItemType = "Axis:1000009";
                            }

                            if (string.IsNullOrEmpty(input.linkedId))
                            {
                                var baseId = string.IsNullOrEmpty(input.id) ? Guid.NewGuid().ToString() : input.id;
                                input.linkedId = "Axis:" + baseId;
                                inputsProcessed++;
                                log.Debug($"Created Input linkedId: {input.modelShortName ?? input.modelName ?? "Unknown"} -> {input.linkedId}");
                            }
                        }

                        if (inputsProcessed > 0)
                        {
                            log.Debug($"Auto-generated {inputsProcessed} Input linkedIds");
                        }
                        // Inputs are appended after readers whether or not any side A readers were
                        // found.
                        l.AddRange(inputs);
                    }
                }

                // The closing banner matches the opening one; both are logged only when side A
                // readers exist.
                if (readers.Count > 0)
                {
                    log.Debug($"Total settings items after readers: {l.Count}");
                    log.Debug("".PadRight(80, '='));
                }

                // Look for Sensor Units that need to reference Main Units
                {
                    // Build a dictionary of SensorUnit → MainUnit parent linkeditems
                    var sensorToMain = new Dictionary<SettingsItem, SettingsItem>();
                    // Main units themselves are not changed here; only their sensor units get a
                    // parent link. A null main unit, or one with null sensorUnits, adds no
                    // entries.
                    foreach (var mu in mainUnits)
                    {
                        if (mu?.sensorUnits == null) continue;
                        foreach (var su in mu.sensorUnits)
                        {
                            sensorToMain[su] = mu;
                        }
                    }

                    // Like the map above, this skips a null sensorUnits collection.
                    var sensorUnits = this.mainUnits
                        .Where(a => a?.sensorUnits != null)
                        .SelectMany(a => a.sensorUnits)
                        .ToList();

                    {
                        // Sensor unit logging is separate from the reader logging, so each banner
                        // appears only when its own kind of item exists.
                        if (sensorUnits.Count > 0)
                        {
                            log.Debug("".PadRight(80, '='));
                            log.Debug("Sensor Unit lookup");
                            log.Debug($"Total settings items before sensorUnits: {l.Count}");
                            log.Debug($"Found {sensorUnits.Count} SensorUnit");
                        }

                        // Counts only sensor units that get a new linkedId during this read.
                        int suProcessed = 0;
                        foreach (var su in sensorUnits)
                        {
                            // The sensor unit's ItemType is overwritten on every read, and
                            // ParentLinkId copies the main unit's linkedId as it stands at this
                            // moment.
                            if (sensorToMain.TryGetValue(su, out var mu))
                            {
                                su.ParentLinkId = mu.linkedId;
                                su.ItemType = "Axis:106";
                            }

                            // Ensure linkedId exists for SensorUnit
                            if (string.IsNullOrEmpty(su.linkedId))
                            {
                                // Same id rule as for readers: the item's own id when present,
                                // otherwise a new GUID that stays on the object for later reads.
                                var baseId = string.IsNullOrEmpty(su.id) ? Guid.NewGuid().ToString() : su.id;
                                su.linkedId = "Axis:" + baseId;
                                suProcessed++;
                                log.Debug($"Created Sensor Unit linkedId: {su.modelShortName ?? su.modelName ?? "Unknown"} -> {su.linkedId}");
                            }
                        }
                        if (suProcessed > 0)
                        {
                            log.Debug($"Auto-generated {suProcessed} Sensor Unit linkedIds");
                        }
                        // Sensor units are appended last, after readers and inputs.
                        l.AddRange(sensorUnits);
                        if (sensorUnits.Count > 0)
                        {
                            log.Debug($"Total SettingsItems after SensorUnits: {l.Count}");
                            log.Debug("".PadRight(80, '='));
                        }
                    }
                }

                // The returned list is new, so adding to it or removing from it does not change
                // the lists held here. The items in it are the same objects, so changing them
                // does.
                return l;
            }
        }
        /// <summary>
        /// Matches the item against each known type in turn and removes it from that list with
        /// List.Remove, which uses equality and takes out only the first match. An item that is not
        /// in its list is a no-op. A null item falls to the default case, since type patterns never
        /// match null.
        /// </summary>
        public void Remove(SettingsItem settingsItem)
        {
            switch (settingsItem)
            {
                case Camera c:
                    cameras.Remove((Camera)settingsItem);
                    break;
                case Encoder _:
                    encoders.Remove((Encoder)settingsItem);
                    break;
                case MainUnit _:
                    mainUnits.Remove((MainUnit)settingsItem);
                    break;
                case Speaker _:
                    speakers.Remove((Speaker)settingsItem);
                    break;
                case DoorStation _:
                    doorStations.Remove((DoorStation)settingsItem);
                    break;
                case Radar _:
                    radars.Remove((Radar)settingsItem);
                    break;
                case Peoplecounter _:
                    peopleCounters.Remove((Peoplecounter)settingsItem);
                    break;
                case Alerter _:
                    alerters.Remove((Alerter)settingsItem);
                    break;
                case ConnectivityDevice _:
                    connectivityDevices.Remove((ConnectivityDevice)settingsItem);
                    break;
                case PagingConsole _:
                    pagingConsoles.Remove((PagingConsole)settingsItem);
                    break;
                case BodyWornCamera _:
                    bodyWornCameras.Remove((BodyWornCamera)settingsItem);
                    break;
                case DockingStation _:
                    dockingStations.Remove((DockingStation)settingsItem);
                    break;
                case SystemController _:
                    systemControllers.Remove((SystemController)settingsItem);
                    break;
                case CameraExtension _:
                    cameraExtensions.Remove((CameraExtension)settingsItem);
                    break;
                case Physicalaccesscontroller _:
                    // The controller's door reader lists are emptied before it leaves the list, so
                    // the caller's reference to the controller holds no readers afterwards either.
                    var pa = (Physicalaccesscontroller)settingsItem;
                    UpdateReaders(pa);
                    physicalAccessControllers.Remove((Physicalaccesscontroller)settingsItem);
                    break;
                case Decoder _:
                    decoders.Remove((Decoder)settingsItem);
                    break;
                // Any other type is treated as a reader, input or sensor unit. It is searched by
                // reference across all controllers, then all main units, and each search stops at
                // the first one that held it.
                default:
                    foreach (var psc in physicalAccessControllers)
                        if (UpdateReadersForObj(psc, settingsItem) == true)
                            break;
                    // Sensor units are removed with the collection's own Remove, which uses
                    // equality, not the reference check used for readers. Both searches run even
                    // if a reader was already removed above.
                    foreach (var unit in mainUnits)
                        if (unit?.sensorUnits?.Remove(settingsItem) == true)
                            break;
                    break;
            }
        }

        /// <summary>
        /// Clears the reader lists on both sides of every door of one controller. A null doors
        /// list or side is skipped by the null-conditional count, which yields no iterations.
        /// </summary>
        private static void UpdateReaders(Physicalaccesscontroller a)
        {
            for (int d = 0; d < a.doors?.Count; d++)
            {
                Door door = a.doors[d];
                // With no increment, i stays 0, so each pass removes the current first reader
                // until the count reaches zero. For example, three readers take three passes.
                for (int i = 0; i < door.sideA?.readers.Count; )
                    door.sideA?.readers.Remove(door.sideA?.readers[i]);
                for (int i = 0; i < door.sideB?.readers.Count; )
                    door.sideB?.readers.Remove(door.sideB?.readers[i]);
            }
        }

        /// <summary>
        /// Searches one controller's doors in order, side A before side B at each door, for the
        /// exact object b. The casts to object force a reference comparison and bypass any ==
        /// overload. It removes at most one entry and returns true on the first hit, or false when
        /// no side of any door holds b.
        /// </summary>
        private static bool UpdateReadersForObj(Physicalaccesscontroller a, SettingsItem b)
        {
            for (int d = 0; d < a.doors?.Count; d++)
            {
                Door door = a.doors[d];
                for (int i = 0; i < door.sideA?.readers.Count; i++)
                    if ((object)door.sideA?.readers[i] == (object)b)
                    {
                        door.sideA?.readers.Remove(door.sideA?.readers[i]);
                        return true;
                    }
                for (int i = 0; i < door.sideB?.readers.Count; i++)
                    if ((object)door.sideB?.readers[i] == (object)b)
                    {
                        door.sideB?.readers.Remove(door.sideB?.readers[i]);
                        return true;
                    }
            }
            return false;
        }

        /// <summary>
        /// Matches by id, not by reference, so a different object with the same id counts as the
        /// child. Side A of every controller is searched first, then side B of every controller,
        /// then the main units' sensor units. For example, with id "7" on side B of controller X
        /// and side A of controller Y, Y is returned. Returns null when nothing matches.
        /// </summary>
        public SettingsItem GetParent(SettingsItem child)
        {
            var parent = this.physicalAccessControllers
                .Where(a => a.doors != null && a.doors.Where(a => a.sideA != null).Any(a => a.sideA.readers.Any(a => a.id == child.id)))
                .FirstOrDefault() as SettingsItem;

            if (parent != null) return parent;
            
            parent = this.physicalAccessControllers.Where(a => a.doors != null && a.doors.Where(a => a.sideB != null).Any(a => a.sideB.readers.Any(a => a.id == child.id))).FirstOrDefault();
            if (parent != null) return parent;

            parent = this.mainUnits.Where(a => a.sensorUnits != null && a.sensorUnits.Any(a => a.id == child.id)).FirstOrDefault();
            if (parent != null) return parent;

            return null;
        }

        /// <summary>
        /// Appends to the list for the item's runtime type without any duplicate check. Types with
        /// no case here, such as readers and sensor units, fall to the default case and are not
        /// stored. A null item goes to the default case as well.
        /// </summary>
        public void Add(SettingsItem item)
        {
            switch (item)
            {
                case Camera c:
                    cameras.Add((Camera)item);
                    break;
                case Encoder _:
                    encoders.Add((Encoder)item);
                    break;
                case MainUnit _:
                    mainUnits.Add((MainUnit)item);
                    break;
                case Speaker _:
                    speakers.Add((Speaker)item);
                    break;
                case DoorStation _:
                    doorStations.Add((DoorStation)item);
                    break;
                case Radar _:
                    radars.Add((Radar)item);
                    break;
                case Peoplecounter _:
                    peopleCounters.Add((Peoplecounter)item);
                    break;
                case Alerter _:
                    alerters.Add((Alerter)item);
                    break;
                case ConnectivityDevice _:
                    connectivityDevices.Add((ConnectivityDevice)item);
                    break;
                case PagingConsole _:
                    pagingConsoles.Add((PagingConsole)item);
                    break;
                case BodyWornCamera _:
                    bodyWornCameras.Add((BodyWornCamera)item);
                    break;
                case DockingStation _:
                    dockingStations.Add((DockingStation)item);
                    break;
                case SystemController _:
                    systemControllers.Add((SystemController)item);
                    break;
                case CameraExtension _:
                    cameraExtensions.Add((CameraExtension)item);
                    break;
                case Physicalaccesscontroller _:
                    physicalAccessControllers.Add((Physicalaccesscontroller)item);
                    break;
                case Decoder _:
                    decoders.Add((Decoder)item);
                    break;
                default:
                    break;
            }
        }
    }
}
