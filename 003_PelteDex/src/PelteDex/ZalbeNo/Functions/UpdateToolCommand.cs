/*
 * Revit external command that opens the cabinet update window, a ZalbeNo form. IsCommandAvailable
 * enables the ribbon button only when online and not in offline mode, and sets its tooltip to
 * match. Execute logs, times and reports the run, then checks design standards. It next shows a
 * disclaimer whose "do not show again" choice is kept in the registry. Last, it clears a cache and
 * either creates the form owned by Revit's main window or reuses one already open. Either way, the
 * form's Idling handler is hooked at most once.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.PluginSettings;
using TelnoBex;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using log4net;
using RevitToolkit.External;
using AxisCameraFunctions = PelteDex.PridaDor.Functions.HelperFunctions;
using DesignStandardHelper = PelteDex.RenraBex.Functions.DesignStandardHelper;

namespace PelteDex.ZalbeNo.Functions;

[TransactionAttribute(TransactionMode.Manual)]
[RegenerationAttribute(RegenerationOption.Manual)]
[JournalingAttribute(JournalingMode.NoCommandData)]
public class UpdateToolCommand : ExternalCommand, IDisposable, IExternalCommandAvailability
{
    /// <summary>
    /// Holds either a newly built form or the one found open. Dispose releases it.
    /// </summary>
    ZalbeNo ZalbeNoControl;

    public void Dispose()
    {
        if (this.ZalbeNoControl != null)
        {
            this.ZalbeNoControl.Dispose();
            // Clearing the field makes a second Dispose call a no-op.
            this.ZalbeNoControl = (ZalbeNo)null;
        }
    }

    public bool IsCommandAvailable(UIApplication applicationData, Autodesk.Revit.DB.CategorySet selectedCategories)
    {
        // Settings are reloaded on each availability check so a change to OfflineMode takes effect
        // without restarting.
        Settings.Load();
        bool isInternetConnected = API.IsInternetConnected();
        string str1 = "Required Offline";
        string str2 = "To use this feature you require an active internet connection.";
        string str3 = "Requires Online and internet access";
        string name1 = "BroadLeaf Scheduling Flows" ;
        string name2 = "Update";
        string name3 = "AxisUpdateCabinetsCommand";
        // Scans the panels on the named tab for the named panel and button, then updates that
        // button's tooltip. A missing internet connection is checked before offline mode, so its
        // message wins when both apply.
        var conn = applicationData.GetRibbonPanels(name1);
        foreach (var c in conn)
        {
            bool flag1 = c.Name == name2;
            if (flag1)
            {
                foreach (var i in c.GetItems())
                {
                    bool flag2 = i.Name == name3;
                    if (flag2)
                    {
                        if (!isInternetConnected)
                        {
                            i.ToolTip = str2;
                            return false;
                        }
                        else if (Settings.OfflineMode)
                        {
                            i.ToolTip = str1;
                            return false;
                        }
                        else
                        {
                            i.ToolTip = str3;
                            return true;
                        }
                    }
                }
            }
        }
        // If the tab, panel or button is not found, the command stays available.
        return true;
    }

    /// <summary>
    /// Returns the first open form whose exact type equals FormType, so subclasses do not match.
    /// Returns null when none is open.
    /// </summary>
    public static Form IsFormAlreadyOpen(Type FormType)
    {
        foreach (Form openForm in Application.OpenForms)
        {
            var j = openForm;
            if (j.GetType() == FormType)
            {
                return openForm;
            }
        }
        return (Form)null;
    }

    public override void Execute()
    {
        FileLogger.BeginTiming("UpdateCabinets");
        // The lowercase declaring class name, or an empty string, serves as the key for the
        // feature notice.
        string lower = MethodBase.GetCurrentMethod()?.DeclaringType?.Name?.ToLower();
        if (lower == null)
            lower = string.Empty;
        UpdateChecker.ShowFeatureNotice(lower);
        var logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        logger.Info("Updating cabinets");
        string message = "Updating cabinets";
        System.Reflection.MethodBase currentMethod = System.Reflection.MethodBase.GetCurrentMethod();
        string str1;
        if (currentMethod == null)
        {
            str1 = (string)null;
        }
        else
        {
            Type declaringType = currentMethod.DeclaringType;
            str1 = declaringType != null ? declaringType.FullName : (string)null;
        }
        MethodBase method = System.Reflection.MethodBase.GetCurrentMethod();
        // Telemetry source is the full type name plus this suffix, for example
        // "PelteDex.ZalbeNo.Functions.UpdateToolCommand:UpdateCabinetsCommand.Execute:method:Execute".
        string str2 = ":UpdateCabinetsCommand.Execute:method:" + (method != null ? method.Name : (string)null);
        Telemetry.Show2(message, str1 + str2, null, null);
        AxisCameraFunctions.SetDefaultAxisSkin();

        // Both design-standard gates must pass. Either one returning false ends the command before
        // the disclaimer appears.
        if (!DesignStandardHelper.EnsureDesignStandardIsSet(ExternalCommandData, "cabinet", true))
        {
            return;
        }
        else
        {
            bool shouldProceedWhenMixed = DesignStandardHelper.CheckAndPromptForMixedDesignStandards(ExternalCommandData, "cabinet", true);
            if (!shouldProceedWhenMixed)
            {
                return;
            }
        }


        {
            DevExpress.XtraEditors.XtraMessageBoxArgs msgArgs = new DevExpress.XtraEditors.XtraMessageBoxArgs();
            msgArgs.Caption = "Disclaimer";
            msgArgs.Text = $"The creation of cabinets/fillers in 3rd party software certified as EXE compatible with QUASALOR's CET tool and Axis Revit plug-in is not supported by QUASALOR's CET tool and Axis Revit plug-in. " +
            $"{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}" +
            $"Ensure that critical information such as product name, SKU, and kick height are being merged successfully. " +
            $"Do you want to proceed with updating cabinets?";
            msgArgs.AllowHtmlText = DevExpress.Utils.DefaultBoolean.False;
            msgArgs.Icon = System.Drawing.SystemIcons.Asterisk;
            // SmartTextWrap is static, so it is switched on only around this Show and reset right
            // after to leave other message boxes unchanged.
            XtraMessageBox.SmartTextWrap = true;
            msgArgs.DoNotShowAgainCheckBoxVisible = true;
            // RegistryPath and RegistryKey store the "do not show again" choice; Load restores and
            // Closed saves it on OK through the handlers below.
            msgArgs.RegistryPath = Global.registryPath.Replace(@"Software\", string.Empty) ?? string.Empty;
            msgArgs.RegistryKey = "CabinetEXEWarning";
            // Only Cancel stops the command. OK, or any other result, carries on to open the
            // window.
            msgArgs.Buttons = new DialogResult[]
            {
                DialogResult.OK,
                DialogResult.Cancel,
            };
            msgArgs.Load += this.OnMsgFormLoad;
            msgArgs.Closed += this.OnMessageBoxClosed;
            // Showing is used to attach a Shown handler to the actual form, which then hides its
            // close box so the user must pick OK or Cancel.
            msgArgs.Showing += this.OnShowing;
            // Rebuilds the font as Segoe UI at the same size and style, through a helper that
            // picks an available font.
            msgArgs.Appearance.Font = FontHelper.CreateAvailableFont("Segoe UI", msgArgs.Appearance.Font.Size, msgArgs.Appearance.Font.Style);


            var res = DevExpress.XtraEditors.XtraMessageBox.Show(msgArgs);
            XtraMessageBox.SmartTextWrap = false;

            if (res == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
        }
        // The cache is cleared before the window is built or refreshed, so the window starts from
        // an empty cache.
        PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache.SDCache.ClearCache();
        Autodesk.Revit.DB.Document doc = this.ExternalCommandData.Application.ActiveUIDocument.Document;
        try
        {
            // Reusing an open form avoids a second window. The cast assumes the found form is a
            // ZalbeNo, which IsFormAlreadyOpen guarantees by exact type.
            this.ZalbeNoControl = (ZalbeNo)IsFormAlreadyOpen(typeof(ZalbeNo));
            if (this.ZalbeNoControl == null)
            {
                // The stopwatch measures construction and first refresh up to showing, and the
                // result is written to the console.
                Stopwatch stopwatch = Stopwatch.StartNew();
                ZalbeNo updateTool = new ZalbeNo(this.ExternalCommandData);
                updateTool.RefreshIt(this.ExternalCommandData);
                this.ZalbeNoControl = updateTool;
                // ApplicationIdleEnabled guards the subscription so the form's Idling handler is
                // added at most once.
                if (!this.ZalbeNoControl.ApplicationIdleEnabled)
                {
                    this.ExternalCommandData.Application.Idling += new EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>(this.ZalbeNoControl.Application_Idling);
                    this.ZalbeNoControl.ApplicationIdleEnabled = true;
                }

                // Revit's main window handle becomes the owner passed to Show, so the modeless
                // form stays tied to the Revit window.
                Process MainWindow = Process.GetCurrentProcess();
                IntPtr pWindow = MainWindow.MainWindowHandle;
                JtWindowHandle JTRevitWindow = new JtWindowHandle(pWindow);
                stopwatch.Stop();
                var t = stopwatch.ElapsedMilliseconds;
                Console.WriteLine($"ZalbeNoControl fully loaded within....{t.ToString() }");
                this.ZalbeNoControl.Show((IWin32Window)JTRevitWindow);

                FileLogger.EndTiming("UpdateCabinets");
            }
            else
            {
                if (!this.ZalbeNoControl.ApplicationIdleEnabled)
                {
                    this.ExternalCommandData.Application.Idling += new EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>(this.ZalbeNoControl.Application_Idling);
                    this.ZalbeNoControl.ApplicationIdleEnabled = true;
                }
                // An existing form is refreshed with this run's command data, restored from a
                // minimized state and brought to the front.
                this.ZalbeNoControl.RefreshIt(this.ExternalCommandData);
                Process MainWindow = Process.GetCurrentProcess();
                IntPtr pWindow = MainWindow.MainWindowHandle;
                JtWindowHandle JTRevitWindow = new JtWindowHandle(pWindow);
                this.ZalbeNoControl.WindowState = FormWindowState.Normal;
                this.ZalbeNoControl.Activate();
            }
        }
        catch (Exception ex)
        {
            // Errors are logged, stored in ErrorMessage for Revit and shown to the user with the
            // class name.
            logger.Error(ex.Message ?? string.Empty);
            this.ErrorMessage = ex.Message;
            DevExpress.XtraEditors.XtraMessageBox.Show("An unknown error has occurred in " + MethodBase.GetCurrentMethod()?.DeclaringType?.Name + ": " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    private void OnMessageBoxClosed(object sender, XtraMessageBoxClosedArgs e)
    {
        // The choice is saved only on OK, so ticking "do not show again" and then cancelling is
        // not remembered.
        if (e.DialogResult == DialogResult.OK)
            e.SaveToRegistry();
    }

    private void OnMsgFormLoad(object sender, XtraMessageBoxLoadArgs e)
    {
        // Restores any saved "do not show again" choice as the box loads.
        e.RestoreFromRegistry();
    }

    private void OnShowing(object sender, XtraMessageShowingArgs e)
    {
        e.Form.Shown += this.OnMessageBoxShown;
    }

    private void OnMessageBoxShown(object sender, EventArgs e)
    {
        System.Windows.Forms.Form form = default;
        // Only a Form sender can have its close box removed; any other sender is ignored.
        if (sender is System.Windows.Forms.Form formInstance)
        {
            form = formInstance;
        }

        if (form == null)
        {
            return;
        }
        form.ControlBox = false;
    }
}
