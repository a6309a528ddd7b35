// Stand-in for Autodesk.Revit.DB.ViewFamily.
namespace Autodesk.Revit.DB
{
    public enum ViewFamily
    {
        Invalid = 0,
        ThreeDimensional = 102,
        Walkthrough = 103,
        ImageView = 104,
        Schedule = 105,
        CostReport = 106,
        QuantityReport = 107,
        Legend = 108,
        FloorPlan = 109,
        CeilingPlan = 110,
        AreaPlan = 111,
        StructuralPlan = 112,
        Section = 113,
        Detail = 114,
        Elevation = 115,
        Drafting = 116,
        Sheet = 117,
    }
}
