/*
 * Copies a file into a mirrored folder tree and reopens the copy. Execute saves the open document,
 * compacted, into TargetPath under the same relative path it has under SourcePath, and copies a
 * sibling .png thumbnail alongside. It then opens and activates the copy and zooms its active view
 * to fit. Before the copy is written, CheckPrevSetting_Doc applies preview settings in its own
 * transaction. GetFilename rewrites SourcePath, so the trailing separator it adds persists for
 * later calls. Configure only shows a message and reports that nothing was configured.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.CalviRix.Forms.FamilyManager;
using DevExpress.XtraEditors;

namespace CalviRix.Forms;

public class UpdateAction : FamilyManagerActionBase
{
    public UpdateAction(long id)
    {
        ID = id;
        Name = "Update";
    }

    /// <summary>
    /// Must be a leading part of every input file's full path, because GetFilename cuts off its
    /// length to get the relative name.
    /// </summary>
    public string SourcePath { get; set; }
    /// <summary>
    /// This is the root under which copies are written. Subfolders are created as needed.
    /// </summary>
    public string TargetPath { get; set; }

    public override bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, FileInfo file)
    {
        // A missing file returns false; failures after this point are caught and also return false.
        if (!file.Exists)
            return false;

        // Any exception from here on is caught and turned into a false result. A copy that was
        // already written stays on disk.
        try
        {
            // The copy is compacted, overwrites an existing file of the same name, and keeps at
            // most one backup.
            var saveAsOpts = new SaveAsOptions();
            saveAsOpts.Compact = true;
            saveAsOpts.OverwriteExistingFile = true;
            saveAsOpts.MaximumBackups = 1;
            var doc_prevSetting = document.GetDocumentPreviewSettings();
            doc_prevSetting.ForceViewUpdate(true);
            // Preview settings are changed in a separate transaction before SaveAs, so they are
            // part of the saved copy.
            CheckPrevSetting_Doc(document, saveAsOpts, doc_prevSetting);
            Console.WriteLine(saveAsOpts.PreviewViewId);
            // Example: SourcePath "Lib", file "Lib\Doors\D1.rfa" gives "Doors\D1.rfa", so the copy
            // goes to TargetPath\Doors\D1.rfa.
            var filename = GetFilename(file);
            var targetPath = Path.Combine(TargetPath, filename);
            // The relative name can contain subfolders that do not exist yet under TargetPath.
            EnsureDirectory(targetPath);
            document.SaveAs(targetPath, saveAsOpts);
            CopyThumbnailFile(file, targetPath);

            // From here uiDoc and document refer to the opened copy, not the input document.
            uiDoc = commandData.Application.OpenAndActivateDocument(targetPath);
            document = uiDoc.Document;
            var view = SetActiveView(document, uiDoc);
            switch (view.ViewType)
            {
                case ViewType.Undefined:
                case ViewType.Detail:
                case ViewType.FloorPlan:
                case ViewType.ThreeD:
                case ViewType.Schedule:
                case ViewType.DrawingSheet:
                case ViewType.DraftingView:
                case ViewType.EngineeringPlan:
                case ViewType.CeilingPlan:
                case ViewType.Walkthrough:
                case ViewType.Rendering:
                case ViewType.PanelSchedule:
                case ViewType.Internal:
                case ViewType.ProjectBrowser:
                case ViewType.Report:
                case ViewType.CostReport:
                case ViewType.LoadsReport:
                case ViewType.PresureLossReport:
                case ViewType.SystemBrowser:
                case ViewType.ColumnSchedule:
                case ViewType.Legend:
                case ViewType.Elevation:
                case ViewType.Section:
                    break;
                case ViewType.AreaPlan:
                {
                    var viewPlan = view as ViewPlan;
                    var elements = viewPlan.Parameters;
                    break;
                }
                default:
                {
                    var elements = view.Parameters;
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Example: source "Lib\D1.rfa" has thumbnail "Lib\D1.png", which is copied to the target path
    /// with .png. If no thumbnail exists, the copy is skipped; an existing target is overwritten.
    /// </summary>
    private static void CopyThumbnailFile(FileInfo fileInfo, string targetPath)
    {
        var thumbNailFile = Path.ChangeExtension(fileInfo.FullName, ".png");
        var thumbInfo = new FileInfo(thumbNailFile);
        if (thumbInfo.Exists)
        {
            var target = Path.ChangeExtension(targetPath, ".png");
            thumbInfo.CopyTo(target, true);
        }
    }

    /// <summary>
    /// Zooms and saves only when an open UI view shows the active view; otherwise nothing is zoomed
    /// or saved. The active view is returned either way.
    /// </summary>
    private static View SetActiveView(Document document, UIDocument uiDocument)
    {
        var viewToSelect = document.ActiveView;
        UIView uiView = null;
        var allOpenedUIViews = uiDocument.GetOpenUIViews();
        foreach (var uiv in allOpenedUIViews)
            if (uiv.ViewId.Equals(viewToSelect.Id))
            {
                uiView = uiv;

                uiView.ZoomToFit();
                document.Save();
                break;
            }

        return viewToSelect;
    }

    private string GetFilename(FileInfo fileInfo)
    {
        // Example: "Lib" becomes "Lib\" (length 4), so "Lib\Doors\D1.rfa" yields "Doors\D1.rfa"
        // with no leading separator. A file path shorter than SourcePath makes Substring throw,
        // which Execute reports as false.
        if (!SourcePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            SourcePath += Path.DirectorySeparatorChar.ToString();

        var filename = fileInfo.FullName.Substring(SourcePath.Length);
        return filename;
    }

    private void EnsureDirectory(string targetPath)
    {
        var directory = Path.GetDirectoryName(targetPath);
        if (!Directory.Exists(directory))
            Directory.CreateDirectory(directory);
    }

    /// <summary>
    /// Runs its own transaction because assigning PreviewViewId changes the document. When no
    /// preview view is set, it checks in order the active view, the first non-template 3D view, and
    /// the first non-template floor plan with IsViewIdValidForPreview.
    /// </summary>
    private static void CheckPrevSetting_Doc(Document doc, SaveAsOptions saveAsOpts, DocumentPreviewSettings prevSet)
    {
        using var tr = new Transaction(doc, "Test Thumbnail");
        tr.Start();
        prevSet.PreviewViewId = saveAsOpts.PreviewViewId;
        if (prevSet.PreviewViewId == ElementId.InvalidElementId)
        {
            if (prevSet.IsViewIdValidForPreview(doc.ActiveView.Id))
            {
                var better_thumb_source_view = doc.ActiveView.Id;
            }
            else
            {
                var view = new FilteredElementCollector(doc)
                    .OfClass(typeof(View)).Cast<View>()
                    .FirstOrDefault(v => v.IsTemplate == false && v.ViewType == ViewType.ThreeD) as View;
                if (view != null && prevSet.IsViewIdValidForPreview(view.Id))
                {
                    var better_thumb_source_view = view.Id;
                }
                else
                {
                    view = new FilteredElementCollector(doc)
                        .OfClass(typeof(View)).Cast<View>()
                        .FirstOrDefault(v => v.IsTemplate == false &&
                                             v.ViewType == ViewType.FloorPlan) as View;
                    if (view != null && prevSet.IsViewIdValidForPreview(view.Id))
                        _ = view.Id;
                }
            }
        }

        tr.Commit();
    }

    public override bool Configure()
    {
        // Returns false so callers treat the action as not configured.
        XtraMessageBox.Show("This action was not meant to be configured.");
        return false;
    }
}
