// Stand-in for DevExpress.XtraRichEdit.API.Native.Document: a rich edit document: the document of a RichEditControl
// (its text in the control's box) or of a RichEditDocumentServer (no box: its blocks, sections and styles).
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class Document : SubDocument
    {
        private readonly RichTextBox box;

        internal Document(RichTextBox box) { this.box = box; }

        public DocumentCompatibilitySettings CompatibilitySettings { get; } = new DocumentCompatibilitySettings();
        public SectionCollection Sections { get; } = new SectionCollection();
        public DocumentProperties DocumentProperties { get; } = new DocumentProperties();
        public TableStyleCollection TableStyles { get; } = new TableStyleCollection();
        public DocumentImageCollection Images => new DocumentImageCollection(this);
        public string Text => box?.Text ?? text;
        public override DocumentRange Range => box == null ? base.Range : new DocumentRange(this, 0, box.TextLength);
        public DocumentPosition CreatePosition(int start) => new DocumentPosition(this, start);

        public DocumentRange InsertText(DocumentPosition pos, string text)
        {
            text = text ?? string.Empty;
            if (pos?.Cell != null) { pos.Cell.Text += text; return new DocumentRange(this, 0, text.Length); }
            if (box == null) return Replace(new DocumentRange(this, System.Math.Min(pos?.ToInt() ?? this.text.Length, this.text.Length), 0), text);
            int start = pos?.ToInt() ?? box.TextLength;
            box.Select(System.Math.Min(start, box.TextLength), 0);
            box.SelectedText = text;
            return new DocumentRange(this, start, text.Length);
        }

        public DocumentRange AppendText(string text) => InsertText(CreatePosition(box?.TextLength ?? this.text.Length), text);

        /// <summary>Inserts the text of an HTML fragment (tags dropped, line breaks kept).</summary>
        public DocumentRange InsertHtmlText(DocumentPosition pos, string htmlText)
        {
            string text = Regex.Replace(htmlText ?? string.Empty, @"<\s*(br|/p|/div|/li)\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = System.Net.WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", string.Empty));
            if (pos?.Cell != null) { pos.Cell.Text += text; return new DocumentRange(this, 0, text.Length); }
            return InsertText(pos, text);
        }
    }
}
