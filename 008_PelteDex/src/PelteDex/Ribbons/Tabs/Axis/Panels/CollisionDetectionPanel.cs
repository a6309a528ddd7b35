/*
 * Adds a "Collision Detection" panel. Its configure, show, hide and clear buttons sit in the
 * visible row, and a config button sits in the panel's slide-out. Buttons come from two factory
 * classes, each given this assembly's location. The tab must already exist.
 */
using System.Reflection;
using PelteDex.Features.CollisionDetection;
using PelteDex.Features.CollisionDetection.Extensions;
using Autodesk.Revit.UI;

namespace PelteDex.Ribbons.Tabs.Axis.Panels;

public static class CollisionDetectionPanel
{
    public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;
    public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
        {

            var ribbonPanel = application.CreateRibbonPanel("AxisRibbonTabName", "Collision Detection");

            // Added immediately, so it appears before the show, hide and clear buttons that are
            // built next.
            RibbonItem ConfigureItem = ribbonPanel.AddItem(RibbonButtons2.CreateCollisionDetectionButton(STR_ASSEMBLY_PATH));

            var ShowItem = RibbonButtons.Show(STR_ASSEMBLY_PATH);

            var HideItem =  RibbonButtons.Hide(STR_ASSEMBLY_PATH);

            var ClearItem = RibbonButtons.Clear(STR_ASSEMBLY_PATH);

            ribbonPanel.AddItem(ShowItem);
            ribbonPanel.AddItem(HideItem);
            ribbonPanel.AddItem(ClearItem);
            // Items added after AddSlideOut go into the panel's expandable slide-out area, so
            // order matters here.
            ribbonPanel.AddSlideOut();

            var CollisionDetectionSlide =  RibbonButtons2.CreateConfigButton(STR_ASSEMBLY_PATH);

            ribbonPanel.AddItem(CollisionDetectionSlide);
    }
}
