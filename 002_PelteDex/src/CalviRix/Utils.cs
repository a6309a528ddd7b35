/*
 * Helpers for a Revit add-in that find Revit files and their numbered backups on disk, recycle
 * those backups, and tidy a family's preview view before saving. Backups are told apart by file
 * name alone, through the regex constants. UpdatePreviewView edits the document, so it has to run
 * inside an open Transaction; CleanupView and ZoomToFit open that transaction around it.
 * CleanupView also saves the document, but only when its active view is open in a UI window.
 */
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using log4net;

using SearchOption = System.IO.SearchOption;

namespace CalviRix
{
    public static class Utils
    {
        /// <summary>
        /// The debugger never shows this field; it is read and written only through the
        /// logCollection property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static ICollection _logCollection;

        /// <summary>
        /// Anchored with $, so the name must end in the extension; the class lists both letter
        /// cases, so "Door.rfa" and "Door.RFA" match but "Door.Rfa" does not.
        /// </summary>
        public const string STR_RFA_PATTERN = @"(.*?)\.(rfa|RFA)$";

        public const string STR_RVT_PATTERN = @"(.*?)\.(rvt|RVT)$";
        public const string STR_RTE_PATTERN = @"(.*?)\.(rte|RTE)$";
        /// <summary>
        /// Backup patterns need a dot, exactly four digits and another dot; "Door.0001.rfa"
        /// matches, while "Door.rfa" and "Door.12345.rfa" do not.
        /// </summary>
        public const string STR_RFA_BACKUP_PATTERN = @"(.*?)\.\d\d\d\d\.(rfa|RFA)";
        public const string STR_RVT_BACKUP_PATTERN = @"(.*?)\.\d\d\d\d\.(rvt|RVT)";
        public const string STR_RTE_BACKUP_PATTERN = @"(.*?)\.\d\d\d\d\.(rte|RTE)";
        /// <summary>
        /// Unanchored, so ".1234." anywhere in a name is enough: "Wall.0003.rvt" and "A.1234.txt"
        /// both count as backups.
        /// </summary>
        public const string STR_ANY_BACKUP_PATTERN = @"(.*?)\.\d\d\d\d\.(.*)";
        private static readonly ILog L = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static System.Collections.ICollection logCollection { get => _logCollection; set => _logCollection = value; }

        /// <summary>
        /// Copies the GDI bitmap behind the handle into a WPF BitmapSource, using no palette (a
        /// zero handle), the whole image (an empty rect) and default size options.
        /// </summary>
        public static BitmapSource GetImage(System.IntPtr bm)
        {
            return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                bm,
                new System.IntPtr(0),
                System.Windows.Int32Rect.Empty,
                System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions()
            );
        }

        /// <summary>
        /// Returns true when the name has no ".dddd." segment, so "Door.rfa" passes and
        /// "Door.0002.rfa" is rejected.
        /// </summary>
        public static bool IsNotBackupFile(FileInfo fileInfo)
        {
            return Regex.Match(fileInfo.Name, STR_ANY_BACKUP_PATTERN, RegexOptions.IgnoreCase).Success == false;
        }

        /// <summary>
        /// Returns every file under di, of any extension, whose name matches the generic backup
        /// pattern; searchOption controls whether subfolders are searched.
        /// </summary>
        public static List<FileInfo> GetFamilyBackupFiles(DirectoryInfo di, SearchOption searchOption)
        {
            return di.GetFiles("*.*", searchOption)
                        .Where(a => System.Text.RegularExpressions.Regex.Match(a.Name, Utils.STR_ANY_BACKUP_PATTERN, System.Text.RegularExpressions.RegexOptions.IgnoreCase).Success)
                        .ToList();
        }

        /// <summary>
        /// Returns the files that are not backups under the generic pattern, whatever their
        /// extension.
        /// </summary>
        public static List<FileInfo> GetFamilyFiles(DirectoryInfo di, SearchOption searchOption)
        {
            var fileList = di.GetFiles("*.*", searchOption).Where(a => System.Text.RegularExpressions.Regex.Match(a.Name, Utils.STR_ANY_BACKUP_PATTERN, System.Text.RegularExpressions.RegexOptions.IgnoreCase).Success == false).ToList();
            var excludedFiles = di.GetFiles("*.*", searchOption).Where(a => System.Text.RegularExpressions.Regex.Match(a.Name, Utils.STR_ANY_BACKUP_PATTERN, System.Text.RegularExpressions.RegexOptions.IgnoreCase).Success).ToList();
            di.GetFiles("*.*", searchOption).ToList();
            return fileList;
        }

        /// <summary>
        /// "*.rv*" picks up .rvt files and other extensions starting with "rv"; only names matching
        /// the .rvt backup pattern are removed.
        /// </summary>
        public static List<FileInfo> GetRevitFiles(DirectoryInfo di, SearchOption searchOption)
        {
            var fileList = di.GetFiles("*.rv*", searchOption).Where(a => Regex.Match(a.Name, Utils.STR_RVT_BACKUP_PATTERN, RegexOptions.IgnoreCase).Success == false).ToList();
            var excludedFiles = di.GetFiles("*.rv*", searchOption).Where(a => Regex.Match(a.Name, Utils.STR_RVT_BACKUP_PATTERN, RegexOptions.IgnoreCase).Success).ToList();
            di.GetFiles("*.rv*", searchOption).ToList();
            return fileList;
        }

        /// <summary>
        /// Returns .rte files whose names do not match the .rte backup pattern.
        /// </summary>
        public static List<FileInfo> GetTemplateFiles(DirectoryInfo di, SearchOption searchOption)
        {
            var fileList = di.GetFiles("*.rte", searchOption).Where(a => System.Text.RegularExpressions.Regex.Match(a.Name, Utils.STR_RTE_BACKUP_PATTERN, System.Text.RegularExpressions.RegexOptions.IgnoreCase).Success == false).ToList();
            var excludedFiles = di.GetFiles("*.ru*", searchOption).Where(a => System.Text.RegularExpressions.Regex.Match(a.Name, Utils.STR_RVT_BACKUP_PATTERN, System.Text.RegularExpressions.RegexOptions.IgnoreCase).Success).ToList();
            di.GetFiles("*.ru*", searchOption).ToList();
            return fileList;
        }

        /// <summary>
        /// Does nothing when the family has no view named exactly "Family Preview". Otherwise it
        /// hides clutter in that view, sets its graphics style and makes it the document preview.
        /// It changes the model, so the caller must have started a transaction.
        /// </summary>
        public static void UpdatePreviewView(Document famDocument)
        {
            L.Info($"UpdatePreviewView(): family: {famDocument.PathName}");
            var previewView = new FilteredElementCollector(famDocument)
                                    .OfClass(typeof(View))
                                    .ToElements()
                                    .Where(e => e.Name == "Family Preview")
                                    .Cast<View>()
                                    .FirstOrDefault();
            if (previewView != null)
            {
                var hiddenInstanceIds = new List<ElementId>();
                // The collector is scoped to the preview view, so only sketch lines visible in
                // that view are collected and hidden.
                var filteredElementCollector = new FilteredElementCollector(famDocument, previewView.Id);
                ICollection<ElementId> elementIds = filteredElementCollector.OfCategory(BuiltInCategory.OST_SketchLines).ToElementIds();
                // HideElements is called only when there is something to hide.
                if (elementIds.Count > 0)
                {
                    previewView.HideElements(elementIds);
                }
                List<FamilyInstance> allPreviewFamilyInstances = new FilteredElementCollector(famDocument, previewView.Id)
                                            .OfClass(typeof(FamilyInstance))
                                            .Cast<FamilyInstance>()
                                            .ToList();
                // Instances whose family name starts with the literal prefix "beforebefore" are
                // hidden from the preview; other nested instances stay visible.
                hiddenInstanceIds = allPreviewFamilyInstances.Where(
                                        a => a.Symbol.FamilyName.StartsWith("beforebefore"))
                                        .Select(a => a.Id)
                                        .ToList();
                if (hiddenInstanceIds.Count > 0)
                {
                    previewView.HideElements(hiddenInstanceIds);
                }

                previewView.AreAnnotationCategoriesHidden = true;

                previewView.get_Parameter(BuiltInParameter.MODEL_GRAPHICS_STYLE).Set(4);
                // The view becomes the preview view only if Revit accepts it for previews;
                // otherwise the earlier visibility changes stay but the preview source is not
                // changed.
                if (famDocument.GetDocumentPreviewSettings().IsViewIdValidForPreview(previewView.Id) == true)
                {
                    famDocument.GetDocumentPreviewSettings().PreviewViewId = previewView.Id;
                    famDocument.GetDocumentPreviewSettings().ForceViewUpdate(true);
                }
            }
        }

        /// <summary>
        /// Extension method that collects every element of class T in the document; T must be a
        /// type the collector's OfClass accepts.
        /// </summary>
        public static List<T> GetElements<T>(this Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(T)).AsEnumerable().Cast<T>().ToList();
        }

        /// <summary>
        /// Finds the backups with GetFamilyBackupFiles and sends each one to the Recycle Bin.
        /// </summary>
        public static void CleanupBackupFiles(DirectoryInfo directoryInfo, SearchOption searchOption)
        {
            L.Info($@"CleanupBackupFiles(): Looking for backup files in '{directoryInfo.FullName}' with {searchOption}");
            var backupFileList = GetFamilyBackupFiles(directoryInfo, searchOption);
            foreach (FileInfo fileInfo in backupFileList)
            {
                // UICancelOption.ThrowException means a cancel on an error dialog throws and stops
                // the loop; files already recycled stay in the bin.
                FileSystem.DeleteFile(fileInfo.FullName, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin, UICancelOption.ThrowException);
            }
        }

        /// <summary>
        /// Refreshes the preview, updates the preview view in one transaction, then, if the active
        /// view is open in a window, zooms it to fit, regenerates, updates the preview again and
        /// saves. If no open window shows the active view, nothing is saved.
        /// </summary>
        public static void CleanupView(UIDocument uIDocument, bool compact = true)
        {
            Document document = uIDocument.Document;
            SaveAsOptions saveAsOptions = new()
            {
                Compact = compact,
                OverwriteExistingFile = true
            };
            DocumentPreviewSettings docPreviewSettings = document.GetDocumentPreviewSettings();
            docPreviewSettings.ForceViewUpdate(true);
            saveAsOptions.MaximumBackups = 1;

            // UpdatePreviewView changes the document, so it runs inside this transaction, which is
            // committed before the window search.
            using (Transaction transaction = new(document, "Open Build Number Generator"))
            {
                _ = transaction.Start();
                UpdatePreviewView(document);
                _ = transaction.Commit();
            }

            var view = document.ActiveView;
            UIView uIView = null;
            var openUIViews = uIDocument.GetOpenUIViews();
            // Only the UI window showing the active view is used; after it is handled, break ends
            // the search.
            foreach (var openView in openUIViews)
            {
                if (openView.ViewId.Equals(view.Id))
                {
                    uIView = openView;
                    uIView.ZoomToFit();
                    // Regenerate runs before the second preview update, so the preview is built
                    // from the zoomed, current model.
                    using (Transaction previewTransaction = new(document, "Update Preview"))
                    {
                        _ = previewTransaction.Start();
                        document.Regenerate();
                        UpdatePreviewView(document);
                        _ = previewTransaction.Commit();
                    }
                    // Plain Save writes to the document's current path once the preview
                    // transaction is committed.
                    document.Save();
                    break;
                }
            }
            // Only AreaPlan views and view types not listed in the switch have their Parameters
            // read; the result is discarded, and every other listed type leaves the view alone.
            switch (view.ViewType)
            {
                case ViewType.AreaPlan:
                    {
                        ViewPlan viewPlan = view as ViewPlan;
                        _ = viewPlan.Parameters;
                    }
                    break;
                case ViewType.Undefined:
                    break;
                case ViewType.FloorPlan:
                    break;
                case ViewType.EngineeringPlan:
                    break;
                case ViewType.CeilingPlan:
                    break;
                case ViewType.Elevation:
                    break;
                case ViewType.Section:
                    break;
                case ViewType.Detail:
                    break;
                case ViewType.ThreeD:
                    break;
                case ViewType.Schedule:
                    break;
                case ViewType.DraftingView:
                    break;
                case ViewType.DrawingSheet:
                    break;
                case ViewType.Legend:
                    break;
                case ViewType.Report:
                    break;
                case ViewType.ProjectBrowser:
                    break;
                case ViewType.SystemBrowser:
                    break;
                case ViewType.CostReport:
                    break;
                case ViewType.LoadsReport:
                    break;
                case ViewType.PresureLossReport:
                    break;
                case ViewType.PanelSchedule:
                    break;
                case ViewType.ColumnSchedule:
                    break;
                case ViewType.Walkthrough:
                    break;
                case ViewType.Rendering:
                    break;
                case ViewType.Internal:
                    break;

                default:
                    _ = view.Parameters;
                    break;
            }
        }

        /// <summary>
        /// Like the second half of CleanupView but without saving: if the active view is open in a
        /// window, it zooms to fit, then regenerates and updates the preview view in one
        /// transaction.
        /// </summary>
        public static void ZoomToFit(UIDocument uidoc)
        {
            Document doc = uidoc.Document;
            View activeView = doc.ActiveView;

            UIView uIView = null;
            var openUIViews = uidoc.GetOpenUIViews();
            foreach (var openView in openUIViews)
            {
                if (openView.ViewId.Equals(activeView.Id))
                {
                    // The using declaration disposes the transaction when the if block ends,
                    // including the exit through break, after the commit.
                    using var tx = new Transaction(doc);
                    tx.Start(@"ZoomToFit");
                    uIView = openView;
                    uIView.ZoomToFit();
                    doc.Regenerate();
                    UpdatePreviewView(doc);
                    tx.Commit();
                    break;
                }
            }
        }
    }
}
