/*
 * Asks the user to confirm, then clears camera data in the active document through
 * SiteDesignerCommand.ClearAllData, and reports the result through Revit's message out-parameter.
 * Declining the prompt leaves the document untouched.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using log4net;
using PelteDex.PridaDor.Functions.AllaZa;

namespace PelteDex.PridaDor.Functions.AllaZaCommand;

/// <summary>
/// Manual transaction mode means Revit opens no transaction around Execute, so any transaction the
/// clearing needs is left to the called code.
/// </summary>
[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public class AllaZaClearDataCommand : IExternalCommand
{
    public UIDocument _doc = null;

    /// <inheritdoc />
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        var log4Net = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        log4Net.Info("Command started.");
        Global.CallTracker.GenerateData("Command started.", $"{MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{MethodBase.GetCurrentMethod()?.Name}");
        HelperFunctions.SetDefaultAxisSkin();
        _doc = commandData.Application.ActiveUIDocument;

        // Any result other than Yes returns Succeeded rather than Cancelled, so Revit treats a
        // declined prompt as a normal finish.
        var clearCommand = XtraMessageBox.Show("Are you sure you want to clear camera data?", "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        if (clearCommand != DialogResult.Yes)
        {
            return Result.Succeeded;
        }

        try
        {
            SiteDesignerCommand.ClearAllData(_doc);
        }
        catch (Exception)
        {
            // Every exception from the clear ends up here with only this fixed text. Returning
            // Failed makes Revit show the message to the user.
            message = "Camera deletion failed. Please try again.";
            return Result.Failed;
        }

        message = "Camera deleted successfully.";
        return Result.Succeeded;
    }
}
