// Stand-in for Autodesk.Revit.DB.ChangePriority: the order in which updaters run.
namespace Autodesk.Revit.DB
{
    public enum ChangePriority
    {
        GridsLevelsReferencePlanes = 0,
        Structure = 1,
        FloorsRoofsStructuralWalls = 2,
        DoorsWindowsOpenings = 3,
        MEPAccessoriesFittingsSegmentsWires = 4,
        MEPCalculations = 5,
        MEPFixtures = 6,
        MEPSystems = 7,
        Annotations = 8,
        RoomsSpacesZones = 9,
        Views = 10,
        Rebar = 11,
        FreeStandingComponents = 12,
        InteriorWalls = 13,
    }
}
