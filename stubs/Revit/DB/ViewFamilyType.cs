// Stand-in for Autodesk.Revit.DB.ViewFamilyType: a type of views.
namespace Autodesk.Revit.DB
{
    public class ViewFamilyType : ElementType
    {
        protected internal ViewFamilyType() { }

        public ViewFamily ViewFamily { get; internal set; }
        public ElementId DefaultTemplateId { get; set; } = ElementId.InvalidElementId;
        public PlanViewDirection PlanViewDirection { get; set; } = PlanViewDirection.Down;

        internal override void WriteExtra(Newtonsoft.Json.Linq.JObject item)
        {
            item["viewFamily"] = ViewFamily.ToString();
            item["planViewDirection"] = PlanViewDirection.ToString();
        }

        internal override void ReadExtra(Newtonsoft.Json.Linq.JObject item)
        {
            ViewFamily family;
            if (System.Enum.TryParse((string)item["viewFamily"], out family)) ViewFamily = family;
            PlanViewDirection direction;
            if (System.Enum.TryParse((string)item["planViewDirection"], out direction)) PlanViewDirection = direction;
        }
    }
}
