/*
 * Saves a compacted copy of a family document into TargetPath, keeping the file's folder layout
 * relative to SourcePath, then opens that copy and works on it. Before saving, it chooses a
 * preview view in its own transaction. After saving, it copies a sibling .txt file of the same
 * name alongside the copy. The opened copy becomes the active document, and its active view is
 * zoomed to fit and saved again. Any exception along the way is caught and reported as a false
 * result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.UI;
using DevExpress.XtraEditors;
using Autodesk.Revit.DB;
using Document = Autodesk.Revit.DB.Document;

namespace CalviRix.Forms;

public class UpdateAction : FamilyManagerActionBase
{
    public UpdateAction(long id)
    {
        ID = id;
        Name = "Update Families";
    }

    public string SourcePath { get; set; }
    public string TargetPath { get; set; }

    public override bool Execute(UIDocument uiDoc, Document document, ExternalCommandData commandData, FileInfo file)
    {
        // A missing source file fails fast, before any document change.
        if (!file.Exists)
        {
            return false;
        }

        try
        {
            // MaximumBackups = 1 limits the backup files Revit keeps beside the saved copy;
            // OverwriteExistingFile lets repeated runs replace an earlier copy.
            SaveAsOptions saveOpts = new()
            {
                Compact = true,
                OverwriteExistingFile = true,
                MaximumBackups = 1
            };

            // Enable and configure view for the preview image
            DocumentPreviewSettings settings = document.GetDocumentPreviewSettings();
            _ = settings.ForceViewUpdate(true);
            // Must run before SaveAs so the chosen preview view is stored with the copy.
            SetPreviewViewId(document, saveOpts, settings);

            Console.WriteLine(saveOpts.PreviewViewId);

            string relativePath = GetRelativePath(file);
            // Example: SourcePath C:\Lib, file C:\Lib\Doors\D1.rfa and TargetPath D:\Out give
            // D:\Out\Doors\D1.rfa.
            string newnamePath = Path.Combine(TargetPath, relativePath);
            EnsureDirectoryExists(newnamePath);
            document.SaveAs(newnamePath, saveOpts);
            TransferAuditFile(file, newnamePath);
            // From here on, document refers to the newly opened copy, so the view steps below act
            // on it rather than on the source.
            uiDoc = commandData.Application.OpenAndActivateDocument(newnamePath);

            document = uiDoc.Document;
            View activeView = GetActiveView(document, uiDoc);

            // Listed view types do nothing; an area plan is read through its ViewPlan cast, and
            // any other type reads its Parameters directly.
            switch (activeView.ViewType)
            {
                case ViewType.Undefined:
                case ViewType.FloorPlan:
                case ViewType.CeilingPlan:
                case ViewType.Elevation:
                case ViewType.ThreeD:
                case ViewType.Schedule:
                case ViewType.DraftingView:
                case ViewType.DrawingSheet:
                case ViewType.Legend:
                case ViewType.Report:
                case ViewType.ProjectBrowser:
                case ViewType.SystemBrowser:
                case ViewType.EngineeringPlan:
                case ViewType.Section:
                case ViewType.Detail:
                case ViewType.CostReport:
                case ViewType.LoadsReport:
                case ViewType.PresureLossReport:
                case ViewType.ColumnSchedule:
                case ViewType.PanelSchedule:
                case ViewType.Walkthrough:
                case ViewType.Rendering:
                case ViewType.Internal:
                    break;
                case ViewType.AreaPlan:
                    ViewPlan? floorplan = activeView as ViewPlan;
                    _ = floorplan!.Parameters;
                    break;
                default:
                    _ = activeView.Parameters;
                    break;
            }
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    private static void TransferAuditFile(FileInfo file, string newnamePath)
    {
        string txtFilePath = Path.ChangeExtension(file.FullName, ".txt");
        FileInfo txtFile = new(txtFilePath);
        if (txtFile.Exists)
        {
            // Example: D:\Out\Doors\D1.rfa maps to D:\Out\Doors\D1.txt; an existing target is
            // overwritten.
            string targetTxtFilePath = Path.ChangeExtension(newnamePath, ".txt");
            txtFile.CopyTo(targetTxtFilePath, true);
        }
    }

    private static View GetActiveView(Document document, UIDocument uiDoc)
    {
        View activeView = document.ActiveView;
        UIView? uiView = null;
        IList<UIView> uiViews = uiDoc.GetOpenUIViews();
        // The active view is returned even when no open UI view matches it; in that case no zoom
        // or save happens.
        foreach (UIView view in uiViews)
        {
            if (view.ViewId.Equals(activeView.Id))
            {
                uiView = view;
                uiView.ZoomToFit();
                document.Save();
                break;
            }
        }

        return activeView;
    }

    private string GetRelativePath(FileInfo file)
    {
        if (!SourcePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
        {
            // Because the separator is appended to the property itself, later calls see it already
            // present and skip this step.
            SourcePath += Path.DirectorySeparatorChar;
        }

        // The file must lie under SourcePath. Otherwise the slice is not a relative path, and a
        // name shorter than SourcePath makes Substring throw, which Execute turns into false.
        return file.FullName.Substring(SourcePath.Length);
    }

    private void EnsureDirectoryExists(string newnamePath)
    {
        string directoryName = Path.GetDirectoryName(newnamePath);
        if (!Directory.Exists(directoryName))
        {
            Directory.CreateDirectory(directoryName);
        }
    }

    private static void SetPreviewViewId(
        Document document,
        SaveAsOptions saveOpts,
        DocumentPreviewSettings settings)
    {
        using Transaction tx = new(document, "example");
        // Changing the preview settings alters the document, so it needs its own transaction,
        // committed before SaveAs.
        tx.Start();
        {
            // If a target view id was not specified then determine a default from the document
            settings.PreviewViewId = saveOpts.PreviewViewId;
            // Fallback order is the active view, then the first non-template 3D view, then the
            // first non-template floor plan; if none is valid for preview, the id stays invalid.
            if (settings.PreviewViewId == ElementId.InvalidElementId)
            {
                if (settings.IsViewIdValidForPreview(document.ActiveView.Id))
                {
                    // Default to current view
                    settings.PreviewViewId = document.ActiveView.Id;
                }
                else
                {
                    // Default to first valid 3D view
                    Element? firstPlan = new FilteredElementCollector(document)
                        .OfClass(typeof(View))
                        .Cast<View>()
                        .FirstOrDefault(v => !v.IsTemplate && v.ViewType == ViewType.ThreeD);

                    if (firstPlan != null && settings.IsViewIdValidForPreview(firstPlan.Id))
                    {
                        settings.PreviewViewId = firstPlan.Id;
                    }
                    else
                    {
                        // Otherwise try the first valid floor plan
                        firstPlan = new FilteredElementCollector(document)
                            .OfClass(typeof(View))
                            .Cast<View>()
                            .FirstOrDefault(v => !v.IsTemplate && v.ViewType == ViewType.FloorPlan);

                        if (firstPlan != null && settings.IsViewIdValidForPreview(firstPlan.Id))
                        {
                            settings.PreviewViewId = firstPlan.Id;
                        }
                    }
                }
            }
        }
        _ = tx.Commit();
    }

    public override bool Configure()
    {
        // Always returns false, since there is nothing to configure.
        _ = XtraMessageBox.Show("Update families - no configuration needed");
        return false;
    }
}
