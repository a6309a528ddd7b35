/*
 * Opens the camera field-of-view settings. It applies the default skin, logs and tracks the
 * action, then shows a category selector form for the active document as a modal dialog owned by
 * the main window of the current process. Any exception becomes a Failed result, and its text is
 * passed back through message.
 */
#region Namespaces

using PelteDex.CommonForms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using log4net;
using System;
using System.Reflection;
using xtraFormCategorySelector = PelteDex.CommonForms.xtraFormCategorySelector;
#endregion

namespace PelteDex.PridaDor.Functions
{
    // you must include an external command attribute
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisCollisionDomainSettingsCommand : IExternalCommand
    {
        /// <summary>
        /// Active UI document, assigned at the start of Execute; the selector form is built from
        /// its document.
        /// </summary>
        public UIDocument _doc;
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                HelperFunctions.SetDefaultAxisSkin();

                _doc = commandData.Application.ActiveUIDocument;
                Document document = commandData.Application.ActiveUIDocument.Document;
               

                ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                _log.Info("Camera FOV (Field of View) settings");
                TelemetryReporter.TrackEvent("Camera FOV (Field of View) settings", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + ": " + MethodBase.GetCurrentMethod()?.Name, null, null);
                xtraFormCategorySelector x = new xtraFormCategorySelector(_doc.Document);
                // Wraps the process main window handle so the dialog is owned by that window
                // instead of opening unowned.
                PelteDex.RenraBex.Functions.JtWindowHandle win32Window = new PelteDex.RenraBex.Functions.JtWindowHandle(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle);
                x.ShowDialog(win32Window);

                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // Only the exception text is passed back; Revit shows the message to the user when
                // the result is Failed.
                message = ex.Message;
                return Result.Failed;
            }
        }
    }
}
