/*
 * Logs the Upgrade Family command, records a telemetry event and opens UpgraderForm modally with
 * the command data, which then handles the upgrade. Exceptions are caught and shown in a
 * DevExpress message box. The static helpers build a ribbon push button, or the data for one, for
 * this command type through AECCommandHelper.
 */
using ALVOTIX.RevitFileUpgrader.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using PelteDex.CalviRix.Class;
using CalviRix.Class;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;
using System;


namespace CalviRix.Class.Commands
{
    /// <summary>
    /// This is the only command of these four whose attribute names an availability class,
    /// CalviRix.Class.AvailabilityTrueAlways.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    [AECCommand(Text = "Upgrade Family", Tooltip = "Upgrade Family", Description = "Upgrade Family", AvailabilityClassName = "CalviRix.Class.AvailabilityTrueAlways")]
    public class UpgradeFamilyCommand : ExternalCommand
    {
        public override void Execute()
        {
            try
            {
                ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                log.Info(CommandName.UpgradeFamily);
                string commandName = CommandName.UpgradeFamily;
                string className = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name;
                Telemetry.TrackEvent(commandName, className, null, null);
                UpgraderForm form = new UpgraderForm(ExternalCommandData);
                // Blocks until the form closes, and its result is not checked.
                form.ShowDialog();
            }
            catch (Exception e)
            {
                // Execute always returns normally, even after an error.
                XtraMessageBox.Show(e.Message);
            }


        }

        /// <param name="name"> Pushbutton name.</param>
        /// <param name="isEnabled"> default is true</param>
        public static PushButton AsPushButton(PulldownButton button, string name, System.Drawing.Bitmap image = null, System.Drawing.Bitmap largeImage = null, System.Drawing.Bitmap tooltipImage = null, bool isEnabled = true)
            => AECCommandHelper.AsPushButton<UpgradeFamilyCommand>(button, name, image, largeImage, tooltipImage, isEnabled);

        /// <param name="name"> Pushbutton name.</param>
        public static PushButtonData AsPushButtonData(string name, System.Drawing.Bitmap image = null, System.Drawing.Bitmap largeImage = null, System.Drawing.Bitmap tooltipImage = null)
            => AECCommandHelper.AsPushButtonData<UpgradeFamilyCommand>(name, image, largeImage, tooltipImage);
    }
}
