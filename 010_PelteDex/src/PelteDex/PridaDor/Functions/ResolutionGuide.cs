/*
 * Holds one resolution-guide zone: setting ZoneType picks the filled-region type name and colour
 * for it, and CloseCurrentRegion turns the pending near and far point lists into a polygon stored
 * in SubRegions. Callers fill CurrentRegionNear and CurrentRegionFar, then call CloseCurrentRegion
 * to commit them and start a new pair of lists.
 */
using System;

namespace PelteDex.PridaDor.Functions
{
	public class ResolutionGuide
	{
		private ResolutionGuideZoneType zoneType;

		public ResolutionGuideZoneType ZoneType
		{
			get
			{
				return zoneType;
			}
			set
			{
				// Name and colour are set before zoneType is stored, so they follow the latest
				// value assigned.
				switch (value)
				{
				case ResolutionGuideZoneType.Max:
					FilledRegionTypeName = EncodedStrings.qq(1896783358);
					FilledRegionTypeColor = new Autodesk.Revit.DB.Color(128, byte.MaxValue, byte.MaxValue);
					break;
				case ResolutionGuideZoneType.DeadZone:
					FilledRegionTypeName = EncodedStrings.qq(1896777884);
					FilledRegionTypeColor = new Autodesk.Revit.DB.Color(196, 59, 59);
					break;
				case ResolutionGuideZoneType.Detect:
					FilledRegionTypeName = EncodedStrings.qq(1896783324);
					FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 240, 240);
					break;
				case ResolutionGuideZoneType.Observe:
					FilledRegionTypeName = EncodedStrings.qq(1896783142);
					FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 210, 210);
					break;
				case ResolutionGuideZoneType.Recognize:
					FilledRegionTypeName = EncodedStrings.qq(1896783153);
					FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 180, 180);
					break;
				case ResolutionGuideZoneType.Identify:
					FilledRegionTypeName = EncodedStrings.qq(1896783126);
					FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 150, 150);
					break;
				// UserDefined sets only the name and keeps whatever FilledRegionTypeColor already
				// holds.
				case ResolutionGuideZoneType.UserDefined:
					FilledRegionTypeName = EncodedStrings.qq(1896783230);
					break;
				case ResolutionGuideZoneType.BehindWindow:
					FilledRegionTypeName = EncodedStrings.qq(1896777932);
					FilledRegionTypeColor = new Autodesk.Revit.DB.Color(153, 235, byte.MaxValue);
					break;
				default:
					// Unlisted values get a fresh Guid in the name, so each such assignment yields
					// a distinct type name, coloured white.
					FilledRegionTypeName = string.Format(EncodedStrings.qq(1896783170), Guid.NewGuid());
					FilledRegionTypeColor = new Autodesk.Revit.DB.Color(byte.MaxValue, byte.MaxValue, byte.MaxValue);
					break;
				}
				zoneType = value;
			}
		}

		public double FarDistance { get; set; }

		public bool Visible { get; set; } = true;


		public System.Collections.Generic.List<Autodesk.Revit.DB.XYZ> CurrentRegionNear { get; set; } = new System.Collections.Generic.List<Autodesk.Revit.DB.XYZ>();


		public System.Collections.Generic.List<Autodesk.Revit.DB.XYZ> CurrentRegionFar { get; set; } = new System.Collections.Generic.List<Autodesk.Revit.DB.XYZ>();


		public string FilledRegionTypeName { get; set; }

		public Autodesk.Revit.DB.Color FilledRegionTypeColor { get; set; }

		public Autodesk.Revit.DB.FilledRegionType FilledRegionType { get; set; }

		public void CloseCurrentRegion(Autodesk.Revit.DB.Document doc)
		{
			// Null or empty lists are reset and any partial points dropped, so no sub-region is
			// added in those cases.
			if (CurrentRegionNear == null || CurrentRegionFar == null)
			{
				CurrentRegionNear = new System.Collections.Generic.List<Autodesk.Revit.DB.XYZ>();
				CurrentRegionFar = new System.Collections.Generic.List<Autodesk.Revit.DB.XYZ>();
			}
			else if (CurrentRegionNear.Count == 0 || CurrentRegionFar.Count == 0)
			{
				CurrentRegionNear.Clear();
				CurrentRegionFar.Clear();
			}
			else
			{
				// A sub-region needs at least one near point and two far points; otherwise the
				// points are discarded.
				if (CurrentRegionNear.Count >= 1 && CurrentRegionFar != null && CurrentRegionFar.Count >= 2)
				{
					System.Collections.Generic.List<Autodesk.Revit.DB.XYZ> list = new System.Collections.Generic.List<Autodesk.Revit.DB.XYZ>();
					// The outline runs back along the near points, then forward along the far
					// points: near [A,B] and far [C,D] give [B,A,C,D].
					CurrentRegionNear.Reverse();
					list.AddRange(CurrentRegionNear);
					list.AddRange(CurrentRegionFar);
					// A null result from cleanup adds nothing.
					list = HelperFunctions.ClenupPointsList(doc, list, 0.0001);
					if (list != null)
					{
						if (SubRegions == null)
						{
							SubRegions = new System.Collections.Generic.List<System.Collections.Generic.List<Autodesk.Revit.DB.XYZ>>();
						}
						SubRegions.Add(list);
					}
				}
				// New lists are assigned, so the reversed near list is not reused.
				CurrentRegionNear = new System.Collections.Generic.List<Autodesk.Revit.DB.XYZ>();
				CurrentRegionFar = new System.Collections.Generic.List<Autodesk.Revit.DB.XYZ>();
			}
		}

		/// <summary>
		/// Stays null until the first sub-region is committed.
		/// </summary>
		public System.Collections.Generic.List<System.Collections.Generic.List<Autodesk.Revit.DB.XYZ>> SubRegions { get; set; }
	}
}
