/*
 * Models one zone of a resolution guide in Revit. Setting the zone type picks the name and color
 * for its filled region type. Callers collect points in CurrentRegionNear and CurrentRegionFar,
 * then call CloseCurrentRegion. That call joins the two lists into one outline, adds it to
 * SubRegions and starts empty lists for the next outline.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.PridaDor.Functions
{
    public class ResolutionGuide
    {
        private ResolutionGuideZoneType _zoneType;



        public ResolutionGuideZoneType ZoneType
        {
            get { return _zoneType; }
            // The name and color are set before _zoneType is stored, so reading them right after
            // assigning ZoneType gives the values for the new type.
            set
            {
                switch (value)
                {
                    case ResolutionGuideZoneType.Max:
                       this.FilledRegionTypeName = "Max";
                       this.FilledRegionTypeColor = new Autodesk.Revit.DB.Color(128, 255, 255);
                        break;

                    case ResolutionGuideZoneType.DeadZone:
                        this.FilledRegionTypeName = "Dead Zone";
                        this.FilledRegionTypeColor = new Autodesk.Revit.DB.Color(196, 59, 59);
                        break;

                    case ResolutionGuideZoneType.Detect:
                        this.FilledRegionTypeName = "Detect";
                        this.FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 240, 240);
                        break;

                    case ResolutionGuideZoneType.Observe:
                        this.FilledRegionTypeName = "Observe";
                        this.FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 210, 210);
                        break;
                    case ResolutionGuideZoneType.Recognize:
                        this.FilledRegionTypeName = "Recognize";
                        this.FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 180, 180);
                        break;

                    case ResolutionGuideZoneType.Identify:
                        this.FilledRegionTypeName = "Identify";
                        this.FilledRegionTypeColor = new Autodesk.Revit.DB.Color(0, 150, 150);
                        break;
                   
                    // UserDefined changes only the name. FilledRegionTypeColor keeps whatever it
                    // held before, which is null if no color was ever set.
                    case ResolutionGuideZoneType.UserDefined:
                        this.FilledRegionTypeName = "User Defined";
                        break;
                    case ResolutionGuideZoneType.BehindWindow:
                        this.FilledRegionTypeName = "Behind Window";
                        this.FilledRegionTypeColor = new Autodesk.Revit.DB.Color(153, 235, 255);
                        break;
                    // Any enum value not listed, such as a cast integer, gets a new Guid in its
                    // name on every assignment, so setting it twice gives two different names; the
                    // color is white.
                    default:
                        this.FilledRegionTypeName = $"User Defined {Guid.NewGuid()}";
                        this.FilledRegionTypeColor = new Autodesk.Revit.DB.Color(255, 255, 255);
                        break;
                }
                    
                    
                 
                _zoneType = value;
            }
        } 
        public double FarDistance { get; set; }
        public bool Visible { get; set; } = true;
        /// <summary>
        /// These lists hold the points of the outline being built, and CloseCurrentRegion reads and
        /// then replaces them.
        /// </summary>
        public List<XYZ> CurrentRegionNear { get; set; } = new List<XYZ>();
        public List<XYZ> CurrentRegionFar { get; set; } = new List<XYZ>();
        public string FilledRegionTypeName { get; set; }
        public Color FilledRegionTypeColor { get; set; }
        public FilledRegionType FilledRegionType { get; set; }
        /// <summary>
        /// Each call either turns the stored points into one outline or drops them, and every
        /// branch leaves both lists empty and not null.
        /// </summary>
        public void CloseCurrentRegion(Document doc)
        {
            if (CurrentRegionNear == null || CurrentRegionFar == null)
            {
                // At least one of the regions is null, initialize them
                CurrentRegionNear = new List<XYZ>();
                CurrentRegionFar = new List<XYZ>();
            }
            else
            {


                // If only one side has points, no outline can be formed, so those points are
                // discarded.
                if (CurrentRegionNear.Count == 0 || CurrentRegionFar.Count == 0)
                {
                    // Clear the lists if either is empty
                    CurrentRegionNear.Clear();
                    CurrentRegionFar.Clear();
                }
                else
                {
                    // An outline needs at least one near point and two far points. With near [A,
                    // B] and far [C, D], near is reversed in place and the combined list is [B, A,
                    // C, D]. If far has only one point, nothing is added, but both lists are still
                    // replaced below.
                    if (CurrentRegionNear.Count >= 1 && CurrentRegionFar != null && CurrentRegionFar.Count >= 2)
                    {
                        // Create a new list and combine the points from both regions
                        List<XYZ> combinedList = new List<XYZ>();

                        // Add points from CurrentRegionNear (in reverse order)
                        CurrentRegionNear.Reverse();
                        combinedList.AddRange(CurrentRegionNear);

                        // Add points from CurrentRegionFar
                        combinedList.AddRange(CurrentRegionFar);

                        // The combined points go through HelperFunctions.ClenupPointsList with a
                        // tolerance of 0.0001, and a null result means no outline is kept.
                        combinedList = HelperFunctions.ClenupPointsList(doc,combinedList,0.0001);
                        if (combinedList != null)
                        {
                            if (SubRegions == null)
                            {
                                // SubRegions has no initializer, so it stays null until the first
                                // outline is stored.
                                this.SubRegions = new List<List<XYZ>>();
                            }
                            SubRegions.Add(combinedList);
                        }
                    }

                    // Create new regions for the next iteration
                    CurrentRegionNear = new List<XYZ>();
                    CurrentRegionFar = new List<XYZ>();
                }
            }
        }
        /// <summary>
        /// Each inner list is one finished outline, kept in the order that CloseCurrentRegion
        /// produced them.
        /// </summary>
        public List<List<XYZ>> SubRegions { get; set; }
       
    }
}
