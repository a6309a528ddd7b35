// Stand-in for Autodesk.Revit.DB.FillPatternElement: the element holding a fill pattern.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FillPatternElement : Element
    {
        private FillPattern pattern = new FillPattern();

        protected internal FillPatternElement() { }

        public FillPattern GetFillPattern() { return pattern; }
        public void SetFillPattern(FillPattern fillPattern) { pattern = fillPattern; Name = fillPattern.Name; }

        public static FillPatternElement Create(Document document, FillPattern fillPattern)
        {
            var e = new FillPatternElement();
            e.SetFillPattern(fillPattern);
            return document.AddElement(e);
        }

        public static FillPatternElement GetFillPatternElementByName(Document document, FillPatternTarget target, string name)
        {
            return document.AllElements.OfType<FillPatternElement>().FirstOrDefault(e => e.pattern.Target == target && e.Name == name);
        }
    }
}
