// Stand-in for DevExpress.XtraRichEdit.RichEditControl: a rich-text editor (on a WinForms RichTextBox) that loads RTF/text documents and prints them.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit
{
    public class RichEditControl : Control, ISupportInitialize
    {
        private readonly RichTextBox box = new RichTextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None };
        private RichEditViewType activeViewType = RichEditViewType.PrintLayout;

        public RichEditControl()
        {
            Controls.Add(box);
            Document = new API.Native.Document(box);
            ActiveView = new RichEditView(this);
            box.TextChanged += (s, e) => { OnTextChanged(e); ContentChanged?.Invoke(this, EventArgs.Empty); };
        }

        public RichEditControlOptions Options { get; } = new RichEditControlOptions();
        public API.Native.Document Document { get; }
        public RichEditView ActiveView { get; }
        public event EventHandler ContentChanged;

        public RichEditViewType ActiveViewType
        {
            get => activeViewType;
            set { activeViewType = value; box.WordWrap = value != RichEditViewType.Draft; }
        }

        public override string Text { get => box.Text; set => box.Text = value ?? string.Empty; }
        public string RtfText { get => box.Rtf; set => box.Rtf = value; }
        public bool ReadOnly { get => box.ReadOnly; set => box.ReadOnly = value; }
        public bool Modified { get => box.Modified; set => box.Modified = value; }

        /// <summary>Loads an RTF file (by its content) or a plain-text file.</summary>
        public bool LoadDocument(string fileName)
        {
            var content = File.ReadAllText(fileName);
            if (content.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal)) box.Rtf = content; else box.Text = content;
            box.Modified = false;
            return true;
        }

        public void SaveDocument(string fileName) => File.WriteAllText(fileName, Path.GetExtension(fileName).Equals(".rtf", StringComparison.OrdinalIgnoreCase) ? box.Rtf : box.Text);

        public bool IsPrintingAvailable => PrinterSettings.InstalledPrinters.Count > 0;

        /// <summary>Shows the print dialog and prints the document's text page by page.</summary>
        public void ShowPrintDialog()
        {
            using (var doc = new PrintDocument())
            using (var dialog = new PrintDialog { Document = doc, UseEXDialog = true })
            {
                if (dialog.ShowDialog(FindForm()) != DialogResult.OK) return;
                string remaining = box.Text;
                doc.PrintPage += (s, e) =>
                {
                    e.Graphics.MeasureString(remaining, box.Font, e.MarginBounds.Size, StringFormat.GenericTypographic, out int chars, out _);
                    e.Graphics.DrawString(remaining.Substring(0, chars), box.Font, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);
                    remaining = remaining.Substring(chars);
                    e.HasMorePages = remaining.Length > 0;
                };
                doc.Print();
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
