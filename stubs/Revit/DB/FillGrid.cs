// Stand-in for Autodesk.Revit.DB.FillGrid: one family of parallel lines of a fill pattern.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FillGrid
    {
        private readonly List<double> segments = new List<double>();

        public FillGrid() { }

        public double Angle { get; set; }
        public UV Origin { get; set; } = new UV(0, 0);
        public double Offset { get; set; }
        public double Shift { get; set; }
        public IList<double> GetSegments() { return new List<double>(segments); }
        public void SetSegments(IList<double> value) { segments.Clear(); segments.AddRange(value); }
    }
}
