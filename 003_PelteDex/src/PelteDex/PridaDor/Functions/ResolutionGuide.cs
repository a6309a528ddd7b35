/*
 * Holds the state of one zone drawn in Revit. The zone type picks the filled-region type names (a
 * DORI and a PCVS variant) and a fill color. Near and far point lists collect the edges of the
 * region being built. CloseCurrentRegion reverses the near points and appends the far points to
 * form one outline, cleans it with HelperFunctions.ClenupPointsList, and adds it to SubRegions.
 * Every call resets the near and far lists, so callers add points, close, and repeat to build
 * several sub-regions.
 */
using Autodesk.Revit.DB;

using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions
{
  public class ResolutionGuide
  {
    public ResolutionGuide()
    {
    }

    public ResolutionGuideZoneType ZoneType
    { get => this.zoneType;
      set
      {
        // Names and color are set before the zone type is stored. UserDefined assigns no color, so
        // it keeps whatever color was set before, which is null on a new object.
        switch (value)
        {
          case ResolutionGuideZoneType.Max:
            FilledRegionTypeNameDORI = "MaxHFoVArea";
            FilledRegionTypeNamePCVS = "MaxHFoVArea";
            FilledRegionTypeColor = new Autodesk.Revit.DB.Color(128, 255, 255);
            break;
          case ResolutionGuideZoneType.DeadZone:
            FilledRegionTypeNameDORI = "DeadZone";
            FilledRegionTypeNamePCVS = "DeadZone";
            FilledRegionTypeColor = new Autodesk.Revit.DB.Color((byte) 196, (byte) 59, (byte) 59);
            break;
          case ResolutionGuideZoneType.Detect:
            FilledRegionTypeNameDORI = "DORIZoneDetectArea";
            FilledRegionTypeNamePCVS = "PCVSZoneDetectArea";
            FilledRegionTypeColor = new Autodesk.Revit.DB.Color((byte) 0, (byte) 240, (byte) 240);
            break;
          case ResolutionGuideZoneType.Observe:
            FilledRegionTypeNameDORI = "DORIZoneObserveArea";
            FilledRegionTypeNamePCVS = "PCVSZoneObserveArea";
            this.FilledRegionTypeColor = new Autodesk.Revit.DB.Color((byte) 0, (byte) 210, (byte) 210);
            break;
          case ResolutionGuideZoneType.Recognize:
            FilledRegionTypeNameDORI = "DORIZoneRecognizeArea";
            FilledRegionTypeNamePCVS = "PCVSZoneRecognizeArea";
            FilledRegionTypeColor = new Autodesk.Revit.DB.Color((byte) 0, (byte) 180, (byte) 180);
            break;
          case ResolutionGuideZoneType.Identify:
            FilledRegionTypeNameDORI = "DORIZoneIdentifyArea";
            FilledRegionTypeNamePCVS = "PCVSZoneIdentifyArea";
            FilledRegionTypeColor = new Autodesk.Revit.DB.Color((byte) 0, (byte) 150, (byte) 150);
            break;
          case ResolutionGuideZoneType.UserDefined:
            FilledRegionTypeNameDORI = "UserDefinedZone";
            FilledRegionTypeNamePCVS = "UserDefinedZone";
            break;
          case ResolutionGuideZoneType.BehindWindow:
            FilledRegionTypeNameDORI = "BehindWindowZone";
            FilledRegionTypeNamePCVS = "BehindWindowZone";
            FilledRegionTypeColor = new Autodesk.Revit.DB.Color((byte) 153, (byte) 235, (byte) 255);
            break;
          default:
            // Each name gets its own new GUID, so the DORI and PCVS names differ, and setting this
            // zone type again produces new names.
            FilledRegionTypeNameDORI = $"Axis_FoV_{System.Guid.NewGuid()}";
            FilledRegionTypeNamePCVS = $"Axis_FoV_{System.Guid.NewGuid()}";
            FilledRegionTypeColor = new Autodesk.Revit.DB.Color(255,255,255);
            break;
        }

        this.zoneType = value;
      }
    }

    public double FarDistance { get => this.farDistance; set => this.farDistance = value; }
    public bool Visible { get => this.visible; set => this.visible = value; }
    public List<XYZ> CurrentRegionNear { get => this.currentRegionNear; set => this.currentRegionNear = value; }
    public List<XYZ> CurrentRegionFar { get => this.currentRegionFar; set => this.currentRegionFar = value; }
    public string FilledRegionTypeNameDORI { get => this.filledRegionTypeNameDORI; set => this.filledRegionTypeNameDORI = value; }
    public string FilledRegionTypeNamePCVS { get => this.filledRegionTypeNamePCVS; set => this.filledRegionTypeNamePCVS = value; }
    public Autodesk.Revit.DB.Color FilledRegionTypeColor { get => this.filledRegionTypeColor; set => this.filledRegionTypeColor = value; }
    public FilledRegionType FilledRegionType { get => this.filledRegionType; set => this.filledRegionType = value; }

    /// <summary>
    /// The field starts at 0 without going through the setter, so names and color stay null until
    /// ZoneType is assigned.
    /// </summary>
    private ResolutionGuideZoneType zoneType = 0;
    private double farDistance = 0;
    private bool visible = true;
    private List<XYZ> currentRegionNear = new();
    private List<XYZ> currentRegionFar = new();
    private string filledRegionTypeNameDORI;
    private string filledRegionTypeNamePCVS;
    private Autodesk.Revit.DB.Color filledRegionTypeColor;
    private FilledRegionType filledRegionType;
    /// <summary>
    /// Stays null until the first outline is kept by CloseCurrentRegion.
    /// </summary>
    private List<List<XYZ>> subRegions;

    public void CloseCurrentRegion(Document doc)
    {
      // If either list is null, both are replaced and any collected points are dropped without
      // making a sub-region.
      if (this.CurrentRegionNear == null || this.CurrentRegionFar == null)
      {
        this.CurrentRegionNear = new List<XYZ>();
        this.CurrentRegionFar = new List<XYZ>();
      }
      else if (this.CurrentRegionNear.Count == 0 || this.CurrentRegionFar.Count == 0)
      {
        // If one side is empty, both lists are cleared in place and no outline is made.
        this.CurrentRegionNear.Clear();
        this.CurrentRegionFar.Clear();
      }
      else
      {
        // An outline needs at least two far points. With one near point and one far point, the
        // points are discarded.
        if (this.CurrentRegionNear.Count >= 1 && this.CurrentRegionFar != null && this.CurrentRegionFar.Count >= 2)
        {
          List<XYZ> ResolutionGuidePoints = new List<XYZ>();
          // The list is reversed in place, so anyone holding the old CurrentRegionNear sees the
          // reversed order. Example: near [A,B] and far [C,D] give the outline B,A,C,D.
          this.CurrentRegionNear.Reverse();
          ResolutionGuidePoints.AddRange(this.CurrentRegionNear);
          ResolutionGuidePoints.AddRange(this.CurrentRegionFar);
          List<XYZ> ResolutionGuideCleanedPoints = HelperFunctions.ClenupPointsList(doc, ResolutionGuidePoints, 0.0001);
          // A null result drops this outline, but the lists below are still reset.
          if (ResolutionGuideCleanedPoints != null)
          {
            if (this.SubRegions == null) { this.SubRegions = new List<List<XYZ>>(); }
            this.SubRegions.Add(ResolutionGuideCleanedPoints);
          }
        }

        // Fresh lists start the next region after every close, whether or not an outline was kept.
        this.CurrentRegionNear = new List<XYZ>();
        this.CurrentRegionFar = new List<XYZ>();
      }
    }

    public List<List<XYZ>> SubRegions { get => this.subRegions; set => this.subRegions = value; }
  }
}
