/*
 * Writes a Revit parameter into a DevExpress rich-edit table as HTML. InsertTableHtmlText reads
 * the value with unit symbol through GetParameterValue and can map it through
 * GetParameterValueString. It can also split a cell before inserting the parameter name and value
 * into the target cell.
 */
using Autodesk.Revit.DB;
using DevExpress.XtraRichEdit.API.Native;
using System;

namespace PelteDex.PridaDor.Functions
{
    public static class ParameterExtension
    {
        /// <summary>
        /// Returns false when par or table is null or when any step throws; otherwise true after
        /// the insert.
        /// </summary>
        public static bool InsertTableHtmlText(this Autodesk.Revit.DB.Parameter par, 
            DevExpress.XtraRichEdit.API.Native.Document document, DevExpress.XtraRichEdit.API.Native.Table table,
            int row, int col, string text = "", bool getPlacement = false, bool updateTable = true)
        {
            try
            {
                if (par == null || table == null)
                    return false;


                // The unit symbol is always requested here, so the placement lookup below compares
                // strings that already include it.
                var valueString = par.GetParameterValue(true);
                if (getPlacement)
                    valueString = GetParameterValueString(valueString);

                var paramName = par.Definition.Name;
                // A non-empty text replaces the parameter's definition name as the label.
                if(!string.IsNullOrEmpty(text))
                    paramName = text;
                
                // Cell (row-1, 1) is split into two rows and one column inside
                // BeginUpdate/EndUpdate; row must be at least 1 for that index to exist.
                if(updateTable)
                {
                    table.BeginUpdate();
                    table[row-1, 1].Split(2, 1);
                    table.EndUpdate();
                }

                // The HTML is a resource prefix, the label, a resource separator and the value,
                // inserted at the start of cell (row, col).
                document.InsertHtmlText(table[row, col].Range.Start, ResourceStrings.GetString(271245139) + paramName + ResourceStrings.GetString(271245125) + valueString);
            }
            catch (Exception ex)
            {
                // Any exception, including one from a null document, is reported only as a false
                // result.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Maps a formatted value to a replacement string; empty, unmatched or non-five-character
        /// values all get the same default resource string.
        /// </summary>
        private static string GetParameterValueString(string pvalue)
        {
            if (string.IsNullOrEmpty(pvalue))
                return ResourceStrings.GetString(271247500);

            if (pvalue == ResourceStrings.GetString(271247500))
                return ResourceStrings.GetString(271247500);
            switch (pvalue.Length)
            {
                case 5:
                    // The fifth character only picks which single value to compare exactly. A
                    // five-character value ending in '4', '7' or '8' has no case and falls through
                    // to the default.
                    switch (pvalue[4])
                    {
                        case '1':
                            if (pvalue == ResourceStrings.GetString(271244474))
                                return ResourceStrings.GetString(271244518);
                            break;
                        case '0':
                            if (pvalue == ResourceStrings.GetString(271244462))
                                return ResourceStrings.GetString(271244500);
                            break;
                        case '9':
                            if (pvalue == ResourceStrings.GetString(271244450))
                                return ResourceStrings.GetString(271244495);
                            break;
                        case '2':
                            if (pvalue == ResourceStrings.GetString(271244438))
                                return ResourceStrings.GetString(271244342);
                            break;
                        case '3':
                            if (pvalue == ResourceStrings.GetString(271244426))
                                return ResourceStrings.GetString(271244329);
                            break;
                        case '5':
                            if (pvalue == ResourceStrings.GetString(271244542))
                                return ResourceStrings.GetString(271244319);
                            break;
                        case '6':
                            if (pvalue == ResourceStrings.GetString(271244530))
                                return ResourceStrings.GetString(271244293);
                            break;
                    }
                    break;
            }

            return ResourceStrings.GetString(271247500);
        }

        /// <summary>
        /// The getUnit flag sets AppendUnitSymbol, so the unit symbol is added only when it is
        /// true.
        /// </summary>
        private static string GetParameterValue(this Autodesk.Revit.DB.Parameter par, bool getUnit)
        {
            FormatValueOptions unitSettings = new FormatValueOptions();
            unitSettings.AppendUnitSymbol = getUnit;

            // Units come from the document that owns the parameter's element, so formatting
            // follows that document's unit settings.
            Units unitSystem = par.Element.Document.GetUnits();
            string parameterValue = String.Empty;

            switch (par.StorageType)
            {
                case StorageType.Double:
                    parameterValue = String.Format(ResourceStrings.GetString(271241122), 
                                                Autodesk.Revit.DB.UnitFormatUtils.Format(unitSystem,
                                                    par.Definition.UnitType, par.AsDouble(), true,false, unitSettings));
                    break;

                case StorageType.ElementId:
                    // Element ids are written as the id's own string, with no unit formatting.
                    parameterValue = par.AsElementId().ToString();
                    break;

                case StorageType.Integer:
                    // The integer is passed to the same double-based formatter with the
                    // definition's UnitType, then wrapped in the same resource format as doubles.
                    parameterValue = String.Format(ResourceStrings.GetString(271241122), 
                                                Autodesk.Revit.DB.UnitFormatUtils.Format(unitSystem, 
                                                    par.Definition.UnitType, par.AsInteger(), true, false, unitSettings));
                    break;

                case StorageType.String:
                    parameterValue = par.AsString();
                    break;

                default:
                    // Any other storage type yields an empty string.
                    parameterValue = String.Empty;
                    break;
            }

            return parameterValue;
        }
    }
}
