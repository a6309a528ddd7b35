/*
 * Holds a site design's devices in one list per device kind, filled and written by Newtonsoft.Json
 * through the lowercase list properties. All flattens every list into one SettingsItem list, and
 * adds the door readers nested under access controllers and the sensor units nested under main
 * units. Add and Remove pick the target list by the item's runtime type. Remove falls back to
 * searching the nested reader and sensor unit lists, and GetParent finds the device holding a
 * nested item by id. All lists live in the instance's fields and are changed in place.
 */
using PelteDex.PridaDor.Functions.AllaZa.Classes.Cameras;
using PelteDex.PridaDor.Functions.AllaZa.Classes.Readers;
using PelteDex.PridaDor.Functions.AllaZa.Codeflow;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Items
{
	/// <summary>
	/// Each backing field is hidden from the debugger so only the matching property shows. Every
	/// field starts as an empty list, so a new instance has no null lists until a setter or the
	/// deserializer assigns one.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<Camera> cameraList = [];
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<Encoder> encoderList = [];
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<MainUnit> mainUnitList = [];
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<Speaker> speakerList = [];
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<DoorStation> doorStationList = [];
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<Physicalaccesscontroller> physicalAccessControllerList = [];
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<Radar> radarList = [];
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<Decoder> decoderList = [];
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<Peoplecounter> peopleCounterList = [];
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<Alerter> alerterList = [];
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<ConnectivityDevice> connectivityDeviceList = [];
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<PagingConsole> pagingConsoleList = [];
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<BodyWornCamera> bodyWornCameraList = [];
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<DockingStation> dockingStationList = [];
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<SystemController> systemControllerList = [];
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<CameraExtension> cameraExtensionList = [];


	/// <summary>
	/// The property names, not the field names, become the JSON keys, so renaming a property
	/// changes the stored format. A setter swaps in the caller's list object itself, so later Add
	/// and Remove calls change that list.
	/// </summary>
	public List<Camera> cameras
	{
		get { return this.cameraList; }
		set { this.cameraList = value; }
	}

	public List<Encoder> encoders
	{
		get { return this.encoderList; }
		set { this.encoderList = value; }
	}

	public List<MainUnit> mainUnits
	{
		get { return this.mainUnitList; }
		set { this.mainUnitList = value; }
	}

	public List<Speaker> speakers
	{
		get { return this.speakerList; }
		set { this.speakerList = value; }
	}

	public List<DoorStation> doorStations
	{
		get { return this.doorStationList; }
		set { this.doorStationList = value; }
	}

	public List<Physicalaccesscontroller> physicalAccessControllers
	{
		get { return this.physicalAccessControllerList; }
		set { this.physicalAccessControllerList = value; }
	}

	public List<Radar> radars
	{
		get { return this.radarList; }
		set { this.radarList = value; }
	}

	public List<Decoder> decoders
	{
		get { return this.decoderList; }
		set { this.decoderList = value; }
	}

	public List<Peoplecounter> peopleCounters
	{
		get { return this.peopleCounterList; }
		set { this.peopleCounterList = value; }
	}

	public List<Alerter> alerters
	{
		get { return this.alerterList; }
		set { this.alerterList = value; }
	}

	public List<ConnectivityDevice> connectivityDevices
	{
		get { return this.connectivityDeviceList; }
		set { this.connectivityDeviceList = value; }
	}

	public List<PagingConsole> pagingConsoles
	{
		get { return this.pagingConsoleList; }
		set { this.pagingConsoleList = value; }
	}

	public List<BodyWornCamera> bodyWornCameras
	{
		get { return this.bodyWornCameraList; }
		set { this.bodyWornCameraList = value; }
	}

	public List<DockingStation> dockingStations
	{
		get { return this.dockingStationList; }
		set { this.dockingStationList = value; }
	}
	public List<SystemController> systemControllers
	{
		get { return this.systemControllerList; }
		set { this.systemControllerList = value; }
	}

	public List<CameraExtension> cameraExtensions
	{
		get { return this.cameraExtensionList; }
		set { this.cameraExtensionList = value; }
	}

	/// <summary>
	/// Ignored by the serializer so the flattened copy is neither written out nor read back. Each
	/// get builds a new list, so adding to or removing from the result leaves the stored lists
	/// unchanged.
	/// </summary>
	[JsonIgnore]
	public List<SettingsItem> All
	{
		get
		{
			var allItems = new List<SettingsItem>();
			// Top-level devices come first, in this fixed order, ahead of any nested items.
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
			allItems.AddRange(bodyWornCameras);
			allItems.AddRange(dockingStations);
			allItems.AddRange(systemControllers);
			allItems.AddRange(cameraExtensions);

			// Side A readers of every door on every controller come next, then side B readers.
			// Controllers with no doors and sides with no reader list are skipped. A reader listed
			// on both sides appears twice.
			allItems.AddRange(physicalAccessControllers.Where(a => a?.doors != null).SelectMany(a => a.doors.Where(a => a.sideA?.readers != null).SelectMany(a => a.sideA.readers)));
			allItems.AddRange(physicalAccessControllers.Where(a => a?.doors != null).SelectMany(a => a.doors.Where(a => a.sideB?.readers != null).SelectMany(a => a.sideB.readers)));

			// Sensor units come last, taken from main units that have a sensor unit list.
			allItems.AddRange(mainUnits.Where(a => a?.sensorUnits != null).SelectMany(a => a.sensorUnits));

			return allItems;
		}
	}

	/// <summary>
	/// Removes one item from whichever list holds it, matching by reference through List.Remove.
	/// Unknown or null items go to the default branch.
	/// </summary>
	public void Remove(SettingsItem settingsItem)
	{
		// C# tries the cases top to bottom and the first type that matches wins, so a type
		// deriving from an earlier case's type is handled by that earlier case. The null guards
		// never change the outcome because type patterns do not match null.
		switch (settingsItem)
		{
			case Camera t when t != null: cameras.Remove((Camera)settingsItem); break;
			case Encoder t when t != null: encoders.Remove((Encoder)settingsItem); break;
			case MainUnit t when t != null: mainUnits.Remove((MainUnit)settingsItem); break;
			case Speaker t when t != null: speakers.Remove((Speaker)settingsItem); break;
			case DoorStation t when t != null: doorStations.Remove((DoorStation)settingsItem); break;
			case Radar t when t != null: radars.Remove((Radar)settingsItem); break;
			case Peoplecounter t when t != null: peopleCounters.Remove((Peoplecounter)settingsItem); break;
			case Alerter t when t != null: alerters.Remove((Alerter)settingsItem); break;
			case ConnectivityDevice t when t != null: connectivityDevices.Remove((ConnectivityDevice)settingsItem); break;
			case PagingConsole t when t != null: pagingConsoles.Remove((PagingConsole)settingsItem); break;
			case BodyWornCamera t when t != null: bodyWornCameras.Remove((BodyWornCamera)settingsItem); break;
			case DockingStation t when t != null: dockingStations.Remove((DockingStation)settingsItem); break;
			case SystemController t when t != null: systemControllers.Remove((SystemController)settingsItem); break;
			case CameraExtension t when t != null: cameraExtensions.Remove((CameraExtension)settingsItem); break;
			// The controller's door readers are emptied before the controller leaves its list, so
			// All no longer returns them.
			case Physicalaccesscontroller t when t != null:
				var controller = (Physicalaccesscontroller)settingsItem;
				CleanupControllerReferences(controller);
				physicalAccessControllers.Remove((Physicalaccesscontroller)settingsItem); break;
			case Decoder t when t != null: decoders.Remove((Decoder)settingsItem); break;
			// Other items are treated as door readers or sensor units and searched across every
			// controller, then every main unit. Each search stops at the first one that held the
			// item. If nothing matches, nothing changes.
			default:
				foreach (var pac in physicalAccessControllers)
				{
					var result = recursiveRemove(pac, settingsItem);
					if (result)
						break;
				}
				foreach (var unit in mainUnits)
				{
					if (unit?.sensorUnits?.Remove(settingsItem) == true)
						break;
				}
				break;
		}
	}

	/// <summary>
	/// Empties every reader list on both sides of every door of the controller. The doors and sides
	/// themselves stay.
	/// </summary>
	private static void CleanupControllerReferences(Physicalaccesscontroller a)
	{
		// When doors is null, comparing i with a null count is false, so the loop never runs.
		for (int i = 0; i < a.doors?.Count; i++)
		{
			Door door = a.doors[i];
			// Counts down so each index stays valid while items are removed. For example, with 3
			// readers j takes 2, 1, 0 and the list ends empty. A missing side or reader list gives
			// a start of -1, so nothing runs.
			for (int j = (door.sideA?.readers?.Count() ?? 0) - 1; j >= 0; j--)
			{
				door.sideA.readers.Remove(door.sideA.readers[j]);
			}

			for (int j = (door.sideB?.readers?.Count() ?? 0) - 1; j >= 0; j--)
			{
				door.sideB.readers.Remove(door.sideB.readers[j]);
			}
		}
	}

	/// <summary>
	/// Despite its name it does not recurse. It walks the doors in order, checks side A before side
	/// B, and removes the first reader equal to b by the == operator. It returns true on the first
	/// removal and false if nothing matched.
	/// </summary>
	private static bool recursiveRemove(Physicalaccesscontroller a, SettingsItem b)
	{
		for (int i = 0; i < a.doors?.Count; i++)
		{
			Door door = a.doors[i];
			// A missing side or reader list makes the count null, so the comparison is false and
			// that side is skipped.
			for (int j = 0; j < door.sideA?.readers?.Count(); j++)
			{
				if (door.sideA?.readers[j] == b)
				{
					door.sideA?.readers.Remove(door.sideA?.readers[j]);
					return true;
				}
			}

			for (int j = 0; j < door.sideB?.readers?.Count(); j++)
			{
				if (door.sideB?.readers[j] == b)
				{
					door.sideB?.readers.Remove(door.sideB?.readers[j]);
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Matches by id, not by reference, so any object with the same id as a nested reader or sensor
	/// unit resolves to that item's holder. Side A readers of all controllers are searched first,
	/// then side B readers, then main unit sensor units. The first hit in that order wins, and null
	/// means no holder was found.
	/// </summary>
	public SettingsItem GetParent(SettingsItem child)
	{
		SettingsItem retval;

		var firstPAC = physicalAccessControllers.Where(a => a.doors != null && a.doors.Where(a => a.sideA?.readers != null).Any(a => a.sideA.readers.Any(a => a.id == child.id))).FirstOrDefault();

		if (firstPAC != null)
		{
			retval = firstPAC;
		}
		else
		{
			var secondPAC = physicalAccessControllers.Where(a => a.doors != null && a.doors.Where(a => a.sideB?.readers != null).Any(a => a.sideB.readers.Any(a => a.id == child.id))).FirstOrDefault();

			if (secondPAC != null)
			{
				retval = secondPAC;
			}
			else
			{
				var mbu = mainUnits.Where(a => a.sensorUnits != null && a.sensorUnits.Any(a => a.id == child.id)).FirstOrDefault();

				if (mbu != null)
				{
					retval = mbu;
				}
				else
				{
					retval = null;
				}
			}
		}

		return retval;
	}

	/// <summary>
	/// Appends to the list for the item's runtime type, using the same case order as Remove. Null
	/// and types with no case are dropped silently, and an item already present is added again.
	/// </summary>
	public void Add(SettingsItem item)
	{
		switch (item)
		{
			case Camera t when t != null: cameras.Add((Camera)item); break;
			case Encoder t when t != null: encoders.Add((Encoder)item); break;
			case MainUnit t when t != null: mainUnits.Add((MainUnit)item); break;
			case Speaker t when t != null: speakers.Add((Speaker)item); break;
			case DoorStation t when t != null: doorStations.Add((DoorStation)item); break;
			case Radar t when t != null: radars.Add((Radar)item); break;
			case Peoplecounter t when t != null: peopleCounters.Add((Peoplecounter)item); break;
			case Alerter t when t != null: alerters.Add((Alerter)item); break;
			case ConnectivityDevice t when t != null: connectivityDevices.Add((ConnectivityDevice)item); break;
			case PagingConsole t when t != null: pagingConsoles.Add((PagingConsole)item); break;
			case BodyWornCamera t when t != null: bodyWornCameras.Add((BodyWornCamera)item); break;
			case DockingStation t when t != null: dockingStations.Add((DockingStation)item); break;
			case SystemController t when t != null: systemControllers.Add((SystemController)item); break;
			case CameraExtension t when t != null: cameraExtensions.Add((CameraExtension)item); break;
			case Physicalaccesscontroller t when t != null: physicalAccessControllers.Add((Physicalaccesscontroller)item); break;
			case Decoder t when t != null: decoders.Add((Decoder)item); break;
			default: break;
		}
	}
}
