/*
 * Pairs a display name with a string value. The backing fields start empty, but the constructor
 * assigns its arguments directly, so null passes through.
 */
using Autodesk.Revit.Exceptions;
using log4net;
using Newtonsoft.Json;

namespace PelteDex
{
    public class DisplayUnits
    {
        public DisplayUnits(string displayName, string value)
        {
            DisplayName = displayName;
            Value = value;


        }

        string _displayName = string.Empty;
        string _value = string.Empty;
        public string DisplayName { get => _displayName; set => _displayName = value; }
        public string Value { get => _value; set => _value = value; }

    }
}
