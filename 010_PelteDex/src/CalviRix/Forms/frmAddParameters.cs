/*
 * Builds a batch editor that applies a list of parameter definitions to every family file under a
 * chosen folder in Revit. The list lives in a BindingList of ParameterDataBase rows bound to a
 * DevExpress grid. Rows come from ribbon buttons that open EditParameterForm, or from an XML
 * template file that can also be written back out. The Start button walks the family files and,
 * for each one, removes and re-adds the selected parameters and then sets their formulas. Save
 * Project instead copies shared-definition descriptions onto existing parameters. The folder path
 * and two check boxes persist in the application settings.
 */
using CalviRix.Class;
using CalviRix.Class.Enums;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using CalviRix.Class.Extensions;
using System.Xml.Serialization;
using DevExpress.XtraLayout;
using ApplicationExtension = CalviRix.Class.Extensions.ApplicationExtension;
using System.Diagnostics;
using Font = System.Drawing.Font;

namespace CalviRix.Forms
{
    public class frmAddParameters : RibbonForm
    {
        /// <summary>
        /// Backing list for gcParameter. LoadJson replaces this instance with a freshly
        /// deserialized list and rebinds the grid, so code must read the field each time rather
        /// than keep a reference to an older list.
        /// </summary>
        private BindingList<ParameterDataBase> _parameterDataBases = new BindingList<ParameterDataBase>();

        /// <summary>
        /// Shared parameter file given by the caller. LoadJson uses it only to reattach definitions
        /// to shared rows by group and definition name.
        /// </summary>
        private readonly DefinitionFile _sharedParameterFile;

        /// <summary>
        /// Gives access to the Revit application for opening family files, for the shared parameter
        /// file, and for adding shared parameters.
        /// </summary>
        private UIDocument _uidoc;

        /// <summary>
        /// Document passed to each EditParameterForm the form opens.
        /// </summary>
        private Document _doc;


        public frmAddParameters(UIDocument doc, DefinitionFile sharedParameterFile)
        {
            // Must run first, because every line below touches controls that it creates.
            InitializeComponent();
            ControlFontUpdater.ApplyFont(this, StringTable.qq(1896785838));

            _sharedParameterFile = sharedParameterFile;
            _doc = doc.Document;
            _uidoc = doc;

            // Restores the last folder and check box states from the persisted settings. The
            // matching change handlers write them back.
            Path.Text = PelteDex.Properties.Settings.Default.FamilyPath;
            CleanupBackupFiles.Checked = PelteDex.Properties.Settings.Default.CleanupBackupFiles;
            checkEditSkipParameter.Checked = PelteDex.Properties.Settings.Default.SkipParameter;


            // The data source is set before PopulateColumns so that the columns are generated from
            // the bound list's item type.
            gcParameter.DataSource = _parameterDataBases;
            gridView1.PopulateColumns();
            // Hooked here rather than in the designer code. It picks the Value cell editor per
            // row.
            gridView1.CustomRowCellEdit += GridView1OnCustomRowCellEdit;
        }

        private void Path_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var editor = (ButtonEdit)sender;
            var button = e.Button;
            // Only the ellipsis button opens the folder browser. Any other editor button is
            // ignored.
            var isDefaultButton = button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
            if (!isDefaultButton)
            {
                return;
            }

            var result = xtraFolderBrowserDialog1.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                // Setting EditValue raises Path_EditValueChanged, which enables the run buttons
                // and stores the path.
                Path.EditValue = xtraFolderBrowserDialog1.SelectedPath;
            }
        }

        #region ribben events

        private void bbtnAddParameter_ItemClick(object sender, ItemClickEventArgs e)
        {

            // A new plain row starts as an empty, non-instance text parameter in the text group.
            // The row is added only when the dialog returns OK, so a cancelled dialog leaves the
            // list unchanged.
            var newParameter = new FamilyParameterData();
            newParameter.Parameter = string.Empty;
            newParameter.ParameterGroup = BuiltInParameterGroup.PG_TEXT;
            newParameter.ParameterType = ParameterType.Text;
            newParameter.InstanceParameter = false;
            newParameter.Value = string.Empty;
            newParameter.Formula=string.Empty;
            var editdialog = new EditParameterForm(_doc, newParameter);
            var result = editdialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                _parameterDataBases.Add(newParameter);
            }
        }

        private void bbtnAddSharedParameter_ItemClick(object sender, ItemClickEventArgs e)
        {
            var newParameter = new SharedFamilyParameterData();
            newParameter.Parameter = string.Empty;
            newParameter.InstanceParameter = false;
            newParameter.Value = string.Empty;
            newParameter.Formula = string.Empty;
            // Uses the application's shared parameter file rather than _sharedParameterFile.
            var file = _uidoc.Application.Application.AccessOrCreateSharedParameterFile(true);

            // The first group, and its first definition if that is an external definition,
            // preselect the new row. If the file has no groups, no dialog is shown and nothing is
            // added.
            var definitionGroup = file.Groups.FirstOrDefault();
            if (definitionGroup != null)
            {
                newParameter.DefinitionGroup = definitionGroup.Name;
                var defination = definitionGroup.Definitions.FirstOrDefault();
                if (defination is ExternalDefinition externalDefinition)
                {
                    newParameter.DefinitionName = defination.Name;
                }
                var editdialog = new EditParameterForm(_doc, newParameter);
                var result = editdialog.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    _parameterDataBases.Add(newParameter);
                }
            }

        }

        private void bbtnEditParameter_ItemClick(object sender, EventArgs e)
        {
            // Works on the focused grid row. A focused row that is not a ParameterDataBase, or no
            // focused row at all, returns at once.
            var parameterdataBase = gridView1.GetFocusedRow() as ParameterDataBase;
            if (parameterdataBase == null)
            {
                return;
            }

            var editdialog = new EditParameterForm(_doc, parameterdataBase);
            var dialogResult = editdialog.ShowDialog();
            if (dialogResult == DialogResult.Cancel)
            {
                var variable = editdialog.ParameterDataBase;
                var row = gridView1.GetFocusedDataSourceRowIndex();
                _parameterDataBases[row] = variable;
                gridView1.RefreshData();
            }


        }

        /// <summary>
        /// The dialog result is not used here. Loading happens in openFileDialogTemplate's FileOk
        /// handler, openFileDialog1_FileOk, which calls LoadJson with the chosen file.
        /// </summary>
        private void bbtnLoadTemplate_ItemClick(object sender, ItemClickEventArgs e)
        {
            openFileDialogTemplate.Title = "Template laden";
            var result = openFileDialogTemplate.ShowDialog();
        }

        private void bbtnSaveTemplate_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Commits any cell still in edit mode into its row object before the list is
            // serialized. The write itself runs in the save dialog's FileOk handler,
            // openFileDialog1_FileOk_1.
            gridView1.PostEditor();
            openFileDialog1.Title = StringTable.qq(1896854156);
            openFileDialog1.ShowDialog();
        }

        private void xtraOpenFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            // Loads the file picked in xtraOpenFileDialog1 through the same path as the template
            // dialog.
            LoadJson(xtraOpenFileDialog1.FileName);
        }

        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            // FileOk handler of openFileDialogTemplate, despite its name.
            LoadJson(openFileDialogTemplate.FileName);
        }

        /// <summary>
        /// Serializes the whole list as XML with a UTF-8 encoding that writes no byte order mark.
        /// Any existing file at the path is deleted first and then recreated.
        /// </summary>
        private void WriteToJsonFile(BindingList<ParameterDataBase> data, string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(BindingList<ParameterDataBase>));
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            using (TextWriter writer = new StreamWriter(path, false, new UTF8Encoding()))
            {
                serializer.Serialize(writer, data);
            }
        }

        /// <summary>
        /// Reads an XML template into a new list and makes it the grid's data source. A missing
        /// file raises FileNotFoundException, which the catch below shows in a message box like any
        /// other error.
        /// </summary>
        private void LoadJson(string path)
        {
            try
            {
                BindingList<ParameterDataBase> result;

                if (!System.IO.File.Exists(path))
                {
                    throw new FileNotFoundException("File not found:", path);
                }

                var serializer = new XmlSerializer(typeof(BindingList<ParameterDataBase>));
                using (StreamReader reader = new StreamReader(path))
                {
                    result = (BindingList<ParameterDataBase>)serializer.Deserialize(reader);
                }

                // The field is swapped before shared rows are resolved. Later steps therefore work
                // on, and bind, the new list.
                _parameterDataBases = result;
                foreach (var data in _parameterDataBases)
                {
                    var par = data as SharedFamilyParameterData;
                    if (par != null)
                    {
                        // Shared rows are matched to the shared parameter file by group name, then
                        // by definition name. FamilyDefinition and Guid are taken from the
                        // matching ExternalDefinition. Rows with no match keep their deserialized
                        // values.
                        var defGroup = _sharedParameterFile.Groups.Where(a => a.Name == par.DefinitionGroup)?.FirstOrDefault();
                        if (defGroup != null)
                        {
                            var definitionext = defGroup.Definitions.Where(a => a.Name == par.DefinitionName).FirstOrDefault() as ExternalDefinition;
                            if (definitionext != null)
                            {
                                par.FamilyDefinition = definitionext;
                                par.Guid = definitionext.GUID;
                            }
                        }
                    }
                }

                // Rebinding raises gridView1_DataSourceChanged, which recomputes whether the
                // delete button is enabled.
                gcParameter.DataSource = _parameterDataBases;
                gridView1.RefreshData();
            }
            catch (Exception exception)
            {
                XtraMessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// FileOk handler of the SaveFileDialog openFileDialog1. Write errors are shown in a
        /// message box instead of being thrown.
        /// </summary>
        private void openFileDialog1_FileOk_1(object sender, CancelEventArgs e)
        {
            try
            {
                WriteToJsonFile(_parameterDataBases, openFileDialog1.FileName);
            }
            catch (Exception exception)
            {
                XtraMessageBox.Show(exception.Message);
            }
        }

        private void ribbonControl1_Click(object sender, EventArgs e)
        {
        }

        private void bbtnStart_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Commits a pending cell edit so that UpdateProject reads current values from the
            // rows.
            gridView1.PostEditor();
            UpdateProject();
        }

        private void bbtnRemoveParameters_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Runs StartProject, which strips the listed parameters from every family file. This
            // button is hidden in the designer.
            StartProject();
        }

        private void bbtnSaveProject_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Commits a pending cell edit before SaveProject reads the rows.
            gridView1.PostEditor();
            SaveProject();
        }

        private void bbtnTest_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Hidden button. It acts only when grid row 0 is a shared row: it passes that row to
            // DataStoreHelper.Save, overwrites its Value, then calls DataStoreHelper.Restore.
            var sharedFamilyParameterData = gridView1.GetRow(0) as SharedFamilyParameterData;
            if (sharedFamilyParameterData == null)
            {
                return;
            }

            DataStoreHelper.Save(sharedFamilyParameterData);
            sharedFamilyParameterData.Value = StringTable.qq(1896854065);
            DataStoreHelper.Restore<SharedFamilyParameterData>();
        }

        private void bbtnDeleteParameter_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The button is enabled only while the focused row is a ParameterDataBase (see the
            // focus handlers below). The name shown in the confirmation comes from that row.
            var parameterDataBase = gridView1.GetRow(gridView1.FocusedRowHandle) as ParameterDataBase;
            var result = XtraMessageBox.Show(this, StringTable.qq(1896854018) + parameterDataBase.Parameter + StringTable.qq(1896854123), StringTable.qq(1896854110), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            if (result == DialogResult.Yes)
            {
                // Deleting through the view also removes the item from the bound list.
                gridView1.DeleteRow(gridView1.FocusedRowHandle);
            }
        }

        #endregion ribben events

        #region Layoutcontrol events

        private void btnEditParameter_ChangeUICues(object sender, UICuesEventArgs e)
        {
        }

        private void Path_EditValueChanged(object sender, EventArgs e)
        {
            bbtnStart.BeginUpdate();
            // Both run buttons are enabled only while the text names an existing directory. The
            // path is saved to settings on every change, whether or not it exists.
            bbtnStart.Enabled = Directory.Exists(Path.EditValue.ToString());
            bbtnRemoveParameters.Enabled = Directory.Exists(Path.EditValue.ToString());
            bbtnStart.EndUpdate();
            PelteDex.Properties.Settings.Default.FamilyPath = Path.Text;
            PelteDex.Properties.Settings.Default.Save();
        }

        private void checkEditSkipParameter_CheckedChanged(object sender, EventArgs e)
        {
            // Persisted at once, so the choice survives a restart of the form.
            PelteDex.Properties.Settings.Default.SkipParameter = checkEditSkipParameter.Checked;
            PelteDex.Properties.Settings.Default.Save();
        }

        private void CleanupBackupFiles_CheckedChanged(object sender, EventArgs e)
        {
            // Read by all three batch runs to decide whether Utils.CleanupBackupFiles runs after
            // the last file.
            PelteDex.Properties.Settings.Default.CleanupBackupFiles = CleanupBackupFiles.Checked;
            PelteDex.Properties.Settings.Default.Save();
        }

        private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // GetRow returns null for an empty grid or an invalid handle, which disables the
            // button.
            bbtnDeleteParameter.Enabled = gridView1.GetRow(gridView1.FocusedRowHandle) is ParameterDataBase;
        }

        private void gridView1_DataSourceChanged(object sender, EventArgs e)
        {
            bbtnDeleteParameter.Enabled = gridView1.GetRow(gridView1.FocusedRowHandle) is ParameterDataBase;
        }

        /// <summary>
        /// Chooses the Value cell editor from each row's parameter type. Yes/No rows get a check
        /// box and integer rows get a spin editor. Length gets a spin editor only on normal rows.
        /// Shared rows use their definition's type when FamilyDefinition is set.
        /// </summary>
        private void GridView1OnCustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            var view = sender as GridView;
            // Only the column whose field name matches the table string gets a custom editor. All
            // other columns keep their default editor.
            if (e.Column.FieldName != StringTable.qq(1896754479))
            {
                return;
            }

            // Rows that are neither plain nor shared rows keep the column's default editor.
            var familyParameterData = view.GetRow(e.RowHandle) as FamilyParameterData;
            if (familyParameterData != null)
            {
                switch (familyParameterData.ParameterType)
                {
                    case ParameterType.YesNo:
                        e.RepositoryItem = repositoryItemCheckEdit1;
                        break;
                    case ParameterType.Integer:
                    case ParameterType.Length:
                        e.RepositoryItem = repositoryItemSpinEdit1;
                        break;
                    default:
                        e.RepositoryItem = repositoryItemTextEdit1;
                        break;
                }
            }

            // Runs after the plain-row block, so a row that matches both ends with the editor
            // chosen here. A shared row with no FamilyDefinition keeps whatever the first block
            // chose.
            var sharedFamilyParameterData = view.GetRow(e.RowHandle) as SharedFamilyParameterData;
            if (sharedFamilyParameterData != null && sharedFamilyParameterData.FamilyDefinition != null)
            {
                switch (sharedFamilyParameterData.FamilyDefinition.ParameterType)
                {
                    case ParameterType.YesNo:
                        e.RepositoryItem = repositoryItemCheckEdit1;
                        break;
                    case ParameterType.Integer:
                        e.RepositoryItem = repositoryItemSpinEdit1;
                        break;
                    default:
                        e.RepositoryItem = repositoryItemTextEdit1;
                        break;
                }
            }
        }

        #endregion Layoutcontrol events

        #region methods

        /// <summary>
        /// For every group in the application's shared parameter file, adds all of its definitions
        /// to the family as type parameters in the graphics group, with one transaction per group.
        /// It then lists the parameters in a TaskDialog and reorders them.
        /// </summary>
        public void AddSharedParameters(UIDocument uidoc)
        {
            var doc = uidoc.Document;

            var defiFile = uidoc.Application.Application.OpenSharedParameterFile();
            var fm = doc.FamilyManager;
            foreach (DefinitionGroup definitionGroup in defiFile.Groups)
            {
                // Cast throws if a group holds a definition that is not an ExternalDefinition. The
                // Select call passes each item through unchanged.
                IEnumerable<ExternalDefinition> exdefs = definitionGroup.Definitions.Cast<ExternalDefinition>()
                  .Select<ExternalDefinition, ExternalDefinition>(a => a);
                using (var target = new Autodesk.Revit.DB.Transaction(doc))
                {
                    target.Start(StringTable.qq(1896854447));
                    foreach (var exDef in exdefs)
                    {
                        fm.AddParameter(exDef, BuiltInParameterGroup.PG_GRAPHICS, false);
                    }
                    target.Commit();
                }
            }
            var names = fm.GetParameters();
            var Debug = String.Empty;
            foreach (var nam in names)
            {
                Debug += $"{nam.Definition.Name.ToString()}" + "\n";
            }
            TaskDialog.Show("parameters", Debug);
            // Builds the new order. Markierungstyp, Name, Index and Bilddateiname come first, in
            // that order, for those that exist. Every other parameter follows in its GetParameters
            // order. Example: A, Name, Markierungstyp, B becomes Markierungstyp, Name, A, B.
            List<FamilyParameter> newParameterList = new List<FamilyParameter>();
            foreach (var paramter in names)
            {
                if (paramter.Definition.Name.ToString() == "Markierungstyp")
                {
                    newParameterList.Insert(newParameterList.Count, paramter);
                    break;
                }
            }
            foreach (var paramter in names)
            {
                if (paramter.Definition.Name.ToString() == "Name")
                {
                    newParameterList.Insert(newParameterList.Count, paramter);
                    break;
                }
            }
            foreach (var paramter in names)
            {
                if (paramter.Definition.Name.ToString() == "Index")
                {
                    newParameterList.Insert(newParameterList.Count, paramter);
                    break;
                }
            }
            foreach (var paramter in names)
            {
                if (paramter.Definition.Name.ToString() == "Bilddateiname")
                {
                    newParameterList.Insert(newParameterList.Count, paramter);
                    break;
                }
            }
            // Appends every parameter not yet placed, so the list holds each family parameter
            // exactly once.
            foreach (var paramter in names)
            {
                if (!newParameterList.Contains(paramter))
                {
                    newParameterList.Insert(newParameterList.Count, paramter);
                }
            }
            {
                var Debug1 = String.Empty;
                foreach (var nam in newParameterList)
                {
                    Debug1 += $"{nam.Definition.Name.ToString()}" + "\n";
                }

                TaskDialog.Show("new parameters", Debug1);
                using (var t = new Transaction(doc))
                {
                    t.Start("test");
                    // The reorder runs in its own transaction, after the additions above have been
                    // committed.
                    fm.ReorderParameters(newParameterList);
                    t.Commit();
                }
            }

        }
        private SpecTypeEnum GetSpecType(string par)
        {
            return SpecTypeEnum.Text;
        }
        #endregion methods

        #region Task

        /// <summary>
        /// Removes, from every family file found under the folder and its subfolders, each
        /// parameter named by a grid row, whether plain or shared. The Selected flag is ignored.
        /// Each file is opened without a UI view, changed in one transaction, saved and closed. An
        /// error in one file is shown and the loop goes on to the next.
        /// </summary>
        private void StartProject()
        {
            Document doc;
            var directory = new DirectoryInfo(Path.EditValue.ToString());

            var searchOption = SearchOption.AllDirectories;
            // Utils.GetFamilyFiles supplies the file list for the folder and all of its
            // subfolders.
            var familyFiles = Utils.GetFamilyFiles(directory, searchOption);
            Stopwatch sw = new Stopwatch();
            sw.Start();

            foreach (var fileInfo in familyFiles)
            {
                try
                {
                    doc = _uidoc.Application.Application.OpenDocumentFile(fileInfo.FullName);
                    // Read-only files are passed over without being edited or saved.
                    if (doc.IsReadOnlyFile)
                    {
                        continue;
                    }

                    using (Transaction t1 = new Transaction(doc, "parameterEdit"))
                    {
                        t1.Start();
                        // Walks the data rows by visible index. GetRowHandle turns each index into
                        // a handle, so the view's current sort and filter decide the order and
                        // which rows take part.
                        for (int rowhandel = 0; rowhandel < gridView1.DataRowCount; rowhandel++)
                        {
                            var handelId = gridView1.GetRowHandle(rowhandel);
                            var parameterDataBase = gridView1.GetRow(handelId) as ParameterDataBase;
                            if (parameterDataBase == null)
                            {
                                continue;
                            }
                            var familyParameterData = parameterDataBase as FamilyParameterData;
                            if (familyParameterData != null)
                            {
                                // Parameters are looked up by the row's Parameter name. A name
                                // missing from the family is simply skipped.
                                var famParam = doc.FamilyManager.get_Parameter(familyParameterData.Parameter);
                                if (famParam != null)
                                {
                                    doc.FamilyManager.RemoveParameter(famParam);
                                }
                            }
                            var sharedFamilyParameterData = parameterDataBase as SharedFamilyParameterData;
                            if (sharedFamilyParameterData != null)
                            {
                                var sharedParam = doc.FamilyManager.get_Parameter(sharedFamilyParameterData.Parameter);
                                if (sharedParam != null)
                                {
                                    doc.FamilyManager.RemoveParameter(sharedParam);
                                }
                            }
                        }
                        // The preview is updated and the document regenerated inside the
                        // transaction, before commit.
                        Utils.UpdatePreviewView(doc);

                        doc.Regenerate();
                        t1.Commit();
                    }

                    doc.Save();
                    doc.Close();
                }
                catch (Exception e)
                {
                    XtraMessageBox.Show(e.Message);
                }
            }

            // Backup cleanup runs once, after all files, and only when the check box is ticked.
            if (CleanupBackupFiles.Checked)
            {
                Utils.CleanupBackupFiles(directory, searchOption);
            }
            sw.Stop();
            // Shows the elapsed time of the whole run, measured by the stopwatch started before
            // the first file.
            XtraMessageBox.Show($"Fertig gestopt wurden es hat {sw.Elapsed} gedauert");
        }

        /// <summary>
        /// Applies the grid rows to every family file under the folder. Each file is opened and
        /// activated in the UI, AddNewMaterialParameter runs in one transaction, and the file is
        /// saved over itself. The active view is then zoomed to fit and the file saved again.
        /// Finally the previously active document is reactivated and the family saved and closed.
        /// An empty grid returns before any file is touched.
        /// </summary>
        private void UpdateProject()
        {
            Document doc;

            if (gridView1.DataRowCount == 0)
            {
                return;
            }

            var directory = new DirectoryInfo(Path.EditValue.ToString());

            var searchOption = SearchOption.AllDirectories;
            var familyFiles = Utils.GetFamilyFiles(directory, searchOption);
            Stopwatch sw = new Stopwatch();
            sw.Start();
            // Remembered so that it can be reactivated after each family, leaving the family no
            // longer active when SaveAndClose runs.
            var selectedUIDocument = _uidoc.Application.ActiveUIDocument;

            foreach (var fileInfo in familyFiles)
            {
                try
                {
                    // Opening in the UI, rather than in the background as StartProject does, gives
                    // the family open UI views for the zoom step below.
                    var familyDocument = _uidoc.Application.OpenAndActivateDocument(fileInfo.FullName);
                    doc = familyDocument.Document;

                    // Saves overwrite the family file in place, compacted and with at most one
                    // backup copy.
                    var options = new SaveAsOptions();
                    options.Compact = true;
                    options.OverwriteExistingFile = true;
                    var previewSetting = doc.GetDocumentPreviewSettings();
                    previewSetting.ForceViewUpdate(true);
                    options.MaximumBackups = 1;
                    if (doc.IsReadOnlyFile)
                    {
                        continue;
                    }

                    using (Transaction t1 = new Transaction(doc, StringTable.qq(1896854253)))
                    {
                        t1.Start();
                        AddNewMaterialParameter(doc, gridView1);

                        Utils.UpdatePreviewView(doc);

                        doc.Regenerate();
                        t1.Commit();
                        // The first save stores the parameter changes as soon as the transaction
                        // has committed.
                        doc.SaveAs(familyDocument.Document.PathName, options);
                    }

                    var activeView = doc.ActiveView;
                    UIView uiview1 = null;
                    var uiviews = familyDocument.GetOpenUIViews();
                    using (Transaction t1 = new Transaction(doc, StringTable.qq(1896854265)))
                    {
                        foreach (var uiView in uiviews)
                        {
                            // Finds the UI view that shows the document's active view. Only that
                            // one is zoomed, regenerated and saved, and the search stops there. If
                            // none matches, the transaction is never started.
                            var viewlist = uiView.ViewId.Equals(activeView.Id);

                            if (viewlist)
                            {
                                uiview1 = uiView;
                                uiview1.ZoomToFit();
                                t1.Start();
                                doc.Regenerate();

                                t1.Commit();
                                Utils.UpdatePreviewView(doc);
                                doc.SaveAs(familyDocument.Document.PathName, options);
                                break;
                            }
                        }
                    }

                    // Reactivates the document that was active before the run, by path, before the
                    // family is saved and closed.
                    selectedUIDocument.Application.OpenAndActivateDocument(
                      selectedUIDocument.Document.PathName);
                    familyDocument.SaveAndClose();
                }
                catch (Exception e)
                {
                    XtraMessageBox.Show(e.Message);
                }
            }

            if (CleanupBackupFiles.Checked)
            {
                Utils.CleanupBackupFiles(directory, searchOption);
            }
            sw.Stop();
            XtraMessageBox.Show($"Fertig gestopt wurden es hat {sw.Elapsed} gedauert");
        }

        /// <summary>
        /// Follows the same per-file sequence as UpdateProject: open and activate, one transaction,
        /// save, zoom the active view, save again, reactivate the original document, then save and
        /// close. The only difference is that the transaction runs SetMaterialsParameterValues
        /// instead of adding parameters.
        /// </summary>
        private void SaveProject()
        {
            Document doc;

            if (gridView1.DataRowCount == 0)
            {
                return;
            }

            var directory = new DirectoryInfo(Path.EditValue.ToString());

            var searchOption = SearchOption.AllDirectories;
            var familyFiles = Utils.GetFamilyFiles(directory, searchOption);
            Stopwatch sw = new Stopwatch();
            sw.Start();
            var selectedUIDocument = _uidoc.Application.ActiveUIDocument;

            foreach (var fileInfo in familyFiles)
            {
                try
                {
                    var familyDocument = _uidoc.Application.OpenAndActivateDocument(fileInfo.FullName);
                    doc = familyDocument.Document;

                    var options = new SaveAsOptions();
                    options.Compact = true;
                    options.OverwriteExistingFile = true;
                    var previewSetting = doc.GetDocumentPreviewSettings();
                    previewSetting.ForceViewUpdate(true);
                    options.MaximumBackups = 1;
                    if (doc.IsReadOnlyFile)
                    {
                        continue;
                    }

                    using (Transaction t1 = new Transaction(doc, StringTable.qq(1896854215)))
                    {
                        t1.Start();
                        // Named arguments only. Both values are the same as in the positional call
                        // in UpdateProject.
                        SetMaterialsParameterValues(doc2: doc, dgv_parameters: gridView1);

                        Utils.UpdatePreviewView(doc);

                        doc.Regenerate();
                        t1.Commit();
                        doc.SaveAs(familyDocument.Document.PathName, options);
                    }

                    var activeView = doc.ActiveView;
                    UIView uiview1 = null;
                    var uiviews = familyDocument.GetOpenUIViews();
                    using (Transaction t1 = new Transaction(doc, StringTable.qq(1896854265)))
                    {
                        foreach (var uiView in uiviews)
                        {
                            var viewlist = uiView.ViewId.Equals(activeView.Id);

                            if (viewlist)
                            {
                                uiview1 = uiView;
                                uiview1.ZoomToFit();
                                t1.Start();
                                doc.Regenerate();

                                t1.Commit();
                                Utils.UpdatePreviewView(doc);
                                doc.SaveAs(familyDocument.Document.PathName, options);
                                break;
                            }
                        }
                    }

                    selectedUIDocument.Application.OpenAndActivateDocument(
                      selectedUIDocument.Document.PathName);
                    familyDocument.SaveAndClose();
                }
                catch (Exception e)
                {
                    XtraMessageBox.Show(e.Message);
                }
            }

            if (CleanupBackupFiles.Checked)
            {
                Utils.CleanupBackupFiles(directory, searchOption);
            }
            sw.Stop();
            XtraMessageBox.Show($"Fertig gestopt wurden es hat {sw.Elapsed} gedauert");
        }

        /// <summary>
        /// Runs in two passes over the visible grid rows. The first pass removes and re-creates
        /// parameters. The second sets formulas, so that by then every row's parameter, including
        /// those of later rows, already exists in the family. The caller owns the open transaction.
        /// </summary>
        void AddNewMaterialParameter(Document doc2, GridView dgv_parameters)
        {
            for (int rowhandel = 0; rowhandel < gridView1.DataRowCount; rowhandel++)
            {
                var handelId = gridView1.GetRowHandle(rowhandel);
                var parameterDataBase = gridView1.GetRow(handelId) as ParameterDataBase;
                if (parameterDataBase == null)
                {
                    continue;
                }
                // An existing parameter with this name decides whether the skip option applies.
                // Trace with the skip box ticked: an existing parameter whose row is not marked
                // RemoveParameter is kept untouched, while a row marked RemoveParameter removes it
                // without re-adding it. With the box clear, an existing parameter is always
                // removed and then re-added unless RemoveParameter is set.
                var FamParma = doc2.FamilyManager.get_Parameter(parameterDataBase.Parameter);
                if (FamParma != null)
                {
                    if (checkEditSkipParameter.Checked && parameterDataBase.RemoveParameter == false)
                    {
                        continue;
                    }
                }
              

                // Unselected rows are never changed in either pass.
                if (!parameterDataBase.Selected)
                {
                    continue;
                }
                var FamilyParameterData = parameterDataBase as FamilyParameterData;
                if (FamilyParameterData != null)
                {
                    if (FamParma!=null)
                    {
                        doc2.FamilyManager.RemoveParameter(FamParma);

                    }
                    // The parameter returned by AddParameter is stored on the row so the second
                    // pass can use it for the formula.
                    if (!FamilyParameterData.RemoveParameter)
                    {
                        FamilyParameterData.FamilyParameter = FamilyParameterData.AddParameter(doc2);
                    }

                     
                }
                var sharedFamilyParameterData = parameterDataBase as SharedFamilyParameterData;

                if (sharedFamilyParameterData != null)
                {
                    // Shared rows look up the name again here, then remove and re-add the
                    // parameter through the row's own AddParameter, which needs the UIDocument as
                    // well.
                    var sharedParam = doc2.FamilyManager.get_Parameter(sharedFamilyParameterData.Parameter);
                    if (sharedParam != null)
                    {
                        doc2.FamilyManager.RemoveParameter(sharedParam);

                    }
                    if (!sharedFamilyParameterData.RemoveParameter)
                    {
                        sharedFamilyParameterData.FamilyParameter = sharedFamilyParameterData.AddParameter(_uidoc, doc2);
                    }      
                }
    
            }  
            for (int rowhandel = 0; rowhandel < gridView1.DataRowCount; rowhandel++)
            {
                var handelId = gridView1.GetRowHandle(rowhandel);
                var parameterDataBase = gridView1.GetRow(handelId) as ParameterDataBase;
                if (parameterDataBase == null)
                {
                    continue;
                }
                if (!parameterDataBase.Selected)
                {
                    continue;
                }
                // Note that the skip condition differs from the first pass. Here, with the skip
                // box ticked, rows marked RemoveParameter are passed over. Kept parameters still
                // get their formula, because their row is not marked for removal.
                if (checkEditSkipParameter.Checked && parameterDataBase.RemoveParameter)
                {
                    continue;
                }
                var famParam = doc2.FamilyManager.get_Parameter(parameterDataBase.Parameter);
                var FamilyParameterData = parameterDataBase as FamilyParameterData;
                if (FamilyParameterData != null)
                {

                    // Refreshes the row's FamilyParameter from the document, covering parameters
                    // kept by the skip rule in the first pass.
                    if (famParam != null)
                    {
                        FamilyParameterData.FamilyParameter = famParam;
                    }

                    // A formula is applied only when it is non-empty, a parameter is known, and
                    // Revit reports that it can take a formula.
                    if (!string.IsNullOrEmpty(FamilyParameterData.Formula) && FamilyParameterData.FamilyParameter != null && (FamilyParameterData.FamilyParameter.CanAssignFormula))
                    {
                        try
                        {
                            if (FamilyParameterData.RemoveParameter == false)
                            {
                                // SetFormula failures are swallowed, so one bad formula leaves
                                // that parameter without a formula but does not abort the family.
                                doc2.FamilyManager.SetFormula(FamilyParameterData.FamilyParameter, FamilyParameterData.Formula);
                            }

                        }
                        catch (Exception)
                        { }

                    }

                }
                var sharedFamilyParameterData = parameterDataBase as SharedFamilyParameterData;
              
                if (sharedFamilyParameterData != null)
                {

                    if (famParam != null)
                    {
                        sharedFamilyParameterData.FamilyParameter = famParam;
                    }
                    // Same conditions and error handling as for plain rows above.
                    if (!string.IsNullOrEmpty(sharedFamilyParameterData.Formula) && sharedFamilyParameterData.FamilyParameter != null && (sharedFamilyParameterData.FamilyParameter.CanAssignFormula))
                    {
                        try
                        {
                            if (sharedFamilyParameterData.RemoveParameter == false)
                            {
                            doc2.FamilyManager.SetFormula(sharedFamilyParameterData.FamilyParameter, sharedFamilyParameterData.Formula);
                            }
                        }
                        catch (Exception)
                        { }

                    }
                }
            }

        }

        /// <summary>
        /// For each selected row whose parameter already exists in the family, copies the
        /// description of the row's shared definition onto that parameter. Plain rows and missing
        /// parameters change nothing. The caller owns the transaction.
        /// </summary>
        void SetMaterialsParameterValues(Document doc2, GridView dgv_parameters)
        {
            for (int rowhandel = 0; rowhandel < gridView1.DataRowCount; rowhandel++)
            {
                var handelId = gridView1.GetRowHandle(rowhandel);
                var parameterDataBase = gridView1.GetRow(handelId) as ParameterDataBase;
                if (parameterDataBase == null)
                {
                    continue;
                }
                if (!parameterDataBase.Selected)
                {
                    continue;
                }
               

                // The lookup is by the row's Parameter name. No parameter is created here.
                var famParam = doc2.FamilyManager.get_Parameter(parameterDataBase.Parameter);
                if (famParam != null)
                {
                    var sharedFamilyParameterData = parameterDataBase as SharedFamilyParameterData;
                    if (sharedFamilyParameterData != null && sharedFamilyParameterData.FamilyDefinition != null)
                    {
                        // Rows are skipped unless FamilyDefinition is set, which happens when the row is
                        // created or when a template is loaded and its definition is found in the
                        // shared parameter file.
                        var description = sharedFamilyParameterData.FamilyDefinition.Description;
                        doc2.FamilyManager.SetDescription(famParam, description);
                    }
                }
            }
        }
        #endregion

        #region designer

        /// <summary>
        /// Layout fields follow. They are assigned in InitializeComponent.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupParameter;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar1;
        private DevExpress.XtraBars.BarButtonItem bbtnAddParameter;
        private DevExpress.XtraBars.BarButtonItem bbtnAddSharedParameter;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraGrid.GridControl gcParameter;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        /// <summary>
        /// Public. It holds the root folder that all three batch runs search.
        /// </summary>
        public DevExpress.XtraEditors.ButtonEdit Path;
        private DevExpress.XtraEditors.XtraFolderBrowserDialog xtraFolderBrowserDialog1;
        private DevExpress.XtraEditors.SimpleButton btnEditParameter;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        /// <summary>
        /// Public. Its checked state controls backup cleanup after each batch run.
        /// </summary>
        public DevExpress.XtraEditors.CheckEdit CleanupBackupFiles;
        /// <summary>
        /// Despite its name, this is a SaveFileDialog. It is used for writing templates.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog openFileDialog1;
        private DevExpress.XtraBars.BarButtonItem bbtnLoadTemplate;
        private DevExpress.XtraBars.BarButtonItem bbtnSaveTemplate;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupTemplate;
        private DevExpress.XtraEditors.XtraOpenFileDialog xtraOpenFileDialog1;
        private DevExpress.XtraBars.BarButtonItem bbtnStart;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupStart;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        /// <summary>
        /// Hidden button that runs StartProject.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem bbtnRemoveParameters;
        /// <summary>
        /// Hidden button for the DataStoreHelper round trip on grid row 0.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem bbtnTest;
        private DevExpress.XtraBars.BarButtonItem bbtnDeleteParameter;
        private DevExpress.XtraEditors.CheckEdit checkEditSkipParameter;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        /// <summary>
        /// Template open dialog. Its FileOk handler loads the chosen file.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialogTemplate;
        private DevExpress.XtraBars.BarButtonItem bbtnSaveProject;
        /// <summary>
        /// Container that owns the DevExpress folder browser and open-file dialogs created with it.
        /// It is disposed with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the component container only when called from Dispose, not from a finalizer.
        /// The base class then disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the ribbon, the grid with its repository editors, and the path and option
        /// controls, and wires their events. The Start and remove buttons begin disabled until
        /// Path_EditValueChanged finds an existing folder.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddParameters));
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.bbtnAddParameter = new DevExpress.XtraBars.BarButtonItem();
            this.bbtnAddSharedParameter = new DevExpress.XtraBars.BarButtonItem();
            this.bbtnLoadTemplate = new DevExpress.XtraBars.BarButtonItem();
            this.bbtnSaveTemplate = new DevExpress.XtraBars.BarButtonItem();
            this.bbtnStart = new DevExpress.XtraBars.BarButtonItem();
            this.bbtnRemoveParameters = new DevExpress.XtraBars.BarButtonItem();
            this.bbtnTest = new DevExpress.XtraBars.BarButtonItem();
            this.bbtnDeleteParameter = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupTemplate = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroupParameter = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroupStart = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonStatusBar1 = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.checkEditSkipParameter = new DevExpress.XtraEditors.CheckEdit();
            this.btnEditParameter = new DevExpress.XtraEditors.SimpleButton();
            this.CleanupBackupFiles = new DevExpress.XtraEditors.CheckEdit();
            this.gcParameter = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.Path = new DevExpress.XtraEditors.ButtonEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.xtraFolderBrowserDialog1 = new DevExpress.XtraEditors.XtraFolderBrowserDialog(this.components);
            this.xtraOpenFileDialog1 = new DevExpress.XtraEditors.XtraOpenFileDialog(this.components);
            this.openFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialogTemplate = new System.Windows.Forms.OpenFileDialog();
            this.bbtnSaveProject = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSkipParameter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CleanupBackupFiles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcParameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Path.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.EmptyAreaImageOptions.ImagePadding = new System.Windows.Forms.Padding(35, 39, 35, 39);
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.bbtnAddParameter,
            this.bbtnAddSharedParameter,
            this.bbtnLoadTemplate,
            this.bbtnSaveTemplate,
            this.bbtnStart,
            this.bbtnRemoveParameters,
            this.bbtnTest,
            this.bbtnDeleteParameter,
            this.bbtnSaveProject});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ribbonControl1.MaxItemId = 10;
            this.ribbonControl1.Name = StringTable.qq(1896808390);
            this.ribbonControl1.OptionsMenuMinWidth = 385;
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.Size = new System.Drawing.Size(1041, 195);
            this.ribbonControl1.StatusBar = this.ribbonStatusBar1;
            this.ribbonControl1.Click += new System.EventHandler(this.ribbonControl1_Click);
            // 
            // bbtnAddParameter
            // 
            this.bbtnAddParameter.Caption = StringTable.qq(1896854253);
            this.bbtnAddParameter.Id = 1;
            this.bbtnAddParameter.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.qq(1896854306))));
            this.bbtnAddParameter.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(StringTable.qq(1896854293))));
            this.bbtnAddParameter.Name = StringTable.qq(1896854337);
            this.bbtnAddParameter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.bbtnAddParameter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtnAddParameter_ItemClick);
            // 
            // bbtnAddSharedParameter
            // 
            this.bbtnAddSharedParameter.Caption = StringTable.qq(1896853669);
            this.bbtnAddSharedParameter.Id = 2;
            this.bbtnAddSharedParameter.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.qq(1896853640))));
            this.bbtnAddSharedParameter.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(StringTable.qq(1896853749))));
            this.bbtnAddSharedParameter.Name = StringTable.qq(1896853563);
            this.bbtnAddSharedParameter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.bbtnAddSharedParameter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtnAddSharedParameter_ItemClick);
            // 
            // bbtnLoadTemplate
            // 
            this.bbtnLoadTemplate.Caption = StringTable.qq(1896853529);
            this.bbtnLoadTemplate.Id = 3;
            this.bbtnLoadTemplate.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.qq(1896853603))));
            this.bbtnLoadTemplate.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(StringTable.qq(1896853594))));
            this.bbtnLoadTemplate.Name = StringTable.qq(1896853902);
            this.bbtnLoadTemplate.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.bbtnLoadTemplate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtnLoadTemplate_ItemClick);
            // 
            // bbtnSaveTemplate
            // 
            this.bbtnSaveTemplate.Caption = StringTable.qq(1896853914);
            this.bbtnSaveTemplate.Id = 4;
            this.bbtnSaveTemplate.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.qq(1896853988))));
            this.bbtnSaveTemplate.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(StringTable.qq(1896853983))));
            this.bbtnSaveTemplate.Name = StringTable.qq(1896853811);
            this.bbtnSaveTemplate.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.bbtnSaveTemplate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtnSaveTemplate_ItemClick);
            // 
            // bbtnStart
            // 
            this.bbtnStart.Caption = StringTable.qq(1896853791);
            this.bbtnStart.Enabled = false;
            this.bbtnStart.Id = 5;
            this.bbtnStart.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.qq(1896853863))));
            this.bbtnStart.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(StringTable.qq(1896853842))));
            this.bbtnStart.Name = StringTable.qq(1896857242);
            this.bbtnStart.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.bbtnStart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtnStart_ItemClick);
            // 
            // bbtnRemoveParameters
            // 
            this.bbtnRemoveParameters.Caption = StringTable.qq(1896857338);
            this.bbtnRemoveParameters.Enabled = false;
            this.bbtnRemoveParameters.Id = 6;
            this.bbtnRemoveParameters.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.qq(1896857282))));
            this.bbtnRemoveParameters.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(StringTable.qq(1896857137))));
            this.bbtnRemoveParameters.Name = StringTable.qq(1896857209);
            this.bbtnRemoveParameters.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.bbtnRemoveParameters.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbtnRemoveParameters.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtnRemoveParameters_ItemClick);
            // 
            // bbtnTest
            // 
            this.bbtnTest.Caption = StringTable.qq(1896805754);
            this.bbtnTest.Id = 7;
            this.bbtnTest.Name = StringTable.qq(1896805754);
            this.bbtnTest.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bbtnTest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtnTest_ItemClick);
            // 
            // bbtnDeleteParameter
            // 
            this.bbtnDeleteParameter.Caption = StringTable.qq(1896857177);
            this.bbtnDeleteParameter.Enabled = false;
            this.bbtnDeleteParameter.Id = 8;
            this.bbtnDeleteParameter.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.qq(1896857535))));
            this.bbtnDeleteParameter.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject(StringTable.qq(1896857497))));
            this.bbtnDeleteParameter.Name = StringTable.qq(1896857548);
            this.bbtnDeleteParameter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.bbtnDeleteParameter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtnDeleteParameter_ItemClick);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroupTemplate,
            this.ribbonPageGroupParameter,
            this.ribbonPageGroupStart});
            this.ribbonPage1.Name = StringTable.qq(1896805703);
            this.ribbonPage1.Text = StringTable.qq(1896851762);
            // 
            // ribbonPageGroupTemplate
            // 
            this.ribbonPageGroupTemplate.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroupTemplate.ItemLinks.Add(this.bbtnLoadTemplate);
            this.ribbonPageGroupTemplate.ItemLinks.Add(this.bbtnSaveTemplate);
            this.ribbonPageGroupTemplate.Name = StringTable.qq(1896807013);
            this.ribbonPageGroupTemplate.Text = StringTable.qq(1896857563);
            // 
            // ribbonPageGroupParameter
            // 
            this.ribbonPageGroupParameter.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroupParameter.ItemLinks.Add(this.bbtnAddParameter);
            this.ribbonPageGroupParameter.ItemLinks.Add(this.bbtnAddSharedParameter);
            this.ribbonPageGroupParameter.ItemLinks.Add(this.bbtnDeleteParameter);
            this.ribbonPageGroupParameter.Name = StringTable.qq(1896805717);
            this.ribbonPageGroupParameter.Text = StringTable.qq(1896755166);
            // 
            // ribbonPageGroupStart
            // 
            this.ribbonPageGroupStart.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroupStart.ItemLinks.Add(this.bbtnStart);
            this.ribbonPageGroupStart.ItemLinks.Add(this.bbtnRemoveParameters);
            this.ribbonPageGroupStart.ItemLinks.Add(this.bbtnTest);
            this.ribbonPageGroupStart.ItemLinks.Add(this.bbtnSaveProject);
            this.ribbonPageGroupStart.Name = StringTable.qq(1896758213);
            this.ribbonPageGroupStart.Text = StringTable.qq(1896854692);
            // 
            // ribbonStatusBar1
            // 
            this.ribbonStatusBar1.Location = new System.Drawing.Point(0, 782);
            this.ribbonStatusBar1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ribbonStatusBar1.Name = StringTable.qq(1896807006);
            this.ribbonStatusBar1.Ribbon = this.ribbonControl1;
            this.ribbonStatusBar1.Size = new System.Drawing.Size(1041, 30);
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.checkEditSkipParameter);
            this.layoutControl1.Controls.Add(this.btnEditParameter);
            this.layoutControl1.Controls.Add(this.CleanupBackupFiles);
            this.layoutControl1.Controls.Add(this.gcParameter);
            this.layoutControl1.Controls.Add(this.Path);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 195);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.layoutControl1.Name = StringTable.qq(1896787722);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(1041, 587);
            this.layoutControl1.TabIndex = 2;
            this.layoutControl1.Text = StringTable.qq(1896787722);
            // 
            // checkEditSkipParameter
            // 
            this.checkEditSkipParameter.Location = new System.Drawing.Point(522, 544);
            this.checkEditSkipParameter.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.checkEditSkipParameter.MenuManager = this.ribbonControl1;
            this.checkEditSkipParameter.Name = StringTable.qq(1896857391);
            this.checkEditSkipParameter.Properties.Caption = StringTable.qq(1896857377);
            this.checkEditSkipParameter.Size = new System.Drawing.Size(371, 24);
            this.checkEditSkipParameter.StyleController = this.layoutControl1;
            this.checkEditSkipParameter.TabIndex = 8;
            this.checkEditSkipParameter.CheckedChanged += new System.EventHandler(this.checkEditSkipParameter_CheckedChanged);
            // 
            // btnEditParameter
            // 
            this.btnEditParameter.Location = new System.Drawing.Point(14, 544);
            this.btnEditParameter.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnEditParameter.Name = StringTable.qq(1896857466);
            this.btnEditParameter.Size = new System.Drawing.Size(250, 27);
            this.btnEditParameter.StyleController = this.layoutControl1;
            this.btnEditParameter.TabIndex = 7;
            this.btnEditParameter.Text = StringTable.qq(1896857413);
            this.btnEditParameter.Click += new System.EventHandler(this.bbtnEditParameter_ItemClick);
            this.btnEditParameter.ChangeUICues += new System.Windows.Forms.UICuesEventHandler(this.btnEditParameter_ChangeUICues);
            // 
            // CleanupBackupFiles
            // 
            this.CleanupBackupFiles.Location = new System.Drawing.Point(268, 544);
            this.CleanupBackupFiles.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.CleanupBackupFiles.MenuManager = this.ribbonControl1;
            this.CleanupBackupFiles.Name = StringTable.qq(1896784334);
            this.CleanupBackupFiles.Properties.Caption = StringTable.qq(1896784343);
            this.CleanupBackupFiles.Size = new System.Drawing.Size(250, 24);
            this.CleanupBackupFiles.StyleController = this.layoutControl1;
            this.CleanupBackupFiles.TabIndex = 6;
            this.CleanupBackupFiles.CheckedChanged += new System.EventHandler(this.CleanupBackupFiles_CheckedChanged);
            // 
            // gcParameter
            // 
            this.gcParameter.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.gcParameter.Location = new System.Drawing.Point(14, 67);
            this.gcParameter.MainView = this.gridView1;
            this.gcParameter.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gcParameter.MenuManager = this.ribbonControl1;
            this.gcParameter.Name = StringTable.qq(1896782680);
            this.gcParameter.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.repositoryItemCheckEdit1,
            this.repositoryItemSpinEdit1,
            this.repositoryItemComboBox1});
            this.gcParameter.Size = new System.Drawing.Size(1013, 471);
            this.gcParameter.TabIndex = 5;
            this.gcParameter.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.DetailHeight = 458;
            this.gridView1.GridControl = this.gcParameter;
            this.gridView1.Name = StringTable.qq(1896781991);
            this.gridView1.OptionsBehavior.AlignGroupSummaryInGroupRow = DevExpress.Utils.DefaultBoolean.False;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsEditForm.PopupEditFormWidth = 933;
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            this.gridView1.DataSourceChanged += new System.EventHandler(this.gridView1_DataSourceChanged);
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = StringTable.qq(1896856750);
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = StringTable.qq(1896856737);
            // 
            // repositoryItemSpinEdit1
            // 
            this.repositoryItemSpinEdit1.AutoHeight = false;
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEdit1.Name = StringTable.qq(1896856753);
            // 
            // repositoryItemComboBox1
            // 
            this.repositoryItemComboBox1.AutoHeight = false;
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBox1.Items.AddRange(new object[] {
            StringTable.qq(1896856704),
            StringTable.qq(1896856726)});
            this.repositoryItemComboBox1.Name = StringTable.qq(1896856815);
            // 
            // Path
            // 
            this.Path.Location = new System.Drawing.Point(14, 37);
            this.Path.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Path.MenuManager = this.ribbonControl1;
            this.Path.Name = StringTable.qq(1896801296);
            this.Path.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.Path.Size = new System.Drawing.Size(1013, 24);
            this.Path.StyleController = this.layoutControl1;
            this.Path.TabIndex = 4;
            this.Path.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.Path_ButtonClick);
            this.Path.EditValueChanged += new System.EventHandler(this.Path_EditValueChanged);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.emptySpaceItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5});
            this.layoutControlGroup1.Name = StringTable.qq(1896787188);
            this.layoutControlGroup1.Size = new System.Drawing.Size(1041, 587);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.Path;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = StringTable.qq(1896787164);
            this.layoutControlItem1.Size = new System.Drawing.Size(1017, 51);
            this.layoutControlItem1.Text = StringTable.qq(1896856831);
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(68, 17);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(883, 528);
            this.emptySpaceItem1.Name = StringTable.qq(1896786954);
            this.emptySpaceItem1.Size = new System.Drawing.Size(134, 33);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.gcParameter;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 51);
            this.layoutControlItem2.Name = StringTable.qq(1896786981);
            this.layoutControlItem2.Size = new System.Drawing.Size(1017, 477);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.CleanupBackupFiles;
            this.layoutControlItem3.Location = new System.Drawing.Point(254, 528);
            this.layoutControlItem3.Name = StringTable.qq(1896782007);
            this.layoutControlItem3.Size = new System.Drawing.Size(254, 33);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.btnEditParameter;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 528);
            this.layoutControlItem4.Name = StringTable.qq(1896781980);
            this.layoutControlItem4.Size = new System.Drawing.Size(254, 33);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.checkEditSkipParameter;
            this.layoutControlItem5.Location = new System.Drawing.Point(508, 528);
            this.layoutControlItem5.Name = StringTable.qq(1896800902);
            this.layoutControlItem5.Size = new System.Drawing.Size(375, 33);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // xtraFolderBrowserDialog1
            // 
            this.xtraFolderBrowserDialog1.SelectedPath = StringTable.qq(1896856778);
            // 
            // xtraOpenFileDialog1
            // 
            this.xtraOpenFileDialog1.Filter = StringTable.qq(1896856621);
            this.xtraOpenFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.xtraOpenFileDialog1_FileOk);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = StringTable.qq(1896856621);
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk_1);
            // 
            // openFileDialogTemplate
            // 
            this.openFileDialogTemplate.Filter = StringTable.qq(1896856621);
            this.openFileDialogTemplate.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // bbtnSaveProject
            // 
            this.bbtnSaveProject.Caption = StringTable.qq(1896856690);
            this.bbtnSaveProject.Id = 9;
            this.bbtnSaveProject.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject(StringTable.qq(1896857004))));
            this.bbtnSaveProject.Name = StringTable.qq(1896857069);
            this.bbtnSaveProject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbtnSaveProject_ItemClick);
            // 
            // frmAddParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1041, 812);
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.ribbonStatusBar1);
            this.Controls.Add(this.ribbonControl1);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = StringTable.qq(1896857024);
            this.Ribbon = this.ribbonControl1;
            this.StatusBar = this.ribbonStatusBar1;
            this.Text = StringTable.qq(1896856875);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSkipParameter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CleanupBackupFiles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcParameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Path.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion designer
    }
}
