/*
 * Runs a Revit external command that shows a confirmation box, then opens the ZalbeNo form or
 * brings an existing one forward. Execute logs and tracks the call and shows an OK/Cancel box
 * whose "do not show again" state is read and written in the registry through the Load and Closed
 * handlers. Cancel ends the command; otherwise an open ZalbeNo form is reused, or a new one is
 * built and shown with the Revit main window as owner. Both paths hook the form's idling handler
 * at most once, using the form's ApplicationIdleEnabled flag. Dispose releases whichever form the
 * field holds.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using JTWindowsWrapper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using DevExpress.Utils;
using log4net;
using DevExpress.XtraEditors;
using PelteDex.PridaDor.Functions;

namespace PelteDex.ZalbeNo.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class UpdateToolCommand : IExternalCommand, IDisposable
    {
        #region Private Members
        /// <summary>
        /// Holds the form found or created by Execute; Dispose disposes it and clears the field.
        /// </summary>
        ZalbeNo zalbeNo;
        #endregion

        #region Public Methods
        public void Dispose()
        {
            if (zalbeNo != null)
            {
                zalbeNo.Dispose();
                zalbeNo = null;
            }
        }

        /// <summary>
        /// Matches the exact runtime type, so a subclass of FormType is not found; returns the
        /// first match, or null when none is open.
        /// </summary>
        public static System.Windows.Forms.Form IsFormAlreadyOpen(Type FormType)
        {
            foreach (System.Windows.Forms.Form OpenForm in Application.OpenForms)
            {
                if (OpenForm.GetType() == FormType)
                {
                    return OpenForm;
                }

            }

            return null;
        }


        /// <summary>
        /// Returns Cancelled if the user cancels the box, Failed with the exception text in message
        /// if opening throws, and Succeeded otherwise.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            logger.Info("Opening the ZalbeNo");
            var applicationName = "ZalbeNo";
            var methodName = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName +  "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name;
            IDictionary<string, string> dic = null;
            IDictionary<string, double> dicD = null;
            // The event carries the application name and the fully qualified method name; both
            // dictionaries are passed as null.
            AxisTelemetry.TrackEvent(applicationName, methodName, dic, dicD);

            HelperFunctions.SetDefaultAxisSkin();

            XtraMessageBoxArgs args = new DevExpress.XtraEditors.XtraMessageBoxArgs();

                args.Caption = "Use of Update Tool";
                args.Text = string.Concat("The ZalbeNo is currently in Beta. ",
                "This tool performs significant changes to your model and your family library.", Environment.NewLine, Environment.NewLine, Environment.NewLine,
                "Please ensure that your model and any relevant families are saved before proceeding.");
                args.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
                args.Icon = System.Drawing.SystemIcons.Asterisk;

                // SmartTextWrap is a static setting, so it is switched back off right after Show
                // to keep it from affecting later message boxes.
                XtraMessageBox.SmartTextWrap = true;
                args.DoNotShowAgainCheckBoxVisible = true;
                XtraMessageBoxArgs xtraMessage = args;
                // Every occurrence of nextVersionRegistryPath is removed from the global path
                // before it is used as the key location for the stored choice.
                var registryPath = Global.registryPath.Replace(Global.nextVersionRegistryPath, string.Empty);
                xtraMessage.RegistryPath = registryPath is null ? string.Empty : registryPath;
                args.RegistryKey = @"UseOfUpdateTool";
                args.Buttons = new System.Windows.Forms.DialogResult[] {  System.Windows.Forms.DialogResult.OK , System.Windows.Forms.DialogResult.Cancel };
                // Load restores the stored choice before display, Closed stores it after OK, and
                // Showing arranges for the close button to be hidden.
                args.Load += OnStartLoad;
                args.Closed += OnClosed;
                args.Showing += OnShowing;
                // Only the font family changes; the default size and style are kept.
                args.Appearance.Font = new Font("Segoe UI", args.Appearance.Font.Size, args.Appearance.Font.Style);

                System.Windows.Forms.DialogResult result = DevExpress.XtraEditors.XtraMessageBox.Show(args);
                DevExpress.XtraEditors.XtraMessageBox.SmartTextWrap = false;
                // Only Cancel stops the command; any other result goes on to open the form.
                if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    return Result.Cancelled;
                };

            _ = commandData.Application.ActiveUIDocument.Document;
            try
            {
                // The cast cannot fail on a found form, because the lookup matches the exact type.
                zalbeNo = (ZalbeNo)IsFormAlreadyOpen(typeof(ZalbeNo));
                if (zalbeNo == null)
                {
                    // Times building the form plus the first document scan; the result is only
                    // written to the console.
                    Stopwatch stopwatch = Stopwatch.StartNew();

                    zalbeNo = new ZalbeNo(commandData);
                    zalbeNo.UpdateDocument(commandData);

                    // The flag keeps the idling handler from being added a second time to the same
                    // form.
                    if (!zalbeNo.ApplicationIdleEnabled)
                    {
                        commandData.Application.Idling += new EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>(zalbeNo.Application_Idling);
                        zalbeNo.ApplicationIdleEnabled = true;
                    }

                    var revitHandle = new JtWindowHandle(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle);

                    stopwatch.Stop();
                    var elapsedMilliseconds5 = stopwatch.ElapsedMilliseconds;
                    Console.WriteLine("time taken to scan the doc on ZalbeNo Start" +elapsedMilliseconds5);
                    // Show with an owner returns without waiting, so Execute finishes while the
                    // form stays open over the Revit window.
                    zalbeNo.Show(revitHandle);
                }
                else
                {
                    // A reused form goes through the same check, so its idling handler is added
                    // only if it is not already hooked.
                    if (!zalbeNo.ApplicationIdleEnabled)
                    {
                        commandData.Application.Idling += new EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>(zalbeNo.Application_Idling);
                        zalbeNo.ApplicationIdleEnabled = true;

                    }
                    // Refreshes the reused form against the current command data before it is
                    // brought forward.
                    zalbeNo.UpdateDocument(commandData);


                    var revitHandle = new JtWindowHandle(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle);
                    // Restores a minimized form before activating it, so it becomes visible again.
                    zalbeNo.WindowState = System.Windows.Forms.FormWindowState.Normal;

                    zalbeNo.Activate();
                }

                return Result.Succeeded;
            }
            catch (Exception e)
            {
                // The message is logged, then handed back through message so Revit can report why
                // the command failed.
                logger.Error((e.Message ?? string.Empty));
                message = e.Message;
                return Result.Failed;
            }
        }

        private void OnClosed(object sender, DevExpress.XtraEditors.XtraMessageBoxClosedArgs e)
        {
            // This saves the "do not show again" state and the chosen button under RegistryPath
            // and RegistryKey when OK is pressed, so a stored Cancel never locks the tool.
            if (e.DialogResult == System.Windows.Forms.DialogResult.OK)
                e.SaveToRegistry();

            if (e.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                var removeSnoozingHyperlinks = e.DialogResult;
            }
        }

        /// <summary>
        /// Restores the saved "do not show again" state and result from the registry before the box
        /// is displayed.
        /// </summary>
        private void OnStartLoad(object sender, DevExpress.XtraEditors.XtraMessageBoxLoadArgs e)
        {
            e.RestoreFromRegistry();
            if (e.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                var saveAndUpload = e.DialogResult;
            }
        }

        private void OnShowing(object sender, XtraMessageShowingArgs e)
        {
            // The Shown handler is attached to the box's own form, so it runs once that form is on
            // screen.
            e.Form.Shown += new EventHandler(OnBeforeShow);
        }

        private void OnBeforeShow(object sender, EventArgs e)
        {
            if (sender is System.Windows.Forms.Form f)
            {
                // Removing the control box hides the title-bar close button, leaving OK and Cancel
                // as the choices.
                f.ControlBox = false;
            }
        }
        #endregion
    }
}
