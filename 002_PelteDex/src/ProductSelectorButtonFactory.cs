/*
 * Builds two ribbon button definitions for the product selector commands. Each one combines a
 * button name, a two-line caption joined with Environment.NewLine, the assembly path and a command
 * class name, and then sets a tooltip and images.
 */
using System;
using Autodesk.Revit.UI;

/// <summary>
/// Builds the ribbon push buttons for the product selector commands.
/// </summary>
internal sealed class ProductSelectorButtonFactory
{
    public static PushButtonData CreateProductSelectorButton(string assemblyPath)
    {
        // The arguments are, in order, the internal button name, the caption, the assembly that
        // holds the command and the full name of the command class.
        var buttonData = new PushButtonData(
            StringTable.bwk(-1962621110),
            StringTable.bwk(-1962548319) + Environment.NewLine + StringTable.bwk(-1962551444),
            assemblyPath,
            StringTable.bwk(-1962551427));
        buttonData.ToolTip = StringTable.bwk(-1962551502);
        // The large image and the small image are made from the same 32x32 resource bitmap.
        buttonData.LargeImage = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Product_Selector_32x32.GetHbitmap());
        buttonData.Image = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Product_Selector_32x32.GetHbitmap());
        return buttonData;
    }

    public static PushButtonData CreateProductSelectorListButton(string assemblyPath)
    {
        var buttonData = new PushButtonData(
            StringTable.bwk(-1962551321),
            StringTable.bwk(-1962548319) + Environment.NewLine + StringTable.bwk(-1962551308),
            assemblyPath,
            StringTable.bwk(-1962551359));
        // The tooltip uses the same string entry as the button name on the constructor line.
        buttonData.ToolTip = StringTable.bwk(-1962551321);
        buttonData.LargeImage = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Product_Selector.GetHbitmap());
        buttonData.Image = PelteDex.CommonFunctions.Images.Get(PelteDex.Properties.Resources.Product_Selector.GetHbitmap());
        return buttonData;
    }
}
