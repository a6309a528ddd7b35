using System;
using Autodesk.Revit.UI;

/// <summary>
/// Builds the ribbon push button for the site designer export command.
/// </summary>
internal sealed class ExportButtonFactory
{
    public static PushButtonData CreateExportButton(string assemblyPath)
    {
        // "SD Export" is the item name AllaZaExportCommand.IsCommandAvailable looks up on the
        // "Site Designer" panel to set the tooltip.
        var buttonData = new PushButtonData(
            "SD Export",
            "Site Designer" + Environment.NewLine + "Export",
            assemblyPath,
            "PelteDex.PridaDor.Functions.AllaZaCommand.AllaZaExportCommand");
        buttonData.ToolTip = "Export the model to Site Designer";
        buttonData.LargeImage = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Site_Designer_Export_32x32_yellow.GetHbitmap());
        buttonData.Image = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Site_Designer_Export_32x32_yellow.GetHbitmap());
        // The button is enabled by the import command's rule (online and not offline mode).
        buttonData.AvailabilityClassName = "PelteDex.PridaDor.Functions.AllaZaCommand.AllaZaImportCommand";
        return buttonData;
    }
}
