/*
 * Builds the ribbon button definition for the site designer settings command, with a two-line
 * caption, a tooltip and images taken from one yellow 32x32 resource.
 */
using System;
using Autodesk.Revit.UI;

/// <summary>
/// Builds the ribbon push button for the site designer settings command.
/// </summary>
internal sealed class SiteDesignerButtonFactory
{
    public static PushButtonData CreateSiteDesignerButton(string assemblyPath)
    {
        var buttonData = new PushButtonData(
            StringTable.bwk(-1962667556),
            StringTable.bwk(-1962560287) + Environment.NewLine + StringTable.bwk(-1962559735),
            assemblyPath,
            StringTable.bwk(-1962559740));
        buttonData.ToolTip = StringTable.bwk(-1962622604);
        buttonData.LargeImage = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Site_Designer_Settings_32x32_yellow.GetHbitmap());
        buttonData.Image = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Site_Designer_Settings_32x32_yellow.GetHbitmap());
        // This names the same class as the command argument, so that class also decides when Revit
        // enables the button.
        buttonData.AvailabilityClassName = StringTable.bwk(-1962559740);
        return buttonData;
    }
}
