/*
 * Logs the Update Family Parameters command, records a telemetry event and makes sure Revit points
 * to a shared parameter file before it opens frmUpdateParameter modally. It calls
 * AccessOrCreateSharedParameterFile first, so the form runs with a shared parameter file already
 * set. Errors from any step are shown in a standard Windows Forms message box.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.CalviRix.Class;
using CalviRix.Class;
using CalviRix.Class.Extensions;
using CalviRix.Forms;
using log4net;
using RevitToolkit.External;
using System;
using System.Windows.Forms;

namespace CalviRix.Class.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    [AECCommand(Text = "Update Family Parameters", Tooltip = "Update Family Parameters", Description = "Update Family Parameters")]
    public class UpdateParameterCommand : ExternalCommand
    {
        public override void Execute()
        {
            try
            {
                var ui = ExternalCommandData.Application.ActiveUIDocument;
 
                Autodesk.Revit.ApplicationServices.Application app = ExternalCommandData.Application.Application;
                ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                log.Info(CommandName.UpdateFamilyParameters);
                string commandName = CommandName.UpdateFamilyParameters;
                string className = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name;
                Telemetry.TrackEvent(commandName, className, null, null);

                // With useCurrentIfExists true, Revit keeps its current shared parameter file if
                // that path is set and the file exists. Otherwise it is pointed at
                // transactionsparameters.txt beside the executing assembly, and that file is
                // created empty if it is absent. The returned DefinitionFile is not used here.
                app.AccessOrCreateSharedParameterFile(useCurrentIfExists: true);
                frmUpdateParameter frm = new frmUpdateParameter(ExternalCommandData);
                // Blocks until the form closes, and the dialog result is ignored.
                frm.ShowDialog();


            }
            catch (Exception ex)
            {
                // Any exception, including one from preparing the shared parameter file, stops the
                // command before or during the form and is reported here.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }


        }
        /// <param name="name"> Pushbutton name.</param>
        /// <param name="isEnabled"> default is true</param>
        public static PushButton AsPushButton(PulldownButton button, string name, System.Drawing.Bitmap image = null, System.Drawing.Bitmap largeImage = null, System.Drawing.Bitmap tooltipImage = null, bool isEnabled = true)
            => AECCommandHelper.AsPushButton<UpdateParameterCommand>(button, name, image, largeImage, tooltipImage, isEnabled);

        /// <param name="name"> Pushbutton name.</param>
        public static PushButtonData AsPushButtonData(string name, System.Drawing.Bitmap image = null, System.Drawing.Bitmap largeImage = null, System.Drawing.Bitmap tooltipImage = null)
            => AECCommandHelper.AsPushButtonData<UpdateParameterCommand>(name, image, largeImage, tooltipImage);


    }
}
