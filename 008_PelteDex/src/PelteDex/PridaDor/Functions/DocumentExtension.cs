/*
 * Extension that adds a row to a rich-edit table by splitting a cell of the first column and fills
 * the new cell with HTML.
 */
using DevExpress.XtraRichEdit.API.Native;

namespace PelteDex.PridaDor.Functions
{
    public static class DocumentExtension
    {
        public static void AddRowHtmlText(this DevExpress.XtraRichEdit.API.Native.Document document, DevExpress.XtraRichEdit.API.Native.Table table, int row, string text)
        {
            table.BeginUpdate();
            // row is one-based. For row 3, cell [2,1] is split into two rows and the HTML goes
            // into [3,1].
            table[row - 1, 1].Split(2, 1);
            table.EndUpdate();

            ((DevExpress.XtraRichEdit.API.Native.SubDocument)document).InsertHtmlText(table[row, 1].Range.Start, text);
        }
    }
}
