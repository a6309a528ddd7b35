// Stand-in for Autodesk.Revit.DB.DefinitionGroups: the groups of a shared parameter file.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class DefinitionGroups : IEnumerable<DefinitionGroup>
    {
        private readonly DefinitionFile file;
        internal readonly List<DefinitionGroup> items = new List<DefinitionGroup>();

        internal DefinitionGroups(DefinitionFile file) { this.file = file; }

        public int Size { get { return items.Count; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public DefinitionGroup this[string name] { get { return items.FirstOrDefault(g => g.Name == name); } }

        public DefinitionGroup Create(string name)
        {
            var existing = this[name];
            if (existing != null) return existing;
            var g = new DefinitionGroup(file, items.Count == 0 ? 1 : items.Max(x => x.Id) + 1, name);
            items.Add(g);
            file.Write();
            return g;
        }

        public IEnumerator<DefinitionGroup> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
