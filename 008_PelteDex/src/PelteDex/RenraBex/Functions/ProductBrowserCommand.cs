/*
 * Opens, or brings forward, a single modeless product selector window from a Revit external
 * command. Execute looks for an open form of that exact type. If there is none, it builds one from
 * the command data, subscribes it to Revit's Idling event once and shows it owned by Revit's main
 * window. If one is already open, it passes that form the new command data and restores and
 * activates it. A transaction is started before this work and committed after it, and any
 * exception is logged and returned to Revit as a failed result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using log4net;
 
using PelteDex.PridaDor.Functions;

namespace PelteDex.RenraBex.Functions
{
    /// <summary>
    /// Wraps a raw window handle in IWin32Window so it can be passed to Form.Show as the owner; the
    /// handle is stored as given and never checked.
    /// </summary>
    public class JtWindowHandle : IWin32Window
    {
        IntPtr _hWnd;
        public JtWindowHandle(IntPtr hWnd)
        {
            _hWnd = hWnd;
        }
        public IntPtr Handle
        {
            get { return _hWnd; }
        }
    }


    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class ProductBrowserCommand : IExternalCommand, IDisposable
    {
        /// <summary>
        /// Holds the form found or created by the last Execute call until Dispose releases it.
        /// </summary>
        private frmProductSelector _frmProductSelector = null;

        public void Dispose()
        {
            if (_frmProductSelector != null)
            {
                _frmProductSelector.Dispose();
                // Clearing the field after disposing makes a second Dispose call do nothing.
                _frmProductSelector = null;
            }
        }

        /// <summary>
        /// Returns the first open WinForms form whose runtime type equals FormType exactly, so a
        /// form of a derived type does not match; returns null when no such form is open.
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
            // The using block disposes the transaction on every exit path, including the catch
            // below.
            using (Transaction trans = new Transaction(commandData.Application.ActiveUIDocument.Document))
            {

                try
                {
                    log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Info("Product Browser OCX *** ");

                    string subFunction = "Product Browser OCX *** ";
                    string method = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name;
                    IDictionary<string, string> properties = null;
                    IDictionary<string, double> metrics = null;
                    // properties and metrics are passed as null, so the event carries only the
                    // sub-function label and the qualified method name.
                    TelemetryReporter.TrackEvent(subFunction, method, properties, metrics);

                    trans.Start("Product Browser for Revit");

                    _frmProductSelector = (frmProductSelector)IsFormAlreadyOpen(typeof(frmProductSelector));
                    if (_frmProductSelector == null)
                    {
                        var stopWatch = Stopwatch.StartNew();
                        _frmProductSelector = new frmProductSelector(commandData, null);
                        // The flag keeps the form's idle handler from being added to Idling more
                        // than once; each extra subscription would add another call on every idle
                        // cycle.
                        if (_frmProductSelector.ApplicationIdleEnabled == false)
                        {
                            commandData.Application.Idling += new EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>(_frmProductSelector.Application_Idling);
                            _frmProductSelector.ApplicationIdleEnabled = true;
                        }

                        JtWindowHandle intPtrWindows = new JtWindowHandle(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle);
                        // The measured time covers only building the form, hooking up the idle
                        // handler and getting the window handle, not showing the form.
                        stopWatch.Stop();
                        long elapsedMilliseconds = stopWatch.ElapsedMilliseconds;

                        Console.WriteLine("RunTime: " + elapsedMilliseconds.ToString());

                        // Showing the form with Revit's main window as owner keeps the modeless
                        // form above that window.
                        _frmProductSelector.Show(intPtrWindows);
                    }
                    else
                    {
                        // An already open form is reused, so it gets the command data of this call
                        // instead of being rebuilt.
                        _frmProductSelector.SetCommandData(commandData);
                        if (_frmProductSelector.ApplicationIdleEnabled == false)
                        {
                            commandData.Application.Idling += new EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>(_frmProductSelector.Application_Idling);
                            _frmProductSelector.ApplicationIdleEnabled = true;
                        }

                        JtWindowHandle intPtrWindows = new JtWindowHandle(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle);
                        // Restoring the window state first brings a minimized form back before
                        // Activate gives it focus.
                        _frmProductSelector.WindowState = FormWindowState.Normal;
                        _frmProductSelector.Activate();
                    }

                    trans.Commit();

                    return Result.Succeeded;
                }
                catch (Exception ex)
                {
                    log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex.Message ?? string.Empty);
                    // The text is copied into message, which Revit shows to the user when the
                    // command returns Failed.
                    message = ex.Message;
                    return Result.Failed;
                }
            }
        }
    }
}
