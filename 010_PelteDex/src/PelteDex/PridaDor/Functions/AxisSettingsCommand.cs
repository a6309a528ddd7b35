/*
 * Opens the settings form for the active document as a modal dialog owned by the Revit main
 * window. The skin setup, logging, telemetry and the form itself all run inside one try block. Any
 * exception there puts its text in message and returns Failed; otherwise the command returns
 * Succeeded once the dialog closes.
 */
using PelteDex.BelvoNiaActions.Functions;
using AxisRevitLibrary.HelperClasses;
using log4net;
using System;
using System.Diagnostics;
using System.Reflection;
using PelteDex;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisSettingsCommand : IExternalCommand
    {
        public UIDocument _doc = null;
        public AxisSettingsCommand() { }
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // The skin and logger setup are inside the try as well, so failures there also end as
            // Failed.
            try
            {
                HelperFunctions.SetDefaultAxisSkin();
                _doc = commandData.Application.ActiveUIDocument;
                Document _model = commandData.Application.ActiveUIDocument.Document;
                ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                logger.Info("Setting Parameters");
                Logger.SendTelemetry("Setting Parameters", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name);
                CommonForms.xtraFormSettings frmSettings = new CommonForms.xtraFormSettings(_doc.Document);
                // Set the owner property so the form will remain
                Process process = Process.GetCurrentProcess();
                // MainWindowHandle of the current process is the Revit window, since the command
                // runs inside Revit.
                IntPtr prtRevit = process.MainWindowHandle;
                // ShowDialog takes an IWin32Window owner, so the raw handle is wrapped in
                // JtWindowHandle before it is passed in.
                AxisProductBrowser.Functions.JtWindowHandle jtWnd = new AxisProductBrowser.Functions.JtWindowHandle(prtRevit);
                frmSettings.ShowDialog(jtWnd);
            }
            catch (Exception ex)
            {
                // No logging happens on failure here; the text reaches the user only through
                // message.
                message = ex.Message;
                return Result.Failed;
            }
            return Result.Succeeded;
        }
    }
}
