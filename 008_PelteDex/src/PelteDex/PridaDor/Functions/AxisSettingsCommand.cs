/*
 * Opens the user settings dialog for the active document as a modal window owned by Revit's main
 * window. Everything, including skin setup and logging, runs inside one try block, so any
 * exception sets message and returns Result.Failed. Closing the dialog by any means returns
 * Result.Succeeded.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using PelteDex.RenraBex.Functions;
using PelteDex.CommonForms;
using log4net;
using Simplifynet;
using System.Windows.Input;
using System.Windows.Media;

using Cursors = System.Windows.Input.Cursors;
using Font = System.Drawing.Font;
using Point = System.Drawing.Point;

namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisSettingsCommand : IExternalCommand
    {
        public UIDocument _doc;

        public Result Execute(
            ExternalCommandData commandData,
            ref string message,
            ElementSet elements)
        {
            try
            {

                var change = false;

                // Unlike the other Axis commands, this passes false explicitly to
                // SetDefaultAxisSkin.
                HelperFunctions.SetDefaultAxisSkin(change);

                _doc = commandData.Application.ActiveUIDocument;
                var doc = commandData.Application.ActiveUIDocument.Document;

                var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType);
                logger.Info("Entering *** Settings ***");
                TelemetryReporter.TrackEvent("Entering *** Settings ***", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " : " + MethodBase.GetCurrentMethod()?.Name, null, null);

                var userSettingsForm = new xtraFormSettings(_doc.Document);

                // The command runs inside Revit's process, so the current process's main window
                // handle is Revit's; wrapping it as the dialog owner keeps the form modal over
                // Revit.
                var win = new JtWindowHandle(Process.GetCurrentProcess().MainWindowHandle);
                userSettingsForm.ShowDialog(win);

                return Result.Succeeded;

            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
        }
    }
}
