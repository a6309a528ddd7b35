// Stand-in for Autodesk.Revit.DB.FillPattern: a named set of fill grids.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FillPattern
    {
        private readonly List<FillGrid> grids = new List<FillGrid>();

        public FillPattern() { }

        public string Name { get; set; } = string.Empty;
        public FillPatternTarget Target { get; set; }
        public bool IsSolidFill { get { return grids.Count == 0; } }
        public int GridCount { get { return grids.Count; } }
        public IList<FillGrid> GetFillGrids() { return new List<FillGrid>(grids); }
        public void SetFillGrids(IList<FillGrid> value) { grids.Clear(); grids.AddRange(value); }
        public FillGrid GetFillGrid(int index) { return grids[index]; }
    }
}
