/*
 * Copies writable parameter values from one Revit family instance to another. Get reads each
 * writable parameter that has a value through GetValue, keyed by its Definition; Set then walks
 * the target's ordered parameters, finds a stored entry with the same name, parameter type and
 * unit type, and writes it through SetValue, which follows the same storage-type mapping.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.ZalbeNo
{
    public class FamilyInstanceParameterSet
    {
        /// <summary>
        /// Captured values keyed by the source parameter's Definition; Set matches against these
        /// keys by name and type, not by reference.
        /// </summary>
        private Dictionary<Definition, object> dictionary = new Dictionary<Definition, object>();

        private FamilyInstanceParameterSet(FamilyInstance fi)
        {
            IList<Parameter> parameters = GetParameters(fi);
            foreach (Parameter par in parameters)
            {
                // Read-only and empty parameters are not captured, since they could not be written
                // back or carry nothing to copy.
                if (par.IsReadOnly || !par.HasValue)
                {
                    continue;
                }

                Definition d = par.Definition;
                try
                {
                    var value = GetValue(par);
                    if (value != null)
                    {
                        // Add throws on a Definition already present; the empty catch then drops
                        // that parameter, as it does any read that throws.
                        Dictionary.Add(par.Definition, value);
                    }
                }
                catch
                { }
            }
        }

        private Dictionary<Definition, object> Dictionary
        {
            get => dictionary;
        }

        private void SetDictionary(Dictionary<Definition, object> value)
        {
            dictionary = value;
        }

        private IList<Parameter> GetParameters(Element e)
        {
            var list = e.GetOrderedParameters();
            var l2 = list;
            return l2;
        }

        private object GetValue(Parameter p)
        {
            if (p != null)
            {
                switch (p.StorageType)
                {
                    case StorageType.Double:
                        return p.AsDouble();
                    case StorageType.Integer:
                        return p.AsInteger();
                    case StorageType.String:
                        return p.AsString();
                    // Parameters with no storage type are captured as their display string.
                    case StorageType.None:
                        return p.AsValueString();
                    case StorageType.ElementId:
                        return p.AsElementId();
                    default:
                        break;
                }
            }

            return null;
        }

        public static FamilyInstanceParameterSet Get(FamilyInstance fi)
        {
            FamilyInstanceParameterSet fps = new FamilyInstanceParameterSet(fi);

            return fps;
        }

        public void Set(FamilyInstance fi)
        {
            var list = GetParameters(fi);
            foreach (Parameter parTo in list)
            {
                // Takes the first stored entry whose name, parameter type and unit type all equal
                // the target's; if several match, dictionary enumeration order decides.
                var from = Dictionary.Where(x => x.Key.Name == parTo.Definition.Name && x.Key.ParameterType == parTo.Definition.ParameterType && x.Key.UnitType == parTo.Definition.UnitType).FirstOrDefault();
                // FirstOrDefault on a dictionary yields a default pair whose Key is null when
                // nothing matched.
                if (from.Key == null)
                {
                    continue;
                }

                var value = from.Value;
                SetValue(parTo, value);
            }
        }

        private void SetValue(Parameter p, object v)
        {
            // Skips null values and read-only targets; each cast expects the boxed type GetValue
            // produced for that storage type.
            if (p != null && v != null && !p.IsReadOnly)
            {
                switch (p.StorageType)
                {
                    case StorageType.Double:
                        p.Set((double)v);
                        break;
                    case StorageType.Integer:
                        p.Set((int)v);
                        break;
                    case StorageType.String:
                        p.Set((string)v);
                        break;
                    case StorageType.None:
                        p.Set((string)v);
                        break;
                    case StorageType.ElementId:
                        p.Set((ElementId)v);
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
