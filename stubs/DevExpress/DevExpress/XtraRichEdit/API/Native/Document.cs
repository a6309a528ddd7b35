// Stand-in for DevExpress.XtraRichEdit.API.Native.Document: the document of a RichEditControl (its text, tables and compatibility settings).
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit.API.Native
{
    public class Document
    {
        private readonly RichTextBox box;

        internal Document(RichTextBox box) { this.box = box; Tables = new TableCollection(this); }

        public DocumentCompatibilitySettings CompatibilitySettings { get; } = new DocumentCompatibilitySettings();
        public TableCollection Tables { get; }
        public string Text => box.Text;
        public DocumentRange Range => new DocumentRange(this, 0, box.TextLength);
        public DocumentPosition CreatePosition(int start) => new DocumentPosition(this, start);

        public DocumentRange InsertText(DocumentPosition pos, string text)
        {
            int start = pos?.ToInt() ?? box.TextLength;
            box.Select(System.Math.Min(start, box.TextLength), 0);
            box.SelectedText = text ?? string.Empty;
            return new DocumentRange(this, start, (text ?? string.Empty).Length);
        }

        public DocumentRange AppendText(string text) => InsertText(CreatePosition(box.TextLength), text);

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
