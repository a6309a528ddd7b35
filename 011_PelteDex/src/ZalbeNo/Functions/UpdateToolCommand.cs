/*
 * Revit external command that logs and tracks each run, shows a DevExpress OK/Cancel intro box,
 * and then opens or brings forward one ZalbeNo window. The box's "do not show again" state is kept
 * in the registry: the Load handler restores it and the Closed handler saves it, but only after
 * OK. IsCommandAvailable sets the ZalbeNo ribbon button's tooltip and enabled state from the
 * internet connection and the offline setting. The zalbeNoDialog field and its
 * ApplicationIdleEnabled flag are shared across runs, so the Idling handler is attached only once
 * per form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using AppCommand;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.ADUCheck;
using PelteDex.PridaDor.Functions;
using PelteDex.RenraBex;
using PelteDex.ZalbeNo;
using TelnoBex;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using log4net;
using Form = System.Windows.Forms.Form;
using Settings = PelteDex.RenraBex.Settings;

namespace PelteDex.ZalbeNo.Functions
{
    /// <summary>
    /// Revit external command that shows an intro prompt, then opens or restores one ZalbeNo
    /// window. It also decides its own ribbon availability.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class UpdateToolCommand : IExternalCommand, IDisposable, IExternalCommandAvailability
    {
        /// <summary>
        /// Holds the single ZalbeNo window across runs of this command. It is reused when that
        /// form is still open.
        /// </summary>
        private ZalbeNo zalbeNoDialog;

        /// <summary>
        /// Disposes the held window and clears the field, so a second call finds null and does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            if (zalbeNoDialog != null)
            {
                zalbeNoDialog.Dispose();
                zalbeNoDialog = null;
            }
        }

        /// <summary>
        /// Reloads settings on every call, so a changed OfflineMode takes effect the next time
        /// Revit asks; it then looks for the "ZalbeNo" item on the "AXIS Tools" panel of the
        /// "PelteDex" tab and returns on the first match.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            Settings.Load();
            var enable = true;

            var connection = API.IsInternetConnected();
            var disabled = "The command is disabled because is running in offline mode or there is no internet connection.";
            var error = "The command is disabled becasuse there is no internet connection";
            var enabled = "TheThe command is enabled and AXIS Update To" +
          "ol is ready to use";

            const string tabName = "PelteDex";
            const string panelName = "AXIS Tools";
            const string commandName = "ZalbeNo";

            var ribbonPanels = new List<RibbonPanel>();

            ribbonPanels = applicationData.GetRibbonPanels(tabName);
            foreach (var panel in ribbonPanels)
            {
                if (panel.Name == panelName)
                {
                    foreach (var item in panel.GetItems())
                    {
                        if (item.Name == commandName)
                        {
                            // Connectivity is checked first, so with no connection and offline
                            // mode both set, the no-connection tooltip is the one shown.
                            if ((!connection))
                            {
                                item.ToolTip = error;
                                enable = false;
                                return false;
                            }
                            else if (Settings.OfflineMode)
                            {
                                item.ToolTip = disabled;
                                enable = false;
                                return false;
                            }
                            else
                            {
                                item.ToolTip = enabled;
                                enable = true;
                                return true;
                            }
                        }
                    }
                }
            }

            // Reached only when no matching ribbon item exists; the command then stays available
            // and no tooltip is changed.
            return enable;
        }

        /// <summary>
        /// Compares exact runtime types, so a subclass of FormType does not match; returns the
        /// first match or null.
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
            // Lowercased declaring class name used as the usage-tracking key, or empty when
            // reflection yields null.
            var baseClassName = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name?.ToLower() ?? String.Empty;
            UsageTracker.Track(baseClassName);
            var logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            logger.Info("ZalbeNo started!");
            var featureName = "ZalbeNo";
            var methodBase = System.Reflection.MethodBase.GetCurrentMethod();
            // Builds a name such as "PelteDex.ZalbeNo.Functions.UpdateToolCommand.Execute";
            // parameters and metrics are passed as null.
            string methodName = methodBase != null ? methodBase.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name : null;
            IDictionary<string, string> parameters = null;
            IDictionary<string, double> metrics = null;
            Log.Message(featureName, methodName, parameters, metrics);

            HelperFunctions.SetDefaultAxisSkin(false, null);

            XtraMessageBoxArgs args = new XtraMessageBoxArgs();
            args.DoNotShowAgainCheckBoxVisible = true;
            XtraMessageBoxArgs obj = args;
            // Removes the Revit prefix, so a path such as Software\Autodesk\Revit\Foo becomes Foo,
            // which serves as the box's registry path.
            string text = Global.registryPath.Replace(@"Software\Autodesk\Revit\", string.Empty);
            if (text == null)
            {
                text = string.Empty;
            }

            obj.RegistryPath = text;
            // Together with RegistryPath, this names the registry value that the Load and Closed
            // handlers read and write.
            args.RegistryKey = "AXIS_UpdateTool";
            args.Caption = "ZalbeNo";
            args.Text = "The ZalbeNo allows you to update to the latest AXIS Revit addin plugins!"
                        + Environment.NewLine
                        + Environment.NewLine
                        + Environment.NewLine
                        + "Click OK to open the ZalbeNo dialog or Cancel to close it.";
            args.AllowHtmlText = DefaultBoolean.False;
            args.Buttons = new DialogResult[2]
            {
              DialogResult.OK,
              DialogResult.Cancel
            };
            args.Icon = System.Drawing.SystemIcons.Asterisk;
            args.Load += new EventHandler<XtraMessageBoxLoadArgs>(this.MessageBoxArgsRestore);
            args.Closed += new EventHandler<XtraMessageBoxClosedArgs>(this.MessageBoxArgsSave);
            args.Showing += Args_Showing;

            // Keeps the current font size and style and changes only the family to Segoe UI.
            float size = args.Appearance.Font.Size;
            // SmartTextWrap is a static, global setting, so it is switched on only around this
            // Show and reset afterwards to leave other message boxes unchanged.
            DevExpress.XtraEditors.XtraMessageBox.SmartTextWrap = true;
            args.Appearance.Font = new System.Drawing.Font("Segoe UI", size, args.Appearance.Font.Style);
            var dialogResult = XtraMessageBox.Show(args);
            DevExpress.XtraEditors.XtraMessageBox.SmartTextWrap = false;

            // Only Cancel stops here; the title-bar buttons are removed in Form_Shown, so OK is
            // the only other choice.
            if (dialogResult == DialogResult.Cancel)
            {
                return Result.Cancelled;
            }
            else
            {
                Document doc = commandData.Application.ActiveUIDocument?.Document;

                try
                {
                    // Reuses an open ZalbeNo form so that repeat clicks don't stack several
                    // windows.
                    zalbeNoDialog = (ZalbeNo)IsFormAlreadyOpen(typeof(ZalbeNo));

                    if (zalbeNoDialog == null)
                    {
                        // Times the form's construction and RestartItems and writes the elapsed
                        // milliseconds to the console.
                        Stopwatch sw = Stopwatch.StartNew();
                        var dialog = new ZalbeNo(commandData);
                        dialog.RestartItems(commandData);
                        zalbeNoDialog = dialog;
                        // The flag ensures the Idling handler is attached at most once for this
                        // form instance.
                        if (!zalbeNoDialog.ApplicationIdleEnabled)
                        {
                            commandData.Application.Idling += new EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>(zalbeNoDialog.Application_Idling);
                            zalbeNoDialog.ApplicationIdleEnabled = true;
                        }
                        Process currentProcess = Process.GetCurrentProcess();
                        var windowHandle = currentProcess.MainWindowHandle;
                        // Wraps Revit's main window handle so the new form is shown owned by
                        // Revit.
                        var jtWindow = new JtWindowHandle(windowHandle);
                        sw.Stop();
                        long mins = sw.ElapsedMilliseconds;
                        Console.WriteLine("admin_check_duration: " + mins.ToString());
                        zalbeNoDialog.Show(jtWindow);
                    }
                    else
                    {

                        // The same guard applies to a reused form, in case its flag was cleared.
                        if (!zalbeNoDialog.ApplicationIdleEnabled)
                        {
                            commandData.Application.Idling += new EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>(zalbeNoDialog.Application_Idling);
                            zalbeNoDialog.ApplicationIdleEnabled = true;
                        }
                        zalbeNoDialog.RestartItems(commandData);

                        Process currentProcess = Process.GetCurrentProcess();
                        var windowHandle = currentProcess.MainWindowHandle;
                        var jtWindow = new JtWindowHandle(windowHandle);
                        // Restores a minimized window before activating it, so the user actually
                        // sees it.
                        zalbeNoDialog.WindowState = FormWindowState.Normal;
                        zalbeNoDialog.Activate();
                    }

                    return Result.Succeeded;
                }
                catch (Exception ex)
                {
                    // Any exception while creating or showing the form is logged and returned to
                    // Revit through message with Failed.
                    logger.Error(ex.Message ?? string.Empty);
                    message = ex.Message;
                    return Result.Failed;
                }
            }
        }

        /// <summary>
        /// Showing gives access to the box's form before it appears, so its Shown event can be
        /// hooked.
        /// </summary>
        private void Args_Showing(object sender, XtraMessageShowingArgs e)
        {
            e.Form.Shown += Form_Shown;
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            // With ControlBox off there is no close button, so the user must pick OK or Cancel.
            if (!(sender is Form form)) return;
            form.ControlBox = false;
        }

        /// <summary>
        /// State is saved only on OK, so "do not show again" takes effect only when the user also
        /// clicks OK; after Cancel, the box appears again next time.
        /// </summary>
        private void MessageBoxArgsSave(object sender, XtraMessageBoxClosedArgs e)
        {
            if (e.DialogResult == DialogResult.OK)
                e.SaveToRegistry();
            if (e.DialogResult == DialogResult.OK)
            {
                return;
            }
            DialogResult dialogResult = e.DialogResult;
        }

        private void MessageBoxArgsRestore(object sender, XtraMessageBoxLoadArgs e)
        {
            // Reads back any state saved by MessageBoxArgsSave under the same RegistryPath and
            // RegistryKey.
            e.RestoreFromRegistry();
            if (e.DialogResult == DialogResult.OK)
            {
                return;
            }
            DialogResult dialogResult = e.DialogResult;
        }
    }
}
