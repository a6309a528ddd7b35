/*
 * Pairs a label string with a FamilyTypeAccessoryInfo in a mutable holder; both are read and
 * written only through get/set methods, with no checks, so null is stored as given.
 */
using System.Diagnostics;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;

internal sealed class AccessoryCacheEntry
{
    /// <summary>
    /// Both fields are hidden from debugger variable windows.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _label;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private FamilyTypeAccessoryInfo _accessoryInfo;

    public string GetLabel()
    {
        return _label;
    }

    public void SetLabel(string value)
    {
        _label = value;
    }

    public FamilyTypeAccessoryInfo GetAccessoryInfo()
    {
        return _accessoryInfo;
    }

    public void SetAccessoryInfo(FamilyTypeAccessoryInfo value)
    {
        _accessoryInfo = value;
    }
}
