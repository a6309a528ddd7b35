/*
 * Holds a name, a Revit ElementId and a label in three private fields, each read and written
 * through its own Get/Set pair. No value is checked, so each field stays null until set, and the
 * fields are hidden from debugger variable windows.
 */
using Autodesk.Revit.DB;
using TelnoBex.Classes;

internal sealed class ElementReference
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private string _name;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ElementId _elementId;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private string _label;

    public string GetName() => _name;
    public void SetName(string value) => _name = value;

    public ElementId GetElementId() => _elementId;
    public void SetElementId(ElementId value) => _elementId = value;

    public string GetLabel() => _label;
    public void SetLabel(string value) => _label = value;
}
