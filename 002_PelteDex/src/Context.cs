/*
 * Builds Revit ribbon PushButtonData objects for the add-in and defines a small record that pairs
 * an element id with text. Each factory takes the assembly argument Revit loads the command from.
 * Most also take the button's internal name from the caller. The caption, command class and other
 * settings come from StringTable lookups, and the data is returned without being added to any
 * panel. ElementDetails has no logic and only carries three values.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.CommonFunctions;
using System;
using System.Drawing.Imaging;

sealed class RibbonButtonFactory {
    public static PushButtonData CreateLinksButton(string assemblyName) {
        // The internal name comes from the string table, not a parameter, so two calls yield
        // buttons with the same name. The caption joins two lookups with a newline, so it shows on
        // two lines.
        PushButtonData button = new(StringTable.Get(-1962564971), StringTable.Get(-1962564742) + Environment.NewLine + StringTable.Get(-1962564746), assemblyName, StringTable.Get(-1962564799));
        // The large and small icons are both built from the same 32x32 resource bitmap, passed
        // through its GDI handle.
        button.LargeImage = Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());
        button.Image = Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());
        // Every other factory here sets AvailabilityClassName; this one does not, so Revit's
        // default availability applies.
        return button;
    }
    public static PushButtonData CreateNamedButton(string assemblyName, string name) {
        // Uses the same caption, command class and icons as CreateLinksButton, but the internal
        // name comes from the caller and an availability class is added.
        PushButtonData button = new(name, StringTable.Get(-1962564742) + Environment.NewLine + StringTable.Get(-1962564746), assemblyName, StringTable.Get(-1962564799));
        button.LargeImage = Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());
        button.Image = Images.Get(PelteDex.Properties.Resources.Links_32x32.GetHbitmap());
        button.AvailabilityClassName = StringTable.Get(-1962564810);
        return button;
    }
    public static PushButtonData CreateSimpleButton(string assemblyName, string name) {
        // The caller's name serves as both the internal name and the visible caption.
        PushButtonData button = new(name, name, assemblyName, StringTable.Get(-1962564639));
        button.AvailabilityClassName = StringTable.Get(-1962564810);
        return button;
    }
    public static PushButtonData CreateTooltipButton(string assemblyName, string name) {
        // One lookup supplies the caption, the tooltip and the long description.
        PushButtonData button = new(name, StringTable.Get(-1962564528), assemblyName, StringTable.Get(-1962564650));
        button.ToolTip = StringTable.Get(-1962564528);
        button.LongDescription = StringTable.Get(-1962564528);
        button.AvailabilityClassName = StringTable.Get(-1962564810);
        return button;
    }
    public static PushButtonData CreateDetailedButton(string assemblyName, string name) {
        PushButtonData button = new(name, StringTable.Get(-1962564730), assemblyName, StringTable.Get(-1962564713));
        // The tooltip has its own string, while the long description repeats the caption.
        button.ToolTip = StringTable.Get(-1962562496);
        button.LongDescription = StringTable.Get(-1962564730);
        button.AvailabilityClassName = StringTable.Get(-1962564810);
        return button;
    }
    public static PushButtonData CreateCompactButton(string assemblyName, string name) {
        PushButtonData button = new(name, StringTable.Get(-1962562466), assemblyName, StringTable.Get(-1962562476));
        button.AvailabilityClassName = StringTable.Get(-1962564810);
        return button;
    }
    public static PushButtonData CreateWideButton(string assemblyName, string name) {
        PushButtonData button = new(name, StringTable.Get(-1962562530), assemblyName, StringTable.Get(-1962562324));
        button.AvailabilityClassName = StringTable.Get(-1962564810);
        return button;
    }
    public static PushButtonData CreateHelpButton(string assemblyName, string name) {
        PushButtonData button = new(name, StringTable.Get(-1962562392), assemblyName, StringTable.Get(-1962562376));
        button.AvailabilityClassName = StringTable.Get(-1962564810);
        return button;
    }
}
/// <summary>
/// Holds a label, an element id and a description behind get/set methods; each field stays null
/// until its setter runs.
/// </summary>
sealed class ElementDetails {
    string label;
    ElementId elementId;
    string description;
    public string GetLabel() { return this.label; }
    public void SetLabel(string value) { label = value; }
    public ElementId GetElementId() { return this.elementId; }
    public void SetElementId(ElementId value) { elementId = value; }
    public string GetDescription() { return this.description; }
    public void SetDescription(string value) { description = value; }
}
