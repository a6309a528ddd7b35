/*
 * Runs in Revit from an external command and updates many family files under a chosen folder. For
 * each file it loads a source family, puts it in place of a matching nested family, and
 * re-associates nested family parameters with the host family's parameters. All settings sit in a
 * FamilyUpdaterConfiguration held in _config. InitializeForm pushes _config into the editors and
 * the tree, while the run and save handlers copy the editors back into it; it can also be saved to
 * and loaded from XML. A run goes from RunButton_Click to RunUpdates, which opens each file, calls
 * EditFamilyParameters and then AssociateTargetParameter for each configured row, and closes the
 * file. A Locker shared with the wait form carries the cancel flag checked between files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

using CalviRix.Class;
using CalviRix.Class.Interface;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;

using PelteDex.Properties;

using DevExpress.Utils;
using DevExpress.XtraBars.FluentDesignSystem;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList;

using log4net;
using System.IO;
using log4net.Config;

using DevExpress.XtraTreeList.Nodes;

namespace CalviRix.Forms
{
    public class frmFamilyUpdate : XtraForm
    {
        /// <summary>
        /// Active UI document captured at construction; RunUpdates loads the source family into its
        /// Document inside a transaction that is later rolled back.
        /// </summary>
        UIDocument _uiApp;
        Autodesk.Revit.ApplicationServices.Application _app;

        /// <summary>
        /// Current settings; replaced wholesale by InitializeForm, and its scalar fields are
        /// overwritten from the editors before each run or save, so the editors are the real source
        /// of those values.
        /// </summary>
        public FamilyUpdaterConfiguration _config = new FamilyUpdaterConfiguration();
        ILog _log;
        /// <summary>
        /// Cancel flag object shared with the wait form through SendCommand and polled once per
        /// file in RunUpdates.
        /// </summary>
        Locker _lock = new Locker();

        private IContainer components;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroupRoot;
        /// <summary>
        /// Root folder to scan; must hold a value before Run or Save, because its EditValue is
        /// converted with ToString without a null check.
        /// </summary>
        public ButtonEdit Path;
        private LayoutControlItem layoutItemPath;
        private SimpleButton btnRun;
        private SimpleButton btnCancel;
        private LayoutControlItem layoutItemRun;
        private LayoutControlItem layoutItemCancel;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
        /// <summary>
        /// Path of the source family file loaded into the active document and into each processed
        /// family.
        /// </summary>
        public ButtonEdit SourceFamily;
        private LayoutControlItem layoutItemSourceFamily;
        private LayoutControlItem layoutItemCleanup;
        public CheckEdit CleanupBackupFiles;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private FolderBrowserDialog folderBrowserDialog1;
        /// <summary>
        /// One or more target family names separated by ',' or ';'; only editable while
        /// SpecifyFamilyNameEnabled is checked.
        /// </summary>
        public TextEdit TargetFamilyName;
        public CheckEdit SpecifyFamilyNameEnabled;
        private LayoutControlGroup layoutGroupTarget;
        private LayoutControlItem layoutItemSpecifyName;
        private LayoutControlItem layoutItemTargetName;
        private FluentDesignFormContainer fluentDesignFormContainer1;
        private SimpleButton btnSaveXml;
        private SimpleButton btnOpenXml;
        private GridControl gridControl1;
        private GridView gridView1;
        private LayoutControlGroup layoutGroupSource;
        private LayoutControlGroup layoutGroupParameters;
        private LayoutControlItem layoutItemGrid;
        private LayoutControlItem layoutItemOpenXml;
        private LayoutControlItem layoutItemSaveXml;
        private XtraOpenFileDialog openFileDialogXml;
        private XtraSaveFileDialog saveFileDialogXml;
        /// <summary>
        /// Wait form of type UpdateFileProgress shown during RunUpdates; it receives _lock so the
        /// loop can see cancellation.
        /// </summary>
        private SplashScreenManager timerWaitFormLayout;
        private TreeList treeList1;
        private LayoutControlItem layoutItemTree;
        private ImageCollection imageCollection1;

        /// <summary>
        /// Keeps both the UI document (for the active Document) and the Application (for opening
        /// family files from disk), and creates a log4net logger named after this form type.
        /// </summary>
        public frmFamilyUpdate(ExternalCommandData commandData)
        {
            InitializeComponent();

            _uiApp = commandData.Application.ActiveUIDocument;
            _app = commandData.Application.Application;

            _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// Only the ellipsis button opens the folder browser; any other button kind is ignored, and
        /// a cancelled dialog leaves the editor unchanged.
        /// </summary>
        private void Path_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            ButtonEdit btnEditor = (ButtonEdit)sender;
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    btnEditor.EditValue = folderBrowserDialog1.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Same pattern as Path_ButtonClick, but with openFileDialog1 for picking a single family
        /// file.
        /// </summary>
        private void SourceFamily_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            ButtonEdit btnEditor = (ButtonEdit)sender;
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    btnEditor.EditValue = openFileDialog1.FileName;
                }
            }
        }

        /// <summary>
        /// Read an Xml File and convert to FamilyUpdaterConfiguration
        /// </summary>
        /// <param name="filepath">Filepath to input file on disk.</param>
        /// <returns>FamilyUpdaterConfiguration</returns>
        private FamilyUpdaterConfiguration OpenConfigFile(string filepath)
        {
            // Any failure, including the explicit FileNotFoundException, is shown in a message box
            // and turns into a fresh default configuration, so a bad file resets the form instead
            // of throwing.
            try
            {
                if (!System.IO.File.Exists(filepath))
                    throw new FileNotFoundException("File not found.", filepath);

                var config = new FamilyUpdaterConfiguration();
                var ser = new XmlSerializer(typeof(FamilyUpdaterConfiguration));
                using (var reader = new StreamReader(filepath))
                {
                    config = (FamilyUpdaterConfiguration)ser.Deserialize(reader);
                }

                return config;
            }
            catch (Exception e)
            {
                XtraMessageBox.Show(e.Message);
            }

            return new FamilyUpdaterConfiguration();
        }

        /// <summary>
        /// Only shows the dialog; the actual load happens in LoadXmlFileConfiguration, wired to the
        /// dialog's FileOk event.
        /// </summary>
        private void OpenXmlFileMenu(object sender, EventArgs e)
        {
            var result = openFileDialogXml.ShowDialog();
        }

        /// <summary>
        /// Only shows the dialog; writing happens in SaveXmlFileConfiguration through the FileOk
        /// event.
        /// </summary>
        private void SaveXmlFileMenu(object sender, EventArgs e)
        {
            var result = saveFileDialogXml.ShowDialog();
        }

        /// <summary>
        /// Binds both the grid and the tree to the same AssociateParameters list, so edits in
        /// either view change one shared list, which RunUpdates later reads through _config.
        /// </summary>
        private void InitializeForm(FamilyUpdaterConfiguration config)
        {
            Path.EditValue = config.FamilyPath;
            SourceFamily.EditValue = config.SourceFile;
            SpecifyFamilyNameEnabled.Checked = config.SpecifyName;
            TargetFamilyName.EditValue = config.TargetFamily;
            gridControl1.DataSource = config.AssociateParameters;
            treeList1.DataSource = config.AssociateParameters;
            CleanupBackupFiles.Checked = config.CleanupFiles;
            gridView1.RefreshData();
            treeList1.RefreshDataSource();
            // Hiding the key and parent columns needs them to exist after binding; the designer
            // turns on PopulateServiceColumns for this tree.
            treeList1.Columns[treeList1.KeyFieldName].Visible = false;
            treeList1.Columns[treeList1.ParentFieldName].Visible = false;
            // Assigns folder or leaf icons once the nodes exist; this must follow
            // RefreshDataSource.
            RecurseTreeList(treeList1.Nodes);
            // Stored last, so _config points to the list just bound to the views.
            _config = config;
        }

        /// <summary>
        /// Runs on FileOk, so FileName is already the confirmed path; a failed read still calls
        /// InitializeForm with a default configuration.
        /// </summary>
        private void LoadXmlFileConfiguration(object sender, CancelEventArgs e)
        {
            var config = OpenConfigFile(openFileDialogXml.FileName);
            InitializeForm(config);
        }

        /// <summary>
        /// AssociateParameters is not copied here because the views are bound directly to _config's
        /// list.
        /// </summary>
        private void SaveXmlFileConfiguration(object sender, CancelEventArgs e)
        {
            _config.FamilyPath = Path.EditValue.ToString();
            _config.SourceFile = SourceFamily.EditValue.ToString();
            _config.SpecifyName = SpecifyFamilyNameEnabled.Checked;
            _config.TargetFamily = TargetFamilyName.EditValue.ToString();
            _config.CleanupFiles = CleanupBackupFiles.Checked;

            SerializeFamilyUpdaterConfiguration(saveFileDialogXml.FileName, _config);
        }

        /// <summary>
        /// Serialize FamilyUpdateConfiguration to filepath
        /// </summary>
        /// <param name="filepath">An output filepath where serialized XML file will be written.</param>
        /// <param name="config">FamilyUpdateConfiguration object.</param>
        private void SerializeFamilyUpdaterConfiguration(string filepath, FamilyUpdaterConfiguration config)
        {
            // The existing file is deleted first; FileMode.Create would also truncate it, so the
            // output always holds only the new document.
            var ser = new XmlSerializer(typeof(FamilyUpdaterConfiguration));
            if (System.IO.File.Exists(filepath))
                System.IO.File.Delete(filepath);

            using (var fs = new FileStream(filepath, FileMode.Create))
            {
                // UTF8Encoding with no arguments writes no byte order mark; the writer is closed
                // inside the using block, before the FileStream is disposed.
                TextWriter sw = new StreamWriter(fs, new UTF8Encoding());
                ser.Serialize(sw, config);
                sw.Close();
                sw.Dispose();
            }
        }

        /// <summary>
        /// Applies the form font, then binds the default configuration so the tree has columns and
        /// icons before the user loads any XML.
        /// </summary>
        private void frmFamilyUpdate_Load(object sender, EventArgs e)
        {
            FontApplier.ApplyFont(this, ResourceStrings.GetString(271246743));

            InitializeForm(_config);
        }

        /// <summary>
        /// Keeps the name box usable only when name matching is turned on; the designer starts it
        /// disabled.
        /// </summary>
        private void SpecifyFamilyNameEnabled_CheckedChanged(object sender, EventArgs e)
        {
            TargetFamilyName.Enabled = SpecifyFamilyNameEnabled.Checked;
        }

        /// <summary>
        /// Any node change, such as a drag-drop or a new row, can change which nodes have children,
        /// so all icons are recomputed.
        /// </summary>
        private void treeList1_NodeChanged(object sender, NodeChangedEventArgs e)
        {
            RecurseTreeList(treeList1.Nodes);
        }

        private void RunButton_Click(object sender, EventArgs e)
        {
            // Pushes a value still being edited in the grid into the bound list before the run
            // reads it.
            gridView1.CloseEditor();
            _config.FamilyPath = Path.EditValue.ToString();
            _config.SourceFile = SourceFamily.EditValue.ToString();
            _config.SpecifyName = SpecifyFamilyNameEnabled.Checked;
            _config.TargetFamily = TargetFamilyName.EditValue.ToString();
            _config.CleanupFiles = CleanupBackupFiles.Checked;

            // The two resource-string log entries bracket RunUpdates, which runs synchronously on
            // the UI thread.
            _log.Info(ResourceStrings.GetString(271315361));
            RunUpdates(_uiApp, _app, this);
            _log.Info(ResourceStrings.GetString(271315418));
        }

        /// <summary>
        /// The form is passed in and read through its public editors and _config. Per-file changes
        /// are committed in each family's own transactions and saved when the file closes. The
        /// outer transaction on the active document is rolled back at the end, which undoes the
        /// LoadFamily of the source there.
        /// </summary>
        private void RunUpdates(UIDocument uiApp, Autodesk.Revit.ApplicationServices.Application app, frmFamilyUpdate form)
        {

            var rootPath = new DirectoryInfo(form.Path.EditValue.ToString());
            var searchOption = SearchOption.AllDirectories;
            // Every family file in all subfolders of the root is collected up front, so Count is
            // fixed for progress and log messages.
            var sourceFiles = rootPath.GetFamilyFiles(searchOption);
            var sourceFamily = form.SourceFamily.EditValue.ToString();

            DumpFamilyConfigToLog(form, sourceFiles);

            var stopwatch = new Stopwatch();
            stopwatch.Start();

            using (Transaction trans = new Transaction(uiApp.Document, "OpenSpecifiedFamily"))
            {
                trans.Start();
                // The loaded Family is used only for its Name and a null check, which decide
                // whether the per-file edit step runs.
                uiApp.Document.LoadFamily(sourceFamily, new OverwriteLoadOptions(), out Family srcFamily);

                // cnt counts files attempted, for progress; ctr counts files that reached the end
                // of the loop body. Example: 10 files, 2 read-only, 1 skipped by the filter gives
                // cnt 10 and ctr 7.
                var cnt = 0;
                int ctr = 0;

                // Reset before the wait form gets the lock, so a cancel from an earlier run cannot
                // stop this one.
                _lock.IsCanceled = false;
                timerWaitFormLayout.ShowWaitForm();
                timerWaitFormLayout.SendCommand(UpdateFileProgress.WaitFormCommand.SendObject, _lock);

                // Load source file
                foreach (var file in sourceFiles)
                {
                    if (_lock.IsCanceled)
                    {
                        _log.Info(string.Format("Cancelled operation, processed {0} files of {1}.", cnt, sourceFiles.Count));
                        break;
                    }

                    cnt++;
                    try
                    {
                        timerWaitFormLayout.SetWaitFormDescription(string.Format("Processing familiy {0} of {1}.  {2}", cnt, sourceFiles.Count, file.FullName));
                        _log.Info("Processing file: " + file.FullName);
                        var doc = app.OpenDocumentFile(file.FullName);
                        // Read-only files are closed without saving and counted in cnt but not in
                        // ctr.
                        if (doc.IsReadOnlyFile)
                        {
                            doc.Close(false);
                            continue;
                        }

                        // When the source file is missing or failed to load, the edit step is
                        // skipped, but parameter association still runs and the file is still
                        // saved.
                        if (System.IO.File.Exists(sourceFamily) && srcFamily != null)
                        {
                            _log.Info("Modifying Family " + file.FullName + " using Source Family: " + srcFamily.Name);

                            var fileXName = form.TargetFamilyName.EditValue.ToString();
                            // Example: "DoorA;DoorB, DoorC" becomes "DoorA", " DoorB", " DoorC".
                            // The parts are not trimmed, and each is tried in order until
                            // EditFamilyParameters returns true.
                            var fileNames = fileXName.Split(new char[] { ',', ';' });
                            bool success = false;

                            foreach (var fileName in fileNames)
                            {
                                success = EditFamilyParameters(
                                    fileName,
                                    form,
                                    uiApp,
                                    doc,
                                    srcFamily,
                                    sourceFamily);

                                if (success)
                                    break;
                            }

                            // EditFamilyParameters returns false only when the file holds neither
                            // a matching target family nor the source family, so such files are
                            // closed unsaved.
                            if (!success)
                            {
                                _log.Info("Skipping Family " + file.FullName + " because it does not match specified filter.");
                                doc.Close(false);
                                continue;
                            }
                        }

                        _log.Info("Saving Family " + doc.PathName);

                        // Each configured row is applied in list order, each through its own
                        // transactions inside the family document.
                        foreach (var v in form._config.AssociateParameters)
                        {
                            AssociateTargetParameter(doc, v);
                        }

                        _log.Info("Closing Family " + file.FullName);
                        // Close with no argument saves the changes, unlike Close(false) above,
                        // which discards them.
                        doc.Close();
                        ctr++;
                    }
                    catch (Exception ex)
                    {
                        // An error on one file is logged and the loop moves on; that file is left
                        // out of ctr.
                        _log.Error("Caught exception processing familiy ", ex);
                    }
                }

                _log.Info(string.Format("Successfully processed {0} of {1}", ctr, sourceFiles.Count));

                // Backup cleanup runs once, after all files are closed, over the same folder tree
                // that was scanned.
                if (form.CleanupBackupFiles.Checked)
                {
                    rootPath.CleanupBackupFiles(searchOption);
                }

                trans.RollBack();
            }
            stopwatch.Stop();

            timerWaitFormLayout.CloseWaitForm();

            // Cleared again so a late cancel request does not carry over to the next run.
            _lock.IsCanceled = false;

            XtraMessageBox.Show(string.Format("Time elapse: {0}", stopwatch.Elapsed));
        }

        /// <summary>
        /// Logs the settings as stored in _config, which RunButton_Click has just refreshed from
        /// the editors, plus one line per association row.
        /// </summary>
        private void DumpFamilyConfigToLog(frmFamilyUpdate form, List<FileInfo> sourceFiles)
        {
            _log.Info(string.Format("Processing {0} files.", sourceFiles.Count));

            _log.Info("Family Template Name " + form._config.TargetFamily);
            _log.Info("Source Family Name " + form._config.SourceFile);
            _log.Info("RootPath " + form._config.FamilyPath);
            _log.Info(string.Format("SpecifyFamilyNameEnabled {0}.", form._config.SpecifyName));
            _log.Info(string.Format("CleanupBackupFiles {0}.", form._config.CleanupFiles));

            foreach (var v in form._config.AssociateParameters)
            {
                _log.Info("Looking for InnerParameter " + v.Parameter + " Family " + v.NestedFamily + " Type " + v.NestedFamilyParameter);
            }
        }
        /// <summary>
        /// Check whether the element parameter is already associated with a family parameter
        /// of the same name in the document (target family).
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="associated"></param>
        /// <param name="famParameter"></param>
        /// <returns></returns>
        private bool RemapExistingAssociatedParameters(Document doc, Autodesk.Revit.DB.Parameter associated, FamilyParameter famParameter)
        {
            // Returns true only when the element parameter is already tied to a family parameter
            // with the same name as the target; an association to a differently named parameter
            // returns false, so the caller re-associates it.
            var existing = doc.FamilyManager.GetAssociatedFamilyParameter(associated);
            if (existing != null)
            {
                if (existing.Definition.Name == famParameter.Definition.Name)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false for group nodes (tree nodes with children) and for some early exits when
        /// disassociating. A leaf node under a parent takes the parent row's NestedFamily, so child
        /// rows inherit the family filter. Instances are chosen by a prefix match on their symbol's
        /// family name.
        /// </summary>
        private bool AssociateTargetParameter(Document doc, AssociateParameter param)
        {
            var nestedFamily = param.NestedFamily;

            // NESTED FAMILY

            var node = treeList1.FindNodeByKeyID(param.ID);
            if (node != null)
            {
                if (node.HasChildren)
                    return false;

                if (node.ParentNode != null)
                {
                    if (treeList1.GetDataRecordByNode(node.ParentNode) is AssociateParameter v && v != null)
                        nestedFamily = v.NestedFamily;
                }
            }

            // PARAMETER

            if (string.IsNullOrEmpty(param.Parameter))
            {
                var collector = new FilteredElementCollector(doc);
                var list = collector.OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList().Where(q => q.Symbol.FamilyName.StartsWith(nestedFamily)).ToList();
                FamilyInstance inst = null;
                foreach (var fam in list)
                {
                    inst = fam;

                    if (inst == null)
                        return false;

                    var fparam = inst.LookupParameter(param.NestedFamilyParameter);
                    if (fparam == null)
                        return false;

                    if (!IsIdentityQualified(inst, param))
                        return false;

                    using (Transaction trans = new Transaction(doc, "AssociateParameters"))
                    {
                        _log.Info("Disassociating nested family parameter " + param.NestedFamily + " " + param.NestedFamilyParameter);
                        trans.Start();
                        doc.FamilyManager.AssociateElementParameterToFamilyParameter(fparam, null);

                        doc.Regenerate();
                        doc.UpdatePreviewView();
                        _log.Info("Successfully modified " + doc.PathName);
                        trans.Commit();
                    }
                }
            }
            else
            {
                // The named family parameter must exist in the host family; otherwise nothing is
                // done and false is returned.
                var targetParam = doc.FamilyManager.get_Parameter(param.Parameter);
                if (targetParam == null)
                    return false;

                var collector = new FilteredElementCollector(doc);
                var list = collector.OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList()
                    .Where(q => q.Symbol.FamilyName.StartsWith(nestedFamily))
                    .ToList();
                // In this branch an unsuitable instance is skipped instead of ending the loop:
                // missing parameter, failed identity filter, a parameter that cannot be
                // associated, or one already mapped to the same name.
                foreach (var fam in list)
                {
                    if (fam == null)
                        continue;

                    var fparam = fam.LookupParameter(param.NestedFamilyParameter);
                    if (fparam != null)
                    {
                        if (!IsIdentityQualified(fam, param))
                            continue;

                        if (!doc.FamilyManager.CanElementParameterBeAssociated(fparam))
                            continue;

                        if (RemapExistingAssociatedParameters(doc, fparam, targetParam))
                            continue;

                        // One transaction per instance, so each successful association is
                        // committed even if a later instance throws.
                        using (Transaction trans = new Transaction(doc, "AssociateTargetParameter"))
                        {
                            _log.Info("Re-associateing family parameter " + param.NestedFamily + " " + param.NestedFamilyParameter + " " + param.Parameter + ResourceStrings.GetString(271249656));
                            trans.Start();
                            doc.FamilyManager.AssociateElementParameterToFamilyParameter(fparam, targetParam);

                            doc.Regenerate();
                            doc.UpdatePreviewView();
                            _log.Info("Successfully modified " + doc.PathName);
                            trans.Commit();
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Ensure the nested family instance instance passes the identity search filter.
        /// </summary>
        /// <param name="inst"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        private bool IsIdentityQualified(FamilyInstance inst, AssociateParameter param)
        {
            if (!string.IsNullOrEmpty(param.IdentityParameter))
            {
                var paramIdentity = inst.LookupParameter(param.IdentityParameter);
                if (paramIdentity != null)
                {
                    var v01 = (paramIdentity.AsString() ?? string.Empty).Trim();
                    var v02 = (param.IdentityParameterValue ?? string.Empty).Trim();
                    if (!string.IsNullOrEmpty(v01) || !string.IsNullOrEmpty(v02))
                    {
                        if (!string.Equals(paramIdentity.AsString(), param.IdentityParameterValue, StringComparison.InvariantCultureIgnoreCase))
                            return false;
                    }
                }

                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Swaps the source family in for a target family inside one family document. It returns
        /// false only when neither the target nor the source family is present; every other path
        /// commits and returns true, whether or not anything was replaced.
        /// </summary>
        private bool EditFamilyParameters(string fileName, frmFamilyUpdate form, UIDocument uiApp, Document doc, Family srcFamily, string sourceFamily)
        {
            Family firstOrDefault;

            using (Transaction trans = new Transaction(doc, "FamilyMapping"))
            {
                // The default name prefix comes from a resource string; it is replaced by fileName
                // only when name matching is on and fileName is non-empty, and then the match is
                // exact instead of by prefix.
                var nameToMatch = ResourceStrings.GetString(271240076);
                var collector = new FilteredElementCollector(doc);
                var famByClass = collector.OfClass(typeof(Family)).Cast<Family>().ToList();

                if (form.SpecifyFamilyNameEnabled.Checked)
                {
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        nameToMatch = fileName;
                        firstOrDefault = famByClass.Where(q => q.Name == nameToMatch).FirstOrDefault();
                    }
                    else
                    {
                        firstOrDefault = famByClass.Where(q => q.Name.StartsWith(nameToMatch)).FirstOrDefault();
                    }
                }
                else
                {
                    firstOrDefault = famByClass.Where(q => q.Name.StartsWith(nameToMatch)).FirstOrDefault();
                }

                // Checks whether the source family is already in this document; if so it is not
                // reloaded, and no delete happens because status stays false.
                var belowFamily = famByClass.Where(q => q.Name == srcFamily.Name).FirstOrDefault();

                if (firstOrDefault == null && belowFamily == null)
                {
                    return false;
                }
                else if (firstOrDefault == null && belowFamily != null)
                {
                    firstOrDefault = belowFamily;
                }

                trans.Start();

                var status = false;
                Family fam = null;
                if (belowFamily == null)
                {
                    _log.Info("Loading Family " + sourceFamily + " DocName " + doc.PathName);
                    // Loads the source family and moves every instance whose family name starts
                    // with fileName to the first type of that family; status is true only if at
                    // least one instance was moved.
                    doc.LoadFamily(sourceFamily, new FamilyLoadHandler(), out fam);

                    // Assign the first type of the loaded family to the matching instances.
                    var familyInstances = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
                    if (fam != null)
                    {
                        var famSymbolId = fam.GetFamilySymbolIds().FirstOrDefault();
                        if (famSymbolId != null)
                        {
                            var fs = fam.Document.GetElement(famSymbolId) as FamilySymbol;
                            if (fs != null)
                            {
                                var fams = familyInstances.Where(q => q.Symbol.FamilyName.StartsWith(fileName));
                                foreach (var v in fams)
                                {
                                    v.Symbol = fs;
                                    status = true;
                                }
                            }
                        }
                    }
                }

                // The old family is deleted only after its instances were moved, so no placed
                // instance still refers to it.
                if (firstOrDefault != null && status)
                {
                    doc.Delete(firstOrDefault.Id);
                }

                doc.Regenerate();
                doc.UpdatePreviewView();
                _log.Info("Successfully modified " + doc.PathName);

                // FailureSwallower is set as the failures preprocessor, so warnings raised by the
                // swap go to it during commit.
                var op = trans.GetFailureHandlingOptions();
                op.SetFailuresPreprocessor(new FailureSwallower());
                trans.Commit(op);
            }

            return true;
        }

        private void gridView1_CustomDrawNodeImages(object sender, CustomDrawNodeImagesEventArgs e)
        {
        }

        /// <summary>
        /// Depth-first pass: nodes with children get image index 1 and their subtree is visited;
        /// leaves get index 0. The indexes match the insertion order of the two images in
        /// imageCollection1.
        /// </summary>
        private void RecurseTreeList(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                if (node.HasChildren)
                {
                    node.ImageIndex = 1;
                    node.SelectImageIndex = 1;
                    RecurseTreeList(node.Nodes);
                    continue;
                }

                node.ImageIndex = 0;
                node.SelectImageIndex = 0;
            }
        }

        /// <summary>
        /// Disposes the components container, which owns the image collection and the XML dialogs
        /// created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. The grid item is hidden (Visibility Never), so the tree is the
        /// visible editor for the shared parameter list. The XML dialogs do their work in FileOk
        /// handlers. btnCancel is the form's CancelButton with DialogResult Cancel, so it closes
        /// the form; it does not set the run's cancel flag.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFamilyUpdate));
            this.layoutControl1 = new LayoutControl();
            this.treeList1 = new TreeList();
            this.imageCollection1 = new ImageCollection(this.components);
            this.btnSaveXml = new SimpleButton();
            this.btnOpenXml = new SimpleButton();
            this.gridControl1 = new GridControl();
            this.gridView1 = new GridView();
            this.TargetFamilyName = new TextEdit();
            this.SpecifyFamilyNameEnabled = new CheckEdit();
            this.CleanupBackupFiles = new CheckEdit();
            this.SourceFamily = new ButtonEdit();
            this.Path = new ButtonEdit();
            this.btnRun = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.layoutControlGroupRoot = new LayoutControlGroup();
            this.layoutItemRun = new LayoutControlItem();
            this.layoutItemCancel = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            this.layoutItemCleanup = new LayoutControlItem();
            this.layoutGroupSource = new LayoutControlGroup();
            this.layoutItemSourceFamily = new LayoutControlItem();
            this.layoutGroupTarget = new LayoutControlGroup();
            this.layoutItemSpecifyName = new LayoutControlItem();
            this.layoutItemTargetName = new LayoutControlItem();
            this.layoutItemPath = new LayoutControlItem();
            this.layoutGroupParameters = new LayoutControlGroup();
            this.layoutItemGrid = new LayoutControlItem();
            this.layoutItemTree = new LayoutControlItem();
            this.layoutItemOpenXml = new LayoutControlItem();
            this.layoutItemSaveXml = new LayoutControlItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.fluentDesignFormContainer1 = new FluentDesignFormContainer();
            this.openFileDialogXml = new XtraOpenFileDialog(this.components);
            this.saveFileDialogXml = new XtraSaveFileDialog(this.components);
            this.timerWaitFormLayout = new SplashScreenManager(this, typeof(UpdateFileProgress), false, false);
            ((ISupportInitialize)this.layoutControl1).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((ISupportInitialize)this.treeList1).BeginInit();
            ((ISupportInitialize)this.imageCollection1).BeginInit();
            ((ISupportInitialize)this.gridControl1).BeginInit();
            ((ISupportInitialize)this.gridView1).BeginInit();
            ((ISupportInitialize)this.TargetFamilyName.Properties).BeginInit();
            ((ISupportInitialize)this.SpecifyFamilyNameEnabled.Properties).BeginInit();
            ((ISupportInitialize)this.CleanupBackupFiles.Properties).BeginInit();
            ((ISupportInitialize)this.SourceFamily.Properties).BeginInit();
            ((ISupportInitialize)this.Path.Properties).BeginInit();
            ((ISupportInitialize)this.layoutControlGroupRoot).BeginInit();
            ((ISupportInitialize)this.layoutItemRun).BeginInit();
            ((ISupportInitialize)this.layoutItemCancel).BeginInit();
            ((ISupportInitialize)this.emptySpaceItem1).BeginInit();
            ((ISupportInitialize)this.emptySpaceItem2).BeginInit();
            ((ISupportInitialize)this.layoutItemCleanup).BeginInit();
            ((ISupportInitialize)this.layoutGroupSource).BeginInit();
            ((ISupportInitialize)this.layoutItemSourceFamily).BeginInit();
            ((ISupportInitialize)this.layoutGroupTarget).BeginInit();
            ((ISupportInitialize)this.layoutItemSpecifyName).BeginInit();
            ((ISupportInitialize)this.layoutItemTargetName).BeginInit();
            ((ISupportInitialize)this.layoutItemPath).BeginInit();
            ((ISupportInitialize)this.layoutGroupParameters).BeginInit();
            ((ISupportInitialize)this.layoutItemGrid).BeginInit();
            ((ISupportInitialize)this.layoutItemTree).BeginInit();
            ((ISupportInitialize)this.layoutItemOpenXml).BeginInit();
            ((ISupportInitialize)this.layoutItemSaveXml).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.treeList1);
            this.layoutControl1.Controls.Add(this.btnSaveXml);
            this.layoutControl1.Controls.Add(this.btnOpenXml);
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Controls.Add(this.TargetFamilyName);
            this.layoutControl1.Controls.Add(this.SpecifyFamilyNameEnabled);
            this.layoutControl1.Controls.Add(this.CleanupBackupFiles);
            this.layoutControl1.Controls.Add(this.SourceFamily);
            this.layoutControl1.Controls.Add(this.Path);
            this.layoutControl1.Controls.Add(this.btnRun);
            this.layoutControl1.Controls.Add(this.btnCancel);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = ResourceStrings.GetString(271248846);
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(926, 452, 700, 400);
            this.layoutControl1.Root = this.layoutControlGroupRoot;
            this.layoutControl1.Size = new System.Drawing.Size(907, 601);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = ResourceStrings.GetString(271248846);
            // 
            // treeList1
            // 
            this.treeList1.ColumnsImageList = this.imageCollection1;
            this.treeList1.Location = new System.Drawing.Point(24, 239);
            this.treeList1.Name = ResourceStrings.GetString(271231375);
            this.treeList1.OptionsBehavior.PopulateServiceColumns = true;
            this.treeList1.OptionsDragAndDrop.DragNodesMode = DevExpress.XtraTreeList.DragNodesMode.Multiple;
            this.treeList1.OptionsDragAndDrop.DropNodesMode = DevExpress.XtraTreeList.DropNodesMode.Advanced;
            this.treeList1.OptionsFind.AlwaysVisible = true;
            this.treeList1.OptionsView.NewItemRowPosition = DevExpress.XtraTreeList.TreeListNewItemRowPosition.Top;
            this.treeList1.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.ShowAlways;
            this.treeList1.SelectImageList = this.imageCollection1;
            this.treeList1.Size = new System.Drawing.Size(859, 108);
            this.treeList1.TabIndex = 17;
            this.treeList1.NodeChanged += new NodeChangedEventHandler(this.treeList1_NodeChanged);
            this.treeList1.CustomDrawNodeImages += new CustomDrawNodeImagesEventHandler(this.gridView1_CustomDrawNodeImages);
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = (ImageCollectionStreamer)resources.GetObject(ResourceStrings.GetString(271225187));
            this.imageCollection1.InsertImage(PelteDex.Properties.Resources.new_16x16, ResourceStrings.GetString(271226663), typeof(PelteDex.Properties.Resources), 0);
            this.imageCollection1.Images.SetKeyName(0, ResourceStrings.GetString(271226663));
            this.imageCollection1.InsertImage(PelteDex.Properties.Resources.open_16x16, ResourceStrings.GetString(271226697), typeof(PelteDex.Properties.Resources), 1);
            this.imageCollection1.Images.SetKeyName(1, ResourceStrings.GetString(271226697));
            // 
            // btnSaveXml
            // 
            this.btnSaveXml.Location = new System.Drawing.Point(97, 566);
            this.btnSaveXml.Name = ResourceStrings.GetString(271318133);
            this.btnSaveXml.Size = new System.Drawing.Size(81, 22);
            this.btnSaveXml.StyleController = this.layoutControl1;
            this.btnSaveXml.TabIndex = 16;
            this.btnSaveXml.Text = ResourceStrings.GetString(271231063);
            this.btnSaveXml.Click += new EventHandler(this.SaveXmlFileMenu);
            // 
            // btnOpenXml
            // 
            this.btnOpenXml.Location = new System.Drawing.Point(12, 566);
            this.btnOpenXml.Name = ResourceStrings.GetString(271318115);
            this.btnOpenXml.Size = new System.Drawing.Size(81, 22);
            this.btnOpenXml.StyleController = this.layoutControl1;
            this.btnOpenXml.TabIndex = 15;
            this.btnOpenXml.Text = ResourceStrings.GetString(271318089);
            this.btnOpenXml.Click += new EventHandler(this.OpenXmlFileMenu);
            // 
            // gridControl1
            // 
            this.gridControl1.Location = new System.Drawing.Point(24, 351);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = ResourceStrings.GetString(271244256);
            this.gridControl1.Size = new System.Drawing.Size(859, 175);
            this.gridControl1.TabIndex = 14;
            this.gridControl1.UseEmbeddedNavigator = true;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView1 });
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = ResourceStrings.GetString(271244243);
            this.gridView1.NewItemRowText = ResourceStrings.GetString(271318462);
            this.gridView1.OptionsBehavior.AllowAddRows = DefaultBoolean.True;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DefaultBoolean.True;
            this.gridView1.OptionsView.NewItemRowPosition = NewItemRowPosition.Top;
            // 
            // TargetFamilyName
            // 
            this.TargetFamilyName.Enabled = false;
            this.TargetFamilyName.Location = new System.Drawing.Point(236, 158);
            this.TargetFamilyName.Name = ResourceStrings.GetString(271318432);
            this.TargetFamilyName.Size = new System.Drawing.Size(635, 20);
            this.TargetFamilyName.StyleController = this.layoutControl1;
            this.TargetFamilyName.TabIndex = 13;
            // 
            // SpecifyFamilyNameEnabled
            // 
            this.SpecifyFamilyNameEnabled.Location = new System.Drawing.Point(36, 158);
            this.SpecifyFamilyNameEnabled.Name = ResourceStrings.GetString(271318415);
            this.SpecifyFamilyNameEnabled.Properties.Caption = ResourceStrings.GetString(271318510);
            this.SpecifyFamilyNameEnabled.Size = new System.Drawing.Size(196, 20);
            this.SpecifyFamilyNameEnabled.StyleController = this.layoutControl1;
            this.SpecifyFamilyNameEnabled.TabIndex = 12;
            this.SpecifyFamilyNameEnabled.CheckedChanged += new EventHandler(this.SpecifyFamilyNameEnabled_CheckedChanged);
            // 
            // CleanupBackupFiles
            // 
            this.CleanupBackupFiles.Location = new System.Drawing.Point(12, 542);
            this.CleanupBackupFiles.Name = ResourceStrings.GetString(271249207);
            this.CleanupBackupFiles.Properties.Caption = ResourceStrings.GetString(271249176);
            this.CleanupBackupFiles.Size = new System.Drawing.Size(883, 20);
            this.CleanupBackupFiles.StyleController = this.layoutControl1;
            this.CleanupBackupFiles.TabIndex = 11;
            // 
            // SourceFamily
            // 
            this.SourceFamily.Location = new System.Drawing.Point(24, 101);
            this.SourceFamily.Name = ResourceStrings.GetString(271318489);
            this.SourceFamily.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.SourceFamily.Size = new System.Drawing.Size(859, 20);
            this.SourceFamily.StyleController = this.layoutControl1;
            this.SourceFamily.TabIndex = 10;
            this.SourceFamily.ButtonClick += new ButtonPressedEventHandler(this.SourceFamily_ButtonClick);
            // 
            // Path
            // 
            this.Path.Location = new System.Drawing.Point(12, 28);
            this.Path.Name = ResourceStrings.GetString(271312558);
            this.Path.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.Path.Size = new System.Drawing.Size(883, 20);
            this.Path.StyleController = this.layoutControl1;
            this.Path.TabIndex = 9;
            this.Path.ButtonClick += new ButtonPressedEventHandler(this.Path_ButtonClick);
            // 
            // btnRun
            // 
            this.btnRun.Location = new System.Drawing.Point(749, 566);
            this.btnRun.Name = ResourceStrings.GetString(271233608);
            this.btnRun.Size = new System.Drawing.Size(66, 23);
            this.btnRun.StyleController = this.layoutControl1;
            this.btnRun.TabIndex = 5;
            this.btnRun.Text = ResourceStrings.GetString(271318468);
            this.btnRun.Click += new EventHandler(this.RunButton_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(829, 566);
            this.btnCancel.Name = ResourceStrings.GetString(271248900);
            this.btnCancel.Size = new System.Drawing.Size(66, 23);
            this.btnCancel.StyleController = this.layoutControl1;
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = ResourceStrings.GetString(271249012);
            // 
            // layoutControlGroupRoot
            // 
            this.layoutControlGroupRoot.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.layoutControlGroupRoot.GroupBordersVisible = false;
            this.layoutControlGroupRoot.Items.AddRange(new BaseLayoutItem[] {
                this.layoutItemRun,
                this.layoutItemCancel,
                this.emptySpaceItem1,
                this.emptySpaceItem2,
                this.layoutItemCleanup,
                this.layoutGroupSource,
                this.layoutItemPath,
                this.layoutGroupParameters,
                this.layoutItemOpenXml,
                this.layoutItemSaveXml});
            this.layoutControlGroupRoot.Name = ResourceStrings.GetString(271248733);
            this.layoutControlGroupRoot.Size = new System.Drawing.Size(907, 601);
            this.layoutControlGroupRoot.TextVisible = false;
            // 
            // layoutItemRun
            // 
            this.layoutItemRun.Control = this.btnRun;
            this.layoutItemRun.CustomizationFormText = ResourceStrings.GetString(271248709);
            this.layoutItemRun.Location = new System.Drawing.Point(737, 554);
            this.layoutItemRun.MaxSize = new System.Drawing.Size(70, 27);
            this.layoutItemRun.MinSize = new System.Drawing.Size(70, 27);
            this.layoutItemRun.Name = ResourceStrings.GetString(271248046);
            this.layoutItemRun.Size = new System.Drawing.Size(70, 27);
            this.layoutItemRun.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutItemRun.Text = ResourceStrings.GetString(271248709);
            this.layoutItemRun.TextLocation = Locations.Left;
            this.layoutItemRun.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemRun.TextVisible = false;
            // 
            // layoutItemCancel
            // 
            this.layoutItemCancel.Control = this.btnCancel;
            this.layoutItemCancel.CustomizationFormText = ResourceStrings.GetString(271248046);
            this.layoutItemCancel.Location = new System.Drawing.Point(817, 554);
            this.layoutItemCancel.MaxSize = new System.Drawing.Size(70, 27);
            this.layoutItemCancel.MinSize = new System.Drawing.Size(70, 27);
            this.layoutItemCancel.Name = ResourceStrings.GetString(271244227);
            this.layoutItemCancel.Size = new System.Drawing.Size(70, 27);
            this.layoutItemCancel.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutItemCancel.Text = ResourceStrings.GetString(271248046);
            this.layoutItemCancel.TextLocation = Locations.Left;
            this.layoutItemCancel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemCancel.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = ResourceStrings.GetString(271248023);
            this.emptySpaceItem1.Location = new System.Drawing.Point(807, 554);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(10, 27);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(10, 27);
            this.emptySpaceItem1.Name = ResourceStrings.GetString(271248125);
            this.emptySpaceItem1.Size = new System.Drawing.Size(10, 27);
            this.emptySpaceItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            this.emptySpaceItem1.Text = ResourceStrings.GetString(271248023);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.CustomizationFormText = ResourceStrings.GetString(271248125);
            this.emptySpaceItem2.Location = new System.Drawing.Point(170, 554);
            this.emptySpaceItem2.Name = ResourceStrings.GetString(271248107);
            this.emptySpaceItem2.Size = new System.Drawing.Size(567, 27);
            this.emptySpaceItem2.Text = ResourceStrings.GetString(271248125);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutItemCleanup
            // 
            this.layoutItemCleanup.Control = this.CleanupBackupFiles;
            this.layoutItemCleanup.Location = new System.Drawing.Point(0, 530);
            this.layoutItemCleanup.Name = ResourceStrings.GetString(271230543);
            this.layoutItemCleanup.Size = new System.Drawing.Size(887, 24);
            this.layoutItemCleanup.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemCleanup.TextVisible = false;
            // 
            // layoutGroupSource
            // 
            this.layoutGroupSource.Items.AddRange(new BaseLayoutItem[] {
                this.layoutItemSourceFamily,
                this.layoutGroupTarget});
            this.layoutGroupSource.Location = new System.Drawing.Point(0, 40);
            this.layoutGroupSource.Name = ResourceStrings.GetString(271316320);
            this.layoutGroupSource.Size = new System.Drawing.Size(887, 154);
            this.layoutGroupSource.Text = ResourceStrings.GetString(271318328);
            // 
            // layoutItemSourceFamily
            // 
            this.layoutItemSourceFamily.Control = this.SourceFamily;
            this.layoutItemSourceFamily.CustomizationFormText = ResourceStrings.GetString(271318303);
            this.layoutItemSourceFamily.Location = new System.Drawing.Point(0, 0);
            this.layoutItemSourceFamily.Name = ResourceStrings.GetString(271244068);
            this.layoutItemSourceFamily.Size = new System.Drawing.Size(863, 40);
            this.layoutItemSourceFamily.Text = ResourceStrings.GetString(271318303);
            this.layoutItemSourceFamily.TextLocation = Locations.Top;
            this.layoutItemSourceFamily.TextSize = new System.Drawing.Size(88, 13);
            // 
            // layoutGroupTarget
            // 
            this.layoutGroupTarget.Items.AddRange(new BaseLayoutItem[] {
                this.layoutItemSpecifyName,
                this.layoutItemTargetName});
            this.layoutGroupTarget.Location = new System.Drawing.Point(0, 40);
            this.layoutGroupTarget.Name = ResourceStrings.GetString(271234955);
            this.layoutGroupTarget.Size = new System.Drawing.Size(863, 69);
            this.layoutGroupTarget.Text = ResourceStrings.GetString(271318273);
            // 
            // layoutItemSpecifyName
            // 
            this.layoutItemSpecifyName.Control = this.SpecifyFamilyNameEnabled;
            this.layoutItemSpecifyName.Location = new System.Drawing.Point(0, 0);
            this.layoutItemSpecifyName.Name = ResourceStrings.GetString(271236799);
            this.layoutItemSpecifyName.Size = new System.Drawing.Size(200, 24);
            this.layoutItemSpecifyName.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemSpecifyName.TextVisible = false;
            // 
            // layoutItemTargetName
            // 
            this.layoutItemTargetName.Control = this.TargetFamilyName;
            this.layoutItemTargetName.Location = new System.Drawing.Point(200, 0);
            this.layoutItemTargetName.Name = ResourceStrings.GetString(271236741);
            this.layoutItemTargetName.Size = new System.Drawing.Size(639, 24);
            this.layoutItemTargetName.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemTargetName.TextVisible = false;
            // 
            // layoutItemPath
            // 
            this.layoutItemPath.Control = this.Path;
            this.layoutItemPath.Location = new System.Drawing.Point(0, 0);
            this.layoutItemPath.Name = ResourceStrings.GetString(271248709);
            this.layoutItemPath.Size = new System.Drawing.Size(887, 40);
            this.layoutItemPath.Text = ResourceStrings.GetString(271312545);
            this.layoutItemPath.TextLocation = Locations.Top;
            this.layoutItemPath.TextSize = new System.Drawing.Size(88, 13);
            // 
            // layoutGroupParameters
            // 
            this.layoutGroupParameters.Items.AddRange(new BaseLayoutItem[] {
                this.layoutItemGrid,
                this.layoutItemTree});
            this.layoutGroupParameters.Location = new System.Drawing.Point(0, 194);
            this.layoutGroupParameters.Name = ResourceStrings.GetString(271318381);
            this.layoutGroupParameters.Size = new System.Drawing.Size(887, 336);
            this.layoutGroupParameters.Text = ResourceStrings.GetString(271318359);
            // 
            // layoutItemGrid
            // 
            this.layoutItemGrid.Control = this.gridControl1;
            this.layoutItemGrid.Location = new System.Drawing.Point(0, 112);
            this.layoutItemGrid.Name = ResourceStrings.GetString(271236627);
            this.layoutItemGrid.Size = new System.Drawing.Size(863, 179);
            this.layoutItemGrid.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemGrid.TextVisible = false;
            this.layoutItemGrid.Visibility = LayoutVisibility.Never;
            // 
            // layoutItemTree
            // 
            this.layoutItemTree.Control = this.treeList1;
            this.layoutItemTree.Location = new System.Drawing.Point(0, 0);
            this.layoutItemTree.Name = ResourceStrings.GetString(271230777);
            this.layoutItemTree.Size = new System.Drawing.Size(863, 112);
            this.layoutItemTree.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemTree.TextVisible = false;
            // 
            // layoutItemOpenXml
            // 
            this.layoutItemOpenXml.Control = this.btnOpenXml;
            this.layoutItemOpenXml.Location = new System.Drawing.Point(0, 554);
            this.layoutItemOpenXml.MaxSize = new System.Drawing.Size(85, 26);
            this.layoutItemOpenXml.MinSize = new System.Drawing.Size(85, 26);
            this.layoutItemOpenXml.Name = ResourceStrings.GetString(271208473);
            this.layoutItemOpenXml.Size = new System.Drawing.Size(85, 27);
            this.layoutItemOpenXml.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutItemOpenXml.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemOpenXml.TextVisible = false;
            // 
            // layoutItemSaveXml
            // 
            this.layoutItemSaveXml.Control = this.btnSaveXml;
            this.layoutItemSaveXml.Location = new System.Drawing.Point(85, 554);
            this.layoutItemSaveXml.MaxSize = new System.Drawing.Size(85, 26);
            this.layoutItemSaveXml.MinSize = new System.Drawing.Size(85, 26);
            this.layoutItemSaveXml.Name = ResourceStrings.GetString(271230857);
            this.layoutItemSaveXml.Size = new System.Drawing.Size(85, 27);
            this.layoutItemSaveXml.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutItemSaveXml.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemSaveXml.TextVisible = false;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = ResourceStrings.GetString(271312804);
            this.openFileDialog1.Filter = ResourceStrings.GetString(271312786);
            // 
            // fluentDesignFormContainer1
            // 
            this.fluentDesignFormContainer1.Dock = DockStyle.Fill;
            this.fluentDesignFormContainer1.Location = new System.Drawing.Point(0, 0);
            this.fluentDesignFormContainer1.Name = ResourceStrings.GetString(271317689);
            this.fluentDesignFormContainer1.Size = new System.Drawing.Size(907, 601);
            this.fluentDesignFormContainer1.TabIndex = 1;
            // 
            // openFileDialogXml
            // 
            this.openFileDialogXml.Filter = ResourceStrings.GetString(271317658);
            this.openFileDialogXml.Title = ResourceStrings.GetString(271317723);
            this.openFileDialogXml.FileOk += new CancelEventHandler(this.LoadXmlFileConfiguration);
            // 
            // saveFileDialogXml
            // 
            this.saveFileDialogXml.Filter = ResourceStrings.GetString(271317658);
            this.saveFileDialogXml.Title = ResourceStrings.GetString(271317566);
            this.saveFileDialogXml.FileOk += new CancelEventHandler(this.SaveXmlFileConfiguration);
            // 
            // timerWaitFormLayout
            // 
            this.timerWaitFormLayout.ClosingDelay = 500;
            // 
            // frmFamilyUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(907, 601);
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.fluentDesignFormContainer1);
            this.IconOptions.ShowIcon = false;
            this.MinimumSize = new System.Drawing.Size(686, 293);
            this.Name = ResourceStrings.GetString(271317537);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = ResourceStrings.GetString(271317519);
            this.Load += new EventHandler(this.frmFamilyUpdate_Load);
            ((ISupportInitialize)this.layoutControl1).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)this.treeList1).EndInit();
            ((ISupportInitialize)this.imageCollection1).EndInit();
            ((ISupportInitialize)this.gridControl1).EndInit();
            ((ISupportInitialize)this.gridView1).EndInit();
            ((ISupportInitialize)this.TargetFamilyName.Properties).EndInit();
            ((ISupportInitialize)this.SpecifyFamilyNameEnabled.Properties).EndInit();
            ((ISupportInitialize)this.CleanupBackupFiles.Properties).EndInit();
            ((ISupportInitialize)this.SourceFamily.Properties).EndInit();
            ((ISupportInitialize)this.Path.Properties).EndInit();
            ((ISupportInitialize)this.layoutControlGroupRoot).EndInit();
            ((ISupportInitialize)this.layoutItemRun).EndInit();
            ((ISupportInitialize)this.layoutItemCancel).EndInit();
            ((ISupportInitialize)this.emptySpaceItem1).EndInit();
            ((ISupportInitialize)this.emptySpaceItem2).EndInit();
            ((ISupportInitialize)this.layoutItemCleanup).EndInit();
            ((ISupportInitialize)this.layoutGroupSource).EndInit();
            ((ISupportInitialize)this.layoutItemSourceFamily).EndInit();
            ((ISupportInitialize)this.layoutGroupTarget).EndInit();
            ((ISupportInitialize)this.layoutItemSpecifyName).EndInit();
            ((ISupportInitialize)this.layoutItemTargetName).EndInit();
            ((ISupportInitialize)this.layoutItemPath).EndInit();
            ((ISupportInitialize)this.layoutGroupParameters).EndInit();
            ((ISupportInitialize)this.layoutItemGrid).EndInit();
            ((ISupportInitialize)this.layoutItemTree).EndInit();
            ((ISupportInitialize)this.layoutItemOpenXml).EndInit();
            ((ISupportInitialize)this.layoutItemSaveXml).EndInit();
            this.ResumeLayout(false);
        }
    }
}
