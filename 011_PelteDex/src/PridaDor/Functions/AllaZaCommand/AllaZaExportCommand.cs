/*
 * Shows a disclaimer, then lets the user pick a target file and writes JSON there. The file
 * extension decides whether the document's settings or the collected design data are written. The
 * disclaimer's state is restored from the registry by its Load handler and saved by its Closed
 * handler. After the save dialog, a completion box with a hyperlink is shown whether or not a file
 * was chosen, and clicking the link opens it in the default browser.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using log4net;
using Application = System.Windows.Forms.Application;

namespace PelteDex.PridaDor.Functions.AllaZaCommand;

[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public class AllaZaExportCommand : IExternalCommand
{
    public UIDocument _doc = null;

    /// <inheritdoc />
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        log.Info("Command started.");
        Telemetry.TrackEvent("Command started.", $"{MethodBase.GetCurrentMethod()?.DeclaringType?.FullName}.{MethodBase.GetCurrentMethod()?.Name}", null, null);
        HelperFunctions.SetDefaultAxisSkin();

        var disclaimerArgs = new XtraMessageBoxArgs();
        disclaimerArgs.DoNotShowAgainCheckBoxVisible = false;
        // The SOFTWARE\ segment is stripped from Global.registryPath before it becomes the box's
        // registry path. Together with RegistryKey, it tells the Load and Closed handlers where
        // the box's state lives.
        disclaimerArgs.RegistryPath = Global.registryPath.Replace("SOFTWARE\\", string.Empty) ?? string.Empty;
        disclaimerArgs.RegistryKey = "Disclaimer";

        disclaimerArgs.AllowHtmlText = DefaultBoolean.False;
        disclaimerArgs.Caption = "Disclaimer";
        disclaimerArgs.Text = "Do not use Site Designer Export to share design-work outside Example Corp. Instead, please use the built-in Autodesk or Graebert Viewer/Editors."
                              + Environment.NewLine + Environment.NewLine + Environment.NewLine + "Do you want to continue?";
        disclaimerArgs.Icon = SystemIcons.Asterisk;
        disclaimerArgs.Buttons = new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
        // SmartTextWrap is a static XtraMessageBox setting. It is switched on only for this box
        // and turned off again right after Show returns.
        XtraMessageBox.SmartTextWrap = true;

        // Keeps the default font size and style but replaces the font family.
        disclaimerArgs.Appearance.Font = new Font("Nunito Sans", disclaimerArgs.Appearance.Font.Size, disclaimerArgs.Appearance.Font.Style);
        disclaimerArgs.Load += Disclaimer_Load;
        disclaimerArgs.Closed += Disclaimer_Closed;

        DialogResult dialogResultDisclaimer = XtraMessageBox.Show(disclaimerArgs);
        XtraMessageBox.SmartTextWrap = false;

        // Only Cancel stops the command, with Cancelled. OK continues to the file dialog.
        if (dialogResultDisclaimer == DialogResult.Cancel)
        {
            //Cancel was clicked
            return Result.Cancelled;
        }

        _doc = commandData.Application.ActiveUIDocument;

        Document rvtDocument = commandData.Application.ActiveUIDocument.Document;
        Autodesk.Revit.DB.View rvtView = rvtDocument.ActiveView;

        // Let the user select the file path.
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        var stopwatch = new System.Diagnostics.Stopwatch();
        stopwatch.Start();
        {
            saveFileDialog.Filter = @"Site Designer Settings files (*.asds)|*.asds|Universal Site Designer Export files (*.ausde)|*.ausde";
            saveFileDialog.Title = @"Save Site Designer Settings as...";
            // When the dialog does not return OK, nothing is written, but execution still
            // continues to the completion box below.
            DialogResult result = saveFileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                // The dialog filter lists two extensions. A name that ends in .asds saves the
                // settings; any other name goes to the data export branch.
                if (saveFileDialog.FileName.ToLower().EndsWith(".asds"))
                {
                    BindingList<ViewSheetSet> viewSheetSets = new BindingList<ViewSheetSet>();

                    var sheetSetFilter = new FilteredElementCollector(_doc.Document);
                    var viewSheetSetCollection = sheetSetFilter.OfClass(typeof(ViewSheetSet)).Cast<ViewSheetSet>().ToList();

                    // Stored settings are used when LoadSettings returns any. Otherwise a fresh
                    // set is built from the document, so this branch always has an object to
                    // write.
                    SiteDesignerSettings siteDesignerSettings = SiteDesignerHelpers.LoadSettings(_doc) ?? SettingsBuilder.BuildSettings(_doc);
                    siteDesignerSettings.ToJson(saveFileDialog.FileName, JsonFormat.Pretty);
                }
                else
                {
                    // Data is collected from the document and written pretty-printed to the chosen
                    // path, whatever its extension.
                    SiteDesignerDataCollector siteDesignerDataCollector = new SiteDesignerDataCollector();
                    SiteDesignerData siteDesignerData = siteDesignerDataCollector.GetData(_doc);
                    siteDesignerData.ToJson(saveFileDialog.FileName, JsonFormat.Pretty);
                }
            }
        }
        stopwatch.Stop();

        // Shown after the file step even if the dialog was cancelled. AllowHtmlText lets the
        // anchor in Text render as a link, whose clicks go to HyperLinkClickEventHandler.
        XtraMessageBoxArgs args = new XtraMessageBoxArgs();
        args.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
        args.HyperlinkClick += HyperLinkClickEventHandler;
        args.Text = @"Please note that the maximum reverse-engineering feasibility is limited by the accuracy of the information provided by the manufacturers <a href=""https://www.examplecorp.example/site-designer/"">Access Site Designer</a>";
        args.Caption = "Export completed!";
        args.Buttons = new DialogResult[] { DialogResult.OK };
        XtraMessageBox.Show(args);

        return Result.Succeeded;
    }

    private void HyperLinkClickEventHandler(object sender, HyperlinkClickEventArgs e)
    {
        // A null link becomes an empty string before it is passed to ProcessStartInfo. With
        // UseShellExecute, the shell opens the link with its default handler.
        string? link = e.Link ?? string.Empty;
        ProcessStartInfo psi = new ProcessStartInfo(link)
        {
            UseShellExecute = true // Use operating systems default browser.
        };

        // Open browser and navigate to page.
        Process.Start(psi);
    }

    private void Disclaimer_Closed(object sender, XtraMessageBoxClosedArgs e)
    {
        // Pairs with the restore in Disclaimer_Load, using the RegistryPath and RegistryKey set in
        // Execute.
        e.SaveToRegistry();
    }

    private void Disclaimer_Load(object sender, XtraMessageBoxLoadArgs e)
    {
        e.RestoreFromRegistry();
    }
}
