/*
 * Holds the state of one coverage zone drawn as a filled region in a plan view. The zone type
 * picks the filled region type name and color, and boundary points are gathered into a near list
 * and a far list. Callers add points to CurrentRegionNear and CurrentRegionFar and then call
 * CloseCurrentRegion. That call joins the two lists into one outline, appends it to SubRegions and
 * starts empty lists for the next outline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions;

namespace PelteDex.FenbeVos.Functions
{
    public class ResolutionGuide
    {
        /// <summary>
        /// Backing field for ZoneType, written only after the setter has assigned the matching name
        /// and color.
        /// </summary>
        ResolutionGuideZoneType _ZoneType;

        public ResolutionGuideZoneType ZoneType
        {
            get { return _ZoneType; }
            // Setting ZoneType overwrites FilledRegionTypeName and, for every case but
            // UserDefined, also FilledRegionTypeColor. Set ZoneType before assigning a custom name
            // or color, or the custom values are replaced.
            set
            {
                switch (value)
                {
                    case ResolutionGuideZoneType.Max:
                        FilledRegionTypeName = "AX_FloorPlanViewGuideMax";
                        FilledRegionTypeColor = new Color(128, 255, 255);
                        break;
                    case ResolutionGuideZoneType.DeadZone:
                        FilledRegionTypeName = "AX_FloorPlanViewGuideDeadZone100";
                        FilledRegionTypeColor = new Color(196, 59, 59);
                        break;
                    case ResolutionGuideZoneType.Detect:
                        FilledRegionTypeName = "AX_FloorPlanViewGuideDetect25";
                        FilledRegionTypeColor = new Color(0, 240, 240);
                        break;
                    case ResolutionGuideZoneType.Observe:
                        FilledRegionTypeName = "AX_FloorPlanViewGuideObserve40";
                        FilledRegionTypeColor = new Color(0, 210, 210);
                        break;
                    case ResolutionGuideZoneType.Recognize:
                        FilledRegionTypeName = "AX_FloorPlanViewGuideRecognize60";
                        FilledRegionTypeColor = new Color(0, 180, 180);
                        break;
                    case ResolutionGuideZoneType.Identify:
                        FilledRegionTypeName = "AX_FloorPlanViewGuideIdentify120";
                        FilledRegionTypeColor = new Color(0, 150, 150);
                        break;
                    // UserDefined takes its name from the resource table and leaves
                    // FilledRegionTypeColor as it was, so a color set earlier carries over.
                    case ResolutionGuideZoneType.UserDefined:
                        FilledRegionTypeName = ResourceStrings.GetString(271244778);
                        break;

                    case ResolutionGuideZoneType.BehindWindow:
                        FilledRegionTypeName = "AX_Camera_FOV_Behind_Window_Row_";
                        FilledRegionTypeColor = new Color(153, 235, 255);
                        break;

                    default:
                        // Any other value gets a name from a new GUID on each assignment, so
                        // setting the same value twice yields two different names.
                        FilledRegionTypeName = string.Format("AX_FloorPlanViewGuideUserDefined_{0}", Guid.NewGuid());
                        FilledRegionTypeColor = new Color(255, 255, 255);
                        break;
                }                
                _ZoneType = value; 
            }
        }
        
        public double FarDistance { get; set; }
        public bool Visible { get; set; } = true;
        /// <summary>
        /// Points along the near and far edges of the outline being built; both start empty and are
        /// consumed by CloseCurrentRegion.
        /// </summary>
        public List<XYZ> CurrentRegionNear { get; set; } = new List<XYZ>();
        public List<XYZ> CurrentRegionFar { get; set; } = new List<XYZ>();

        public string FilledRegionTypeName { get; set; }
        public Color FilledRegionTypeColor { get; set; }
        public FilledRegionType FilledRegionType { get; set; }


        
        public void CloseCurrentRegion(Document doc)
        {
        

            // If either list is null, both are replaced with empty lists and nothing is stored.
            if (CurrentRegionNear == null || CurrentRegionFar == null)
            {
                CurrentRegionNear = new List<XYZ>();
            
                CurrentRegionFar = new List<XYZ>();
                return;
            }

            // If either list is empty, the points in the other are dropped, because one edge alone
            // cannot form an outline.
            if (CurrentRegionNear.Count == 0 || CurrentRegionFar.Count == 0)
            {
                CurrentRegionNear.Clear(); 

                CurrentRegionFar.Clear();
                return;
            }


            // An outline needs at least one near point and two far points. With near points and a
            // single far point, nothing is stored and the lists are only reset below.
            if (CurrentRegionNear.Count >= 1 && CurrentRegionFar!=null && CurrentRegionFar.Count >= 2 )
            {
                List<XYZ> SubRegion = new List<XYZ>();

                // The near list is reversed in place and followed by the far points. For example,
                // near [A, B] and far [C, D] give the outline [B, A, C, D].
                CurrentRegionNear.Reverse();

              

                SubRegion.AddRange(CurrentRegionNear);
                SubRegion.AddRange(CurrentRegionFar);

                // Points are tidied with a tolerance of 0.0001; a null result discards this
                // outline.
                SubRegion = HelperFunctions.ClenupPointsList(doc, SubRegion, 0.0001);
               

                if (SubRegion != null)
                {

                    if (SubRegions == null)
                    {
                        SubRegions = new List<List<XYZ>>(); 
                    }
                    
                   

                    SubRegions.Add(SubRegion);
                }

            }


            // Fresh lists are assigned rather than cleared, so any caller still holding the old
            // lists keeps their contents.
            CurrentRegionNear = new List<XYZ>();

            CurrentRegionFar = new List<XYZ>();
        }


        /// <summary>
        /// Closed outlines in the order they were closed; this stays null until the first
        /// successful CloseCurrentRegion.
        /// </summary>
        public List<List<XYZ>> SubRegions { get; set; }
    } // class



} //namespace
