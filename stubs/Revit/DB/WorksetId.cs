// Stand-in for Autodesk.Revit.DB.WorksetId (the in-memory model is not workshared: every element is on workset 0).
namespace Autodesk.Revit.DB
{
    public class WorksetId
    {
        public WorksetId(int id) { IntegerValue = id; }

        public static WorksetId InvalidWorksetId { get { return new WorksetId(-1); } }
        public int IntegerValue { get; }

        public override bool Equals(object obj) { return obj is WorksetId w && w.IntegerValue == IntegerValue; }
        public override int GetHashCode() { return IntegerValue; }
    }
}
