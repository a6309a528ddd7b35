// Stand-in for DevExpress.XtraRichEdit.API.Native.FieldCollection: the fields of a document part, in text order.
using System.Collections.Generic;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class FieldCollection
    {
        internal readonly List<Field> fields = new List<Field>();

        internal FieldCollection() { }

        public int Count => fields.Count;
        public Field this[int index] => fields[index];

        /// <summary>Updates every field (see Field.Update).</summary>
        public void Update() { foreach (var f in fields) f.Update(); }
    }
}
