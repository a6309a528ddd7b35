/*
 * Shows the import dialog owned by Revit's main window and, on OK, imports either by access code
 * or from a file. An access code or an .asds file produces settings that are saved to the
 * document. The document's stored AEC settings are then read back, copied onto the new settings,
 * and saved with SaveAecSettings. Any other existing file is passed to SiteDesignerData.Load.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.RenraBex.Functions;
using log4net;

namespace PelteDex.PridaDor.Functions.AllaZaCommand;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public class AllaZaImportCommand : IExternalCommand
{
    public UIDocument _doc = null;

    /// <inheritdoc />
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        var log4Net = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        log4Net.Info("Command started.");
        Global.CallTracker.GenerateData("Command started.", $"{MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{MethodBase.GetCurrentMethod()?.Name}");
        HelperFunctions.SetDefaultAxisSkin();
        _doc = commandData.Application.ActiveUIDocument;

        Document rvtDocument = commandData.Application.ActiveUIDocument.Document;
        Autodesk.Revit.DB.View rvtView = rvtDocument.ActiveView;

        var stopwatch = new Stopwatch();
        stopwatch.Start();

        frmSiteDesignerImport frm = new frmSiteDesignerImport();

        // create a handle to the main Revit window that is the owner of the dialog
        var proc = Process.GetCurrentProcess();
        var windowHandle = proc.MainWindowHandle;

        // create a wrapper instance using the above handle
        var mainWindow = new JtWindowHandle(windowHandle);

        // show the dialog using the main window wrapper instance
        frm.ShowDialog(mainWindow);

        // ShowDialog blocks until the dialog closes. Any result other than OK skips the import and
        // still returns Succeeded.
        if (frm.DialogResult == DialogResult.OK)
        {
            if (frm.UseAccessCode)
            {
                var settings = SiteDesignerSettings.ByAccessCode(frm.AccessCode);

                SiteDesignerCommand.SaveSettings(commandData.Application.ActiveUIDocument, settings);

                // This read follows SaveSettings. Its AecSettings are copied onto the imported
                // object, so the object passed to SaveAecSettings carries the AEC values already
                // stored for the document rather than any from the access code.
                SiteDesignerSettings aecSettings = SiteDesignerCommand.LoadAecSettings(commandData.Application.ActiveUIDocument);

                settings.AecSettings = aecSettings.AecSettings;

                SiteDesignerCommand.SaveAecSettings(commandData.Application.ActiveUIDocument, settings);
            }
            else
            {
                // A missing file is the only path that ends the command as Cancelled.
                if (!System.IO.File.Exists(frm.FileFullName))
                {
                    return Result.Cancelled;
                }

                // ToLower makes the .asds check case-insensitive. Any other extension is read as
                // site design data instead.
                if (frm.FileFullName.ToLower().EndsWith(".asds"))
                {
                    var settings = SiteDesignerSettings.Load(frm.FileFullName);

                    SiteDesignerCommand.SaveSettings(commandData.Application.ActiveUIDocument, settings);

                    SiteDesignerSettings aecSettings = SiteDesignerCommand.LoadAecSettings(commandData.Application.ActiveUIDocument);
                    
                    // With the null-conditional operator, a null result from LoadAecSettings
                    // leaves AecSettings null instead of throwing.
                    settings.AecSettings = aecSettings?.AecSettings;

                    SiteDesignerCommand.SaveAecSettings(commandData.Application.ActiveUIDocument, settings);
                }
                else
                {
                    SiteDesignerData.Load(frm.FileFullName);
                }
            }
        }

        stopwatch.Stop();
        return Result.Succeeded;
    }
}
