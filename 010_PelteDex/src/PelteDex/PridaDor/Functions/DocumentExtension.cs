/*
 * Extends the rich-edit Document to add a table row holding HTML text.
 */
using DevExpress.XtraRichEdit.API.Native;
using System;


namespace PelteDex.PridaDor.Functions
{
    public static class DocumentExtension
    {
        public static void AddRowHtmlText(this Document document, Table table, int row, string text)
        {
            table.BeginUpdate();
            // The row is 1-based: the cell above is split in two, and the HTML goes into the new
            // cell.
            table[row - 1, 1].Split(2, 1);
            table.EndUpdate();
            document.InsertHtmlText(table[row, 1].Range.Start, text);
        }
    }
}
