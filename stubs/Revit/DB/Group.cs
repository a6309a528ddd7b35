// Stand-in for Autodesk.Revit.DB.Group: a group of elements.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Group : Element
    {
        internal readonly List<ElementId> members = new List<ElementId>();

        protected internal Group() { }

        public IList<ElementId> GetMemberIds() { return members.ToList(); }
    }
}
