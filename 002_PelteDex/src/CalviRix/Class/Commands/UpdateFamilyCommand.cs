/*
 * Logs the Update Family command, records a telemetry event and then opens frmFamilyUpdate as a
 * modal dialog. It gives the dialog the command data, and the dialog does all of the actual work.
 * Any exception thrown while logging or from the form is caught and shown in a DevExpress message
 * box, not passed to Revit.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using PelteDex.CalviRix.Class;
using CalviRix.Class;
using CalviRix.Forms;
using log4net;
using RevitToolkit.External;
using System;
using System.Windows.Forms;

namespace CalviRix.Class.Commands
{
    /// <summary>
    /// Manual transaction mode leaves it to the form to start any transaction it needs.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    [AECCommand(Text = "Update Family", Tooltip = "Update Family", Description = "Update Family")]
    public class UpdateFamilyCommand : ExternalCommand
    {
        public override void Execute()
        {
            try
            {
                ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                log.Info(CommandName.UpdateFamily);
                string commandName = CommandName.UpdateFamily;
                string className = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name;
                Telemetry.TrackEvent(commandName, className, null, null);

                frmFamilyUpdate frm = new frmFamilyUpdate(ExternalCommandData);
                // ShowDialog blocks until the form closes. Its result is ignored, because the form
                // carries out the update itself.
                frm.ShowDialog();


            }
            catch (Exception ex)
            {
                // Showing the message here means Execute returns normally even when the form
                // fails.
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message);
            }
        }

        /// <param name="name"> Pushbutton name.</param>
        /// <param name="isEnabled"> default is true</param>
        public static PushButton AsPushButton(PulldownButton button, string name, System.Drawing.Bitmap image = null, System.Drawing.Bitmap largeImage = null, System.Drawing.Bitmap tooltipImage = null, bool isEnabled = true)
            => AECCommandHelper.AsPushButton<UpdateFamilyCommand>(button, name, image, largeImage, tooltipImage, isEnabled);

        /// <param name="name"> Pushbutton name.</param>
        public static PushButtonData AsPushButtonData(string name, System.Drawing.Bitmap image = null, System.Drawing.Bitmap largeImage = null, System.Drawing.Bitmap tooltipImage = null)
            => AECCommandHelper.AsPushButtonData<UpdateFamilyCommand>(name, image, largeImage, tooltipImage);

    }
}
