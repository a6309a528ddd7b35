/*
 * Updates every family file under a chosen folder from one source family, driven by settings the
 * user can save to and load from an XML file. On OK, the control values are copied into _config,
 * and the source family is loaded into the active document inside a transaction that is rolled
 * back at the end. Each family file is then opened: old-family instances are retyped to the source
 * family, the old family is deleted, each AssociateParameters entry is applied, and the file is
 * closed. The grid and the tree list are bound to the same AssociateParameters list, and the
 * tree's parent/child layout decides which nested family an entry targets. _lockedCls carries the
 * cancel flag between the wait form and the file loop.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Nodes.Operations;
using CalviRix.Class;

namespace CalviRix.Forms
{
    public partial class frmFamilyUpdate : XtraForm
    {
        #region Init
        /// <summary>
        /// Shared cancel flag: it is reset before and after a run, handed to the wait form through
        /// SendCommand, and checked before each file.
        /// </summary>
        private Locker _lockedCls = new Locker();

        /// <summary>
        /// Holds the active document, which only receives the temporary load of the source family;
        /// the files themselves are opened through _rvtApp.
        /// </summary>
        private UIDocument _uiDoc = null;
        private Autodesk.Revit.ApplicationServices.Application _rvtApp= null;
        private ILog _log = null;

        /// <summary>
        /// InitializeComponent must run first because it creates every control the handlers touch;
        /// _config already holds a default configuration from its field initializer, and FormLoad
        /// pushes it into the controls.
        /// </summary>
        public frmFamilyUpdate(ExternalCommandData commandData)
        {
            InitializeComponent();
            _uiDoc = commandData.Application.ActiveUIDocument;
            _rvtApp = commandData.Application.Application;

            // The logger is named after the declaring type, so every entry from this form shares
            // one logger.
            _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }
        #endregion

        #region Events
        /// <summary>
        /// Only the ellipsis button reacts; if the folder dialog is cancelled, the current path
        /// stays as it is.
        /// </summary>
        private void PathButtonClick(object sender, ButtonPressedEventArgs e)
        {
            var senderObj = sender as ButtonEdit;
            var buttonObj = e.Button;
            if (buttonObj.Kind == ButtonPredefines.Ellipsis)
            {
                if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    this.Path.EditValue = folderBrowserDialog1.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Same pattern as PathButtonClick, but with the open dialog that the designer limits to
        /// *.rfa files.
        /// </summary>
        private void SourceFamilyButtonClick(object sender, ButtonPressedEventArgs e)
        {
            var senderObj = sender as ButtonEdit;
            var buttonObj = e.Button;
            if (buttonObj.Kind == ButtonPredefines.Ellipsis)
            {
                if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    this.SourceFamily.EditValue = openFileDialog1.FileName;
                }
            }
        }

        /// <summary>
        /// Reads the configuration as XML. Any failure, including a missing file or bad XML, shows
        /// the message and returns a new default configuration, so the caller never gets null and
        /// the form is reset to defaults.
        /// </summary>
        private FamilyUpdaterConfiguration LoadConfigurationFromFile(string file)
        {
            try
            {
                if (!File.Exists(file))
                    throw new FileNotFoundException("Configuration file not found", file);

                FamilyUpdaterConfiguration config = new FamilyUpdaterConfiguration();
                XmlSerializer xs = new XmlSerializer(typeof(FamilyUpdaterConfiguration));
                using (StreamReader rd = new StreamReader(file))
                    config = (FamilyUpdaterConfiguration)xs.Deserialize(rd);

                return config;
            }
            catch (Exception exc)
            {
                XtraMessageBox.Show(exc.Message);
                return new FamilyUpdaterConfiguration();
            }
        }

        /// <summary>
        /// The button only opens the dialog; the loading itself happens in
        /// xtraOpenFileDialog1_FileOk, once a file has been confirmed.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            xtraOpenFileDialog1.ShowDialog();
          
        }

        /// <summary>
        /// The saving happens in the dialog's FileOk handler, which copies the control values into
        /// _config before calling SaveConfigurationToFile.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            xtraSaveFileDialog1.ShowDialog();
        }

        private void xtraOpenFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            FamilyUpdaterConfiguration config = LoadConfigurationFromFile(xtraOpenFileDialog1.FileName);
            LoadConfiguration(config);
        }

        /// <summary>
        /// Both views are bound to the same AssociateParameters list, so edits made in either one
        /// change the same objects. The key and parent columns exist because the designer sets
        /// PopulateServiceColumns; they are hidden after RefreshDataSource has built the columns
        /// from the list.
        /// </summary>
        private void LoadConfiguration(FamilyUpdaterConfiguration config)
        {
            this.Path.EditValue = config.FamilyPath;
            this.SourceFamily.EditValue = config.SourceFile;
            this.SpecifyFamilyNameEnabled.Checked = config.SpecifyName;
            this.TargetFamilyName.EditValue = config.TargetFamily;
            this.gridControl1.DataSource = config.AssociateParameters;
            this.treeList1.DataSource = config.AssociateParameters;
            this.CleanupBackupFiles.Checked = config.CleanupFiles;
            
            gridView1.RefreshData();
            
            this.treeList1.RefreshDataSource();
            this.treeList1.Columns[treeList1.KeyFieldName].Visible = false;
            this.treeList1.Columns[treeList1.ParentFieldName].Visible = false;

            CheckExpanded(treeList1.Nodes);

            // Assigned last: from here on the OK and Save handlers write into this object, and
            // UpdateFamily iterates this list.
            _config = config;
        }

        /// <summary>
        /// Any existing file is deleted and then recreated. A UTF8Encoding built without arguments
        /// writes no byte-order mark.
        /// </summary>
        private void SaveConfigurationToFile(string file, FamilyUpdaterConfiguration config)
        {
            XmlSerializer xs = new XmlSerializer(typeof(FamilyUpdaterConfiguration));
            if (File.Exists(file))
                File.Delete(file);

            using (FileStream fs = new FileStream(file, FileMode.Create))
            {
                var writer = new StreamWriter(fs, new UTF8Encoding());
                xs.Serialize(writer, config);
                writer.Close();
                writer.Dispose();
            }
        }

        /// <summary>
        /// On load the default _config is pushed into the controls, which also binds the tree and
        /// sets its icons.
        /// </summary>
        private void FormLoad(object sender, EventArgs e)
        {
            FontHelper.ApplyFont(this, "Application start");
            LoadConfiguration(_config);
        }
        #endregion

        #region Method
        /// <summary>
        /// CloseEditor commits a cell that is still being edited into the bound list before the
        /// list is used.
        /// </summary>
        private void simpleButton2_Click(object sender, EventArgs e)
        {
            gridView1.CloseEditor();

            _config.FamilyPath = this.Path.EditValue.ToString();
            _config.SourceFile = this.SourceFamily.EditValue.ToString();
            _config.SpecifyName = this.SpecifyFamilyNameEnabled.Checked;
            _config.TargetFamily = this.TargetFamilyName.EditValue.ToString();
            _config.CleanupFiles = this.CleanupBackupFiles.Checked;

            _log.Info($"Update Family Button Clicked");
            // UpdateFamily reads the folder, source and target names from the controls, but the
            // parameter entries from _config.
            UpdateFamily(_uiDoc, _rvtApp, this);
            _log.Info($"Update Family Button Clicked finished");
        }

        private void UpdateFamily(UIDocument _uiDoc, Autodesk.Revit.ApplicationServices.Application rvtApp, frmFamilyUpdate frm)
        {

            int processed = 0;
            int updated = 0;

            // The folder is searched recursively, and the same folder and option are reused later
            // for the backup cleanup.
            var dInfo = new DirectoryInfo(frm.Path.EditValue.ToString());
            var searchOption = SearchOption.AllDirectories;

            var fFiles = Utils.GetFamilyFiles(dInfo, searchOption);

            string sourceFile = frm.SourceFamily.EditValue.ToString();

            DebugParameters(frm, fFiles);

            Stopwatch sw = new Stopwatch();
            sw.Start();

            // The source family is loaded into the active document only to obtain fFamily, whose
            // name and null check are used per file; the rollback at the end removes it again.
            using (var tx = new Transaction(_uiDoc.Document, "Load shared paramterfile"))
            {
                tx.Start();
                _uiDoc.Document.LoadFamily(sourceFile, new FamilyLoadHandler(), out Family fFamily);

                _lockedCls.IsCanceled = false;
                // Optional: Create a splash screen to show the operation is in progress.
                splashScreenManager1.ShowWaitForm();

                // Pass in the progress bar to wait form for updating. 
                splashScreenManager1.SendCommand(UpdateFileProgress.WaitFormCommand.SendObject, _lockedCls);

                // processed is counted before the try, so skipped and failed files count too.
                // Example: 10 files with 2 read-only, 1 throwing and 1 where no family is replaced
                // gives processed 10 and updated 6.
                foreach (var fFile in fFiles)
                {
                    if (_lockedCls.IsCanceled)
                    {
                        _log.Info($"Update Family | Broken by user {processed} of {fFiles.Count}");
                        break;
                    }
                    processed++;

                    try
                    {
                        splashScreenManager1.SetWaitFormDescription($"Updating {processed} of {fFiles.Count}...\r\n{fFile.FullName}");

                        _log.Info($"Update Family | {fFile.FullName}");

                        // Each file is opened as its own document, separate from the active one,
                        // so its transactions are independent of tx.
                        Document doc = rvtApp.OpenDocumentFile(fFile.FullName);

                        // Read-only files are closed unsaved and are not counted as updated, but
                        // they still count in "processed".
                        if (doc.IsReadOnlyFile)
                        {
                            doc.Close(false);
                            continue;
                        }

                        // If the source file is gone or did not load, the replacement step is
                        // skipped and only the parameter entries are applied.
                        if (File.Exists(sourceFile) && fFamily is not null)
                        {
                            _log.Info($"Update Family {fFile.FullName} found family {fFamily.Name}");
                            // Names are split on comma or semicolon and not trimmed: "A;B, C"
                            // yields "A", "B" and " C". Empty text yields one empty entry, which
                            // makes DeleteFamilyByName fall back to its default prefix. Names are
                            // tried in order, and the first one that returns true stops the loop.
                            var targetFamilyNames = frm.TargetFamilyName.EditValue.ToString();
                            var oldFamilyNames = targetFamilyNames.Split(',', ';');

                            var hasDeletedAtLeastOne = false;

                            foreach (var oldFamilyName in oldFamilyNames)
                            {
                                hasDeletedAtLeastOne = DeleteFamilyByName(oldFamilyName, frm, _uiDoc, doc, fFamily, sourceFile);
                                if (hasDeletedAtLeastOne)
                                {
                                    break;
                                }
                            }

                            // If no name led to a replacement, the file is closed without saving
                            // and is not counted as updated.
                            if (!hasDeletedAtLeastOne)
                            {
                                _log.Info($"Failed to delete family | Update Family | {fFile.FullName} Skipping edit");
                                doc.Close(false);
                                continue;
                            }
                        }

                        _log.Info($"We should have successfully deleted old family and we start any parameter updates | {doc.PathName}");

                        // Return values are ignored, so an entry that finds nothing to do does not
                        // stop the file from counting as updated.
                        foreach (var param in frm._config.AssociateParameters)
                        {
                            ProcessAssociateParameter(doc, param);
                        }
                        
                        _log.Info($"Update Family | {fFile.FullName}");
                        // Close without arguments saves the document, unlike the Close(false)
                        // calls above, so everything committed in this file is written back.
                        doc.Close();
                        updated++;
                    }
                    catch (Exception ex)
                    {

                        // The exception is logged and the loop moves on to the next file; the file
                        // still counts as processed.
                        _log.Error("Update family exception. File skipped", ex);
                    }
                }

                _log.Info($"Updated {updated} of {fFiles.Count}");

                // Rollback Transaction, since this only should load family
                if (frm.CleanupBackupFiles.Checked)
                    Utils.CleanupBackupFiles(dInfo, searchOption);
                
                // Runs after the optional backup cleanup, and leaves the active document as it was
                // before the run.
                tx.RollBack();
            }

            sw.Stop();

            // We need to close wait form.
            splashScreenManager1.CloseWaitForm();

            // Reset after the wait form closes, so a cancel in this run does not stop the next
            // one.
            _lockedCls.IsCanceled = false;

            // hh shows only the hours part of the TimeSpan: 1 h 2 min 5 s prints "01:02:05", while
            // 25 h prints "01:00:00" because the day is dropped.
            XtraMessageBox.Show($"Process took {sw.Elapsed:hh\\:mm\\:ss}.");
        }

        /// <summary>
        /// Logs the _config values that simpleButton2_Click has just copied from the controls, plus
        /// one line for each parameter entry.
        /// </summary>
        private void DebugParameters(frmFamilyUpdate frm, List<FileInfo> fFiles)
        {
            _log.Info($"Using files: {fFiles.Count}");
            _log.Info($"Target {frm._config.TargetFamily}");
            _log.Info($"Source {frm._config.SourceFile}");
            _log.Info($"Path {frm._config.FamilyPath}");
            _log.Info($"SpecifyName {frm._config.SpecifyName}");
            _log.Info($"CleanupBackup {frm._config.CleanupFiles}");

            foreach (var param in frm._config.AssociateParameters)
            {
                _log.Info($"Param {param.Parameter}:{param.NestedFamily}:{param.NestedFamilyParameter}");
            }
        }

        /// <summary>
        /// Compares by definition name only. An element parameter with no associated family
        /// parameter gives false.
        /// </summary>
        private bool IsAssociatedWith(Document doc, Parameter check, FamilyParameter target)
        {
            FamilyParameter checkParam = doc.FamilyManager.GetAssociatedFamilyParameter(check);
            if (checkParam is not null)
                if (checkParam.Definition.Name == target.Definition.Name)
                    return true;
            return false;
        }

        /// <summary>
        /// Entries that have child nodes in the tree only group their children and return false at
        /// once. A leaf entry takes the NestedFamily of its direct parent. Example: parent
        /// NestedFamily "A" and child NestedFamily "X" means the child targets "A". If the entry's
        /// ID is not in the tree, its own NestedFamily is used.
        /// </summary>
        private bool ProcessAssociateParameter(Document famDoc, AssociateParameter param)
        {
            string nestedFamilyName = param.NestedFamily;

            // Child Families usually have the structure like
            // - Family A
            //  - Family B
            //  - Family C
            var nextNode = treeList1.FindNodeByKeyID(param.ID);
            if (nextNode is not null)
            {
                if (nextNode.HasChildren)
                    return false;

                // We only need the direct parent
                var currNode = nextNode.ParentNode;
                if (currNode is not null)
                {
                    var nextParam = treeList1.GetDataRecordByNode(currNode) as AssociateParameter;
                    if (nextParam is not null)
                    {
                        nestedFamilyName = nextParam.NestedFamily;
                    }
                }
            }
            
            // An empty Parameter means the entry breaks the association of NestedFamilyParameter
            // instead of creating one.
            if (string.IsNullOrEmpty(param.Parameter))
            {
                var fc = new FilteredElementCollector(famDoc);
                var fInstances = fc.OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();

                // Matching is by prefix: "A" selects instances of families "A" and "AB", and an
                // empty name selects every instance.
                var nestedFamilyInstances = fInstances.Where(inst => inst.Symbol.FamilyName.StartsWith(nestedFamilyName)).ToList();
                foreach (var nestedFamInst in nestedFamilyInstances)
                {
                    // In break mode, the first instance that lacks the parameter or fails the
                    // identity check returns false and ends the loop, leaving later instances
                    // untouched.
                    if (nestedFamInst is null)
                        return false;

                    var unassociateParam = nestedFamInst.LookupParameter(param.NestedFamilyParameter);

                    // find associated param / family param
                    if (unassociateParam is null
                        || !IsIdentityParameterMatching(nestedFamInst, param))
                    {
                        return false;
                    }

                    // Each instance gets its own transaction on the family document, committed
                    // separately, so earlier breaks stay in place if a later one throws.
                    var breakTransaction = new Transaction(famDoc, "Break parameter association");
                    try
                    {
                        _log.Info($"Breaking family param: {param.NestedFamily} to family param: {param.NestedFamilyParameter}");
                        breakTransaction.Start();
                        // break parameter association
                        famDoc.FamilyManager.AssociateElementParameterToFamilyParameter(unassociateParam, null);
                        famDoc.Regenerate();
                        Utils.UpdatePreviewView(famDoc);
                        _log.Info($"Saved Family | {famDoc.PathName}");
                        breakTransaction.Commit();
                    }
                    finally
                    {
                        breakTransaction.Dispose();
                    }
                }
            }
            else
            {
                // The family parameter is looked up by name; if it is missing, nothing in the file
                // is changed.
                var lookupParam = famDoc.FamilyManager.get_Parameter(param.Parameter);
                if (lookupParam is null)
                    return false;

                // Get all nested families and test if parameter is associatable to post family
                var fc = new FilteredElementCollector(famDoc);
                var fInstances = fc.OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();

                var nestedFamilyInstances = fInstances.Where(inst => inst.Symbol.FamilyName.StartsWith(nestedFamilyName)).ToList();
                // Unlike break mode, instances that do not fit are skipped with continue, so the
                // remaining instances are still processed.
                foreach (var nestedFamInst in nestedFamilyInstances)
                {
                    if (nestedFamInst is null)
                        continue;

                    var nestedFamParam = nestedFamInst.LookupParameter(param.NestedFamilyParameter);
                    if (nestedFamParam is null)
                        continue;
                    
                    if (!IsIdentityParameterMatching(nestedFamInst, param))
                    {
                        continue;
                    }

                    // The association is skipped when it is already to a family parameter of the
                    // same name, so running the tool twice on a file does not associate anything
                    // again.
                    var addParam = famDoc.FamilyManager.CanElementParameterBeAssociated(nestedFamParam) && !IsAssociatedWith(famDoc, nestedFamParam, lookupParam);
                    if (addParam)
                    {
                        var transaction = new Transaction(famDoc, "Associate Parameter");
                        try
                        {
                            _log.Info($"Associating Nestedfamily: {param.NestedFamily} with param {param.NestedFamilyParameter} to Universal Param: {param.Parameter}");
                            transaction.Start();

                            // Associate parameter
                            famDoc.FamilyManager.AssociateElementParameterToFamilyParameter(nestedFamParam, lookupParam);
                            famDoc.Regenerate();
                            Utils.UpdatePreviewView(famDoc);
                            _log.Info($"Saved Family | {famDoc.PathName}");
                            transaction.Commit();
                        }
                        finally
                        {
                            transaction.Dispose();
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// With no IdentityParameter set, every instance matches. An instance without that
        /// parameter never matches. Two values that are blank after trimming match, as when the
        /// instance has no string value and the expected value is " ". Otherwise the comparison
        /// ignores case, so "LEFT" matches "left".
        /// </summary>
        private bool IsIdentityParameterMatching(FamilyInstance inst, AssociateParameter param)
        {
            if (!string.IsNullOrEmpty(param.IdentityParameter))
            {
                var identityParam = inst.LookupParameter(param.IdentityParameter);
                if (identityParam is not null)
                {
                    var instanceValue = identityParam.AsString()?.Trim();
                    var expectedValue = param.IdentityParameterValue.Trim();
                    if (string.IsNullOrEmpty(instanceValue) && string.IsNullOrEmpty(expectedValue))
                        return true; 
                    
                    if (!string.Equals(identityParam.AsString(), param.IdentityParameterValue, StringComparison.InvariantCultureIgnoreCase))
                    {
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
        /// Picks the family to replace and, if the source family is not yet in this file, loads it,
        /// retypes matching instances to its first type while keeping their BKI_Typ text, deletes
        /// the old family and commits. If the source family is already present, nothing is changed
        /// and the method returns true.
        /// </summary>
        private bool DeleteFamilyByName(string nameAndPattern, frmFamilyUpdate frm, UIDocument _uiDoc, Document doc, Family fFamily, string sourceFile)
        {
            bool hasDeleted = false;
            var transaction = new Transaction(doc, "Delete old Family");

            try
            {
                // Default prefix, used when naming is off or the name entry is empty; a specified
                // name must instead match a family name exactly.
                string familyName = "FAMILY_NAME_PREFIX";
                Family baseFamily;

                var families = new FilteredElementCollector(doc)
                               .OfClass(typeof(Family)).Cast<Family>().ToList();

                if (frm.SpecifyFamilyNameEnabled.Checked)
                {
                    if (!string.IsNullOrEmpty(nameAndPattern))
                    {
                        familyName = nameAndPattern;
                        baseFamily = families.Where((f) => f.Name == familyName).FirstOrDefault();
                    }
                    else
                        baseFamily = families.Where((f) => f.Name.StartsWith(familyName)).FirstOrDefault();
                }
                else
                    baseFamily = families.Where((f) => f.Name.StartsWith(familyName)).FirstOrDefault();

                // fFamily lives in the active document, so only its name is compared with the
                // families loaded in this file.
                var loadedSourceFamily = families?.Where((f) => f.Name == fFamily?.Name).FirstOrDefault();
                if (baseFamily is null && loadedSourceFamily is null)
                    return false;

                if (baseFamily is null && loadedSourceFamily is not null)
                    baseFamily = loadedSourceFamily;

                transaction.Start();

                Family? sourceFam = null;
                if (loadedSourceFamily is null)
                {
                    _log.Info($"Loading source family {sourceFile} to {doc.PathName}");

                    // sourceFam is the copy loaded into this family file, not the fFamily of the
                    // active document.
                    doc.LoadFamily(sourceFile, new FamilyLoadOptions(), out sourceFam);

                    var fc = new FilteredElementCollector(doc);
                    var fInstances = fc.OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
                    if (sourceFam is not null)
                    {
                        // Only the first type of the source family is used, so every retyped
                        // instance gets that one type whatever type it had before.
                        var sourceFamTypeId = sourceFam.GetFamilySymbolIds().FirstOrDefault();
                        if (sourceFamTypeId is not null)
                        {
                            var familySymbol = sourceFam.Document.GetElement(sourceFamTypeId) as FamilySymbol;
                            if (familySymbol is not null)
                            {
                                // Instances are selected by prefix on nameAndPattern, not on
                                // familyName, so an empty entry selects every family instance in
                                // the file.
                                foreach (var inst in fInstances.Where((f) => f.Symbol.FamilyName.StartsWith(nameAndPattern)))
                                {
                                    var oldTypeText = string.Empty;
                                    // Read before the type change so that the previous BKI_Typ
                                    // text can be written back afterwards.
                                    GetTextValues(inst, familySymbol, out oldTypeText);

                                    inst.Symbol = familySymbol;
                                    hasDeleted = true;

                                    // One subtransaction per instance, inside the open
                                    // transaction. The written value is read back after
                                    // Regenerate, and a mismatch ends the method with false.
                                    var subTransaction = new SubTransaction(doc);
                                    try
                                    {
                                        subTransaction.Start();
                                        try
                                        {
                                            var typParameter = inst.LookupParameter("BKI_Typ");
                                            if (typParameter is not null && !typParameter.IsReadOnly)
                                            {
                                                typParameter.Set(oldTypeText);
                                                doc.Regenerate();
                                                if (typParameter.AsString() != oldTypeText)
                                                {
                                                    _log.Error($"BKI typ failed setting {oldTypeText}, has now {typParameter.AsString()}");

                                                    return false;
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            _log.Error($"BKI typ failed {ex.Message}");
                                            transaction.RollBack();

                                            return false;
                                        }

                                        subTransaction.Commit();
                                    }
                                    finally
                                    {
                                        subTransaction.Dispose();
                                    }
                                }
                            }
                        }
                    }

                    // If no instance was retyped, the rollback also removes the source family that
                    // was just loaded.
                    if (!hasDeleted)
                    {
                        transaction.RollBack();
                        return false;
                    }

                    // delete ansonsten
                    if (baseFamily is not null && hasDeleted)
                    {
                        // The old family is deleted only after its instances have been moved to
                        // the source type.
                        doc.Delete(baseFamily.Id);
                    }

                    doc.Regenerate();
                    Utils.UpdatePreviewView(doc);

                    _log.Info($"Delete | Save Family {doc.PathName}");

                    // Only this commit uses FailureSwallower as its failures preprocessor; the
                    // parameter transactions in ProcessAssociateParameter commit with default
                    // options.
                    var failureOptions = transaction.GetFailureHandlingOptions();

                    failureOptions.SetFailuresPreprocessor(new FailureSwallower());

                    transaction.Commit(failureOptions);
                }
            }
            finally
            {
                transaction.Dispose();
            }

            return true;
        }
        #endregion

        #region TreeList
        private void treeList1_CustomDrawNodeImages(object sender, DevExpress.XtraTreeList.CustomDrawNodeImagesEventArgs e)
        {

        }

        /// <summary>
        /// Recursively gives nodes with children image index 1 (the "open_16x16" key in the
        /// designer) and leaves index 0 ("new_16x16"), for both the normal and the selected image.
        /// </summary>
        void CheckExpanded(TreeListNodes nodes)
        {
            TreeListNode node;
            bool expanded;
            foreach (var entry in nodes)
            {
                node = entry as TreeListNode;
                expanded = node.HasChildren;

                if (expanded)
                {
                    node.ImageIndex = 1;
                    node.SelectImageIndex = 1;
                    CheckExpanded(node.Nodes);
                    continue;
                }

                node.ImageIndex = 0;
                node.SelectImageIndex = 0;
            }
        }

        /// <summary>
        /// Runs over the whole tree after any node change, so icons follow added, moved or removed
        /// entries.
        /// </summary>
        private void treeList1_NodeChanged(object sender, DevExpress.XtraTreeList.NodeChangedEventArgs e)
        {
            CheckExpanded(treeList1.Nodes);
        }

        /// <summary>
        /// Reads BKI_Typ as its display string through AsValueString, or an empty string if the
        /// instance lacks that parameter; the loop stops at the first key found.
        /// </summary>
        private void GetTextValues(FamilyInstance inst, FamilySymbol symbol, out string value)
        {
            
            value = string.Empty;

            foreach (var key in new[] { "BKI_Typ" })
            {
                var parameter = inst.LookupParameter(key);
                if (parameter is not null)
                {
                    value = parameter.AsValueString();
                    break;
                }
                else
                { value = string.Empty; }
            }
        }

        #endregion


    }
}
