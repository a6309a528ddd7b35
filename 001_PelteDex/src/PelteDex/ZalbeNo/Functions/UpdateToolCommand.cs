/*
 * Runs the ZalbeNo update tool from Revit. Availability is decided on each ribbon refresh from the
 * internet check and the offline-mode setting. Execute checks design standards, then asks for
 * confirmation through a DevExpress message box whose OK can be remembered in the registry. It
 * then opens a new ZalbeNo form or reuses the open one. The form is kept in a field so Dispose can
 * release it, and its Idling handler is attached to Revit once, tracked by the form's
 * ApplicationIdleEnabled flag. The message box handlers restore and save the remembered answer and
 * hide the window's control box.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using PelteDex.PridaDor.Functions;
using PelteDex.ZalbeNo;
using PelteDex.PluginSettings;
using PelteDex.RenraBex.Functions;
using TelnoBex;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;

namespace PelteDex.ZalbeNo.Functions
{
    /// <summary>
    /// Revit command that asks the user to confirm, then opens the ZalbeNo form or brings an
    /// already open one to the front, so only one instance exists at a time.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class UpdateToolCommand : ExternalCommand, IDisposable, IExternalCommandAvailability
    {
        /// <summary>
        /// Holds the form that Execute opened or found, so Dispose can release it.
        /// </summary>
        ZalbeNo zalbeNo;
        /// <summary>
        /// Disposes the form through Component.Dispose and clears the field, so a second Dispose
        /// call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (zalbeNo != null)
            {
                ((System.ComponentModel.Component)zalbeNo).Dispose();
                zalbeNo = null;
            }
        }

        /// <summary>
        /// Called by Revit to enable or disable the button; settings are loaded first so
        /// Settings.OfflineMode reflects the stored value.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            Settings.Load();

            // When IsInternetConnected returns false, the first check below disables the button;
            // the offline-mode check runs only after that check passes.
            bool offline = API.IsInternetConnected();
            string offlineModeMessage = "ZalbeNo cannot be run while in offline mode.";
            string offlineMessage = "ZalbeNo cannot be run without an internet " +
                "connection.\nTo work offline, please run in offline mode from the " +
                "settings command.";
            string noErrorMessage = "Open the ZalbeNo.";
            string tabName = "AXIS DXB";
            string panelName = "AXIS CAD Tools";
            string buttonName = "ZalbeNo";
            List<RibbonPanel> ribbonPanels = new();
            ribbonPanels = applicationData.GetRibbonPanels(tabName);
            // Only the ZalbeNo button on the "AXIS CAD Tools" panel of the "AXIS DXB" tab gets
            // its tooltip updated, so the user sees why the button is disabled.
            foreach (RibbonPanel panel in ribbonPanels)
            {
                if (panel.Name == panelName)
                {
                    foreach (RibbonItem ribbonItem in panel.GetItems())
                    {
                        if (ribbonItem.Name == buttonName)
                        {
                            if (!offline)
                            {
                                ribbonItem.ToolTip = offlineMessage;
                                return false;
                            }
                            if (Settings.OfflineMode)
                            {
                                ribbonItem.ToolTip = offlineModeMessage;
                                return false;
                            }
                            else
                            {
                                ribbonItem.ToolTip = noErrorMessage;
                                return true;
                            }
                        }
                    }
                }
            }
            // If the tab, panel or button isn't found, the command stays available and no tooltip
            // is changed.
            return true;
        }

        /// <summary>
        /// Returns the first open form whose runtime type equals FormType exactly, so derived form
        /// types don't match; returns null when none is open.
        /// </summary>
        public static Form IsFormAlreadyOpen(Type FormType)
        {
            foreach (Form form in Application.OpenForms)
                if (form.GetType() == FormType)
                    return form;

            return null;
        }

        public override void Execute()
        {
            DiagnosticLog.BeginTimer("UpdateToolCommand.Execute");

            ExternalCommandData commandData = ExternalCommandData;
            // Usage is tracked under the lowercased declaring type name, here "updatetoolcommand",
            // or under an empty string if reflection gives null.
            string methodName = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name?.ToLower() ?? string.Empty;
            UsageTracker.TrackCommand(methodName);
            ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            string calledMethodMessage = "Called Method: ";
            log.Info(calledMethodMessage);
            LogHelper.LogMethodCall(calledMethodMessage, System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name, null, null);
            PridaDor.Functions.HelperFunctions.SetDefaultAxisSkin();

            // Both design standard checks end the command silently when they return false, before
            // any prompt is shown.
            bool designStandardSet = DesignStandardHelper.EnsureDesignStandardIsSet(commandData);
            if (!designStandardSet)
                return;

            bool mixedStandardsResolved = DesignStandardHelper.CheckAndPromptForMixedDesignStandards(commandData);
            if (!mixedStandardsResolved)
                return;

            XtraMessageBoxArgs args = new XtraMessageBoxArgs();
            args.Caption = "ZalbeNo";
            args.Text = "This tool will update your TelnoBex Family Files based on the AXIS website data." +
                Environment.NewLine + Environment.NewLine +
                Environment.NewLine + "Do you wish to continue?";
            args.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
            args.Icon = SystemIcons.Asterisk;

            DevExpress.XtraEditors.XtraMessageBox.SmartTextWrap = true;
            args.DoNotShowAgainCheckBoxVisible = true;
            // The do-not-show-again choice is stored under this registry path and key. When the
            // user has ticked it and pressed OK, the prompt is skipped and OK is used.
            args.RegistryPath = Global.registryPath.Replace(FunctionConstants.registrySoftwarePath, string.Empty) ?? string.Empty;
            args.RegistryKey = RegistryKeys.UpdateTool;
            args.Buttons = [
                DialogResult.OK,
                DialogResult.Cancel
            ];
            args.Load += OnUptoolConfirmMessageLoad;
            args.Closed += OnUptoolConfirmMessageClosed;
            args.Showing += OnUptoolConfirmMessageShowing;
            // Keeps the box's default font size and style but swaps in the plugin font, with a
            // fallback.
            args.Appearance.Font = FontApplier.CreateFallbackFont(Global.fontName, args.Appearance.Font.Size, args.Appearance.Font.Style);
            // Show blocks until the box closes, or until the Load handler supplies a remembered
            // result.
            DialogResult result = DevExpress.XtraEditors.XtraMessageBox.Show(args);
            // SmartTextWrap is a static setting shared by every XtraMessageBox, so it is turned
            // off again once this box is done.
            DevExpress.XtraEditors.XtraMessageBox.SmartTextWrap = false;
            // Only Cancel stops here; any other result, including a restored OK, goes on to open
            // the form.
            if (result == DialogResult.Cancel)
                return;

            // The SD cache is cleared each time the command gets past the prompt, whether a new
            // form is built or an open one is reused.
            PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache.SDCache.ClearCache();
            Document activeDocument = commandData.Application.ActiveUIDocument.Document;
            try
            {
                // A found form is cast and kept in the field; when none is open, the cast of null
                // leaves the field null and a new form is built.
                zalbeNo = (ZalbeNo)IsFormAlreadyOpen(typeof(ZalbeNo));
                if (zalbeNo == null)
                {
                    System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew(); // Start measuring  
                    ZalbeNo newUpdateTool = new ZalbeNo(commandData);
                    // StartPSADoc runs before the form is stored or shown, with the same command
                    // data given to the constructor.
                    newUpdateTool.StartPSADoc(commandData);
                    zalbeNo = newUpdateTool;

                    // The flag stops a second subscription, which would run Application_Idling
                    // twice for each idle event.
                    if (!zalbeNo.ApplicationIdleEnabled)
                    {
                        // Listen for the Idling event of Revit.
                        commandData.Application.Idling += new EventHandler<IdlingEventArgs>(zalbeNo.Application_Idling);
                        zalbeNo.ApplicationIdleEnabled = true;
                    }
                    System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                    IntPtr mainWindowHandle = currentProcess.MainWindowHandle;
                    // The Revit main window handle is wrapped and passed to Show below, so the
                    // form opens with Revit as its owner.
                    JtWindowHandle revitMainWindowHandle = new JtWindowHandle(mainWindowHandle);
                    stopwatch.Stop();  // Stop measuring  
                    var elapsedTime = stopwatch.ElapsedMilliseconds;
                    // The logged time covers form construction, StartPSADoc and the handle lookup,
                    // not the Show call.
                    Console.WriteLine("window elapsedTime: " + elapsedTime);

                    zalbeNo.Show(revitMainWindowHandle);
                    // EndTimer is called only on this path; the reuse path and the early returns
                    // don't call it.
                    DiagnosticLog.EndTimer("UpdateToolCommand.Execute");
                }
                else
                {
                    if (!zalbeNo.ApplicationIdleEnabled)
                    {
                        // Listen for the Idling event of Revit.
                        commandData.Application.Idling += new EventHandler<IdlingEventArgs>(zalbeNo.Application_Idling);
                        zalbeNo.ApplicationIdleEnabled = true;
                    }
                    // An open form gets StartPSADoc again with this call's command data before it
                    // is restored and brought forward.
                    zalbeNo.StartPSADoc(commandData);
                    System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                    IntPtr mainWindowHandle = currentProcess.MainWindowHandle;
                    JtWindowHandle revitMainWindowHandle = new JtWindowHandle(mainWindowHandle);
                    zalbeNo.WindowState = FormWindowState.Normal; // Restore the window if it was minimized to the taskbar
                    zalbeNo.Activate();
                }
            }
            catch (Exception ex)
            {
                // The error is logged, stored in ErrorMessage and shown to the user; the exception
                // is not rethrown.
                log.Error(ex.Message ?? string.Empty);
                ErrorMessage = ex.Message;
                // The declaring type name here is UpdateToolCommand.
                XtraMessageBox.Show("There was an error running " + System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name + ", error: " + ex.Message, "Update Tool - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void OnUptoolConfirmMessageClosed(object sender, XtraMessageBoxClosedArgs e)
        {
            // Writes the do-not-show-again choice to the registry path and key set on the message
            // box args when OK is pressed, so a stored Cancel never locks the tool.
            if (e.DialogResult == DialogResult.OK)
                e.SaveToRegistry();
            if (e.DialogResult == DialogResult.OK)
            {
                return;
            }

            DialogResult result = e.DialogResult;
        }

        void OnUptoolConfirmMessageLoad(object sender, XtraMessageBoxLoadArgs e)
        {
            // Loads any stored choice for the registry path and key set in Execute into
            // e.DialogResult.
            e.RestoreFromRegistry();
            if (e.DialogResult == DialogResult.OK)
            {
                return;
            }

            DialogResult result = e.DialogResult;
        }

        void OnUptoolConfirmMessageShowing(object sender, XtraMessageShowingArgs args)
        {
            // The box's form exists only once showing starts, so the Shown handler is attached
            // here.
            args.Form.Shown += new EventHandler(OnUpdateToolConfirmMessageShown);
        }

        void OnUpdateToolConfirmMessageShown(object sender, EventArgs e)
        {
            Form form = sender as Form;
            if (form == null)
                return;

            // Hiding the control box removes the title-bar close button, so the box can be closed
            // only with OK or Cancel.
            form.ControlBox = false;
        }
    }
}
