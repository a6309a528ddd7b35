/*
 * Mutable holder that pairs an optional group name and element id with a list of export records,
 * exposed through get/set methods.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

internal sealed class SettingsGroup
{
    private string? groupName;
    private ElementId? groupElementId;
    private List<ExportRecord> items = new();

    public string? GetGroupName()
    {
        return groupName;
    }
    public void SetGroupName(string? groupName)
    {
        this.groupName = groupName;
    }
    public ElementId? GetGroupElementId()
    {
        return groupElementId;
    }
    public void SetGroupElementId(ElementId? groupElementId)
    {
        this.groupElementId = groupElementId;
    }
    /// <summary>
    /// Returns the stored list itself, not a copy, so changes made by the caller show up in this
    /// group.
    /// </summary>
    public List<ExportRecord> GetItems()
    {
        return items;
    }
    public void SetItems(List<ExportRecord> items)
    {
        this.items = items;
    }
}
