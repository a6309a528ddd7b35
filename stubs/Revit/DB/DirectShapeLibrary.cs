// Stand-in for Autodesk.Revit.DB.DirectShapeLibrary: a document's definitions (id -> DirectShapeType)
// from which DirectShape.CreateElementInstance takes an instance's type.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Autodesk.Revit.DB
{
    public class DirectShapeLibrary
    {
        private static readonly ConditionalWeakTable<Document, DirectShapeLibrary> libraries = new ConditionalWeakTable<Document, DirectShapeLibrary>();
        internal readonly Dictionary<string, ElementId> definitionTypes = new Dictionary<string, ElementId>();

        private DirectShapeLibrary() { }

        public static DirectShapeLibrary GetDirectShapeLibrary(Document document) { return libraries.GetValue(document, d => new DirectShapeLibrary()); }

        public void AddDefinitionType(string id, ElementId definitionTypeId) { definitionTypes[id] = definitionTypeId; }
    }
}
