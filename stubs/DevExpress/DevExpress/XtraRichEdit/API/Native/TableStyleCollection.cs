// Stand-in for DevExpress.XtraRichEdit.API.Native.TableStyleCollection: the table styles of a document.
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class TableStyleCollection : IEnumerable<TableStyle>
    {
        internal readonly List<TableStyle> styles = new List<TableStyle>();

        internal TableStyleCollection() { }

        /// <summary>A new style, not yet in the collection (Add puts it there).</summary>
        public TableStyle CreateNew() => new TableStyle();
        public void Add(TableStyle style) { if (!styles.Contains(style)) styles.Add(style); }

        public IEnumerator<TableStyle> GetEnumerator() => styles.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
