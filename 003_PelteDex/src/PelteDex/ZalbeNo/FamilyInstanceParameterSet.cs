/*
 * Snapshots the writable, valued parameters of a Revit family instance and writes them back onto
 * an instance later. Get runs the private constructor, which walks the instance's ordered
 * parameters and stores each readable value in a dictionary keyed by its Definition. Set walks the
 * target instance's parameters and looks up a stored entry with the same definition name and data
 * type. It then assigns that entry with the setter that matches the target's storage type. Read
 * failures are swallowed per parameter, so one bad parameter does not stop the rest from being
 * captured.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace PelteDex.ZalbeNo;
public class FamilyInstanceParameterSet
{
    System.Collections.Generic.Dictionary<Definition, object> parameterValues = new System.Collections.Generic.Dictionary<Definition, object>();

    private FamilyInstanceParameterSet(
      Autodesk.Revit.DB.FamilyInstance familyInstance)
    {
        foreach (
            Parameter parameter in this.GetParameters(familyInstance))
        {
            // Read-only parameters are skipped because Set could not write them back, and
            // parameters without a value have nothing to capture.
            if (!parameter.IsReadOnly && parameter.HasValue)
            {
                Definition definition = parameter.Definition;
                try
                {
                    object obj = this.GetParameterValue(parameter);
                    // A null result, such as from a storage type the switch does not handle, is
                    // not stored. If the dictionary already holds this Definition key, Add throws
                    // and the empty catch skips it, so the first value is kept.
                    if (obj != null)
                        this.GetParameterValues().Add(parameter.Definition, obj);
                }
                catch
                {
                }
            }
        }
    }

    private System.Collections.Generic.Dictionary<Definition, object> GetParameterValues() => this.parameterValues;

    private void SetParameterValues(System.Collections.Generic.Dictionary<Definition, object> values)
    {
        this.parameterValues = values;
    }

    private System.Collections.Generic.IList<Parameter> GetParameters(
      Autodesk.Revit.DB.Element element)
    {
        System.Collections.Generic.IList<Parameter> parameterList = element.GetOrderedParameters();
        return parameterList;
    }

    /// <summary>
    /// Returns the value boxed as string, int, double or ElementId, chosen by storage type.
    /// StorageType.None gives the display string from AsValueString. A null parameter or an
    /// unmatched type yields null.
    /// </summary>
    private object GetParameterValue(Autodesk.Revit.DB.Parameter parameter)
    {
        if (parameter != null)
        {
            switch (parameter.StorageType)
            {
                case StorageType.None:
                    return parameter.AsValueString();
                case StorageType.String:
                    return parameter.AsString();
                case StorageType.Integer:
                    return parameter.AsInteger();
                case StorageType.Double:
                    return parameter.AsDouble();
                case StorageType.ElementId:
                    return parameter.AsElementId();
            }
        }
        return (object)null;
    }

    public static PelteDex.ZalbeNo.FamilyInstanceParameterSet Get(
      Autodesk.Revit.DB.FamilyInstance fi)
    {
        PelteDex.ZalbeNo.FamilyInstanceParameterSet familyInstanceParameterSet = new PelteDex.ZalbeNo.FamilyInstanceParameterSet(fi);
        return familyInstanceParameterSet;
    }

    public void Set(Autodesk.Revit.DB.FamilyInstance fi)
    {
        foreach (
            Parameter parameter in this.GetParameters(fi))
        {

            Parameter TargetParameter = parameter;
            // Matching is done on name and data type rather than on the stored Definition object
            // itself. This lets a snapshot apply to parameters whose Definition instances differ
            // from the captured ones.
            var queryOne = from kv in GetParameterValues()
                           where kv.Key != null && kv.Key.Name == TargetParameter.Definition.Name && kv.Key.GetDataType() == TargetParameter.Definition.GetDataType()
                           select kv;

            // With no match, FirstOrDefault returns a default KeyValuePair whose Key is null,
            // which the next check relies on.
            KeyValuePair<Definition, object> f = queryOne.FirstOrDefault();
            if (f.Key != (Definition)null)
            {
                object fs = f.Value;
                this.SetParameterValue(TargetParameter, fs);
            }
        }
    }

    /// <summary>
    /// Null parameters, null values and read-only targets are ignored. Otherwise the value is
    /// unboxed to the type the target's storage type requires, so it must have been captured from a
    /// parameter with a compatible storage type.
    /// </summary>
    private void SetParameterValue(Autodesk.Revit.DB.Parameter parameter, object value)
    {
        bool d = parameter != null && value != null;
        if (d)
        {
            bool e = parameter.IsReadOnly;
            if (e)
            {
                return;
            }
            Autodesk.Revit.DB.StorageType h;
            StorageType i = parameter.StorageType;
            h = i;
            switch (h)
            {
                // None values were captured as display strings by GetParameterValue, so they are
                // written back as strings.
                case StorageType.None:
                    parameter.Set((string)value);
                    break;
                case StorageType.String:
                    parameter.Set((string)value);
                    break;
                case StorageType.Integer:
                    parameter.Set((int)value);
                    break;
                case StorageType.Double:
                    parameter.Set((double)value);
                    break;
                case StorageType.ElementId:
                    parameter.Set((ElementId)value);
                    break;
            }
        }
    }
}
