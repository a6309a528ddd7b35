/*
 * Holds the settings and in-progress geometry for one zone of a resolution guide drawn in Revit.
 * Assigning ZoneType picks the two filled-region type names and the fill color for that zone.
 * Points are collected into the near and far lists. CloseCurrentRegion then joins them into one
 * closed outline, appends it to SubRegions and starts fresh lists. FilledRegionType, Visible and
 * FarDistance are stored for callers to read and set; nothing here acts on them.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions
{
    public class ResolutionGuide
    {
        /// <summary>
        /// Backing field for ZoneType; it is only written after the setter has updated the
        /// dependent name and color properties.
        /// </summary>
        private ResolutionGuideZoneType _zoneType;

        public ResolutionGuideZoneType ZoneType
        {
            get
            {
                return this._zoneType;
            }
            set
            {
                // Each case sets both name properties and, for most cases, the color, so ZoneType
                // must be assigned before those properties are read.
                switch (value)
                {
                    case ResolutionGuideZoneType.Max:
                        FilledRegionTypeNameDORI = jp.cow(-1140882951);
                        FilledRegionTypeNamePCVS = jp.cow(-1140882951);
                        FilledRegionTypeColor = new Color(128, byte.MaxValue, byte.MaxValue);
                        break;
                    case ResolutionGuideZoneType.DeadZone:
                        FilledRegionTypeNameDORI = jp.cow(-1140878469);
                        FilledRegionTypeNamePCVS = jp.cow(-1140878469);
                        FilledRegionTypeColor = new Color(196, 59, 59);
                        break;
                    case ResolutionGuideZoneType.Detect:
                        FilledRegionTypeNameDORI = jp.cow(-1140883001);
                        FilledRegionTypeNamePCVS = jp.cow(-1140883023);
                        // The four graded zones share hue and darken step by step: green and blue
                        // channels fall from 240 through 210 and 180 to 150.
                        FilledRegionTypeColor = new Color(0, 240, 240);
                        break;
                    case ResolutionGuideZoneType.Observe:
                        FilledRegionTypeNameDORI = jp.cow(-1140883031);
                        FilledRegionTypeNamePCVS = jp.cow(-1140883070);
                        FilledRegionTypeColor = new Color(0, 210, 210);
                        break;
                    case ResolutionGuideZoneType.Recognize:
                        FilledRegionTypeNameDORI = jp.cow(-1140883098);
                        FilledRegionTypeNamePCVS = jp.cow(-1140883107);
                        FilledRegionTypeColor = new Color(0, 180, 180);
                        break;
                    case ResolutionGuideZoneType.Identify:
                        FilledRegionTypeNameDORI = jp.cow(-1140883147);
                        FilledRegionTypeNamePCVS = jp.cow(-1140883155);
                        FilledRegionTypeColor = new Color(0, 150, 150);
                        break;
                    // UserDefined leaves FilledRegionTypeColor as it was, so a color assigned
                    // earlier (or the default value) carries over.
                    case ResolutionGuideZoneType.UserDefined:
                        FilledRegionTypeNameDORI = jp.cow(-1140883197);
                        FilledRegionTypeNamePCVS = jp.cow(-1140883197);
                        break;
                    case ResolutionGuideZoneType.BehindWindow:
                        FilledRegionTypeNameDORI = jp.cow(-1140878517);
                        FilledRegionTypeNamePCVS = jp.cow(-1140878517);
                        FilledRegionTypeColor = new Color(153, 235, byte.MaxValue);
                        break;
                    // Any other value gets names made unique by appending a new Guid, so two such
                    // guides never share a type name, and a white fill.
                    default:
                        FilledRegionTypeNameDORI = $"{jp.cow(-1140879641)}{Guid.NewGuid()}";
                        FilledRegionTypeNamePCVS = $"{jp.cow(-1140879641)}{Guid.NewGuid()}";
                        FilledRegionTypeColor = new Color(byte.MaxValue, byte.MaxValue, byte.MaxValue);
                        break;
                }

                this._zoneType = value;
            }
        }

        private double _farDistance;

        public double FarDistance
        {
            get
            {
                return this._farDistance;
            }
            set
            {
                this._farDistance = value;
            }
        }

        /// <summary>
        /// New guides start visible.
        /// </summary>
        private bool _visible = true;

        public bool Visible
        {
            get
            {
                return this._visible;
            }
            set
            {
                this._visible = value;
            }
        }

        /// <summary>
        /// Near and far lists start empty rather than null, so points can be added right away.
        /// </summary>
        private List<XYZ> _currentRegionNear = new List<XYZ>();

        public List<XYZ> CurrentRegionNear
        {
            get
            {
                return this._currentRegionNear;
            }
            set
            {
                this._currentRegionNear = value;
            }
        }

        private List<XYZ> _currentRegionFar = new List<XYZ>();

        public List<XYZ> CurrentRegionFar
        {
            get
            {
                return this._currentRegionFar;
            }
            set
            {
                this._currentRegionFar = value;
            }
        }

        private string _filledRegionTypeNameDORI;

        public string FilledRegionTypeNameDORI
        {
            get
            {
                return this._filledRegionTypeNameDORI;
            }
            set
            {
                this._filledRegionTypeNameDORI = value;
            }
        }


        private string _filledRegionTypeNamePCVS;

        public string FilledRegionTypeNamePCVS
        {
            get
            {
                return this._filledRegionTypeNamePCVS;
            }
            set
            {
                this._filledRegionTypeNamePCVS = value;
            }
        }


        private Color _filledRegionTypeColor;

        public Color FilledRegionTypeColor
        {
            get
            {
                return this._filledRegionTypeColor;
            }
            set
            {
                this._filledRegionTypeColor = value;
            }
        }


        private FilledRegionType _filledRegionType;

        public FilledRegionType FilledRegionType
        {
            get
            {
                return this._filledRegionType;
            }
            set
            {
                this._filledRegionType = value;
            }
        }


        public void CloseCurrentRegion(Document doc)
        {
            // A null list cannot be joined, so both are replaced with empty lists and nothing is
            // recorded.
            if (this.CurrentRegionNear == null || this.CurrentRegionFar == null)
            {
                this.CurrentRegionNear = new List<XYZ>();
                this.CurrentRegionFar = new List<XYZ>();
                return;
            }

            // If either side has no points there is no outline to close, so both are emptied in
            // place and the call ends.
            if (this.CurrentRegionNear.Count == 0 || this.CurrentRegionFar.Count == 0)
            {
                this.CurrentRegionNear.Clear();
                this.CurrentRegionFar.Clear();
                return;
            }

            // An outline needs at least one near point and two far points. With fewer, for example
            // one near and one far, the points are dropped by the resets below without being
            // recorded.
            if (this.CurrentRegionNear.Count >= 1 && this.CurrentRegionFar != null && this.CurrentRegionFar.Count >= 2)
            {
                var points = new List<XYZ>();
                // Reversing the near side lets the outline run back along the near edge and then
                // out along the far edge. Near [A,B] with far [C,D] gives [B,A,C,D]. The list is
                // reversed in place.
                this.CurrentRegionNear.Reverse();
                points.AddRange(this.CurrentRegionNear);
                points.AddRange(this.CurrentRegionFar);
                // The combined points go through HelperFunctions.ClenupPointsList with a tolerance
                // of 0.0001 before being stored.
                points = HelperFunctions.ClenupPointsList(doc, points, 0.0001);

                // A null result from the cleanup means no sub-region is added for this attempt.
                if (points != null)
                {
                    // SubRegions starts null, so the list is created on first use.
                    if (this.SubRegions == null)
                        this.SubRegions = new List<List<XYZ>>();
                    this.SubRegions.Add(points);
                }
            }

            // New list objects replace the old ones, so a list already added to SubRegions or held
            // by a caller is not affected by later points.
            this.CurrentRegionNear = new List<XYZ>();
            this.CurrentRegionFar = new List<XYZ>();
        }

        /// <summary>
        /// Each stored entry is one closed outline built by CloseCurrentRegion; stays null until
        /// the first one is added.
        /// </summary>
        private List<List<XYZ>> _subRegions;

        public List<List<XYZ>> SubRegions
        {
            get
            {
                return this._subRegions;
            }
            set
            {
                this._subRegions = value;
            }
        }
    }
}
