/*
 * Builds Revit ribbon push-button definitions for two commands: each static factory takes the
 * add-in assembly path, fills a PushButtonData with table-drawn labels, tooltip and icons, and
 * returns it for the caller to place.
 */
using System;
using PelteDex.CommonFunctions;
using PelteDex.Properties;
using Autodesk.Revit.UI;

internal sealed class ClearCacheButtonFactory
{
    public static PushButtonData CreateClearButton(string assemblyPath)
    {
        // The label joins two table strings with a newline so it shows on two lines; both buttons
        // share the first line.
        var buttonData = new PushButtonData(StringTable.zs(-510999564), StringTable.zs(-510999589) + Environment.NewLine + StringTable.zs(-510999616), assemblyPath, StringTable.zs(-511000524));
        buttonData.ToolTip = StringTable.zs(-511000485);
        buttonData.LargeImage = Images.Get(Resources.Site_Designer_Clear_32x32_yellow.GetHbitmap());
        buttonData.Image = Images.Get(Resources.Site_Designer_Clear_32x32_yellow.GetHbitmap());
        return buttonData;
    }
}

internal sealed class ImportButtonFactory
{
    public static PushButtonData CreateImportButton(string assemblyPath)
    {
        var buttonData = new PushButtonData(StringTable.zs(-510956749), StringTable.zs(-510999589) + Environment.NewLine + StringTable.zs(-510992790), assemblyPath, StringTable.zs(-510992801));
        buttonData.ToolTip = StringTable.zs(-510929694);
        buttonData.LargeImage = Images.Get(Resources.Site_Designer_Import_32x32_yellow.GetHbitmap());
        buttonData.Image = Images.Get(Resources.Site_Designer_Import_32x32_yellow.GetHbitmap());
        // The availability class reuses the table entry passed above as the command class name.
        buttonData.AvailabilityClassName = StringTable.zs(-510992801);
        return buttonData;
    }
}
