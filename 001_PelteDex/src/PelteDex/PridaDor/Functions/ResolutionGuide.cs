/*
 * Describes one zone of a resolution guide: its kind, which selects a pair of filled-region type
 * names and a colour, and the outlines collected for it. Callers fill the near and far point
 * lists, then call CloseCurrentRegion. That method joins the two lists into one outline, cleans it
 * through HelperFunctions.ClenupPointsList, appends it to SubRegions and starts fresh lists for
 * the next region. The remaining properties are plain stored values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions
{
	public class ResolutionGuide
	{
		private ResolutionGuideZoneType _zoneType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _farDistance;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _visible = true;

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
			set
			{
				// Setting the zone type overwrites both names and the colour, so any custom names
				// assigned earlier are lost.
				switch (value)
				{
				case ResolutionGuideZoneType.Max:
					FilledRegionTypeNameDORI = "Axis - DORI Max Zone";
					FilledRegionTypeNamePCVS = "Axis - DORI Max Zone";
					// byte.MaxValue is 255, so this colour is (128, 255, 255).
					FilledRegionTypeColor = new Autodesk.Revit.DB.Color(128, byte.MaxValue, byte.MaxValue);
					break;
				case ResolutionGuideZoneType.DeadZone:
					FilledRegionTypeNameDORI = "Axis - DORI Dead Zone";
					FilledRegionTypeNamePCVS = "Axis - DORI Dead Zone";
					FilledRegionTypeColor = new Autodesk.Revit.DB.Color(196, 59, 59);
					break;
				case ResolutionGuideZoneType.Detect:
					FilledRegionTypeNameDORI = "Axis - DORI Detect (25 px/m)";
					FilledRegionTypeNamePCVS = "Axis - PVRS Detect (12.5 px/m)";
					FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 240, 240);
					break;
				case ResolutionGuideZoneType.Observe:
					FilledRegionTypeNameDORI = "Axis - DORI Observe (63 px/m)";
					FilledRegionTypeNamePCVS = "Axis - PVRS Observe (31.5 px/m)";
					FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 210, 210);
					break;
				case ResolutionGuideZoneType.Recognize:
					FilledRegionTypeNameDORI = "Axis - DORI Recognize (125 px/m)";
					FilledRegionTypeNamePCVS = "Axis - PVRS Recognize (63 px/m)";
					FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 180, 180);
					break;
				case ResolutionGuideZoneType.Identify:
					FilledRegionTypeNameDORI = "Axis - DORI Identify (250 px/m)";
					FilledRegionTypeNamePCVS = "Axis - PVRS Identify (125 px/m)";
					FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 150, 150);
					break;
				// No colour is assigned here, so a UserDefined zone keeps whatever colour it had
				// before.
				case ResolutionGuideZoneType.UserDefined:
					FilledRegionTypeNameDORI = "Axis - DORI User Defined";
					FilledRegionTypeNamePCVS = "Axis - DORI User Defined";
					break;
				case ResolutionGuideZoneType.BehindWindow:
					FilledRegionTypeNameDORI = "Axis - DORI Behind Window";
					FilledRegionTypeNamePCVS = "Axis - DORI Behind Window";
					FilledRegionTypeColor = new Autodesk.Revit.DB.Color(153, 235, byte.MaxValue);
					break;
				default:
					// Each name gets its own fresh Guid, so the two names differ from each other
					// and from those of any earlier unknown zone.
					FilledRegionTypeNameDORI = $"Axis - DORI Unknown Zone {Guid.NewGuid()}";
					FilledRegionTypeNamePCVS = $"Axis - DORI Unknown Zone {Guid.NewGuid()}";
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

		public void CloseCurrentRegion(Document doc)
		{
			// If either list is null, both are replaced with empty lists and no outline is
			// produced.
			if (CurrentRegionNear == null || CurrentRegionFar == null)
			{
				CurrentRegionNear = new List<XYZ>();
				CurrentRegionFar = new List<XYZ>();
			}
			else
			{
				// If either list is empty, both are cleared in place and the method returns
				// without recording an outline.
				if (CurrentRegionNear.Count == 0 || CurrentRegionFar.Count == 0)
				{
					CurrentRegionNear.Clear();
					CurrentRegionFar.Clear();
					return;
				}
				// An outline needs at least one near point and two far points. With one near point
				// and one far point, for example, the lists are dropped without adding anything.
				if (CurrentRegionNear.Count >= 1 && CurrentRegionFar != null && CurrentRegionFar.Count >= 2)
				{
					List<XYZ> outline = new List<XYZ>();
					// Reverse changes CurrentRegionNear itself. For near [A,B] and far [C,D], the
					// outline becomes [B,A,C,D].
					CurrentRegionNear.Reverse();
					outline.AddRange(CurrentRegionNear);
					outline.AddRange(CurrentRegionFar);
					// Points are cleaned with a tolerance of 0.0001. A null result means this
					// region adds no outline.
					outline = HelperFunctions.ClenupPointsList(doc, outline, 0.0001);
					if (outline != null)
					{
						// SubRegions is created on the first outline that is kept.
						if (SubRegions == null)
						{
							SubRegions = new List<List<XYZ>>();
						}
						SubRegions.Add(outline);
					}
				}
				// New lists are assigned here rather than clearing the old ones, so the previous
				// list objects are left unchanged.
				CurrentRegionNear = new List<XYZ>();
				CurrentRegionFar = new List<XYZ>();
			}
		}

		/// <summary>
		/// This stays null until CloseCurrentRegion keeps its first outline. Each entry is one
		/// cleaned outline.
		/// </summary>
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
}
