/*
 * Revit external command that opens the plugin settings dialog already switched to its camera
 * collision domain page, with the Revit main window as owner. Before that it applies the default
 * skin, logs the action and reports it through Telemetry.Show2. Any exception is stored in
 * ErrorMessage, shown in a message box and logged.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Visual;
using Autodesk.Revit.UI;
using PelteDex.RenraBex.Functions;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;
using RevitToolkit.External.UI;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantAssignment
// ReSharper disable FunctionRecursiveOnAllPaths
namespace PelteDex.PridaDor.Functions
{
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction for the command; this command
    /// itself changes nothing in the model.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisCollisionDomainSettingsCommand : ExternalCommand
    {
        /// <summary>
        /// Set from the active UI document on each run.
        /// </summary>
        public UIDocument _doc = null;

        public override void Execute()
        {
            var data = ExternalCommandData;
            var Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            try
            {
                HelperFunctions.SetDefaultAxisSkin();
                _doc  = data.Application.ActiveUIDocument;
                var document = data.Application.ActiveUIDocument.Document;
                Logger.Info("Collision Domain Settings");
                Telemetry.Show2("Collision Domain Settings", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName +"."+ MethodBase.GetCurrentMethod()?.Name, null, null);

                var form = new PluginSettings.PluginSettingsForm(data);
                form.SelectView("CameraCollisionDomain");
                Process currentProcess = Process.GetCurrentProcess();
                // The Revit process's main window handle is wrapped in JtWindowHandle and passed
                // as owner, so the modal dialog belongs to the Revit window.
                var pointer = currentProcess.MainWindowHandle;
                var jt = new JtWindowHandle(pointer);
                form.ShowDialog(jt);
                return;

            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
                XtraMessageBox.Show("Exception" + MethodBase.GetCurrentMethod()?.DeclaringType?.Name + @"\n" + e.Message, "EXCEPTION", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Error(e.Message, e);
            }

        }
    }
}
