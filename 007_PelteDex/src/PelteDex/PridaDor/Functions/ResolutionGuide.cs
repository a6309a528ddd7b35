/*
 * Describes one zone guide: choosing a zone type fills in a filled region type name and color, and
 * callers build an outline by adding points to a near list and a far list. Calling
 * CloseCurrentRegion joins the two lists into one point loop, cleans it with
 * HelperFunctions.ClenupPointsList and appends it to SubRegions. It then starts fresh lists for
 * the next outline. SubRegions stays null until the first outline is committed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions
{
    public class ResolutionGuide
    {
        public ResolutionGuide()
        {
        }

        /// <summary>
        /// Starts true, so a new guide counts as visible until Visible is set to false.
        /// </summary>
        bool visible = true;
        /// <summary>
        /// Near edge of the outline being built; CloseCurrentRegion reverses this list in place, so
        /// a caller holding the same list sees the new order.
        /// </summary>
        List<XYZ> currentRegionNear = new List<XYZ>();
        /// <summary>
        /// Far edge of the outline being built; it is appended after the reversed near edge, in its
        /// own order.
        /// </summary>
        List<XYZ> currentRegionFar = new List<XYZ>();

        ResolutionGuideZoneType zoneType;
        public ResolutionGuideZoneType ZoneType {
            get {
                return zoneType;
            }
            // Name and color are set before the type is stored; UserDefined sets only the name and
            // leaves FilledRegionTypeColor as it was, so a color set earlier is kept.
            set {
                switch (value) {
                    case ResolutionGuideZoneType.Max:
                        FilledRegionTypeName = "DV Zone 08MAX";
                        FilledRegionTypeColor = new Color(128, 255, 255);
                        break;
                    case ResolutionGuideZoneType.DeadZone:
                        FilledRegionTypeName = "DV Zone 09DEADZONE";
                        FilledRegionTypeColor = new Color(196, 59, 59);
                        break;
                    case ResolutionGuideZoneType.Detect:
                        FilledRegionTypeName = "DV Zone 07DETECT";
                        FilledRegionTypeColor = new Color(0, 240, 240);
                        break;
                    case ResolutionGuideZoneType.Observe:
                        FilledRegionTypeName = "DV Zone 04OBSERVE";
                        FilledRegionTypeColor = new Color(0, 210, 210);
                        break;
                    case ResolutionGuideZoneType.Recognize:
                        FilledRegionTypeName = "DV Zone 05RECOGNIZE";
                        FilledRegionTypeColor = new Color(0, 180, 180);
                        break;
                    case ResolutionGuideZoneType.Identify:
                        FilledRegionTypeName = "DV Zone 06IDENTIFY";
                        FilledRegionTypeColor = new Color(0, 150, 150);
                        break;
                    case ResolutionGuideZoneType.UserDefined:
                        FilledRegionTypeName = "DV Zone USER";
                        break;
                    case ResolutionGuideZoneType.BehindWindow:
                        FilledRegionTypeName = "DV Zone BEHINDWINDOW";
                        FilledRegionTypeColor = new Color(153, 235, 255);
                        break;
                    // Any unlisted value gets a new Guid in its name on each assignment, so
                    // setting the same value twice gives two different names, both white.
                    default:
                        FilledRegionTypeName = "DV Zone NamelessGuid " + Guid.NewGuid();
                        FilledRegionTypeColor = new Color(255, 255, 255);
                        break;
                }

                zoneType = value;
            }
        }

        double farDistance;
        public double FarDistance {
            get {
                return farDistance;
            }
            set {
                farDistance = value;
            }
        }

        public bool Visible {
            get {
                return visible;
            }
            set {
                visible = value;
            }
        }

        public List<XYZ> CurrentRegionNear {
            get {
                return currentRegionNear;
            }
            set {
                currentRegionNear = value;
            }
        }

        public List<XYZ> CurrentRegionFar {
            get {
                return currentRegionFar;
            }
            set {
                currentRegionFar = value;
            }
        }

        string filledRegionTypeName;
        public string FilledRegionTypeName {
            get {
                return filledRegionTypeName;
            }
            set {
                filledRegionTypeName = value;
            }
        }

        Color filledRegionTypeColor;
        public Color FilledRegionTypeColor {
            get {
                return filledRegionTypeColor;
            }
            set {
                filledRegionTypeColor = value;
            }
        }

        /// <summary>
        /// Only stored here; nothing in this class builds it from FilledRegionTypeName or
        /// FilledRegionTypeColor.
        /// </summary>
        FilledRegionType filledRegionType;
        public FilledRegionType FilledRegionType {
            get {
                return filledRegionType;
            }
            set {
                filledRegionType = value;
            }
        }

        /// <summary>
        /// Commits the outline in progress to SubRegions and always leaves both edge lists empty,
        /// whether or not anything was added.
        /// </summary>
        public void CloseCurrentRegion(Document doc) {
            // If either list is null, both are replaced with empty lists and nothing is committed.
            if (CurrentRegionNear == null || CurrentRegionFar == null) {
                CurrentRegionNear = new List<XYZ>();
                CurrentRegionFar = new List<XYZ>();
                return;
            }
            // An empty edge cannot form an outline; both lists are cleared in place, not replaced,
            // so existing references to them also become empty.
            if (CurrentRegionNear.Count == 0 || CurrentRegionFar.Count == 0) {
                CurrentRegionNear.Clear();
                CurrentRegionFar.Clear();
                return;
            }
            // A near edge of one point with a far edge of only one point is dropped without being
            // committed, but the lists are still reset below.
            if (CurrentRegionNear.Count >= 1 && CurrentRegionFar != null && CurrentRegionFar.Count >= 2) {
                List<XYZ> newRegion = new List<XYZ>();
                // Reversing the near edge lets the loop run out along one side and back along the
                // other: near [N1, N2] with far [F1, F2, F3] becomes [N2, N1, F1, F2, F3].
                CurrentRegionNear.Reverse();
                newRegion.AddRange(CurrentRegionNear);
                newRegion.AddRange(CurrentRegionFar);
                // 0.0001 is the tolerance passed to the cleanup; a null result means nothing is
                // added.
                newRegion = HelperFunctions.ClenupPointsList(doc, newRegion, 0.0001);
                if (newRegion != null) {
                    if (SubRegions == null) {
                        SubRegions = new List<List<XYZ>>();
                    }
                    SubRegions.Add(newRegion);
                }
            }
            // New lists rather than Clear, so a list handed out before this call keeps its points.
            CurrentRegionNear = new List<XYZ>();
            CurrentRegionFar = new List<XYZ>();
        }


        List<List<XYZ>> subRegions;
        public List<List<XYZ>> SubRegions {
            get {
                return subRegions;
            }
            set {
                subRegions = value;
            }
        }
    }
}
