/*
 * Runs the Revit command that opens the update-views tool window. Execute logs and reports the
 * run, then shows a confirmation box with OK and Cancel buttons whose "do not show again" state
 * lives in the registry. On OK it either creates, fills and shows a new modeless tool window owned
 * by Revit's main window, or refreshes and brings forward one that is already open. The form field
 * holds that window until Dispose releases it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.ZalbeNo;
using PelteDex.RenraBex.Functions;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using log4net;
using Form = System.Windows.Forms.Form;

namespace PelteDex.ZalbeNo.Functions
{
    /// <summary>
    /// With manual transaction mode Revit opens no transaction for this command, so any model
    /// change must open its own.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class UpdateToolCommand : IExternalCommand, IDisposable
    {
        /// <summary>
        /// Set during Execute to either a new window or the one already open, and cleared by
        /// Dispose.
        /// </summary>
        private PelteDex.ZalbeNo.ZalbeNo form = null;

        /// <summary>
        /// Clears the field after disposing, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (form != null)
            {
                form.Dispose();
                form = null;
            }
        }

        /// <summary>
        /// Compares exact runtime types, so a subclass of FormType does not match. The first match
        /// in Application.OpenForms is returned, and null means none is open.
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
            ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            logger.Info("Run: ZalbeNo");

            string eventName = "Run: ZalbeNo";
            string context = (System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name);
            IDictionary<string, string> properties = null;
            IDictionary<string, double> metric = null;
            // Properties and metrics are passed as null, so only the event name and the calling
            // method's full name are reported.
            TelemetryReporter.TrackEvent(eventName, context, properties, metric);

            PelteDex.PridaDor.Functions.HelperFunctions.SetDefaultAxisSkin(false);

            XtraMessageBoxArgs args = new XtraMessageBoxArgs();
            args.DoNotShowAgainCheckBoxVisible = true;
            string registryPath = Global.registryPath.Replace(@"Software\\", string.Empty);
            if (registryPath != null)
            {
                args.RegistryPath = registryPath;
            }
            else
            {
                args.RegistryPath = string.Empty;
            }
            args.RegistryKey = @"AXUpdateViewSettings";
            args.Caption = "Update Views";
            args.Text = "Select the views updating tool." + Environment.NewLine + Environment.NewLine + Environment.NewLine
                        + @"MESSAGES:
        There could be times when you get errors on elements expressed as ""[System.ArgumentException] could not be read"". There may be a solution and more information on how to fix these are found by hovering over the errors within the application.";
            args.AllowHtmlText = DefaultBoolean.True;
            args.Icon = System.Drawing.SystemIcons.Asterisk;
            // Each time the box is shown, Form_Shown is hooked to its form, which hides the
            // title-bar close button so only OK or Cancel can close it.
            args.Showing += (sender, e) =>
            {
                Form form = e.Form as Form;
                form.Shown += Form_Shown;
            };
            args.Buttons = new[]
            {
                    DialogResult.OK,
                    DialogResult.Cancel
            };
            // SmartTextWrap is a static setting, so it is switched on just for this box and
            // switched off again straight after Show.
            XtraMessageBox.SmartTextWrap = true;

            // Load restores the saved "do not show again" state, and Closed writes it back when
            // OK is pressed, so a stored Cancel never locks the tool.
            args.Load += (sender, e) =>
            {
                e.RestoreFromRegistry();
            };

            args.Closed += (sender, e) =>
            {
                if (e.DialogResult == DialogResult.OK)
                    e.SaveToRegistry();
            };
            args.Appearance.Font = new System.Drawing.Font("Tahoma", args.Appearance.Font.Size, args.Appearance.Font.Style);
            DialogResult result = XtraMessageBox.Show(args);

            XtraMessageBox.SmartTextWrap = false;
            // Only Cancel stops the command. Any other result goes on to open the tool.
            if (result == DialogResult.Cancel)
            {
                return Result.Cancelled;
            }

            Autodesk.Revit.DB.Document doc = commandData.Application.ActiveUIDocument?.Document;
            try
            {
                // Reuses a tool window that is already open rather than creating a second one.
                form = (PelteDex.ZalbeNo.ZalbeNo)UpdateToolCommand.IsFormAlreadyOpen(typeof(PelteDex.ZalbeNo.ZalbeNo));
                if (form == null)
                {
                    System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
                    form = new PelteDex.ZalbeNo.ZalbeNo(commandData);
                    form.GetData(commandData);
                    // The flag keeps Idling from being subscribed twice to the same window.
                    if (!form.ApplicationIdleEnabled)
                    {
                        commandData.Application.Idling += form.Application_Idling;
                        form.ApplicationIdleEnabled = true;
                    }
                    // Revit's main window is used as the owner so the modeless tool window stays
                    // tied to it.
                    JtWindowHandle ownerWindow = new JtWindowHandle(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle);
                    stopwatch.Stop();
                    long time = stopwatch.ElapsedMilliseconds;
                    System.Console.WriteLine("Update Tool Launch Time - " + time.ToString());
                    // Show is modeless, so Execute returns Succeeded while the window stays open.
                    form.Show(ownerWindow);
                }
                else
                {
                    if (!form.ApplicationIdleEnabled)
                    {
                        commandData.Application.Idling += form.Application_Idling;
                        form.ApplicationIdleEnabled = true;
                    }
                    // Reloads data from the current commandData, then restores the window if
                    // minimized and brings it to the front.
                    form.GetData(commandData);
                    JtWindowHandle ownerWindow = new JtWindowHandle(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle);
                    form.WindowState = System.Windows.Forms.FormWindowState.Normal;
                    form.Activate();
                }
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // Returning Failed with message set lets Revit show the error text to the user.
                logger.Error(ex.Message ?? string.Empty);
                message = ex.Message;
                return Result.Failed;
            }
        }

        /// <summary>
        /// Sets the ControlBox of the ShowMessageBox Form to false, so the close button will not be displayed.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            // Get sender Form
            Form form = sender as Form;

            if (form == null)
                return;

            form.ControlBox = false;
        }
    }
}
