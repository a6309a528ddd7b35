// Stand-in for Autodesk.Revit.DB.Definitions: the definitions of a shared parameter group.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Definitions : IEnumerable<Definition>
    {
        private readonly DefinitionGroup owner;
        internal readonly List<ExternalDefinition> items = new List<ExternalDefinition>();

        internal Definitions(DefinitionGroup owner) { this.owner = owner; }

        public int Size { get { return items.Count; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public Definition this[string name] { get { return items.FirstOrDefault(d => d.Name == name); } }
        public bool Contains(Definition definition) { return items.Contains(definition as ExternalDefinition); }

        public Definition Create(ExternalDefinitionCreationOptions options)
        {
            if (this[options.Name] != null) throw new Autodesk.Revit.Exceptions.ArgumentException("A definition with this name already exists: " + options.Name);
            var d = new ExternalDefinition(owner, options.Name, options.GUID == Guid.Empty ? Guid.NewGuid() : options.GUID, options.Type, options.Description, options.Visible, options.UserModifiable);
            items.Add(d);
            owner.File.Write();
            return d;
        }

        public IEnumerator<Definition> GetEnumerator() { return items.Cast<Definition>().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
