/*
 * Holds the state for one resolution guide zone: its zone type, two filled-region type names, a
 * fill colour, a far distance, a visibility flag and the point outlines it collects. Setting
 * ZoneType picks the names and colour in one step. Callers append points to CurrentRegionNear and
 * CurrentRegionFar, then call CloseCurrentRegion, which joins them into one outline, passes it
 * through HelperFunctions.ClenupPointsList and adds it to SubRegions. Both point lists are then
 * replaced with empty ones for the next region.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions;

using static StringTable;

public class ResolutionGuide
{
	private ResolutionGuideZoneType _zoneType;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool _visible = true;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private double _farDistance;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<XYZ> _currentRegionNear = new List<XYZ>();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<XYZ> _currentRegionFar = new List<XYZ>();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string _filledRegionTypeNameDori;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string _filledRegionTypeNamePcvs;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Autodesk.Revit.DB.Color _filledRegionTypeColor;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private FilledRegionType _filledRegionType;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<List<XYZ>> _subRegions;

	public ResolutionGuideZoneType ZoneType
	{
		get
		{
			return _zoneType;
		}
		// The names and colour are set before _zoneType, so they always match the last value
		// assigned.
		set
		{
			switch (value)
			{
			case ResolutionGuideZoneType.Max:
				FilledRegionTypeNameDORI = bwk(-1962638491);
				FilledRegionTypeNamePCVS = bwk(-1962638491);
				FilledRegionTypeColor = new Autodesk.Revit.DB.Color(128, byte.MaxValue, byte.MaxValue);
				break;
			case ResolutionGuideZoneType.DeadZone:
				FilledRegionTypeNameDORI = bwk(-1962634777);
				FilledRegionTypeNamePCVS = bwk(-1962634777);
				FilledRegionTypeColor = new Autodesk.Revit.DB.Color(196, 59, 59);
				break;
			case ResolutionGuideZoneType.Detect:
				FilledRegionTypeNameDORI = bwk(-1962638501);
				FilledRegionTypeNamePCVS = bwk(-1962638547);
				FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 240, 240);
				break;
			case ResolutionGuideZoneType.Observe:
				FilledRegionTypeNameDORI = bwk(-1962638539);
				FilledRegionTypeNamePCVS = bwk(-1962638562);
				FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 210, 210);
				break;
			case ResolutionGuideZoneType.Recognize:
				FilledRegionTypeNameDORI = bwk(-1962638342);
				FilledRegionTypeNamePCVS = bwk(-1962638399);
				FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 180, 180);
				break;
			case ResolutionGuideZoneType.Identify:
				FilledRegionTypeNameDORI = bwk(-1962638423);
				FilledRegionTypeNamePCVS = bwk(-1962638415);
				FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 150, 150);
				break;
			// The colour is not changed here, so a user-defined zone keeps whatever colour was set
			// before.
			case ResolutionGuideZoneType.UserDefined:
				FilledRegionTypeNameDORI = bwk(-1962638433);
				FilledRegionTypeNamePCVS = bwk(-1962638433);
				break;
			case ResolutionGuideZoneType.BehindWindow:
				FilledRegionTypeNameDORI = bwk(-1962634793);
				FilledRegionTypeNamePCVS = bwk(-1962634793);
				FilledRegionTypeColor = new Autodesk.Revit.DB.Color(153, 235, byte.MaxValue);
				break;
			default:
				// Guid.NewGuid is called once per name, so the two names differ from each other
				// and from every earlier call.
				FilledRegionTypeNameDORI = $"{bwk(-1962636165)}{Guid.NewGuid()}";
				FilledRegionTypeNamePCVS = $"{bwk(-1962636165)}{Guid.NewGuid()}";
				FilledRegionTypeColor = new Autodesk.Revit.DB.Color(byte.MaxValue, byte.MaxValue, byte.MaxValue);
				break;
			}
			_zoneType = value;
		}
	}

	public double FarDistance
	{
		get
		{
			return _farDistance;
		}
		set
		{
			_farDistance = value;
		}
	}

	public bool Visible
	{
		get
		{
			return _visible;
		}
		set
		{
			_visible = value;
		}
	}

	public List<XYZ> CurrentRegionNear
	{
		get
		{
			return _currentRegionNear;
		}
		set
		{
			_currentRegionNear = value;
		}
	}

	public List<XYZ> CurrentRegionFar
	{
		get
		{
			return _currentRegionFar;
		}
		set
		{
			_currentRegionFar = value;
		}
	}

	public string FilledRegionTypeNameDORI
	{
		get
		{
			return _filledRegionTypeNameDori;
		}
		set
		{
			_filledRegionTypeNameDori = value;
		}
	}

	public string FilledRegionTypeNamePCVS
	{
		get
		{
			return _filledRegionTypeNamePcvs;
		}
		set
		{
			_filledRegionTypeNamePcvs = value;
		}
	}

	public Autodesk.Revit.DB.Color FilledRegionTypeColor
	{
		get
		{
			return _filledRegionTypeColor;
		}
		set
		{
			_filledRegionTypeColor = value;
		}
	}

	public FilledRegionType FilledRegionType
	{
		get
		{
			return _filledRegionType;
		}
		set
		{
			_filledRegionType = value;
		}
	}

	/// <summary>
	/// Turns the current near and far point lists into one outline and resets both lists for the
	/// next region.
	/// </summary>
	public void CloseCurrentRegion(Document doc)
	{
		// A null list means no region can be built, so both are replaced with new empty lists.
		if (CurrentRegionNear == null || CurrentRegionFar == null)
		{
			CurrentRegionNear = new List<XYZ>();
			CurrentRegionFar = new List<XYZ>();
			return;
		}
		// Clear keeps the same list objects, unlike the other exits, which replace them.
		if (CurrentRegionNear.Count == 0 || CurrentRegionFar.Count == 0)
		{
			CurrentRegionNear.Clear();
			CurrentRegionFar.Clear();
			return;
		}
		// Needs at least one near point and two far points; with only one far point nothing is
		// stored, but the lists are still reset below.
		if (CurrentRegionNear.Count >= 1 && CurrentRegionFar != null && CurrentRegionFar.Count >= 2)
		{
			List<XYZ> list = new List<XYZ>();
			// Reverse works in place, so the near points are joined back to front. For near [A, B]
			// and far [C, D], the outline becomes [B, A, C, D].
			CurrentRegionNear.Reverse();
			list.AddRange(CurrentRegionNear);
			list.AddRange(CurrentRegionFar);
			// Points are cleaned with a tolerance of 0.0001; a null result means the outline is
			// dropped.
			list = HelperFunctions.ClenupPointsList(doc, list, 0.0001);
			if (list != null)
			{
				if (SubRegions == null)
				{
					SubRegions = new List<List<XYZ>>();
				}
				SubRegions.Add(list);
			}
		}
		// New lists are made instead of clearing the old ones, so any outside reference to the old
		// near list still holds its reversed points.
		CurrentRegionNear = new List<XYZ>();
		CurrentRegionFar = new List<XYZ>();
	}

	public List<List<XYZ>> SubRegions
	{
		get
		{
			return _subRegions;
		}
		set
		{
			_subRegions = value;
		}
	}
}
