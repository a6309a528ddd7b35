/*
 * Opens the plugin settings dialog on its collision categories page as a modal window owned by the
 * host application. Execute applies the shared skin, stores the active UI document, logs and
 * tracks the start, then builds PluginSettingsForm from the command data, selects the page by name
 * and shows it. Any exception is put in ErrorMessage, shown in a message box and logged with its
 * stack.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.RenraBex.Functions;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    ///Obsolete - moved to PluginSettings
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisCollisionDomainSettingsCommand : ExternalCommand
    {
        /// <summary>
        /// Public field, set again on each Execute to the active UI document and still set after
        /// the command returns.
        /// </summary>
        public UIDocument _doc = null;

        public AxisCollisionDomainSettingsCommand()
        { }

        public override void Execute()
        {
            ExternalCommandData commandData = ExternalCommandData;

            ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            try
            {
                HelperFunctions.SetDefaultAxisSkin();

                _doc = commandData.Application.ActiveUIDocument;

                Document doc = commandData.Application.ActiveUIDocument.Document;

                _logger.Info("Starting " + MethodBase.GetCurrentMethod().DeclaringType.Name);
                Telemetry.TrackEvent("Starting " + MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name, null, null);
                PelteDex.PluginSettings.PluginSettingsForm settingsForm = new PelteDex.PluginSettings.PluginSettingsForm(commandData);
                // This string picks the page the dialog opens on; AxisSettingsCommand builds the
                // same form but passes "ThreeDViewSettings".
                settingsForm.SelectView("CollisionCategories");
                // The host process main window handle is wrapped so ShowDialog gets an owner,
                // which keeps the dialog in front of the host window until it closes.
                var mainWindowHandle = Process.GetCurrentProcess().MainWindowHandle;
                var jtWindowHandle = new JtWindowHandle(mainWindowHandle);
                settingsForm.ShowDialog(jtWindowHandle);
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
                XtraMessageBox.Show("Something went wrong on " + MethodBase.GetCurrentMethod().DeclaringType.Name + ": " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _logger.Error(e.Message, e);
            }
        }

    }
}
