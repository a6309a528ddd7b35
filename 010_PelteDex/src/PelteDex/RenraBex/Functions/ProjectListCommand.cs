/*
 * Implements a Revit external command that opens or brings forward a single product-list window,
 * shown modelessly and owned by Revit's main window. Execute looks through the open WinForms
 * windows for an existing form of that exact type. If there is none, it creates one, gives it the
 * command data, hooks its idle handler to Revit's Idling event, and shows it. Otherwise it
 * refreshes the form's command data, restores it from minimized and activates it. All of this runs
 * inside a manual transaction that is committed on success; any exception is logged and reported
 * through message with Result.Failed.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using PelteDex.PridaDor.Functions;
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Form = System.Windows.Forms.Form;

namespace PelteDex.RenraBex.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class ProjectListCommand: IExternalCommand, IDisposable {
        private frmProductList productListForm;
        /// <summary>
        /// Disposes the held form and clears the field, so a second Dispose call finds null and
        /// does nothing.
        /// </summary>
        public void Dispose() {
            if (this.productListForm != null) {
                this.productListForm.Dispose();
                this.productListForm = (frmProductList)null;
            }
        }
        /// <summary>
        /// Compares with GetType() for equality, so a subclass of FormType does not match; returns
        /// the first match, or null when none is open.
        /// </summary>
        public static Form IsFormAlreadyOpen(Type FormType) {
            foreach (Form openForm in Application.OpenForms) {
                if (openForm.GetType() == FormType)
                    return openForm;
            }
            return (Form)null;
        }

        public Result Execute(
          ExternalCommandData commandData,
          ref string message,
          ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin(false, (object)null);
            Document document = commandData.Application.ActiveUIDocument.Document;
            using (Transaction transaction = new Transaction(document)) {
                try {
                    ILog logger1 = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    logger1.Info((object)"Start ProjectListCommand.Execute Method");
                    string eventName = "Start ProjectListCommand.Execute Method";
                    string className = MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " - " + MethodBase.GetCurrentMethod()?.Name;
                    IDictionary<string, string> properties = (IDictionary<string, string>)null;
                    IDictionary<string, double> measurements = (IDictionary<string, double>)null;
                    Logger.ss(eventName, className, properties, measurements);
                    transaction.Start("ProjectListCommand");
                    // The cast cannot fail, because the lookup only returns a form whose runtime
                    // type is exactly frmProductList, or null.
                    this.productListForm = (frmProductList)ProjectListCommand.IsFormAlreadyOpen(typeof(frmProductList));
                    if (this.productListForm == null) {
                        Stopwatch stopwatch = Stopwatch.StartNew();
                        this.productListForm = new frmProductList();
                        this.productListForm.CommandData = commandData;
                        // The ApplicationIdleEnabled flag keeps Application_Idling from being
                        // attached to Idling more than once, since each extra subscription would
                        // run the handler again on every idle.
                        if (!this.productListForm.ApplicationIdleEnabled) {
                            commandData.Application.Idling += new EventHandler<IdlingEventArgs>(this.productListForm.Application_Idling);
                            this.productListForm.ApplicationIdleEnabled = true;
                        }
                        Process currentProcess = Process.GetCurrentProcess();
                        IntPtr mainWindowHandle = currentProcess.MainWindowHandle;
                        JtWindowHandle parent = new JtWindowHandle(mainWindowHandle);
                        stopwatch.Stop();
                        long elapsedMilliseconds = stopwatch.ElapsedMilliseconds;
                        Console.WriteLine("The total time taken to get a project list instance is " + elapsedMilliseconds.ToString());
                        // Show with an owner returns at once, so Execute finishes while the form
                        // stays open above Revit's main window.
                        this.productListForm.Show((IWin32Window)parent);
                    }
                    else {
                        // The same guard is repeated here because an open form may have been
                        // created without its idle handler attached.
                        if (!this.productListForm.ApplicationIdleEnabled) {
                            commandData.Application.Idling += new EventHandler<IdlingEventArgs>(this.productListForm.Application_Idling);
                            this.productListForm.ApplicationIdleEnabled = true;
                        }
                        // The existing form gets this invocation's command data rather than
                        // keeping the data from the call that created it.
                        this.productListForm.CommandData = commandData;
                        Process currentProcess = Process.GetCurrentProcess();
                        IntPtr mainWindowHandle = currentProcess.MainWindowHandle;
                        JtWindowHandle wind = new JtWindowHandle(mainWindowHandle);
                        ((Form)this.productListForm).WindowState = FormWindowState.Normal;
                        ((Form)this.productListForm).Activate();
                    }
                    transaction.Commit();
                    return Result.Succeeded;
                }
                catch (Exception ex) {
                    ILog logger2 = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    logger2.Error((object)(ex.Message ?? ""));
                    // Revit shows this text to the user when the command returns Result.Failed.
                    message = ex.Message;
                    return Result.Failed;
                }
            }
        }
    }
}
