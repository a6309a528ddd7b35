/*
 * Static helpers for a Revit add-in: they list family, project and template files in a folder,
 * keeping numbered backup copies apart, move family backups to the recycle bin, and prepare a
 * family document's preview view. File listing and cleanup share the regex constants below, which
 * treat a name with a four-digit segment before the extension as a backup. UpdatePreviewView
 * changes the document, so CleanupView and ZoomToFit run it inside transactions after finding the
 * open UI view that shows the active view. CleanupView also saves the document at the end. All
 * callers share one static log and one settable collection.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using log4net;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace CalviRix {

    public static class Utils {

        /// <summary>
        /// Backing store for logCollection, shared by every caller of this static class.
        /// </summary>
        private static ICollection logCollectionValue;

        public static ICollection logCollection {
            get { return logCollectionValue; }
            set { logCollectionValue = value; }
        }
        /// <summary>
        /// Each plain pattern matches a name that ends in the extension written all lower or all
        /// upper case, for example "Door.rfa" or "Door.RFA", when used without IgnoreCase.
        /// </summary>
        public const string STR_RFA_PATTERN = @"(.*?)\.(rfa|RFA)$";
        public const string STR_RVT_PATTERN = @"(.*?)\.(rvt|RVT)$";
        public const string STR_RTE_PATTERN = @"(.*?)\.(rte|RTE)$";
        /// <summary>
        /// Backup patterns need a dot, exactly four digits and another dot before the extension, so
        /// "Door.0003.rfa" matches and "Door.rfa" does not; they have no end anchor.
        /// </summary>
        public const string STR_RFA_BACKUP_PATTERN = @"(.*?)\.\d\d\d\d\.(rfa|RFA)";
        public const string STR_RVT_BACKUP_PATTERN = @"(.*?)\.\d\d\d\d\.(rvt|RVT)";
        public const string STR_RTE_BACKUP_PATTERN = @"(.*?)\.\d\d\d\d\.(rte|RTE)";
        public const string STR_ANY_BACKUP_PATTERN = @"(.*?)\.\d\d\d\d\.(.*)";

        /// <summary>
        /// logging
        /// </summary>
        static private readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Wraps an unmanaged bitmap handle in a WPF BitmapSource, with no palette and the full
        /// image area.
        /// </summary>
        public static BitmapSource GetImage(IntPtr bm) {
            return Imaging.CreateBitmapSourceFromHBitmap(bm, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        /// <summary>
        /// Checks only the family backup pattern, so "Site.0001.rvt" still returns true.
        /// </summary>
        public static bool IsNotBackupFile(FileInfo fileInfo) {
            return !(Regex.Match(fileInfo.Name, STR_RFA_BACKUP_PATTERN, RegexOptions.IgnoreCase).Success);
        }


        /// <summary>
        /// find families that match the Revit backup regex pattern
        /// </summary>
        /// <param name="di"></param>
        /// <param name="searchOption"></param>
        /// <returns></returns>
        public static List<FileInfo> GetFamilyBackupFiles(DirectoryInfo di, System.IO.SearchOption searchOption) {
            // Lists *.rfa files and keeps those whose names carry the four-digit backup segment,
            // compared ignoring case.
            return di.GetFiles("*.rfa", searchOption).Where(a => Regex.Match(a.Name, STR_RFA_BACKUP_PATTERN, RegexOptions.IgnoreCase).Success).ToList();
        }
        /// <summary>
        /// find families that match the non backup revit families
        /// </summary>
        /// <param name="di"></param>
        /// <param name="searchOption"></param>
        /// <returns></returns>
        public static List<FileInfo> GetFamilyFiles(DirectoryInfo di, System.IO.SearchOption searchOption) {
            // The returned list excludes backups, so "Door.rfa" is kept and "Door.0002.rfa" is
            // dropped.
            var ret = di.GetFiles("*.rfa", searchOption).Where(a => !Regex.Match(a.Name, STR_RFA_BACKUP_PATTERN, RegexOptions.IgnoreCase).Success).ToList();
            var backups = di.GetFiles("*.rfa", searchOption).Where(a => Regex.Match(a.Name, STR_RFA_BACKUP_PATTERN, RegexOptions.IgnoreCase).Success).ToList();
            var all = di.GetFiles("*.rfa", searchOption).ToList();
            return ret;
        }
        /// <summary>
        /// find projects that match the revit project regex pattern
        /// </summary>
        /// <param name="di"></param>
        /// <param name="searchOption"></param>
        /// <returns></returns>
        public static List<FileInfo> GetRevitFiles(DirectoryInfo di, System.IO.SearchOption searchOption) {
            // Same filtering as GetFamilyFiles, applied to *.rvt projects with the rvt backup
            // pattern.
            var ret = di.GetFiles("*.rvt", searchOption).Where(a => !Regex.Match(a.Name, STR_RVT_BACKUP_PATTERN, RegexOptions.IgnoreCase).Success).ToList();
            var backups = di.GetFiles("*.rvt", searchOption).Where(a => Regex.Match(a.Name, STR_RVT_BACKUP_PATTERN, RegexOptions.IgnoreCase).Success).ToList();
            var all = di.GetFiles("*.rvt", searchOption).ToList();
            return ret;
        }

        /// <summary>
        /// find template files that match the regex pattern
        /// </summary>
        /// <param name="di"></param>
        /// <param name="searchOption"></param>
        /// <returns></returns>
        public static List<FileInfo> GetTemplateFiles(DirectoryInfo di, System.IO.SearchOption searchOption) {
            // Same filtering as GetFamilyFiles, applied to *.rte templates with the rte backup
            // pattern.
            var ret = di.GetFiles("*.rte", searchOption).Where(a => !Regex.Match(a.Name, STR_RTE_BACKUP_PATTERN, RegexOptions.IgnoreCase).Success).ToList();
            var backups = di.GetFiles("*.rte", searchOption).Where(a => Regex.Match(a.Name, STR_RTE_BACKUP_PATTERN, RegexOptions.IgnoreCase).Success).ToList();
            var all = di.GetFiles("*.rte", searchOption).ToList();
            return ret;
        }

        /// <summary>
        /// Changes the document, so it must run inside an open transaction; does nothing when no
        /// view has the exact name "Family Document Preview".
        /// </summary>
        public static void UpdatePreviewView(Document famDocument) {

            log.Info($"UpdatePreviewView {famDocument.PathName}");

            var fec = new FilteredElementCollector(famDocument);
            var elements = fec.OfClass(typeof(View)).ToElements();
            var familyDocPreviewView = elements.Where(v => v.Name == "Family Document Preview").Cast<View>().FirstOrDefault();
            if (familyDocPreviewView is View) {
                var toBeHidden = new FilteredElementCollector(famDocument, familyDocPreviewView.Id).OfCategory(BuiltInCategory.OST_Levels).ToElementIds();
                // HideElements is called only when the collector found levels in that view.
                if (toBeHidden.Count > 0) {
                    familyDocPreviewView.HideElements(toBeHidden);
                }
                // Collects instances in the preview view whose family name starts with "Reference
                // Graphics", so they can be hidden with the levels.
                var referenceGraphics = new FilteredElementCollector(famDocument,
                    familyDocPreviewView.Id).OfClass(typeof(FamilyInstance)).ToList().Cast<FamilyInstance>()
                        .Where(fe => fe.Symbol.FamilyName.StartsWith("Reference Graphics"))
                        .Select(fe => fe.Id).ToList();
                if (referenceGraphics.Count > 0) {
                    familyDocPreviewView.HideElements(referenceGraphics);
                }
                familyDocPreviewView.AreAnnotationCategoriesHidden = true;
                familyDocPreviewView.get_Parameter(BuiltInParameter.VIS_GRAPHICS_ANALYTICAL_MODEL).Set(4);
                // The view becomes the preview view only if Revit accepts it; otherwise the
                // earlier visibility changes stay but the preview setting is left alone.
                if (famDocument.GetDocumentPreviewSettings().IsViewIdValidForPreview(familyDocPreviewView.Id)) {
                    famDocument.GetDocumentPreviewSettings().PreviewViewId = familyDocPreviewView.Id;
                    famDocument.GetDocumentPreviewSettings().ForceViewUpdate(true);
                }
            }
        }


        /// <summary>
        /// Retrieve the element from the current document of the specified type
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="doc"></param>
        /// <returns>list of the element type specified</returns>
        public static List<T> GetElements<T>(this Document doc) {
            // T must be a class that OfClass accepts; each collected element is then cast to T.
            FilteredElementCollector fec = new FilteredElementCollector(doc);
            List<T> docElements = fec.OfClass(typeof(T)).AsEnumerable<Element>().Cast<T>().ToList (); ;
            return docElements;
        }


        /// <summary>
        /// Only family backups are removed; project and template backups are left in place.
        /// </summary>
        public static void CleanupBackupFiles(DirectoryInfo directoryInfo, System.IO.SearchOption searchOption) {

            log.Info($"CleanupBackupFiles for {directoryInfo.FullName} {searchOption}");

            foreach (var file in GetFamilyBackupFiles(directoryInfo, searchOption)) {
                // Files go to the recycle bin with only error dialogs shown, and a user cancel
                // raises an exception instead of being ignored.
                FileSystem.DeleteFile(file.FullName, UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin, UICancelOption.ThrowException);
            }

        }

        /// <summary>
        /// Applies the preview settings, zooms the matching open view to fit, applies them again
        /// after regeneration, and saves.
        /// </summary>
        public static void CleanupView(UIDocument uIDocument, bool compact = true) {
            
            var dc = uIDocument.Document;
            SaveAsOptions saveAsOptions = new SaveAsOptions();
            saveAsOptions.Compact = compact;
            saveAsOptions.OverwriteExistingFile = true;
            dc.GetDocumentPreviewSettings().ForceViewUpdate(true);
            saveAsOptions.MaximumBackups = 1;
            // First pass applies the preview settings before any view is zoomed.
            using (Transaction transaction = new Transaction(dc, "Add preview")) {
                transaction.Start();
                var doc = dc;
                Utils.UpdatePreviewView(doc);
                transaction.Commit();
            }
            
            var activeView = dc.ActiveView;
            var uiViews = uIDocument.GetOpenUIViews();
            // Only the UI view showing the active view is zoomed; if none matches, nothing after
            // the first transaction runs, including the save.
            foreach(UIView uiView in uiViews) {
                if (uiView.ViewId.Equals (activeView.Id)) {
                    uiView.ZoomToFit();
                    using (Transaction t = new Transaction(dc, "Update preview")) {
                        t.Start();
                        // Regenerates first so the second preview update sees the zoomed state.
                        dc.Regenerate();
                        UpdatePreviewView(dc);
                        t.Commit();
                    }

                    // Saves in place after the transaction commits; Save is used, not SaveAs.
                    dc.Save();

                    break;
                }
            }
        }

        /// <summary>
        /// Like CleanupView's second pass but without saving: zooms the active view's UI view and
        /// reapplies the preview settings in one transaction.
        /// </summary>
        public static void ZoomToFit(UIDocument uidoc) {
            var dc = uidoc.Document;
         
            var activeView = dc.ActiveView;
            var uiViews = uidoc.GetOpenUIViews();
            foreach (var uiView in uiViews) {
                if (uiView.ViewId.Equals(activeView.Id)) {
                    // The transaction name is given to Start instead of the constructor.
                    using (Transaction t = new Transaction (dc)) { 
                        t.Start("ZoomToFit");
                        uiView.ZoomToFit();
                        dc.Regenerate();
                        UpdatePreviewView(dc);
                        t.Commit();
                    }
                    break;
                }
            }
        }

    }
}
