/*
 * Builds the Revit ribbon PushButtonData for clearing the replacement product selection, with its
 * command, tooltip and icons.
 */
using Autodesk.Revit.UI;
using PelteDex;
using PelteDex.CommonFunctions;
using PelteDex.Properties;
using System.Drawing;
using System.Drawing.Imaging;

#nullable enable
internal sealed class RibbonButtonFactory2
{
  /// <summary>
  /// Static and stateless, so each call returns a fresh PushButtonData.
  /// </summary>
  public static PushButtonData CreatePushButton(string assemblyPath)
  {
    // Clicking runs the PelteDex.RemoveReplaceProduct command from assemblyPath. The newline
    // splits the label over two lines.
    PushButtonData pushButtonData = new PushButtonData("ClearReplacementProduct", "Clear Replacement" + System.Environment.NewLine + "Product", assemblyPath, "PelteDex.RemoveReplaceProduct");
    // Both icon sizes below use the same 32x32 resource, each through its own GetHbitmap call.
    pushButtonData.ToolTip = "Clear Replacement Product Selection";
    ((ButtonData) pushButtonData).LargeImage = Images.Get(Resources.Site_Designer_Clear_32x32_yellow.GetHbitmap());
    ((ButtonData) pushButtonData).Image = Images.Get(Resources.Site_Designer_Clear_32x32_yellow.GetHbitmap());
    return pushButtonData;
  }
}
