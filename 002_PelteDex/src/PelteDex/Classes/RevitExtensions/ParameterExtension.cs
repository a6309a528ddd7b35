/*
 * Turns Revit parameter values into display form, reading the units from the document of the
 * parameter's owning element. The generic GetDisplayValue converts a stored double from Revit's
 * internal units into the unit the document's format options set for the parameter's data type,
 * and logs and rethrows any failure. The string overload switches on storage type: it formats
 * measurable doubles and integers with the document units and otherwise falls back to the raw
 * value.
 */
using Autodesk.Revit.DB;
using System;
using System.Text;
using log4net;
using System.Reflection;

namespace PelteDex.Classes.RevitExtensions
{
    /// <summary>
    /// General extensions of the Autodesk.Revit.DB.Parameter class.
    /// </summary>
    public static class ParameterExtension
    {
        /// <summary>
        /// Converts the internal double value of a Parameter to its unit type.
        /// </summary>
        /// <param name="par"></param>
        /// <param name="value"></param>
        public static void SetInternal( this Parameter par, double value )
        {
            Units units = par.Element.Document.GetUnits();
            ForgeTypeId forgeTypeId = par.GetUnitTypeId();
            UnitUtils.ConvertFromInternalUnits( par.AsDouble(), forgeTypeId );
        }

        /// <summary>
        /// Returns a typed value from the internal Parameter data.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="par"></param>
        /// <returns></returns>
        public static T GetDisplayValue<T>( this Parameter par )
        {
            try
            {
                Units units = par.Element.Document.GetUnits();
                ForgeTypeId forgeTypeId = par.GetUnitTypeId();
                UnitUtils.ConvertFromInternalUnits( par.AsDouble(), forgeTypeId );

                // The format options are looked up by the parameter's data type, so the result
                // follows the document's unit setting; for example, a length of 1.0 internal feet
                // shown in millimetres gives 304.8.
                FormatOptions formatOptions = units.GetFormatOptions( par.Definition.GetDataType() );

                // Only a double T gets a converted value; any other T converts null, which gives
                // null for reference types and throws for value types, and that exception reaches
                // the catch below.
                if ( typeof( T ) == typeof( double ) )
                    return ( T ) Convert.ChangeType( UnitUtils.ConvertFromInternalUnits( par.AsDouble(), formatOptions.GetUnitTypeId() ), typeof( T ) );
                else
                    return ( T ) Convert.ChangeType( null, typeof( T ) );
            }
            catch ( Exception ex )
            {
                // The logger is named after ParameterExtension, so errors from here are grouped
                // under that class.
                var logger = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
                logger.Error( ex.Message ?? string.Empty );
                throw ex;
            }
        }

        /// <summary>
        /// Returns the string representation of the Parameter data.
        /// </summary>
        /// <param name="par"></param>
        /// <returns></returns>
        public static string GetDisplayValue( this Parameter par )
        {
            string _return;
            Units units = par.Element.Document.GetUnits();

            switch ( par.StorageType )
            {
                case StorageType.Double:
                    if ( UnitUtils.IsMeasurableSpec( par.Definition.GetDataType() ) )
                    {
                        // The final true argument asks for the value in the form used for editing.
                        _return = string.Format( @"{0}", UnitFormatUtils.Format( units, par.Definition.GetDataType(), par.AsDouble(), true ) );
                        break;
                    }

                    // Doubles without a measurable spec are printed as plain numbers in the
                    // current culture, with no unit.
                    _return = par.AsDouble().ToString();
                    break;

                case StorageType.ElementId:
                    _return = par.AsElementId().ToString();
                    break;

                case StorageType.Integer:
                    if ( UnitUtils.IsMeasurableSpec( par.Definition.GetDataType() ) )
                    {
                        // The integer is widened to double so that it can go through the same unit
                        // formatting.
                        _return = string.Format( @"{0}", UnitFormatUtils.Format( units, par.Definition.GetDataType(), par.AsInteger(), true ) );
                        break;
                    }

                    _return = par.AsInteger().ToString();
                    break;

                case StorageType.String:
                    _return = par.AsString();
                    break;

                default:
                    // Any other storage type, such as None, yields an empty string.
                    _return = string.Empty;
                    break;
            }

            return _return;
        }
    }
}
