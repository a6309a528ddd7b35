/*
 * Holds site designer items in one list per device kind, with readers kept under the doors of
 * physical access controllers and sensor units kept under main units. Add and Remove send an item
 * to its list by its runtime type. Removing a controller also clears its readers, and Remove
 * searches readers and then sensor units for any other item. All flattens everything into a fresh
 * list in a fixed order, and GetParent finds the controller or main unit that holds a reader or
 * sensor unit by id. Newtonsoft.Json serializes the settable list properties and skips All.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// item container
    /// </summary>
    public class Items
    {
        /// <summary>
        /// Each backing list starts empty, so a new container can be filled or enumerated at once.
        /// DebuggerBrowsable hides these fields so the debugger shows only the matching properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Camera> _cameras = new List<Camera>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Encoder> _encoders = new List<Encoder>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<MainUnit> _mainUnits = new List<MainUnit>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Speaker> _speakers = new List<Speaker>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<DoorStation> _doorStations = new List<DoorStation>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Physicalaccesscontroller> _physicalAccessControllers = new List<Physicalaccesscontroller>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Radar> _radars = new List<Radar>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Decoder> _decoders = new List<Decoder>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Peoplecounter> _peopleCounters = new List<Peoplecounter>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Alerter> _alerters = new List<Alerter>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<ConnectivityDevice> _connectivityDevices = new List<ConnectivityDevice>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<PagingConsole> _pagingConsoles = new List<PagingConsole>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<BodyWornCamera> _bodyWornCameras = new List<BodyWornCamera>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<DockingStation> _dockingStations = new List<DockingStation>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<SystemController> _systemControllers = new List<SystemController>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<CameraExtension> _cameraExtensions = new List<CameraExtension>();

        /// <summary>
        /// new item container
        /// </summary>
        public Items() { }

        /// <summary>
        /// our cameras
        /// </summary>
        public List<Camera> cameras { get => _cameras; set => _cameras = value; }

        /// <summary>
        /// our encoders
        /// </summary>
        public List<Encoder> encoders { get => _encoders; set => _encoders = value; }

        /// <summary>
        /// our main units
        /// </summary>
        public List<MainUnit> mainUnits { get => _mainUnits; set => _mainUnits = value; }

        /// <summary>
        /// our speakers
        /// </summary>
        public List<Speaker> speakers { get => _speakers; set => _speakers = value; }

        /// <summary>
        /// our door stations
        /// </summary>
        public List<DoorStation> doorStations { get => _doorStations; set => _doorStations = value; }

        /// <summary>
        /// our physical access controllers
        /// </summary>
        public List<Physicalaccesscontroller> physicalAccessControllers { get => _physicalAccessControllers; set => _physicalAccessControllers = value; }

        /// <summary>
        /// our radars
        /// </summary>
        public List<Radar> radars { get => _radars; set => _radars = value; }

        /// <summary>
        /// our decoders
        /// </summary>
        public List<Decoder> decoders { get => _decoders; set => _decoders = value; }

        /// <summary>
        /// our people counters
        /// </summary>
        public List<Peoplecounter> peopleCounters { get => _peopleCounters; set => _peopleCounters = value; }
        /// <summary>
        /// Each setter replaces the whole list. If this or any other kind list is set to null, All
        /// throws, because List.AddRange rejects a null collection.
        /// </summary>
        public List<Alerter> alerters { get => _alerters; set => _alerters = value; }

        /// <summary>
        /// our network devices
        /// </summary>
        public List<ConnectivityDevice> connectivityDevices { get => _connectivityDevices; set => _connectivityDevices = value; }

        /// <summary>
        /// our paging consoles
        /// </summary>
        public List<PagingConsole> pagingConsoles { get => _pagingConsoles; set => _pagingConsoles = value; }

        /// <summary>
        /// our body worn cameras
        /// </summary>
        public List<BodyWornCamera> bodyWornCameras { get => _bodyWornCameras; set => _bodyWornCameras = value; }

        /// <summary>
        /// our docking stations
        /// </summary>
        public List<DockingStation> dockingStations { get => _dockingStations; set => _dockingStations = value; }

        /// <summary>
        /// our system controllers
        /// </summary>
        public List<SystemController> systemControllers { get => _systemControllers; set => _systemControllers = value; }
        /// <summary>
        /// Camera extensions go through Add and Remove by type like the other kinds, and All lists
        /// them after system controllers.
        /// </summary>
        public List<CameraExtension> cameraExtensions { get => _cameraExtensions; set => _cameraExtensions = value; }
        
        /// <summary>
        /// all of the items
        /// </summary>
        [JsonIgnore]
        public List<SettingsItem> All
        {
            // Builds a new list on every read, so adding to or removing from the result does not
            // change the container. The entries are the same objects held in the kind lists.
            get
            {
                // The order is fixed: the sixteen kind lists below, then side-A readers of every
                // door, then side-B readers, then sensor units. For example, one camera plus one
                // controller with a reader on each side gives camera, controller, reader A, reader
                // B.
                var _allItems = new List<SettingsItem>();
                _allItems.AddRange(cameras);
                _allItems.AddRange(encoders);
                _allItems.AddRange(mainUnits);
                _allItems.AddRange(speakers);
                _allItems.AddRange(doorStations);
                _allItems.AddRange(physicalAccessControllers);
                _allItems.AddRange(radars);
                _allItems.AddRange(decoders);
                _allItems.AddRange(peopleCounters);
                _allItems.AddRange(alerters);
                _allItems.AddRange(connectivityDevices);
                _allItems.AddRange(pagingConsoles);
                _allItems.AddRange(bodyWornCameras);
                _allItems.AddRange(dockingStations);
                _allItems.AddRange(systemControllers);
                _allItems.AddRange(cameraExtensions);
                //readers are saved under doors
                _allItems.AddRange(physicalAccessControllers.Where(a => a?.doors != null).SelectMany(a => a.doors.Where(d => d.sideA?.readers != null).SelectMany(d => d.sideA.readers)));
                // Null controllers and null door lists are skipped here. Each door entry is still
                // dereferenced for its side, so door lists are expected to hold no null entries.
                _allItems.AddRange(physicalAccessControllers.Where(a => a?.doors != null).SelectMany(a => a.doors.Where(d => d.sideB?.readers != null).SelectMany(d => d.sideB.readers)));
                // Sensor units are listed but never handled by Add; Remove takes them from their main unit.
                _allItems.AddRange(mainUnits.Where(a => a?.sensorUnits != null).SelectMany(a => a.sensorUnits));
                return _allItems;
            }
        }

        /// <summary>
        /// delete a node from our list
        /// </summary>
        /// <param name="settingsItem"></param>
        public void Remove(SettingsItem settingsItem)
        {
            // Dispatches on the runtime type, and the first matching case wins. List.Remove drops
            // the first entry equal to the item and does nothing when the item is absent, so
            // removing an unknown item, or removing one twice, has no effect.
            switch (settingsItem)
            {
                case Camera camera:
                    {
                        // Only one matching entry goes per call. A camera added twice needs two
                        // removals before it leaves All.
                        cameras.Remove((Camera)settingsItem); 
                        break;
                    }
                case Encoder encoder: { encoders.Remove((Encoder)settingsItem); break; }
                case MainUnit mainUnit: { mainUnits.Remove((MainUnit)settingsItem); break; }
                case Speaker speaker: { speakers.Remove((Speaker)settingsItem); break; }
                case DoorStation doorStation: { doorStations.Remove((DoorStation)settingsItem); break; }
                case Radar radar: { radars.Remove((Radar)settingsItem); break; }
                case Peoplecounter peoplecounter: { peopleCounters.Remove((Peoplecounter)settingsItem); break; }
                case Alerter alerter: { alerters.Remove((Alerter)settingsItem); break; }
                case ConnectivityDevice connectivityDevice: { connectivityDevices.Remove((ConnectivityDevice)settingsItem); break; }
                case PagingConsole pagingConsole: { pagingConsoles.Remove((PagingConsole)settingsItem); break; }
                case BodyWornCamera bodyWornCamera: { bodyWornCameras.Remove((BodyWornCamera)settingsItem); break; }
                case DockingStation dockingStation: { dockingStations.Remove((DockingStation)settingsItem); break; }
                case SystemController systemController: { systemControllers.Remove((SystemController)settingsItem); break; }
                case CameraExtension cameraExtension: { cameraExtensions.Remove((CameraExtension)settingsItem); break; }
                case Physicalaccesscontroller physicalAccessController:
                    {
                        //remove the readers too
                        RemoveReaders(physicalAccessController);

                        // The controller's door list stays in place with emptied reader lists, so
                        // any code still holding the controller sees its doors but no readers.
                        physicalAccessControllers.Remove((Physicalaccesscontroller)settingsItem); 
                        break; 
                    }
                case Decoder decoder: { decoders.Remove((Decoder)settingsItem); break; }
                // Any item that is not one of the top-level kinds is treated as a reader or a
                // sensor unit. Each search stops at the first controller or main unit that held
                // it, so at most one reader and one sensor unit are removed.
                default:
                    // A null settingsItem also lands here, since a type pattern never matches
                    // null.
                    foreach (var physicalAccessController in this.physicalAccessControllers)
                    {
                        // RemoveReader returns true only after it has removed a reader, which ends
                        // the controller search.
                        if (RemoveReader(physicalAccessController, settingsItem))
                        {
                            break;
                        }
                    }
                    foreach (var unit in this.mainUnits)
                    {
                        // A null main unit or a null sensor unit list makes the comparison with
                        // true false, so that entry is passed over rather than throwing.
                        if (unit?.sensorUnits?.Remove(settingsItem) == true)
                        {
                            break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// remove all readers from physical access controller
        /// </summary>
        /// <param name="a"></param>
        private static void RemoveReaders(Physicalaccesscontroller a)
        {
            // A null doors list makes the bound null and the comparison false, so the loop does
            // not run. Every door in a non-null list has both sides visited.
            for (int i = 0; i < a.doors?.Count; i++)
            {
                var door = a.doors[i];

                // Clear empties each reader list in place, so the side keeps the same list object.
                // A null side or null reader list is passed over.
                door.sideA?.readers?.Clear();

                door.sideB?.readers?.Clear();
            }
        }

        /// <summary>
        /// remove one of the multiple readers on a PAC
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        private static bool RemoveReader(Physicalaccesscontroller a, SettingsItem b)
        {
            // Doors are searched in order, with side A before side B within each door. The first
            // match returns true, so at most one reader is removed per call. A null doors list
            // stops the loop before it starts, as the sides do below.
            for (int i = 0; i < a.doors?.Count; i++)
            {
                var door = a.doors[i];

                // When sideA or its readers list is null the bound is null and the comparison is
                // false, so a missing side skips its loop.
                for (int i1 = 0; i1 < door.sideA?.readers?.Count; i1++)
                {
                    // Readers are compared with the == operator, unlike GetParent, which matches
                    // on id.
                    if (door.sideA?.readers?[i1] == b)
                    {
                        // List.Remove drops the first entry equal to the found reader. That is the
                        // one at i1 unless an equal entry sits earlier in the same list.
                        door.sideA?.readers.Remove(door.sideA?.readers[i1]);
                        return true;
                    }
                }

                for (int i1 = 0; i1 < door.sideB?.readers?.Count; i1++)
                {
                    if (door.sideB?.readers?[i1] == b)
                    {
                        door.sideB?.readers?.Remove(door.sideB?.readers[i1]);
                        return true;
                    }
                }
            }

            // False tells Remove to move on to the next controller.
            return false;
        }

        /// <summary>
        /// find the parent node of the object
        /// </summary>
        /// <param name="child"></param>
        /// <returns></returns>
        public SettingsItem GetParent(SettingsItem child)
        {
            // Matches on id rather than on the object, so a separate object carrying a reader's id
            // still finds that reader's controller. The first controller in list order wins.
            // Unlike All, this dereferences every controller entry and the child itself.
            SettingsItem parent = physicalAccessControllers.Where(a => a.doors != null && a.doors.Where(d => d.sideA?.readers != null).SelectMany(d => d.sideA.readers).Any(r => r.id == child.id))?.FirstOrDefault();

            if (parent != null)
            {
                return parent;
            }

            // Side B is searched only when no side-A reader matched. If an id appears on side A of
            // one controller and side B of another, the side-A controller is returned.
            parent = physicalAccessControllers.Where(a => a.doors != null && a.doors.Where(d => d.sideB?.readers != null).SelectMany(d => d.sideB.readers).Any(r => r.id == child.id))?.FirstOrDefault();

            if (parent != null)
            {
                return parent;
            }

            // Example: a sensor unit with id 3 in the second main unit returns that main unit,
            // provided no reader anywhere has id 3.
            parent = mainUnits.Where(a => a.sensorUnits != null && a.sensorUnits.Any(s => s.id == child.id))?.FirstOrDefault();

            if (parent != null)
            {
                return parent;
            }

            // Top-level items and anything not found get null, unless their id happens to equal
            // the id of some reader or sensor unit.
            return null;
        }

        /// <summary>
        /// Appends by runtime type with no duplicate check, so the same camera added twice is
        /// listed twice in All. Readers, null and any type without a case here match nothing and
        /// are dropped without error.
        /// </summary>
        public void Add(SettingsItem item)
        {
            switch (item)
            {
                case Camera camera: { cameras.Add((Camera)item); break; }
                case Encoder encoder: { encoders.Add((Encoder)item); break; }
                case MainUnit mainUnit: { mainUnits.Add((MainUnit)item); break; }
                case Speaker speaker: { speakers.Add((Speaker)item); break; }
                case DoorStation doorStation: { doorStations.Add((DoorStation)item); break; }
                case Radar radar: { radars.Add((Radar)item); break; }
                case Peoplecounter peoplecounter: { peopleCounters.Add((Peoplecounter)item); break; }
                case Alerter alerter: { alerters.Add((Alerter)item); break; }
                case ConnectivityDevice connectivityDevice: { connectivityDevices.Add((ConnectivityDevice)item); break; }
                case PagingConsole pagingConsole: { pagingConsoles.Add((PagingConsole)item); break; }
                case BodyWornCamera bodyWornCamera: { bodyWornCameras.Add((BodyWornCamera)item); break; }
                case DockingStation dockingStation: { dockingStations.Add((DockingStation)item); break; }
                case SystemController systemController: { systemControllers.Add((SystemController)item); break; }
                case CameraExtension cameraExtension: { cameraExtensions.Add((CameraExtension)item); break; }
                case Physicalaccesscontroller physicalAccessController: { physicalAccessControllers.Add((Physicalaccesscontroller)item); break; }
                case Decoder decoder: { decoders.Add((Decoder)item); break; }
            }
        }
    }
}
