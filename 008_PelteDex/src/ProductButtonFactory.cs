/*
 * Builds the ribbon push button that runs the scene export command, ready for a caller to add to a
 * ribbon panel.
 */
using Autodesk.Revit.UI;
using PelteDex.CommonFunctions;

internal sealed class ProductButtonFactory
{
    public static PushButtonData CreateButton(string ribbonPanelTitle)
    {

        // The last argument is the full class name Revit instantiates when the button is clicked,
        // and the newline splits the caption over two lines.
        PushButtonData pbdButton = new PushButtonData("btnExportScene", //internal name ID
                                                      "Export Scene" + System.Environment.NewLine + "to Site Designer",
                                                      ribbonPanelTitle, //Ribbon Panel name
                                                      "PelteDex.ExportScene.AppExportSceneToSDEntryPoint");
        pbdButton.ToolTip = "Export the whole Drawing to SiteDesigner";

        // Both image sizes come from the same 32x32 resource, converted through an HBITMAP.
        pbdButton.LargeImage = Images.Get(PelteDex.Properties.Resources.Site_Designer_Export_32x32.GetHbitmap());
        pbdButton.Image = Images.Get(PelteDex.Properties.Resources.Site_Designer_Export_32x32.GetHbitmap());

        return pbdButton;
    }
}
