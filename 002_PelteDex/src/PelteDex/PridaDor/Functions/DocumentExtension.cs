using System;

using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using PelteDex.Classes.RevitExtensions;

namespace PelteDex.PridaDor.Functions
{
    public static class DocumentExtension
    {
        #region methods

        /// <summary>
        /// Добавляет в таблицу Xtra новую строку вставляя в нее текст с форматированием Html
        /// </summary>
        /// <param name="document">Документ Xtra RichEdit</param>
        /// <param name="table">Таблица Xtra в которую нужно добавить строку Html</param>
        /// <param name="row">Номер строки таблицы после которой надо вставить строку Html</param>
        /// <param name="text">Вставляемый текст Html</param>
        public static void AddRowHtmlText(this DevExpress.XtraRichEdit.API.Native.Document document, Table table, int row, string text)
        {
            // The cell at index row - 1 is split into two rows in one update, so index row exists
            // before the HTML is inserted there. row must be at least 1. The text goes into the
            // second column.
            table.BeginUpdate();
            table[row - 1, 1].Split(2, 1);
            table.EndUpdate();
            document.InsertHtmlText(table[row, 1].Range.Start, text);
        }

        #endregion
    }
}
