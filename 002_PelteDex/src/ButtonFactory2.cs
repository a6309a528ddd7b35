using System;
using Autodesk.Revit.UI;
using PelteDex.CommonFunctions;

/// <summary>
/// Creates ribbon button data for the product browser
/// </summary>
internal sealed class ButtonFactory2
{
    /// <summary>
    /// Creates a push button data for the product browser
    /// </summary>
    /// <param name="className">Full class name for the command</param>
    /// <returns>Configured push button data</returns>
    public static PushButtonData CreateUpdateButtonData(string className)
    {
        // The first argument is the button's internal name and must be unique on the ribbon; the
        // newline splits the label over two lines on a large button.
        return new PushButtonData("JallaVan", $"Product{Environment.NewLine}Browser", className, "PelteDex.ZalbeNo.Functions.UpdateToolCommand")
        {
            ToolTip = "Product explorer for family browser",
            LargeImage = Images.Get(PelteDex.Properties.Resources.Product_update_tool_32x32_yellow.GetHbitmap()),
            Image = Images.Get(PelteDex.Properties.Resources.Product_update_tool_32x32_yellow.GetHbitmap())
        };
    }
}
