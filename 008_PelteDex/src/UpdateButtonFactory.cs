/// <summary>
/// Builds Revit push-button data for an update command: a name, a two-line caption joined by a
/// newline, a command class in the given assembly, a tooltip, and one 32x32 bitmap used for both
/// large and small images.
/// </summary>
internal sealed class UpdateButtonFactory {
    public static Autodesk.Revit.UI.PushButtonData CreateUpdateButton(string assemblyPath) {
        string name = ResourceStrings.GetString(271234273);
        string text = ResourceStrings.GetString(271243421) + System.Environment.NewLine + ResourceStrings.GetString(271234251);
        Autodesk.Revit.UI.PushButtonData button = new Autodesk.Revit.UI.PushButtonData(name, text, assemblyPath, ResourceStrings.GetString(271234102));
        button.ToolTip = ResourceStrings.GetString(271234169);
        button.LargeImage = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Product_Update_Tool_32x32.GetHbitmap());
        button.Image = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Product_Update_Tool_32x32.GetHbitmap());
        return button;
    }
}
