// Stand-in for Autodesk.Revit.DB.Analysis.AnalysisDisplayStyle (the add-in imports the namespace only).
namespace Autodesk.Revit.DB.Analysis
{
    public class AnalysisDisplayStyle : Element
    {
        protected internal AnalysisDisplayStyle() { }
    }
}
