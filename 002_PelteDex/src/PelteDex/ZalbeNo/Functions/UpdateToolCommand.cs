/*
 * Runs the update tool as a Revit ribbon command. IsCommandAvailable finds the tool's ribbon
 * button, sets its tooltip, and enables it only when there is an internet connection and offline
 * mode is off. Execute runs the design-standard checks, shows a warning box whose "do not show
 * again" choice is kept in the registry, clears the design-standard cache, and then opens or
 * reuses one modeless ZalbeNo form owned by the Revit main window. The updateToolForm field links
 * Execute, which sets it, and Dispose, which releases it and clears it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.RenraBex.Functions;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using PelteDex.PluginSettings;
using Form = System.Windows.Forms.Form;

namespace PelteDex.ZalbeNo.Functions
{
    /// <summary>
    /// Wraps a raw window handle so it can be passed wherever WinForms expects an IWin32Window
    /// owner, as Execute does with the host process's main window.
    /// </summary>
    public class JtWindowHandle : IWin32Window
    {
        private IntPtr windowHandle;

        public JtWindowHandle(IntPtr h)
        {
            windowHandle = h;
        }

        public IntPtr Handle
        {
            get
            {
                IntPtr handle = windowHandle;
                return handle;
            }
        }
    }

    /// <summary>
    /// With manual transaction and regeneration modes, any model changes made by code started here
    /// must open their own transactions.
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual), Journaling(JournalingMode.NoCommandData)]
    public class UpdateToolCommand : ExternalCommand, IDisposable, IExternalCommandAvailability
    {
        /// <summary>
        /// Execute sets this on every run from the open-forms lookup, so it points at the existing
        /// ZalbeNo window if there is one.
        /// </summary>
        private ZalbeNo updateToolForm;

        public void Dispose()
        {
            bool hasForm = updateToolForm != null;
            if (hasForm)
            {
                updateToolForm.Dispose();
                updateToolForm = null;
            }
        }

        /// <summary>
        /// Returns whether the update tool button is available, depending on the internet connection and the offline mode
        /// </summary>
		public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Settings are reloaded on every availability query so that OfflineMode below reflects
            // the stored value at that moment.
            Settings.Load();

            // Checks 
            bool available = false;
            // The connection check runs on every call, before the ribbon search, even when the
            // button is never found.
            var networkCheck = TelnoBex.API.IsInternetConnected();
            var msg_1 = "";
            var msg_2 = "\nLa función de actualización está disponible cuando se habilita el modo en línea.";
            var msg_3 = "\nEsta función requiere conexión a internet";
            string tab = "Komponenter";// Main tab name
            string panel = "Symboler";// Panel in whihc the button is located

            string buttonName = "btn_ZalbeNo";

            // The search stops at the first item named btn_ZalbeNo in the Symboler panel of the
            // Komponenter tab, and its tooltip is replaced on each query.
            List<RibbonPanel> pnls = new List<RibbonPanel>();
            pnls = applicationData.GetRibbonPanels(tab);
            foreach (RibbonPanel p in pnls)
            {
                if (p.Name == panel)
                {
                    foreach (RibbonItem rbI in p.GetItems())
                    {
                        if (rbI.Name == buttonName)
                        {
                            // Checks run in order: no connection gives false, then offline mode
                            // gives false, and only a connected, online session gives true.
                            if (!networkCheck)
                            {
                                rbI.ToolTip = msg_2;
                                return false;
                            }
                            else if (Settings.OfflineMode)
                            {
                                rbI.ToolTip = msg_1;
                                return false;
                            }
                            else
                            {
                                rbI.ToolTip = msg_3;
                                return true;
                            }
                        }
                    }
                }
            }
            // When no matching panel or button is found, the command is reported as available
            // without looking at the connection or offline mode.
            available = true;
            return available;
        }
        /// <summary>
        /// Checks if there is a Form Currently Open by Type
        /// </summary>
        public static Form? IsFormAlreadyOpen(Type FormType)
        {
            // The type must match exactly, so a form derived from FormType is not found, and the
            // first matching open form is returned.
            foreach (Form openForm in Application.OpenForms)
            {
                if (openForm.GetType() == FormType)
                    return openForm;
            }

            return null;
        }
        /// <summary>
        /// Use this function to execute your code.
        /// </summary>
        public override void Execute()
        {
            // The "Inicio" timing is ended only when a new form is created and shown, not on early
            // returns or when an existing form is reused.
            DiagnosticLog.BeginTiming("Inicio");

            // The lowercased class name, or an empty string if reflection yields null, is the key
            // passed to the feature notice.
            string currentClass = MethodBase.GetCurrentMethod()?.DeclaringType?.Name?.ToLower() ?? string.Empty;
            UpdateChecker.ShowFeatureNotice(currentClass);

            ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            string initMessage = "===== INIT ===== ";
            log.Info(initMessage);
            Telemetry.TrackEvent(initMessage, MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name, null, null);
            PelteDex.PridaDor.Functions.HelperFunctions.SetDefaultAxisSkin();

            // If either design-standard check fails, the command ends before the warning box is
            // shown.
            bool exists = DesignStandardHelper.EnsureDesignStandardIsSet(ExternalCommandData, PelteDex.PluginSettings.Settings.BimServerBaseURL);
            if (!exists) return;

            // Check for mixed design standards in the project
            bool designStandardsOk = DesignStandardHelper.CheckAndPromptForMixedDesignStandards(
                                        ExternalCommandData,
                                        PelteDex.PluginSettings.Settings.BimServerBaseURL,
                                        isRibbonApp: true
                                     );
            if (!designStandardsOk) return;

            // The warning box offers OK and Cancel, and only Cancel stops the command.
            XtraMessageBoxArgs args = new XtraMessageBoxArgs();
            args.Caption = Global.mainCaption;
            args.Text =
                "ADVERTENCIA: La actualización de objetos es un proceso que toma tiempo y por lo tanto no se puede deshacer " +
                Environment.NewLine + Environment.NewLine + Environment.NewLine +
                "Nordvik también recomienda respaldar el proyecto actual y comprobar la versión actual de las familias para detectar incompatibilidades";

            args.AllowHtmlText = DefaultBoolean.False;
            args.Icon = SystemIcons.Asterisk;
            // SmartTextWrap is a static DevExpress setting. It is switched on only for this box
            // and switched off again once Show returns.
            XtraMessageBox.SmartTextWrap = true;
            // The "do not show again" choice is restored on load and saved on close with OK under
            // this registry path and key. The path has the application name removed.
            args.DoNotShowAgainCheckBoxVisible = true;
            //Set the location Where to save the Registry XTRAMessageAAA
            args.RegistryPath = Global.registryPath.Replace(Global.appName, string.Empty) ?? string.Empty;

            //Set the RegistryKey
            args.RegistryKey = "ZalbeNo";
            args.Buttons = new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
            // Load restores the saved "do not show again" state and Closed saves it only after OK,
            // so only an OK choice is remembered.
            args.Load += Args_LoadNew;
            args.Closed += Args_ClosedNew;

            // Showing subscribes to the box form's Shown event so the box's title-bar buttons can
            // be removed once it appears.
            args.Showing += Args_Showing;

            //Set the message font
            args.Appearance.Font = FontHelper.CreateFont("Tahoma", args.Appearance.Font.Size, args.Appearance.Font.Style);

            //Show The Message Box and wait for the user Option 
            DialogResult result = XtraMessageBox.Show(args);
            XtraMessageBox.SmartTextWrap = false;
            if (result == DialogResult.Cancel) return;
            // Clear cache to ensure we have the latest design standards
            SDCache.ClearCache();
            Document doc = ExternalCommandData.Application.ActiveUIDocument.Document;
            try
            {
                // Check if the form is already open!!
                updateToolForm = (ZalbeNo)IsFormAlreadyOpen(typeof(ZalbeNo));
                // A null result means no ZalbeNo form is open, so one is built. Otherwise the open
                // form is refreshed and brought forward.
                if (updateToolForm is null)
                {
                    var sw = System.Diagnostics.Stopwatch.StartNew();

                    ZalbeNo newForm = new ZalbeNo(ExternalCommandData);
                    newForm.SetCommandData(ExternalCommandData);
                    updateToolForm = newForm;
                    // The flag stops Application_Idling from being subscribed more than once.
                    // Without it, every Execute would add another handler to Revit's Idling event.
                    if (!updateToolForm.ApplicationIdleEnabled)
                    {
                        ExternalCommandData.Application.Idling += updateToolForm.Application_Idling;
                        updateToolForm.ApplicationIdleEnabled = true;
                    }
                    // The Revit main window is used as the owner so the modeless form stays
                    // attached to it.
                    var currentProcess = Process.GetCurrentProcess();
                    IntPtr mwh = currentProcess.MainWindowHandle;
                    var jtWnd = new JtWindowHandle(mwh);
                    sw.Stop();

                    var elapsed = sw.ElapsedMilliseconds;
                    Console.WriteLine("Init Time Model Updater> " + elapsed.ToString());

                    // Show is modeless and returns at once, so Execute finishes while the form
                    // stays open and keeps working through the Idling handler.
                    updateToolForm.Show(jtWnd);

                    DiagnosticLog.EndTiming("Inicio");
                }
                else
                {
                    // A reused form gets the current command data, is restored from minimized or
                    // maximized, and is focused.
                    if (!updateToolForm.ApplicationIdleEnabled)
                    {
                        ExternalCommandData.Application.Idling += updateToolForm.Application_Idling;
                        updateToolForm.ApplicationIdleEnabled = true;
                    }
                    updateToolForm.SetCommandData(ExternalCommandData);
                    var currentPro = Process.GetCurrentProcess();
                    IntPtr mwh = currentPro.MainWindowHandle;
                    var jtWnd = new JtWindowHandle(mwh);
                    updateToolForm.WindowState = FormWindowState.Normal;
                    updateToolForm.Activate();
                }
            }
            catch (Exception ex)
            {
                // Startup errors are logged, stored in ErrorMessage and shown to the user. They
                // are not rethrown.
                log.Error(ex.Message ?? string.Empty);
                ErrorMessage = ex.Message;
                XtraMessageBox.Show("Ha habido un error al iniciar " + MethodBase.GetCurrentMethod()?.DeclaringType?.Name + Environment.NewLine + Environment.NewLine + ex.Message,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writing to the registry only on OK means closing with Cancel never stores the "do not
        /// show again" choice.
        /// </summary>
        private void Args_ClosedNew(object sender, XtraMessageBoxClosedArgs e)
        {
            if (e.DialogResult == DialogResult.OK)
                e.SaveToRegistry();
        }

        private void Args_LoadNew(object sender, XtraMessageBoxLoadArgs e)
        {
            e.RestoreFromRegistry();
        }

        private void Args_Showing(object sender, DevExpress.XtraEditors.XtraMessageShowingArgs e)
        {
            //Platform Specific code this will disable the minimize and maximize boxes
            e.Form.Shown += Form_Shown;
        }

        private void Form_Shown(object sender, EventArgs e)
        {
            // Setting ControlBox to false removes the close, minimize and maximize buttons from
            // the warning box's title bar.
            if (sender is not Form form) return;
            {
                // Disable minimize and maximize boxes
                form.ControlBox = false;

            }
        }
    }
}
