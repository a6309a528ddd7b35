/*
 * Adds a "Backup Data" panel to the add-in's tab, holding an import-parameters button followed by
 * an export-parameters button. Both buttons are built from this assembly's path. The tab must
 * already exist.
 */
using System.Reflection;
using Autodesk.Revit.UI;

namespace PelteDex.Ribbons.Tabs.Axis.Panels;

public static class Backup
{
    /// <summary>
    /// Location of this assembly, passed to the button factories so they can point the buttons at
    /// their commands.
    /// </summary>
    public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;

    public static void CreatePanel(UIControlledApplication application)
    {
        var ribbonPanel = application.CreateRibbonPanel("AxisRibbonTabName", "Backup Data");

        RibbonItem ribbonItem1 = ribbonPanel.AddItem(RibbonButtons2.CreateImportParametersButton(STR_ASSEMBLY_PATH));

        RibbonItem ribbonItem = ribbonPanel.AddItem(RibbonButtons2.CreateExportParametersButton(STR_ASSEMBLY_PATH));

    }
}
