using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace PelteDex.ZalbeNo
{
    /// <summary>
    /// Attribute dictionary of the supplied FamilyInstance
    /// </summary>
    public class FamilyInstanceParameterSet
    {
        // Hidden in the debugger; the values are reached through GetItems
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<Definition, object> items = new Dictionary<Definition, object>();

        /// <summary>
        /// Read the parameter values of the supplied FamilyInstance
        /// </summary>
        private FamilyInstanceParameterSet(FamilyInstance familyInstance)
        {
            // For each parameter of the especified element 
            object value;
            // Only writable parameters that hold a value are kept, so every stored value can later
            // be written back by Set.
            IList<Parameter> parameters = GetParameters(familyInstance);
            foreach (Parameter parameter in parameters)
            {
                // Ignore readonly and non-value parameters
                bool skip = parameter.IsReadOnly || !parameter.HasValue;
                if (skip)
                {
                    continue;
                }

                _ = parameter.Definition;

                // A parameter whose value cannot be read is left out, so one bad parameter does
                // not stop the whole set from being built.
                try
                {
                    value = GetParameterValue(parameter);
                    bool hasValue = value != null;
                    if (hasValue)
                    {
                        // Add throws on a key already present and the catch swallows it, so the
                        // first value read for a definition is the one kept.
                        GetItems().Add(parameter.Definition, value);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Pseudo-Property backing member for Items to help with debugging
        /// </summary>
        private Dictionary<Definition, object> GetItems()
        {
            return items;
        }

        private IList<Parameter> GetParameters(Element element)
        {
            return element.GetOrderedParameters();
        }

        /// <summary>
        /// Returns the value typed by storage type: double, ElementId, int or string.
        /// StorageType.None yields the display string. Null for a null parameter or an unlisted
        /// storage type.
        /// </summary>
        private object? GetParameterValue(Parameter parameter)
        {
            bool hasParameter = parameter is not null;
            if (hasParameter)
            {
                var storageType = parameter.StorageType;
                switch (storageType)
                {
                    default:
                        break;
                    case StorageType.Double:
                        return parameter.AsDouble();
                    case StorageType.ElementId:
                        return parameter.AsElementId();
                    case StorageType.Integer:
                        return parameter.AsInteger();
                    case StorageType.None:
                        return parameter.AsValueString();
                    case StorageType.String:
                        return parameter.AsString();
                }
            }
            return null;
        }

        /// <summary>
        /// Return the parameter set of the provided <see cref="FamilyInstance"/>.
        /// </summary>
        public static FamilyInstanceParameterSet Get(FamilyInstance fi)
        {
            // The constructor is private, so this is the only way to build a set.
            return new FamilyInstanceParameterSet(fi);
        }

        /// <summary>
        /// Update the provided <see cref="FamilyInstance"/> with the parameters from this object.
        /// </summary>
        public void Set(FamilyInstance fi)
        {
            // For each parameter of the especified element 
            foreach (Parameter fiparameter in GetParameters(fi))
            {
                // Get the parameter from the dictionary by matching name and type
                KeyValuePair<Definition, object> kvp = GetItems()
                    .Where(item => item.Key.Name == fiparameter.Definition.Name && item.Key.GetDataType() == fiparameter.Definition.GetDataType())
                    .FirstOrDefault();

                // If not found, this parameter doesn't match and we skip it
                if (kvp.Key == null) continue;

                // Found the parameter, get it's value
                object value = kvp.Value;

                // Set the parameter value
                SetParameterValue(fiparameter, value);
            }
        }

        /// <summary>
        /// Each cast assumes the value was read from a parameter of the same storage type. Null
        /// values and read-only targets are skipped without error.
        /// </summary>
        private void SetParameterValue(Parameter parameter, object? value)
        {
            bool canSet = parameter is not null && value is not null;
            if (canSet)
            {
                bool isReadOnly = parameter.IsReadOnly;
                if (isReadOnly)
                {
                    return;
                }

                StorageType storageType = parameter.StorageType;
                switch (storageType)
                {
                    default:
                        break;
                    case StorageType.Double:
                        parameter.Set((double)value);
                        break;
                    case StorageType.ElementId:
                        parameter.Set((ElementId)value);
                        break;
                    case StorageType.Integer:
                        parameter.Set((int)value);
                        break;
                    case StorageType.None:
                        parameter.Set((string)value);
                        break;
                    case StorageType.String:
                        parameter.Set((string)value);
                        break;
                }
            }
        }
    }
}
