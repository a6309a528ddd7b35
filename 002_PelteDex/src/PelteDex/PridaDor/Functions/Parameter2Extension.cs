/*
 * Formats a Revit parameter's value as text by its storage type: measurable doubles and integers
 * go through the document's unit settings, other numbers and ids are printed raw, strings are
 * returned as stored, and any other type becomes empty.
 */
using Autodesk.Revit.DB;
using System;

namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// Расширения для параметров
    /// </summary>
    public static class Parameter2Extension
    {
        /// <summary>
        /// Получить строковое представление значение параметра с учётом его формата РО
        /// </summary>
        /// <param name="par">Параметр</param>
        /// <param name="appendUnitSymbol">Добавить символ единицы измерения</param>
        public static string GetParameterValue(this Parameter par, bool appendUnitSymbol = false)
        {
            // AppendUnitSymbol decides whether the formatted text carries a unit symbol, and it
            // only affects the measurable branches.
            var formatOptions = new FormatValueOptions();
            formatOptions.AppendUnitSymbol = appendUnitSymbol;
            // Units come from the parameter's own document, so the same value can format
            // differently in documents with other unit settings.
            var units = par.Element.Document.GetUnits();

            string formattedValue;
            string parValue = string.Empty;
            switch (par.StorageType)
            {
                case StorageType.Double:
                    // Only measurable specs have units to format; for other data types the raw
                    // double is written with the current culture's default number formatting.
                    bool isDoubleMeasurable = UnitUtils.IsMeasurableSpec(par.Definition.GetDataType());
                    if (isDoubleMeasurable)
                    {
                        // The true argument asks for the form used for editing rather than for
                        // display.
                        formattedValue = UnitFormatUtils.Format(units, par.Definition.GetDataType(), par.AsDouble(), true, formatOptions);
                        parValue = $"{formattedValue}";
                    }
                    else
                    {
                        parValue = $"{par.AsDouble()}";
                    }

                    break;
                case StorageType.ElementId:
                    parValue = $"{par.AsElementId()}";
                    break;
                case StorageType.Integer:

                    bool isIntegerMeasurable = UnitUtils.IsMeasurableSpec(par.Definition.GetDataType());

                    if (isIntegerMeasurable)
                    {
                        formattedValue = UnitFormatUtils.Format(units, par.Definition.GetDataType(), par.AsInteger(), true, formatOptions);
                        parValue = $"{formattedValue}";
                    }
                    else
                    {
                        parValue = $"{par.AsInteger()}";
                    }

                    break;
                case StorageType.String:
                    parValue = par.AsString();
                    break;
                case StorageType.None:
                default:
                    parValue = string.Empty;
                    break;
            }

            return parValue;
        }


    }
}
