// Stand-in for DevExpress.XtraRichEdit.API.Native.SubDocument: a part of a document with its own content
// (the main body, a header or a footer): its text with its fields, and its blocks (paragraphs and tables, in order).
using System.Collections.Generic;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class SubDocument
    {
        /// <summary>The content in order: Table, string (a paragraph's text) or a block read from a template (written back as read).</summary>
        internal readonly List<object> blocks = new List<object>();
        /// <summary>The text (of a header/footer: each field's code followed by its result).</summary>
        internal string text = string.Empty;

        internal SubDocument()
        {
            Tables = new TableCollection(this);
            Fields = new FieldCollection();
            Paragraphs = new ParagraphCollection(this);
        }

        public TableCollection Tables { get; }
        public FieldCollection Fields { get; }
        public ParagraphCollection Paragraphs { get; }
        public virtual DocumentRange Range => new DocumentRange(this, 0, text.Length);

        public string GetText(DocumentRange range) => text.Substring(range.Start.ToInt(), range.Length);

        /// <summary>Replaces the text of the range; the fields after it move, a field holding it grows or shrinks.</summary>
        public DocumentRange Replace(DocumentRange range, string newText)
        {
            int start = range.Start.ToInt(), end = range.End.ToInt();
            newText = newText ?? string.Empty;
            text = text.Substring(0, start) + newText + text.Substring(end);
            int delta = newText.Length - range.Length;
            foreach (Field f in Fields.fields)
            {
                int resultStart = f.codeStart + f.codeLength;
                if (start >= resultStart && end <= resultStart + f.resultLength) f.resultLength += delta;
                else if (start >= f.codeStart && end <= resultStart) f.codeLength += delta;
                else if (f.codeStart >= end) f.codeStart += delta;
            }
            return new DocumentRange(this, start, newText.Length);
        }

        /// <summary>Deletes a table (given by its Range) or a span of the text.</summary>
        public void Delete(DocumentRange range)
        {
            if (range.Table != null) { Tables.Remove(range.Table); blocks.Remove(range.Table); }
            else Replace(range, string.Empty);
        }

        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
}
