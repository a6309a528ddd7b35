/*
 * Stores a family type name, a Revit element id and an accessory list, each read and replaced
 * through its own get and set pair.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AccessoryEntry = PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache.FamilyTypeAccessoryInfo;

/// <summary>
///     Holds a family type's name, the id of its source element and its accessories.
/// </summary>
internal sealed class FamilyTypeEntry
{
    private string typeName;

    private ElementId sourceElementId;

    /// <summary>
    /// Starts as an empty list, so GetAccessories never returns null unless SetAccessories is given
    /// null.
    /// </summary>
    private List<AccessoryEntry> accessories = new List<AccessoryEntry>();

    public string GetTypeName()
    {
        return typeName;
    }

    public void SetTypeName(string value)
    {
        typeName = value;
    }

    public ElementId GetSourceElementId()
    {
        return sourceElementId;
    }

    public void SetSourceElementId(ElementId value)
    {
        sourceElementId = value;
    }

    /// <summary>
    /// Returns the stored list itself, so changes a caller makes show up in this entry.
    /// </summary>
    public List<AccessoryEntry> GetAccessories()
    {
        return accessories;
    }

    public void SetAccessories(List<AccessoryEntry> value)
    {
        accessories = value;
    }
}
