/*
 * Opens, or brings forward, a single modeless project list window from a Revit external command.
 * Execute searches the open WinForms forms for one of exactly the frmProductList type. If none
 * exists, it creates one, passes it the command data, subscribes it to Revit's Idling event once
 * and shows it owned by Revit's main window. If one exists, it refreshes that form's command data
 * and restores and activates it. Exceptions are logged and returned to Revit as a failed result
 * that carries the exception message.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using log4net;
using System.Windows.Forms;
using System.Diagnostics;
 
using PelteDex.PridaDor.Functions;

namespace PelteDex.RenraBex.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class ProjectListCommand : IExternalCommand, IDisposable
    {
        /// <summary>
        /// Holds the form found or created by the last Execute call until Dispose releases it;
        /// Dispose clears it so repeated calls do nothing.
        /// </summary>
        private frmProductList _frmProjectList = null;

        public void Dispose()
        {
            if (_frmProjectList != null)
            {
                _frmProjectList.Dispose();
                _frmProjectList = null;
            }
        }
        /// <summary>
        /// Returns the first open form whose runtime type equals FormType exactly, or null when
        /// none matches.
        /// </summary>
        public static Form IsFormAlreadyOpen(Type FormType)
        {
            foreach (Form OpenForm in Application.OpenForms)
            {
                if (OpenForm.GetType() == FormType)
                    return OpenForm;
            }

            return null;
        }
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin(false);
            // The transaction is created outside a using block, so the finally below is what
            // disposes it.
            Transaction trans = new Transaction(commandData.Application.ActiveUIDocument.Document);
            try
            {
                log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Info("Select Project");

                string subFunction = "Select Project";
                string method = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name;
                IDictionary<string, string> properties = null;
                IDictionary<string, double> metrics = null;
                TelemetryReporter.TrackEvent(subFunction, method, properties, metrics);

                trans.Start("Product Browser for Revit");
                // The cast succeeds whenever a form is returned, because only an exact type match
                // is returned.
                _frmProjectList = (frmProductList)IsFormAlreadyOpen(typeof(frmProductList));
                if (_frmProjectList == null)
                {
                    var stopWatch = Stopwatch.StartNew();
                    _frmProjectList = new frmProductList();
                    _frmProjectList.SetCommandData(commandData);
                    // The flag stops a second subscription of the same idle handler, which would
                    // run it twice per idle cycle.
                    if (_frmProjectList.ApplicationIdleEnabled == false)
                    {
                        commandData.Application.Idling += new EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>(_frmProjectList.Application_Idling);
                        _frmProjectList.ApplicationIdleEnabled = true;
                    }
                    JtWindowHandle intPtrWindows = new JtWindowHandle(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle);
                    stopWatch.Stop();
                    long elapsedMilliseconds = stopWatch.ElapsedMilliseconds;
                    // The logged time covers creating the form, setting its command data and
                    // hooking up the idle handler, but not showing it.
                    Console.WriteLine("RunTime: " + elapsedMilliseconds.ToString());
                    _frmProjectList.Show(intPtrWindows);
                }
                else
                {
                    if (_frmProjectList.ApplicationIdleEnabled == false)
                    {
                        commandData.Application.Idling += new EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>(_frmProjectList.Application_Idling);
                        _frmProjectList.ApplicationIdleEnabled = true;
                    }
                    // A reused form receives the command data of this call, replacing the data
                    // from the call that opened it.
                    _frmProjectList.SetCommandData(commandData);
                    JtWindowHandle intPtrWindows = new JtWindowHandle(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle);
                    // A minimized form is restored before Activate brings it to the front.
                    _frmProjectList.WindowState = FormWindowState.Normal;
                    _frmProjectList.Activate();
                }
                trans.Commit();
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex.Message ?? string.Empty);
                // The exception text goes into message, which Revit shows to the user when Failed
                // is returned.
                message = ex.Message;
                return Result.Failed;
            }
            finally
            {
                // This runs after both the success and the failure return, so the transaction is
                // disposed whether or not it was committed.
                trans?.Dispose();
            }
        }
    }
}
