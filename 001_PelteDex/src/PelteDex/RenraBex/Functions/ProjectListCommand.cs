/*
 * Opens the product list form from Revit, or brings it forward if an instance is already open, so
 * that only one copy of the form is used at a time. Execute logs and tracks the call, then starts
 * a transaction. It looks for an open form of that type, gives the form the current command data
 * and subscribes the form's idling handler to Revit's Idling event once per form. Errors are shown
 * to the user and logged. The transaction is disposed in every case. Dispose releases the form
 * this command holds.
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
using Autodesk.Revit.UI.Events;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;


namespace PelteDex.RenraBex.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]

    [Journaling(JournalingMode.UsingCommandData)]

    public class ProjectListCommand : ExternalCommand, IDisposable
    {

        /// <summary>
        /// The form that Execute found or created; Dispose clears it.
        /// </summary>
        frmProductList hcc;

        /// <summary>
        /// Clears the field after disposing, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            // dispose stuff
            if (hcc != null)
            {
                hcc.Dispose();
                hcc = null;
            }
        }



        /// <summary>
        /// Returns the first open form whose runtime type equals FormType exactly, so a subclass
        /// does not match; returns null when no such form is open.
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

        public override void Execute()
        {
            ExternalCommandData commandData = ExternalCommandData;
            HelperFunctions.SetDefaultAxisSkin(false, null);

            Document activeDocument = commandData.Application.ActiveUIDocument.Document;
            // Created before the try so the finally block can dispose it on every path.
            Transaction transaction = new Transaction(activeDocument);



            try
            {
                
                #region LOGGER

                ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                logger.Info("axis_pbf");


                string eventname = "axis_pbf";
                // Inside Execute this gives a name like
                // "PelteDex.RenraBex.Functions.ProjectListCommand.Execute".
                string requestname = MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name;
                IDictionary<string, string> AxisProperties = null;
                IDictionary<string, double> AxisMetrics = null;

                #endregion LOGGER

                LogHelper.TrackEvent(eventname, requestname, AxisProperties, AxisMetrics);


                transaction.Start("PBF Transaction");



                // The cast cannot fail for a non-null result, because IsFormAlreadyOpen only
                // returns a form of exactly this type.
                hcc = (frmProductList)IsFormAlreadyOpen(typeof(frmProductList));


                if (hcc == null)
                {
                    Stopwatch stopwatch = Stopwatch.StartNew();
                    hcc = new frmProductList();
                    hcc.CommandData = commandData;
                    // The flag stops the same handler from being subscribed twice, which would run
                    // it twice per idle event.
                    if (!hcc.ApplicationIdleEnabled)
                    {
                        commandData.Application.Idling
       += new EventHandler<IdlingEventArgs>(
         hcc.Application_Idling);
                        hcc.ApplicationIdleEnabled = true;
                    }



                    // The form is shown with Revit's main window handle wrapped as its owner, so
                    // it stays above Revit.
                    Process current = Process.GetCurrentProcess();

                    IntPtr ptr = current.MainWindowHandle;

                    JtWindowHandle activeRevitWindow = new JtWindowHandle(ptr);

                    // Stopped before Show, so the elapsed time covers only creating and setting up
                    // the form.
                    stopwatch.Stop();
                    System.Console.WriteLine("TEST2.20: SOL.GUI.Show().Stop: " + stopwatch.ElapsedMilliseconds);
                    hcc.Show(activeRevitWindow);


                }
                else
                {
                    if (!hcc.ApplicationIdleEnabled)
                    {
                        commandData.Application.Idling
           += new EventHandler<IdlingEventArgs>(
            hcc.Application_Idling);
                        hcc.ApplicationIdleEnabled = true;
                    }
                    // An existing form gets the command data from this call in place of data from
                    // an earlier run.
                    hcc.CommandData = commandData;

                    Process current = Process.GetCurrentProcess();

                    IntPtr ptr = current.MainWindowHandle;

                    JtWindowHandle activeRevitWindow = new JtWindowHandle(ptr);

                    // Restores a minimized form before bringing it to the front.
                    hcc.WindowState = FormWindowState.Normal;
                    hcc.Activate();
                }
                
                // Reached only when every step above succeeds; otherwise the finally block
                // disposes the transaction without committing it.
                transaction.Commit();

            }
            catch (Exception ex)
            {
                
                ILog logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                // The message is stored in ErrorMessage, shown in a message box and logged
                // together with the full exception.
                ErrorMessage = ex.Message;

                XtraMessageBox.Show("Axis Project List Function Error in " + MethodBase.GetCurrentMethod()?.DeclaringType?.Name + ": " + ex.Message, "PROJECT FAILURE - TALDELIO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                logger.Error(ex.Message, ex);
            }
            finally
            {
                transaction.Dispose();
            }


        }



    }

}
