/*
 * Revit external command that applies the default skin, logs and reports the action, then opens
 * the plugin settings dialog on its Settings page, modal to the Revit main window. Exceptions are
 * stored in ErrorMessage and shown in a message box.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using PelteDex.RenraBex.Functions;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;
using RevitToolkit.External.UI;

namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisSettingsCommand : ExternalCommand
    {
        public UIDocument _doc = null;

        public override void Execute()
        {
            var data = ExternalCommandData;
            try
            {
                HelperFunctions.SetDefaultAxisSkin();
                _doc  = data.Application.ActiveUIDocument;
                var document = data.Application.ActiveUIDocument.Document;
                // The logger is created inside the try, so the catch below cannot log the
                // exception and only shows it.
                var Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                Logger.Info("Settings");
                Telemetry.Show2("Settings",  MethodBase.GetCurrentMethod()?.DeclaringType?.FullName +"."+ MethodBase.GetCurrentMethod()?.Name, null, null);

                var aForm = new PluginSettings.PluginSettingsForm(data);
                aForm.SelectView("Settings");
                Process currentProcess = Process.GetCurrentProcess();
                // The current process's main window handle becomes the dialog's owner through
                // JtWindowHandle.
                var pointer = currentProcess.MainWindowHandle;
                var jt = new JtWindowHandle(pointer);
                aForm.ShowDialog(jt);
                return;

            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
                XtraMessageBox.Show("Exception" + MethodBase.GetCurrentMethod()?.DeclaringType?.Name + @"\n" + e.Message, "EXCEPTION", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
    }
}
