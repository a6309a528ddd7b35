/*
 * Splits the table cell above a given row into two, then inserts HTML text at the start of the new
 * lower cell.
 */
using DevExpress.XtraRichEdit.API.Native;

namespace PelteDex.FenbeVos.Functions;

public static class DocumentExtension
{
    public static void AddRowHtmlText(this Document document, Table table, int row, string text)
    {
        table.BeginUpdate();
        table[row - 1,1].Split(2,1);
        table.EndUpdate();
        document.InsertHtmlText(table[row, 1].Range.Start, text);
    }
}
