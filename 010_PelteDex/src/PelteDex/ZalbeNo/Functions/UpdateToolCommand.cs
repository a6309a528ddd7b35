/*
 * Runs a Revit external command that logs a usage event and asks the user to confirm with an
 * OK/Cancel message box. On OK it reuses the ZalbeNo window if one is already open, or else
 * creates one, hooks it to Revit's Idling event and shows it modelessly over Revit. The message
 * box's do-not-show-again state is kept in the registry by the Load and Closed handlers, and
 * Showing removes the dialog's title-bar buttons.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace PelteDex.ZalbeNo.Functions
{
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction for this command, so any model
    /// changes must open their own.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class UpdateToolCommand : IExternalCommand, IDisposable
    {
        /// <summary>
        /// Holds the window found or created by the last Execute call, and Dispose releases it.
        /// </summary>
        private ZalbeNo ZalbeNoForm;

        public void Dispose()
        {
            if (ZalbeNoForm != null)
            {
                // Nulling after disposal makes a second Dispose call do nothing.
                ZalbeNoForm.Dispose();
                ZalbeNoForm = null;
            }
        }

        /// <summary>
        /// Matches on the exact runtime type, so a form derived from FormType is not found, and the
        /// first match is returned.
        /// </summary>
        public static Form IsFormAlreadyOpen(Type FormType)
        {
            foreach (Form OpenForm in Application.OpenForms)
                if (OpenForm.GetType() == FormType)
                    return OpenForm;

            return null;
        }

        public Result Execute(
          ExternalCommandData commandData,
          ref string message,
          ElementSet elements)
        {
            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Info($"{"BIM"}Update");
            string subject_id = $"{"BIM"}Update";
            // For this method it yields the declaring type's full name plus ".Execute".
            string message_type = MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name;
            IDictionary<string, string> properties = null;
            IDictionary<string, double> metrics = null;
            Logger.CreateEvent(subject_id, message_type, properties, metrics);
            HelperFunctions.SetDefaultAxisSkin(false);

            XtraMessageBoxArgs args = new XtraMessageBoxArgs()
            {
                RegistryPath = Global.registryPath.Replace(@"Software\", string.Empty) ?? string.Empty,
                RegistryKey = "HiddenDialogs",
                Caption = "AXIS BIM Update",
                Text = "The AXIS BIM Update tool will update siteworks objects to the latest standards and specifications." +
                        Environment.NewLine + Environment.NewLine + Environment.NewLine +
                        "Click OK to proceed",
                AllowHtmlText = DevExpress.Utils.DefaultBoolean.False,
                Icon = SystemIcons.Asterisk,
                Buttons = new DialogResult[]{
                    DialogResult.OK,
                    DialogResult.Cancel}
            };

            args.DoNotShowAgainCheckBoxVisible = true;

            args.Load += new EventHandler<XtraMessageBoxLoadArgs>(args_Load);

            args.Closed += (a, b) =>
            {
                // Saves the do-not-show-again choice when OK is pressed; paired with
                // RestoreFromRegistry on load, a stored choice skips the dialog on later runs.
                if (b.DialogResult == DialogResult.OK)
                    b.SaveToRegistry();
            };
            args.Showing += Args_Showing;

            // Only the font family changes, and the default size and style are carried over.
            args.Appearance.Font = new Font("Segoe UI", args.Appearance.Font.Size,
                args.Appearance.Font.Style);
            // SmartTextWrap is a static setting, so it is switched on just around this Show call
            // and then turned back off for other message boxes.
            XtraMessageBox.SmartTextWrap = true;
            DialogResult argsDR = XtraMessageBox.Show(args);
            XtraMessageBox.SmartTextWrap = false;

            if (argsDR == DialogResult.Cancel)
            {
                return Result.Cancelled;
            }

            Document doc = commandData.Application.ActiveUIDocument.Document;
            try
            {
                // The match is by exact type, so the cast holds for any form returned.
                this.ZalbeNoForm = (ZalbeNo)IsFormAlreadyOpen(typeof(ZalbeNo));
                if (this.ZalbeNoForm == null)
                {
                    Stopwatch stopwatch = Stopwatch.StartNew();
                    this.ZalbeNoForm = new ZalbeNo(commandData);
                    // Execute also calls this on the reuse path, so the window always works with
                    // the command data from the latest run.
                    this.ZalbeNoForm.SetCommandData(commandData);

                    //Subscribe to Idling event and set boolean to check if Idling is already subscribed.
                    if (!ZalbeNoForm.ApplicationIdleEnabled)
                    {
                        commandData.Application.Idling += ZalbeNoForm.Application_Idling;
                        ZalbeNoForm.ApplicationIdleEnabled = true;
                    }

                    //ADDING OWNER WINDOW
                    var process = Process.GetCurrentProcess();
                    var hwnd = process.MainWindowHandle;
                    // Wrapping Revit's main window handle lets it serve as the owner, so the
                    // modeless form stays above Revit.
                    JtWindowHandle ownerHandle = new JtWindowHandle(hwnd);

                    // The timing covers form construction, event hookup and handle lookup, and is
                    // written only to the console.
                    stopwatch.Stop();
                    var elapsedTime = stopwatch.ElapsedMilliseconds;
                    Console.WriteLine("Execution Time: " + elapsedTime);

                    ZalbeNoForm.Show(ownerHandle);
                }
                else
                {
                    //Subscribe to Idling event and set boolean to check if Idling is already subscribed.
                    if (!ZalbeNoForm.ApplicationIdleEnabled)
                    {
                        commandData.Application.Idling += ZalbeNoForm.Application_Idling;
                        ZalbeNoForm.ApplicationIdleEnabled = true;
                    }

                    ZalbeNoForm.SetCommandData(commandData);

                    //ADDING OWNER WINDOW
                    var process = Process.GetCurrentProcess();
                    var hwnd = process.MainWindowHandle;
                    JtWindowHandle JtWind = new JtWindowHandle(hwnd);

                    // This restores a minimized window before focusing it.
                    ZalbeNoForm.WindowState = FormWindowState.Normal;
                    ZalbeNoForm.Activate();
                }

                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message ?? string.Empty);
                // Revit shows the message set here to the user when the command returns Failed.
                message = ex.Message;
                return Result.Failed;
            }
        }



        private void args_Load(object sender, XtraMessageBoxLoadArgs e)
        {
            // This loads the saved checkbox state before the dialog appears, and it pairs with
            // SaveToRegistry in the Closed handler.
            e.RestoreFromRegistry();
        }

        private void Args_Showing(object sender, XtraMessageShowingArgs e)
        {
            // The dialog form exists only from Showing onward, so the handler is attached here and
            // runs once it is displayed.
            e.Form.Shown += this.SetControlBox;
        }

        private void SetControlBox(object sender, EventArgs e)
        {
            if (sender is Form form && form != null)
            {
                // Hiding the control box removes the close button, so the user must choose OK or
                // Cancel.
                form.ControlBox = false;
            }
        }
    }





}
