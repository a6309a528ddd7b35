/*
 * Builds the AllaZa ribbon panel on the plugin's tab. It always adds an export button, and adds
 * the import and site-designer buttons only when the SDAsdsExportImport setting is on. It also
 * holds two small string wrapper types whose ToString returns their value.
 */
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PelteDex.Ribbons.Tabs.Axis.Panels
{
    public static class AllaZa
    {
        #region Create Browser Panel

        /// <summary>
        /// Disk path of the running add-in assembly, which is handed to each button factory.
        /// </summary>
        public static string STR_ASSEMBLY_PATH = Assembly.GetExecutingAssembly().Location;

        public static void CreatePanel(string _PathRibbon, UIControlledApplication application)
        {
            RibbonPanel allaZaPanel = application.CreateRibbonPanel(Global.TAB_NAME, Global.TAB_ALLAZA_NAME);
            // Settings are loaded before SDAsdsExportImport is read below, so the flag reflects
            // the stored values.
            PelteDex.PluginSettings.Settings.Load();
            {
                // Add item - Export
                allaZaPanel.AddItem(ExportButtonFactory.CreateExportButton(STR_ASSEMBLY_PATH));
                bool isAdsdsImportVisible = PelteDex.PluginSettings.Settings.SDAsdsExportImport;
                if (isAdsdsImportVisible)
                {
                    allaZaPanel.AddItem(ImportButtonFactory.CreateImportButton(STR_ASSEMBLY_PATH));
                    allaZaPanel.AddItem(SiteDesignerButtonFactory.CreateSiteDesignerButton(STR_ASSEMBLY_PATH));
                }
            }
        }

        #endregion


    }
}

namespace PelteDex
{
    public class Series
    {
        public string value;
        public override string ToString()
        {
            return this.value;
        }
    }

    public class Types
    {
        public string value;
        public override string ToString()
        {
            return this.value;
        }
    }
}
