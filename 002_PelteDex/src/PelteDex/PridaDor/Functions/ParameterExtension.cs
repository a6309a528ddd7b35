/*
 * Formats a Revit parameter's value as text and writes it, with a label, as two HTML paragraphs
 * into a cell of a DevExpress rich-edit table. InsertTableHtmlText is the public entry point. It
 * reads the value through GetElementParamValueAtByType. In placement mode it may resolve that
 * value through HelperFunctions and then maps it to a hex color with
 * ConvertParameterValueToHtmlColorValue. It can split a cell above the target before inserting the
 * markup at the start of the target cell, and any exception on this path is turned into a false
 * return.
 */
namespace PelteDex.PridaDor.Functions
{
    using System;
    using DevExpress.XtraRichEdit.API.Native;

    public static class ParameterExtension
    {
        /// <summary>
        /// Extract a text value by type
        /// </summary>
        /// <param name="par">Instance of <see cref="Autodesk.Revit.DB.Parameter"/></param>
        /// <param name="showUnit">Indicate wheter to show the symbol</param>
        /// <returns><see cref="string"/></returns>
        private static string GetElementParamValueAtByType(Autodesk.Revit.DB.Parameter par, bool showUnit)
        {
            // The unit symbol is added only when showUnit is true, and these options are used only
            // by the measurable branches below.
            var option = new Autodesk.Revit.DB.FormatValueOptions
            {
                AppendUnitSymbol = showUnit
            };

            // Takes the unit settings of the document that owns the parameter's element, so
            // formatted numbers follow that project's display units.
            var units = par.Element.Document.GetUnits();
            var result = string.Empty;

            switch (par.StorageType)
            {
                case Autodesk.Revit.DB.StorageType.Double:
                    // Measurable specs go through Revit's unit formatter. Other doubles fall back
                    // to plain ToString, which uses the current culture and ignores units.
                    if (Autodesk.Revit.DB.UnitUtils.IsMeasurableSpec(par.Definition.GetDataType()))
                    {
                        result = Autodesk.Revit.DB.UnitFormatUtils.Format(units, par.Definition.GetDataType(), par.AsDouble(), true, option) ?? string.Empty;
                    }
                    else
                    {
                        result = par.AsDouble().ToString();
                    }

                    break;
                case Autodesk.Revit.DB.StorageType.ElementId:
                    // An ElementId is written as its id text, not as the name of the element it
                    // refers to.
                    result = par.AsElementId().ToString();
                    break;
                case Autodesk.Revit.DB.StorageType.Integer:
                    if (Autodesk.Revit.DB.UnitUtils.IsMeasurableSpec(par.Definition.GetDataType()))
                    {
                        // The integer is widened to double for the formatter, so measurable
                        // integer parameters also get project units and the optional symbol.
                        result = Autodesk.Revit.DB.UnitFormatUtils.Format(units, par.Definition.GetDataType(), par.AsInteger(), true, option) ?? string.Empty;
                    }
                    else
                    {
                        result = par.AsInteger().ToString();
                    }

                    break;
                case Autodesk.Revit.DB.StorageType.String:
                    result = par.AsString();
                    break;
                default:
                    // Storage types not listed above, such as None, yield an empty string.
                    result = string.Empty;
                    break;
            }

            return result;
        }

        private static string ConvertParameterValueToHtmlColorValue(string paramValue)
        {
            string resultValue;
            // Null or empty input yields an empty string, as does any code missing from the table
            // below.
            if (string.IsNullOrEmpty(paramValue))
            {
                resultValue = "";
            }
            else if (paramValue =="")
            {
                resultValue = "";
            }
            else
            {
                // Exact, case-sensitive match: "a30" or " A30" fall to the default empty string.
                // For example, "EQ" gives "#00c8c8".
                switch (paramValue)
                {
                    case "A30":
                        resultValue = "#c8ff64";
                        break;
                    case "A31":
                        resultValue = "#64ffc8";
                        break;
                    case "A32":
                        resultValue = "#64ff64";
                        break;
                    case "A33":
                        resultValue = "#c80064";
                        break;
                    case "A34":
                        resultValue = "#ffc800";
                        break;
                    case "A110":
                        resultValue = "#ff96ff";
                        break;
                    case "A111":
                        resultValue = "#9664ff";
                        break;
                    case "A112":
                        resultValue = "#9646ff";
                        break;
                    case "A113":
                        resultValue = "#ff9664";
                        break;
                    case "A410":
                        resultValue = "#9a3e52";
                        break;
                    case "A411":
                        resultValue = "#96509e";
                        break;
                    case "A412":
                        resultValue = "#9650ff";
                        break;
                    case "A200":
                        resultValue = "#ffc864";
                        break;
                    case "A201":
                        resultValue = "#ff6496";
                        break;
                    case "A210":
                        resultValue = "#c864ff";
                        break;
                    case "A211":
                        resultValue = "#c896ff";
                        break;
                    case "A212":
                        resultValue = "#ffc896";
                        break;
                    case "A401":
                        resultValue = "#640096";
                        break;
                    case "EQ":
                        resultValue = "#00c8c8";
                        break;
                    case "EP":
                        resultValue = "#c8c8c8";
                        break;
                    default:
                        resultValue = "";
                        break;
                }
            }

            return resultValue;
        }
        /// <summary>
        /// Insert a html text into a table.
        /// </summary>
        public static bool InsertTableHtmlText(
            this Autodesk.Revit.DB.Parameter par,
            Document document,
            Table table,
            int row,
            int col,
            string text = "",
            bool getPlacement = false,
            bool updateTable = true,
            Autodesk.Revit.DB.FamilySymbol familySymbol = null)
        {
            try
            {
                // A null parameter or table returns false before any work. The document is not
                // checked here, so a null document throws at the insert and is caught below.
                if (par == null || table == null)
                {
                    return false;
                }

                // Passing true means a measurable value carries its unit symbol, unless placement
                // mode replaces the value.
                var paramValue = GetElementParamValueAtByType(par, true);

                // In placement mode the visible value becomes a color code. Resolution through the
                // family symbol, when one is given, runs first, so the color lookup sees the
                // resolved value rather than the raw parameter text.
                if (getPlacement)
                {
                    if (familySymbol != null)
                    {
                        paramValue = HelperFunctions.GetResolvedPlacementID(paramValue, familySymbol);
                    }

                    paramValue = ConvertParameterValueToHtmlColorValue(paramValue);
                }

                // The label defaults to the parameter's definition name, and a non-empty text
                // argument overrides it.
                var cellContent = par.Definition.Name;

                if (!string.IsNullOrEmpty(text))
                {
                    cellContent = text;
                }

                if (updateTable)
                {
                    table.BeginUpdate();
                    // Splits the cell at row-1, first column, into two rows, so row must be at
                    // least 1. It runs before the insert, so row and col address the table as it
                    // is after the split.
                    table[row - 1, 1].Split(2, 1);
                    table.EndUpdate();
                }

                // Inserts a label paragraph, then a value paragraph whose background is
                // paramValue. In placement mode "EQ" appears as "#00c8c8" both as the background
                // and as the text, and an unknown code leaves both empty.
                document.InsertHtmlText(table[row, col].Range.Start, "<p style=\"margin: 5px 0;\">" + cellContent + "</p>" + "<p style=\"background-color:" + paramValue + ";\">" + paramValue + "</p>");

            }
            catch (System.Exception)
            {
                // Any failure, such as a bad cell index or a null document, becomes false with no
                // detail kept.
                return false;
            }
            return true;
        }    
    }
}
