/*
 * Adds a "Create 3D Camera Views" panel with a lock button followed by an unlock button, both
 * built from this assembly's location. The tab must already exist.
 */
using System.Reflection;
using Autodesk.Revit.UI;

namespace PelteDex.Ribbons.Tabs.Axis.Panels;

public static class CameraViews3DPanel
{
    public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;

    public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
    {
        var ribbonPanel = application.CreateRibbonPanel("AxisRibbonTabName", "Create 3D Camera Views");

        var CameraViewsMasterManagerPushButton = RibbonButtons2.CreateLockButton(STR_ASSEMBLY_PATH);

        var CameraViewsPushButton = RibbonButtons2.CreateUnlockButton(STR_ASSEMBLY_PATH);

        ribbonPanel.AddItem(CameraViewsMasterManagerPushButton);

        ribbonPanel.AddItem(CameraViewsPushButton);
    }
}
