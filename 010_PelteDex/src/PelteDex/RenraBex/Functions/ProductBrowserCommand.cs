/*
 * Revit external command that opens the product browser form without blocking, or brings an
 * already open instance back to the front. Execute applies the default skin, logs and signals
 * usage, then starts a transaction and looks for an open frmProductSelector by exact type. A new
 * form is created, hooked to the Idling event and shown owned by the process's main window. An
 * existing form is given the new command data and is restored and activated. Failures are logged
 * and reported back through message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using PelteDex.PridaDor.Functions;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using log4net;

namespace PelteDex.RenraBex.Functions
{
    /// <summary>
    /// Wraps a raw window handle so it can be passed as the owner argument of Form.Show.
    /// </summary>
    public class JtWindowHandle : IWin32Window
    {
        public JtWindowHandle(IntPtr h)
        {
            _hwnd = h;
        }

        public IntPtr Handle => _hwnd;

        private IntPtr _hwnd;
    }

    /// <summary>
    /// Manual transaction mode means Execute starts and commits its own transaction.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class ProductBrowserCommand : IExternalCommand, IDisposable
    {
        /// <summary>
        /// Holds the form found or created by the last Execute call; Dispose releases it.
        /// </summary>
        frmProductSelector _frmProductSelector;

        #region IDisposable

        public void Dispose()
        {
            // dispose the form if it is not null
            if (this._frmProductSelector != null)
            {
                this._frmProductSelector.Dispose();
                // Clearing the field keeps a second Dispose call from disposing the same form
                // again.
                this._frmProductSelector = null;
            }
        }

        #endregion

        #region To check if form is already opened

        /// <summary>
        /// This methos will check if form is already opened or not
        /// </summary>
        /// <returns>Returns the open form of the given type, or null</returns>
        public static Form IsFormAlreadyOpen(Type FormType)
        {
            // Matches on exact runtime type, so subclasses of FormType are not found; the first
            // match in Application.OpenForms is returned.
            foreach (Form OpenForm in Application.OpenForms)
            {
                if (OpenForm.GetType() == FormType)
                    return OpenForm;
            }
            return null;
        }

        #endregion

        #region IExternalCommand Implementation

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Runs before any form is built, so a newly created form picks up the skin.
            PelteDex.PridaDor.Functions.HelperFunctions.SetDefaultAxisSkin(); // The skins are applied here for forms that are opened new.
            Autodesk.Revit.DB.Document doc = commandData.Application.ActiveUIDocument.Document;
            using (Transaction t = new Transaction(doc))
            {
                try
                {
                    log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

                    log.Info("Trying to start Product cataloge");

                    string myAddinName = "Trying to start Product cataloge";
                    // Builds the qualified method name, e.g.
                    // PelteDex.RenraBex.Functions.ProductBrowserCommand.Execute, as the usage
                    // location.
                    string ns = MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name;
                    IDictionary<string, string> stringTelemetry = null;
                    IDictionary<string, double> metricsTelemetry = null;
                    Logger.SignalUsage(myAddinName, ns, stringTelemetry, metricsTelemetry);

                    t.Start("Product Browser");

                    // A null result stays null after the cast, which sends control into the create
                    // branch below.
                    _frmProductSelector = (frmProductSelector)IsFormAlreadyOpen(typeof(frmProductSelector));

                    if (this._frmProductSelector == null)
                    {
                        Stopwatch stopwatch = Stopwatch.StartNew();
                        this._frmProductSelector = new frmProductSelector(commandData);

                        // The flag keeps Application_Idling from being added to Idling more than
                        // once per form across repeated runs of the command.
                        if (!this._frmProductSelector.ApplicationIdleEnabled)
                        {
                            commandData.Application.Idling += this._frmProductSelector.Application_Idling;
                            this._frmProductSelector.ApplicationIdleEnabled = true;
                        }


                        Process process = Process.GetCurrentProcess();
                        // The host process's main window becomes the owner, so the browser stays
                        // above it and minimises with it.
                        IntPtr hWnd = process.MainWindowHandle;

                        var cadHwnd = new JtWindowHandle(hWnd);

                        // The measured time covers only form construction and the Idling hook, not
                        // Show.
                        stopwatch.Stop();
                        long time = stopwatch.ElapsedMilliseconds;
                        Console.WriteLine("Time to Open product browser=" + time);

                        // Show with an owner does not block, so Execute goes on to commit and
                        // return while the form stays open.
                        _frmProductSelector.Show(cadHwnd);
                    }
                    else
                    {
                        // Hands the reused form this call's command data in place of the data from
                        // the run that created it.
                        this._frmProductSelector.CommandData = commandData;

                        if (!this._frmProductSelector.ApplicationIdleEnabled)
                        {
                            commandData.Application.Idling += this._frmProductSelector.Application_Idling;
                            this._frmProductSelector.ApplicationIdleEnabled = true;
                        }
                        Process process = Process.GetCurrentProcess();
                        IntPtr hWnd = process.MainWindowHandle;

                        var cadHwnd = new JtWindowHandle(hWnd);

                        // Restores a minimised or maximised window to normal size before bringing
                        // it to the front.
                        this._frmProductSelector.WindowState = FormWindowState.Normal;
                        this._frmProductSelector.Activate();
                    }
                    // Commit is reached only when the chosen branch finishes without throwing.
                    t.Commit();
                    return Result.Succeeded;
                }
                catch (Exception ex)
                {
                    // On this path the started transaction is never committed; the error text goes
                    // to the log and back to Revit through message.
                    var log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    log.Error(ex.Message ?? string.Empty);
                    message = ex.Message;
                    return Result.Failed;
                }
            }
        }
        #endregion
    }
}
