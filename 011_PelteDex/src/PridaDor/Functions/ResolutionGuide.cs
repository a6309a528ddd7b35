/*
 * Holds one resolution guide zone: its type's name and colour, a far distance, a visibility flag,
 * and the point outlines collected for it. Setting ZoneType picks the filled region type name and
 * colour. Callers add points to CurrentRegionNear and CurrentRegionFar and then call
 * CloseCurrentRegion, which joins the two lists into one outline, passes it through
 * HelperFunctions.ClenupPointsList and appends the result to SubRegions. It then starts empty
 * lists for the next region.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.PridaDor.Functions
{
    public class ResolutionGuide
    {
        public ResolutionGuide() { }

        private ResolutionGuideZoneType zoneType;
        public ResolutionGuideZoneType ZoneType 
        { 
            get { return zoneType; } 
            set 
            { 
                // Each assignment also overwrites FilledRegionTypeName and, except for
                // UserDefined, FilledRegionTypeColor.
                zoneType = value;
                switch(zoneType)
                {
                    case ResolutionGuideZoneType.Max:
                        FilledRegionTypeName = "MODEL LOCK - RESOLUTION - MAX";
                        FilledRegionTypeColor = new Autodesk.Revit.DB.Color(128, 255, 255);
                        break;
                    case ResolutionGuideZoneType.DeadZone:
                        FilledRegionTypeName = "MODEL LOCK - RESOLUTION - LOW DETAIL";
                        FilledRegionTypeColor = new Autodesk.Revit.DB.Color(196, 59, 59);
                        break;
                    case ResolutionGuideZoneType.Detect:
                        FilledRegionTypeName = "MODEL LOCK - RESOLUTION - DETECT";
                        FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 240, 240);
                        break;
                    case ResolutionGuideZoneType.Observe:
                        FilledRegionTypeName = "MODEL LOCK - RESOLUTION - OBSERVE";
                        FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 210, 210);
                        break;
                    case ResolutionGuideZoneType.Recognize:
                        FilledRegionTypeName = "MODEL LOCK - RESOLUTION - RECOGNIZE";
                        FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 180, 180);
                        break;
                    case ResolutionGuideZoneType.Identify:
                        FilledRegionTypeName = "MODEL LOCK - RESOLUTION - IDENTIFY";
                        FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 150, 150);
                        break;
                    // Only the name is set here, so the colour keeps whatever value it had before;
                    // that is null if no colour was ever assigned.
                    case ResolutionGuideZoneType.UserDefined:
                        FilledRegionTypeName = "MODEL LOCK - RESOLUTION - USER DEFINED";
                        break;
                    case ResolutionGuideZoneType.BehindWindow:
                        FilledRegionTypeName = "MODEL LOCK - RESOLUTION - BEHIND WINDOW";
                        FilledRegionTypeColor = new Autodesk.Revit.DB.Color(153, 235, 255);
                        break;
                    default:
                        // Any enum value without a case gets a name with a new GUID, so each such
                        // assignment yields a different name, with white as the colour.
                        FilledRegionTypeName = string.Format("MODEL LOCK - RESOLUTION - {0}", Guid.NewGuid());
                        FilledRegionTypeColor = new Autodesk.Revit.DB.Color(255, 255, 255);
                        break;
                }
            } 
        }

        private double farDistance;
        public double FarDistance 
        { 
            get { return farDistance; } 
            set { farDistance = value; } 
        }

        /// <summary>
        /// New guides start visible.
        /// </summary>
        private bool m_visible = true;
        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        /// <summary>
        /// Both point lists start empty rather than null, so callers can add points straight away.
        /// </summary>
        private List<XYZ> currentRegionNear = new List<XYZ>();
        public List<XYZ> CurrentRegionNear 
        { 
            get { return currentRegionNear; } 
            set { currentRegionNear = value; }
        }

        private List<XYZ> currentRegionFar = new List<XYZ>();
        public List<XYZ> CurrentRegionFar
        {
            get { return currentRegionFar; }
            set { currentRegionFar = value; }
        }

        private string filledRegionTypeName;
        public string FilledRegionTypeName { get { return filledRegionTypeName; } set { filledRegionTypeName = value; } }

        private Autodesk.Revit.DB.Color filledRegionTypeColor;
        public Autodesk.Revit.DB.Color FilledRegionTypeColor { get { return filledRegionTypeColor; } set { filledRegionTypeColor = value; } }

        private FilledRegionType filledRegionType;
        public FilledRegionType FilledRegionType { get { return filledRegionType; } set { filledRegionType = value; } }

        public void CloseCurrentRegion(Autodesk.Revit.DB.Document doc)
        {
            // If either list is null, both are replaced with new empty lists and nothing is added
            // to SubRegions.
            if (CurrentRegionNear == null || CurrentRegionFar == null)
            {
                CurrentRegionNear = new List<XYZ>();
                CurrentRegionFar = new List<XYZ>();
            }
            else if (CurrentRegionNear.Count == 0 || CurrentRegionFar.Count == 0)
            {
                // If either list is empty, both are cleared, so points already in the other list
                // are dropped and no sub-region is made.
                CurrentRegionNear.Clear();
                CurrentRegionFar.Clear();
            }
            else
            {
                // This needs at least one near point and two far points. For example, one near and
                // one far point is discarded without a sub-region.
                if (CurrentRegionNear.Count >= 1 && CurrentRegionFar != null && CurrentRegionFar.Count >= 2)
                {
                    List<XYZ> points = new List<XYZ>();
                    // The near list is reversed in place, so a caller holding that list sees it
                    // reversed. Near [A,B,C] with far [D,E] gives the outline [C,B,A,D,E].
                    CurrentRegionNear.Reverse();
                    points.AddRange(CurrentRegionNear);
                    points.AddRange(CurrentRegionFar);
                    // The cleanup runs with a tolerance of 0.0001. If it returns null, the region
                    // is dropped.
                    points = HelperFunctions.ClenupPointsList(doc, points, 0.0001);
                    if (points != null) 
                    {
                        // SubRegions starts null and is created on the first region that survives
                        // cleanup.
                        if (SubRegions == null) 
                        {
                            SubRegions = new List<List<XYZ>>();
                        }
                        SubRegions.Add(points);
                    }
                }

                // New lists are assigned here rather than clearing the old ones, so earlier list
                // objects are left as they were.
                CurrentRegionNear = new List<XYZ>();
                CurrentRegionFar = new List<XYZ>();
            }
        }

        /// <summary>
        /// This stays null until a region is closed successfully, so readers must check for null.
        /// </summary>
        private List<List<XYZ>> subRegions;
        public List<List<XYZ>> SubRegions { get { return subRegions; } set { subRegions = value; } }
    }
}
