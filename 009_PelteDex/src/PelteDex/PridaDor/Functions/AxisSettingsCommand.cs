/*
 * Opens the settings form as a modal dialog owned by Revit's main window. The form is built from
 * the active document, and the process main window handle is wrapped in JtWindowHandle so
 * ShowDialog can take it as owner. The command returns Succeeded whatever the dialog result is.
 * Because setup, logging and the dialog all sit inside the try, any exception from them is
 * returned through message with Result.Failed.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using PelteDex.RenraBex.Functions;
using DevExpress.XtraPrinting.Native;
using PelteDex.CommonForms;
using PelteDex.Functions;
using log4net;

namespace PelteDex.PridaDor.Functions;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public class AxisSettingsCommand : IExternalCommand
{
    public Autodesk.Revit.UI.UIDocument _doc = null;

    #region Execute function of external command

    public Result Execute
    (ExternalCommandData commandData, ref string message, ElementSet elements)
	{ 
		try
		{
            HelperFunctions.SetDefaultAxisSkin();
            _doc = commandData.Application.ActiveUIDocument;
            var document = commandData.Application.ActiveUIDocument.Document;
            var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("Settings Command");
            ActivityLogger.log("Settings Command", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name);
            var settingsForm = new xtraFormSettings(_doc.Document);
            var currentProcess = Process.GetCurrentProcess();
            var mainWindowHandle = currentProcess.MainWindowHandle;
            // Giving the dialog an owner keeps it above the Revit window while it is open.
            var mainWindow = new JtWindowHandle(mainWindowHandle);
            settingsForm.ShowDialog(mainWindow);

			// The dialog's result is not inspected, so closing it by any means counts as success.
			return Autodesk.Revit.UI.Result.Succeeded;
		}
		catch (Exception e)
		{
			message = e.Message;
			return Autodesk.Revit.UI.Result.Failed;
		}

    }
    #endregion     
}
