/*
 * Builds one PushButtonData for the settings command. Its name, two-line text, command class,
 * tooltip and availability class come from the string table, and the same 32x32 resource is used
 * for the large and the small image.
 */
using System;
using Autodesk.Revit.UI;
using PelteDex.CommonFunctions;
using PelteDex.Properties;

/// <summary>
/// Creates ribbon buttons for the settings command
/// </summary>
internal sealed class RibbonButtonFactory
{
    public static PushButtonData CreateSettingsButton(string assemblyPath)
    {
        // Environment.NewLine splits the button text across two lines.
        var buttonData = new PushButtonData(
            StringTable.zs(-510958275),
            StringTable.zs(-510999589) + Environment.NewLine + StringTable.zs(-510992765),
            assemblyPath,
            StringTable.zs(-510992656));

        buttonData.ToolTip = StringTable.zs(-510938977);
        // GetHbitmap is called once for each image, so each image gets its own bitmap handle.
        buttonData.LargeImage = Images.Get(Resources.Site_Designer_Settings_32x32_yellow.GetHbitmap());
        buttonData.Image = Images.Get(Resources.Site_Designer_Settings_32x32_yellow.GetHbitmap());
        // The availability class is the same table entry as the command class, so one type must
        // serve both roles.
        buttonData.AvailabilityClassName = StringTable.zs(-510992656);

        return buttonData;
    }
}
