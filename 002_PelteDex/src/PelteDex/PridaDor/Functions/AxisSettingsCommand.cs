/*
 * Opens the plugin settings dialog on its "ThreeDViewSettings" page, owned by the host main
 * window. Every step, including skin setup, logging and telemetry, runs inside one try. Any
 * failure is stored in ErrorMessage and shown in a message box. Unlike
 * AxisCollisionDomainSettingsCommand, the failure is not written to the log.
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
using System.Windows.Forms.VisualStyles;


namespace PelteDex.PridaDor.Functions

{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    #region commands
    /// <summary>
    ///     Modeless form displays label settings and collision domain settings
    /// </summary>
    public class AxisSettingsCommand : ExternalCommand
    {
        /// <summary>
        /// Public field, set again on each Execute to the active UI document.
        /// </summary>
        public UIDocument _doc = null;

        public AxisSettingsCommand()
        {
        }

        public override void Execute()
        {
            ExternalCommandData commandData = ExternalCommandData;

            try
            {

                HelperFunctions.SetDefaultAxisSkin();

                _doc = commandData.Application.ActiveUIDocument;

                Document doc = commandData.Application.ActiveUIDocument.Document;

                // The logger is declared inside the try, so the catch block below has no logger to
                // write to.
                ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                _logger.Info("Starting " + MethodBase.GetCurrentMethod().DeclaringType.Name);
                Telemetry.TrackEvent("Starting " + MethodBase.GetCurrentMethod().DeclaringType.Name, MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name, null, null);

                var settingsForm = new PelteDex.PluginSettings.PluginSettingsForm(commandData);
                settingsForm.SelectView("ThreeDViewSettings");

                var mainWindowHandle = Process.GetCurrentProcess().MainWindowHandle;
                var jtWindowHandle = new JtWindowHandle(mainWindowHandle);
                // The form is shown with ShowDialog, so Execute blocks until the dialog closes.
                // The JtWindowHandle owner keeps it above the host window.
                settingsForm.ShowDialog(jtWindowHandle);
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
                XtraMessageBox.Show("Something went wrong on " + MethodBase.GetCurrentMethod().DeclaringType.Name + ": " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }
    #endregion top level commands
}
