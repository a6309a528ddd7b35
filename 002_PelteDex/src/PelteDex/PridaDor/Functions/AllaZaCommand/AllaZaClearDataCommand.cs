/*
 * Revit external command that, after a confirmation dialog, resets the Site Designer data stored
 * in the active model. It logs the request, records a telemetry event and applies the default skin
 * before asking the user. The reset itself is handed to SiteDesignerHelpers.ResetStorage. The
 * outcome is reported through ErrorMessage, and a failure also produces an error dialog and a log
 * entry.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using log4net;
using Autodesk.Revit.UI;
using DevExpress.UserSkins;
using DevExpress.XtraEditors;
using PelteDex.Classes.RevitExtensions;
using PelteDex.PridaDor.Functions.AllaZa.Functions;
using RevitToolkit.External;
using System.Reflection;

namespace PelteDex.PridaDor.Functions.AllaZaCommand
{
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(RegenerationOption.Manual)]
    public class AllaZaClearDataCommand : ExternalCommand
    {
        public UIDocument _doc = null;

        public AllaZaClearDataCommand()
            : base()
        {
            
        }

        public override void Execute()
        {            
            var commandData = ExternalCommandData;
            var logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

            logger.Info("Confirm Reset");

            // Analytics
            Telemetry.TrackEvent("Confirm Reset",MethodInfo.GetCurrentMethod()?.DeclaringType?.FullName + " " + MethodInfo.GetCurrentMethod()?.Name, null, null);

            // set the current skin
            HelperFunctions.SetDefaultAxisSkin();

            _doc = commandData.Application.ActiveUIDocument;

            // Any answer other than Yes, including closing the dialog, returns before the model is
            // touched.
            if ( XtraMessageBox.Show("Warning this will reset All Site Designer Data in the CURRENT Revit Model and cannot be undone, are you sure you want to Reset?" ,"Cannot be undone" , MessageBoxButtons.YesNo , MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // Reset the Site Designer data of the current model

            try
            {
                SiteDesignerHelpers.ResetStorage(_doc);
            }
            catch (Exception ex)
            {
                // On failure the exception goes only to the log, while the dialog shows generic
                // text. The early return keeps the success message below from being set.
                ErrorMessage = "An error has occurred";
                XtraMessageBox.Show("Error: " + MethodInfo.GetCurrentMethod()?.DeclaringType?.Name + " " + ErrorMessage, "Items not removed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                logger.Error(ErrorMessage, ex);
                return;
            }

            ErrorMessage = "AllaZa Data Reset";
        }
    }
}
