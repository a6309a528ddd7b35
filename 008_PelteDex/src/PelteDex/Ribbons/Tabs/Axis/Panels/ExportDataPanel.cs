/*
 * Adds an "Export Data" panel with a Word export button followed by a product button, both built
 * from this assembly's location. The tab must already exist.
 */
using System.Reflection;
using Autodesk.Revit.UI;
using Bitmap = System.Drawing.Bitmap;
using Path = System.IO.Path;

namespace PelteDex.Ribbons.Tabs.Axis.Panels;

public static class ExportDataPanel
{
    public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;

    public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
    {
        var ribbonPanel = application.CreateRibbonPanel("AxisRibbonTabName", "Export Data");

        // global:: selects the RibbonButtons type in the global namespace rather than one of the
        // same name inside PelteDex.
        RibbonItem ribbonItem1 = ribbonPanel.AddItem(global::RibbonButtons.CreateExportWordButton(STR_ASSEMBLY_PATH));

        RibbonItem ribbonItem = ribbonPanel.AddItem(ProductButtonFactory.CreateButton(STR_ASSEMBLY_PATH));
    }
}
