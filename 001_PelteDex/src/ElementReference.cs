using Autodesk.Revit.DB;
using TelnoBex.Classes;

/// <summary>
/// Holds a name, an element id and a label. The setters do not validate anything, so each field
/// stays null until it is set.
/// </summary>
internal sealed class ElementReference
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private string _name;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ElementId _productProperty;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private string _productPropertyValue;

    public string GetName() => _name;
    public void SetName(string value) => _name = value;

    public ElementId GetElementId() => _productProperty;
    public void SetElementId(ElementId value) => _productProperty = value;

    public string GetLabel() => _productPropertyValue;
    public void SetLabel(string value) => _productPropertyValue = value;
}
