/*
 * Revit command that asks the user for confirmation, then deletes the Site Designer data stored in
 * the active document through SettingsLoader.ClearData, reporting any failure in a dialog and in
 * the log.
 */
#region Namespaces

using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Functions.RectangleTool;
using PelteDex.Classes;
using PelteDex.External.Utils;
using DevExpress.XtraEditors;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using Newtonsoft.Json;
using RevitToolkit.External;
using Simplifynet;
using System;
using System.Web;
using System.Reflection;

#endregion

namespace PelteDex.PridaDor.Functions.AllaZaCommand
{
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction for this command, so model changes
    /// must happen in transactions the called code starts.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AllaZaClearDataCommand : ExternalCommand
    {
        #region Properties region

        public UIDocument _doc = null;

        #endregion

        #region Methods region

        public override void Execute()
        {
            ExternalCommandData commandData = ExternalCommandData;

            // The start is logged under this type's logger and also sent to Telemetry.Show2 with
            // the type's full name and the method name.
            log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("Firing the commands");
            Telemetry.Show2("Firing the commands", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " " + MethodBase.GetCurrentMethod()?.Name);

            HelperFunctions.SetDefaultAxisSkin(false);

            _doc = commandData.Application.ActiveUIDocument;

            // Any answer other than Yes, including closing the box, leaves the document untouched.
            if (XtraMessageBox.Show("Do you really want to delete all Site Designer data saved in this file?\n\n" +
                        "This will deactivate all active Site Designers in this model." +
                        "\n\n(All references to cameras in design packages, and all shared parameters like \"Axis Description\" will also be cleared)", "Delete Site Designer Data", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) !=
                System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            // On failure the dialog names this type, the exception goes only to the log, and
            // ErrorMessage keeps the failure text. It is set to "cleared" only when ClearData
            // returns normally.
            try
            {
                SettingsLoader.ClearData(_doc);                
            }
            catch (Exception ex)
            {
                ErrorMessage = "it broke";
                XtraMessageBox.Show("An error occured in: " + MethodBase.GetCurrentMethod()?.DeclaringType?.Name + " : " + ErrorMessage, "Something went wrong", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                log.Error(ErrorMessage, ex);
                return;
            }

            ErrorMessage = "cleared";
        }

        #endregion
    }
}
