/*
 * Provides a Revit add-in window for building a list of family and shared parameter rows, saving
 * and loading that list as XML, and applying it in bulk to every family file under a chosen
 * folder. The grid edits a single BindingList field, and every batch run reads its rows back
 * through the grid view. That means the current sort and filter decide the order and set of rows
 * used. loadData replaces the list and resolves shared rows against the shared parameter file
 * passed to the constructor. The batch methods open each family, change it inside a transaction,
 * save it over itself and return to the original document. The folder, backup-cleanup and
 * skip-existing choices are saved to settings as soon as they change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using CalviRix.Class;
using CalviRix.Class.Enums;
using CalviRix.Class.Extensions;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using PelteDex.CommonFunctions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CalviRix.Forms
{
    /// <summary>
    /// Ribbon form whose grid is the only editor of the parameter rows; ribbon buttons start the
    /// file, record and batch operations.
    /// </summary>
    public class frmAddParameters : RibbonForm
    {
        /// <summary>
        /// Shared parameter file given by the caller; loadData looks up group and definition names
        /// here, while new shared rows read the application's file instead.
        /// </summary>
        private DefinitionFile sharedParameterFile;
        /// <summary>
        /// UI document the form was opened from; its Application is used to open, activate and load
        /// family files.
        /// </summary>
        private UIDocument activeUiDocument;
        private Document activeDocument;
        /// <summary>
        /// Grid data source. loadData swaps in a new instance and rebinds it, so code must read
        /// this field when it runs and must not keep an older reference.
        /// </summary>
        private BindingList<ParameterDataBase> ParameterList = new BindingList<ParameterDataBase>();
        private IContainer components = null;

        private RibbonControl ribbonControl;
        private RibbonPage ribbonPage;
        private RibbonPageGroup ribbonPageGroupRecords;
        private RibbonStatusBar ribbonStatusBar;
        private BarButtonItem CreateFamilyParameterCommand;
        private BarButtonItem CreateSharedParameterCommand;
        private LayoutControl layoutControl;
        private GridControl ParameterList_Grid;
        private GridView ParameterList_View;
        private LayoutControlGroup layoutControlGroupRoot;
        private LayoutControlItem layoutControlItemPath;
        private EmptySpaceItem emptySpaceItem;
        private LayoutControlItem layoutControlItemGrid;
        /// <summary>
        /// Folder that holds the family files; it must exist before the Add Parameters button is
        /// enabled.
        /// </summary>
        public ButtonEdit Path;
        private XtraFolderBrowserDialog folderBrowserDialog1;
        private SimpleButton openFilesButton;
        private LayoutControlItem layoutControlItemCleanup;
        private LayoutControlItem layoutControlItemOpenFiles;
        /// <summary>
        /// When checked, each batch run calls Utils.CleanupBackupFiles on the folder after it has
        /// processed every file.
        /// </summary>
        public CheckEdit CleanupBackupFiles;
        private SaveFileDialog saveCSVFileDialog;
        private BarButtonItem OpenCommand;
        private BarButtonItem SaveCommand;
        private RibbonPageGroup ribbonPageGroupFile;
        private XtraOpenFileDialog xtraOpenFileDialog;
        private BarButtonItem AddDirectory;
        private RibbonPageGroup ribbonPageGroupTools;
        private RepositoryItemTextEdit Value_RitemTextbox;
        private RepositoryItemCheckEdit repositoryItemCheckEditYesNo;
        /// <summary>
        /// Spin editor given to the Value cell of Integer and Number rows.
        /// </summary>
        private RepositoryItemSpinEdit Value_Checkbox;
        private RepositoryItemComboBox repositoryItemComboBox;
        private BarButtonItem exportButton;
        private BarButtonItem RestoreValueCommand;
        private BarButtonItem DeleteRecordCommand;
        /// <summary>
        /// When checked, a selected row whose parameter already exists in a family is left alone
        /// unless that row is marked RemoveParameter.
        /// </summary>
        private CheckEdit SkipParameter;
        private LayoutControlItem layoutControlItemSkip;
        private OpenFileDialog openSharedParameterFile;
        private BarButtonItem FixDescriptionsCommand;

        public frmAddParameters(UIDocument doc, DefinitionFile sharedParameterFile)
        {
            // Controls must exist before the settings values are written into them below.
            InitializeComponent();
            LoadSvgImage();
            FontHelper.ApplyFont(this, Resources.Icons.Parameter.Index());
            this.sharedParameterFile = sharedParameterFile;
            this.activeDocument = doc.Document;
            this.activeUiDocument = doc;
            Path.Text = PelteDex.Properties.Settings.GetInstance().FamilyPath;
            this.CleanupBackupFiles.Checked = PelteDex.Properties.Settings.GetInstance().CleanupBackupFiles;
            SkipParameter.Checked = PelteDex.Properties.Settings.GetInstance().SkipParameter;
            // PopulateColumns builds columns from the bound list, so it has to run after
            // DataSource is assigned.
            this.ParameterList_Grid.DataSource = ParameterList;
            this.ParameterList_View.PopulateColumns();

            // Chooses the editor for each Value cell at draw and edit time, so the editor follows
            // the row's type without fixed column editors. For a family row, Integer and Number
            // get the spin editor, YesNo gets the check box and anything else gets plain text.
            ParameterList_View.CustomRowCellEdit += (object sender, CustomRowCellEditEventArgs e) =>
                {
                    if (sender is GridView gridView && e.Column.FieldName == "Value")
                    {

                        var familyParameterData = gridView.GetRow(e.RowHandle) as FamilyParameterData;
                        if (familyParameterData != null)
                        {
                            switch (familyParameterData.Type)
                            {
                                case SpecTypeEnum.Integer:
                                case SpecTypeEnum.Number:
                                    e.RepositoryItem = Value_Checkbox;
                                    break;
                                case SpecTypeEnum.YesNo:
                                    e.RepositoryItem = repositoryItemCheckEditYesNo;
                                    break;
                                default:
                                    e.RepositoryItem = Value_RitemTextbox; //use text for anything not yet accessed.
                                    break;
                            }
                        }

                        // A shared row gets a typed editor only after loadData has resolved its
                        // FamilyDefinition; rows added with the Shared Parameter button keep the
                        // default editor until the list is saved and reloaded.
                        var sharedParameterData = gridView.GetRow(e.RowHandle) as SharedFamilyParameterData;
                        if (sharedParameterData != null && sharedParameterData.FamilyDefinition != null)
                        {
                            // Convert modelData to specTypeId and get datatype enumerator as a string
                            string specLabel = LabelUtils.GetLabelForSpec(sharedParameterData.FamilyDefinition.GetDataType());
                            // Convert that string into an enumerator
                            SpecTypeEnum specType = StringToEnum(specLabel);
                            switch (specType)
                            {
                                case SpecTypeEnum.YesNo:
                                    e.RepositoryItem = repositoryItemCheckEditYesNo;
                                    break;
                                case SpecTypeEnum.Integer:
                                    e.RepositoryItem = Value_Checkbox;
                                    break;
                                default:
                                    e.RepositoryItem = Value_RitemTextbox; //use text for anything not yet accessed.
                                    break;
                            }
                        }
                    }
                };
        }

        /// <summary>
        /// If the SVG does not load, the helper returns null and the Fix Descriptions button keeps
        /// no image; the form still opens.
        /// </summary>
        private void LoadSvgImage()
        {
            var svgImage = SvgImageHelper.LoadSvgFromFile(Resources.Images.ParameterExport.Index());
            if (svgImage != null)
            {
                this.FixDescriptionsCommand.ImageOptions.SvgImage = svgImage;
            }
        }

        /// <summary>
        /// Only the ellipsis button opens the folder browser; cancelling the dialog leaves the
        /// current path unchanged.
        /// </summary>
        private void Path_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var editor = (ButtonEdit)sender;
            var selectedButton = e.Button;

            if (selectedButton.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {
                if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    // Setting EditValue raises Path_EditValueChanged, which checks the folder,
                    // updates the buttons and stores the path.
                    Path.EditValue = folderBrowserDialog1.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Appends a plain family parameter row: empty name, Text group and type, type-level rather
        /// than instance, with no value or formula. The BindingList makes the new row appear in the
        /// grid at once.
        /// </summary>
        private void CreateNewFamilyParameter(object sender, ItemClickEventArgs e)
        {
            var parameter = new FamilyParameterData();
            parameter.Parameter = String.Empty;
            parameter.ParameterGroup = GroupTypeId.Text;
            parameter.Type = SpecTypeEnum.Text;
            parameter.InstanceParameter = false;
            parameter.Value = string.Empty;
            parameter.Formula = String.Empty;
            ParameterList.Add(parameter);
        }

        /// <summary>
        /// Appends a shared parameter row pre-filled from the first group and the first definition
        /// in the application's shared parameter file, which is opened or created through the true
        /// argument.
        /// </summary>
        private void CreateNewFamilySharedParameter(object sender, ItemClickEventArgs e)
        {
            var parameter = new SharedFamilyParameterData { Parameter = String.Empty, InstanceParameter = false, Value = String.Empty, Formula = String.Empty };
            var sharedParameterFile = activeUiDocument.Application.Application.AccessOrCreateSharedParameterFile(true);

            var existingGroup = sharedParameterFile.Groups.FirstOrDefault();
            // If the file has no groups, the group, definition name and Guid stay unset and the
            // user must fill them in the grid.
            if (existingGroup != null)
            {
                parameter.DefinitionGroup = existingGroup.Name;
                var existingDefinition = existingGroup.Definitions.FirstOrDefault() as ExternalDefinition;
                if (existingDefinition != null)
                {
                    parameter.DefinitionName = existingDefinition.Name;
                    parameter.Guid = existingDefinition.GUID;
                }
            }
            ParameterList.Add(parameter);
        }

        private void OpenFilesTimer_Tick(object sender, EventArgs e)
        {
            var row = ParameterList_View.GetFocusedRow();
        }

        /// <summary>
        /// Open button. The dialog's FileOk handler passes the chosen XML file to loadData.
        /// </summary>
        private void xsFileDialog_ItemClick(object sender, ItemClickEventArgs e)
        {
            openSharedParameterFile.Title = "Select Shared Parameter File";
            openSharedParameterFile.ShowDialog();
        }

        /// <summary>
        /// FileOk handler of xtraOpenFileDialog; loads the chosen XML into the grid.
        /// </summary>
        private void fileDialogOpen_OnExceed(object sender, System.ComponentModel.CancelEventArgs e)
        {
            loadData(xtraOpenFileDialog.FileName);
        }

        /// <summary>
        /// PostEditor commits any cell still being edited so that it is in the list before the
        /// dialog's FileOk writes it out.
        /// </summary>
        private void xtraSaveFileDialog1_ItemClick(object sender, ItemClickEventArgs e)
        {
            ParameterList_View.PostEditor();
            saveCSVFileDialog.Title = "Save File";
            saveCSVFileDialog.ShowDialog();
        }

        /// <summary>
        /// Writes the rows as XML with XmlSerializer for BindingList of ParameterDataBase, not as
        /// CSV. Any existing file is deleted first. new UTF8Encoding() writes no byte order mark.
        /// </summary>
        private void ExportCSVDialog_FileOk(BindingList<ParameterDataBase> ParameterList, string FileName)
        {
            var serializer = new XmlSerializer(typeof(BindingList<ParameterDataBase>));
            if (File.Exists(FileName))
                File.Delete(FileName);
            using (var writer = new FileStream(FileName, FileMode.Create))
            {
                TextWriter textWriter = new StreamWriter(writer, new UTF8Encoding());
                serializer.Serialize(textWriter, ParameterList);
                // Closing the writer flushes the XML into the stream before the using block
                // disposes that stream.
                textWriter.Close();
                textWriter.Dispose();
            }

        }

        /// <summary>
        /// Loads an XML list written by ExportCSVDialog_FileOk. A missing file, unreadable XML or
        /// failed lookup throws into the catch, which shows only the message box. Because the field
        /// is replaced only after Deserialize returns, a failed load keeps the current rows.
        /// </summary>
        private void loadData(string path)
        {
            try
            {
                if (!File.Exists(path))
                    throw new FileNotFoundException(@"file does not exist", path);
                var parameterList = new BindingList<ParameterDataBase>();
                var serializer = new XmlSerializer(typeof(BindingList<ParameterDataBase>));
                using (var reader = new StreamReader(path))
                {
                    parameterList = (BindingList<ParameterDataBase>)serializer.Deserialize(reader);
                }

                // From here on, the grid still shows the old list until it is rebound below.
                ParameterList = parameterList;

                foreach (var item in ParameterList)
                {
                    var sharedParameterData = item as SharedFamilyParameterData;
                    if (sharedParameterData != null)
                    {
                        // Group and definition are matched by exact name, and the first match
                        // wins. A shared row with no match keeps a null FamilyDefinition and its
                        // saved Guid.
                        var group = sharedParameterFile.Groups.Where(entry => entry.Name == sharedParameterData.DefinitionGroup).FirstOrDefault();
                        if (group != null)
                        {
                            var extDefinition = group.Definitions.Where(definition => definition.Name == sharedParameterData.DefinitionName).FirstOrDefault() as ExternalDefinition;
                            if (extDefinition != null)
                            {
                                sharedParameterData.FamilyDefinition = extDefinition;

                                //needed to fix issue here where added shared parameters we not be synchornized with defition
                                sharedParameterData.Guid = extDefinition.GUID;
                            }
                        }

                    }

                }

                // Rebinding is required because the field now holds a new list instance. It also
                // raises DataSourceChanged, which resets the Delete button.
                ParameterList_Grid.DataSource = ParameterList;
                ParameterList_View.RefreshData();

            }
            catch (Exception e)
            {
                XtraMessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Write errors, such as a locked or read-only target, are shown in a message box; e.Cancel
        /// is not set, so the dialog still closes.
        /// </summary>
        private void saveFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            try
            {
                ExportCSVDialog_FileOk(ParameterList, saveCSVFileDialog.FileName);
            }
            catch (Exception exc)
            {
                XtraMessageBox.Show(exc.Message);
            }
        }

        private void layoutControlItem4_ClickAsync(object sender, EventArgs e)
        {

        }

        private void Path_ChangeUICues(object sender, UICuesEventArgs e)
        {

        }

        private void ExecuteToolPanel_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Commits the cell being edited so that its value takes part in the run.
            ParameterList_View.PostEditor();
            AddFamilyParameters();
        }

        /// <summary>
        /// Applies the selected rows to every family file under Path, including subfolders. An
        /// empty grid returns at once. Each file is opened and activated, changed in one
        /// transaction, saved over itself with compaction and one backup, and then closed after the
        /// starting document is reactivated. An exception in one file is shown, and the loop goes
        /// on with the next file; for example, with three families where one throws, two are saved.
        /// </summary>
        private void AddFamilyParameters()
        {
            if (ParameterList_View.DataRowCount == 0)
                return;
            // This local is the UI document active when the run starts. The loop reactivates it
            // after each family, while the field still supplies Application.
            var activeUiDocument = this.activeUiDocument.Application.ActiveUIDocument;
            var folder = new DirectoryInfo(Path.EditValue.ToString());
            // AllDirectories means families in nested subfolders are processed too.
            var subdirectorySearch = SearchOption.AllDirectories;
            var fileInfoList = Utils.GetFamilyFiles(folder, subdirectorySearch);
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            foreach (var file in fileInfoList)
            {
                try
                {
                    var uiDoc = this.activeUiDocument.Application.OpenAndActivateDocument(file.FullName);
                    var doc = uiDoc.Document;
                    var saveAsOptions = new SaveAsOptions();
                    saveAsOptions.Compact = true;
                    saveAsOptions.OverwriteExistingFile = true;

                    //This will allow the family doc to regenerate (Not waiting on user to switch view)
                    var docPrefs = doc.GetDocumentPreviewSettings();
                    docPrefs.ForceViewUpdate(true);

                    //This setting decreases the save times
                    saveAsOptions.MaximumBackups = 1;

                    // Read-only files are neither changed nor saved.
                    if (doc.IsReadOnlyFile)
                        continue;
                    using (var transaction = new Transaction(doc, "DLS"))
                    {
                        transaction.Start();

                        // Code to Add Parameters
                        AddSelectedRowToDocument(doc, ParameterList_View);

                        //adding this to fix issue where new parameters are no tupdatded in document, 
                        //for example going from yes/no to text
                        {
                            // Updating the preview and regenerating inside the same transaction
                            // lets the saved file and its thumbnail include the new parameters.
                            Utils.UpdatePreviewView(doc);

                            //This is needed so you could run the CLR tool multiple times
                            doc.Regenerate();
                        }

                        transaction.Commit();

                        // The file is saved over its own path; OverwriteExistingFile is what
                        // allows that.
                        doc.SaveAs(uiDoc.Document.PathName, saveAsOptions);
                    }


                    //To nsure that all modeificaitons are done to the open families, an oen UIdocument is required here
                    var activeView = doc.ActiveView;
                    UIView uiView = null;
                    var openViews = uiDoc.GetOpenUIViews();
                    using (var transaction = new Transaction(doc, "DLS_Fix"))
                    {
                        // Only the open view that matches the document's active view is used. The
                        // loop stops there after one extra regenerate and save; if no view
                        // matches, the second transaction never starts.
                        foreach (var openView in openViews)
                        {
                            if (openView.ViewId.Equals(activeView.Id))
                            {
                                uiView = openView;
                                uiView.ZoomToFit();
                                transaction.Start();
                                doc.Regenerate();
                                Utils.UpdatePreviewView(doc);
                                transaction.Commit();

                                doc.SaveAs(uiDoc.Document.PathName, saveAsOptions);
                                break;
                            }
                        }
                    }

                    // Reactivating the starting document first means the family is no longer the
                    // active document when SaveAndClose closes it.
                    activeUiDocument.Application.OpenAndActivateDocument(activeUiDocument.Document.PathName);
                    uiDoc.SaveAndClose();
                }
                catch (Exception e)
                {


                    XtraMessageBox.Show(e.Message);
                }


            }

            // Cleanup runs once, after every file, over the same folder and search option.
            if (CleanupBackupFiles.Checked)
            {
                Utils.CleanupBackupFiles(folder, subdirectorySearch);
            }
            stopWatch.Stop();
            // The elapsed time includes files that failed or were skipped.
            XtraMessageBox.Show($"Parameters Update Complete!\n\nTime Elapsed: {stopWatch.Elapsed}");
        }

        /// <summary>
        /// Applies the selected rows to one family document inside the caller's open transaction,
        /// in two passes. The first pass removes and re-adds parameters. The second pass sets
        /// formulas once all parameters exist. For example, if row A has formula "B * 2" and row B
        /// comes after it, B does not exist yet when A is added, but A's formula is set in pass two
        /// after B has been created.
        /// </summary>
        private void AddSelectedRowToDocument(
            Document doc,
            GridView xtraGridView)
        {
            for (var i = 0; i < ParameterList_View.DataRowCount; i++)
            {
                // Rows are read through the view, so the grid's current sort and filter decide
                // which rows are applied and in what order.
                var rowhandle = ParameterList_View.GetRowHandle(i);
                var row = ParameterList_View.GetRow(rowhandle) as ParameterDataBase;
                if (row == null || !row.Selected)
                {
                    continue;
                }

                var existingFamilyParameter = doc.FamilyManager.get_Parameter(row.Parameter);
                // Example: with skipping on and "Width" already present, a Width row not marked
                // for removal is left as it is. If that row is marked RemoveParameter, it is still
                // removed.
                if (existingFamilyParameter != null && SkipParameter.Checked && !row.RemoveParameter)
                {
                    continue;
                }

                var parameter = row as FamilyParameterData;
                if (parameter != null)
                {
                    var originalParameter = doc.FamilyManager.get_Parameter(parameter.Parameter);
                    if (originalParameter != null)
                    {
                        // Removing by name before adding lets a row change an existing parameter's
                        // type or group, since the parameter is recreated rather than edited.
                        doc.FamilyManager.RemoveParameter(originalParameter);
                    }

                    // A row marked RemoveParameter stops after the removal, so it deletes the
                    // parameter from the family.
                    if (!parameter.RemoveParameter)
                        parameter.FamilyParameter = parameter.AddParameter(doc);
                }

                var sharedParameterData = row as SharedFamilyParameterData;

                if (sharedParameterData != null)
                {
                    var originalParameter =
                        doc.FamilyManager.get_Parameter(sharedParameterData.Parameter);
                    if (originalParameter != null)
                    {
                        doc.FamilyManager.RemoveParameter(originalParameter);
                    }

                    if (!sharedParameterData.RemoveParameter)
                        sharedParameterData.FamilyParameter =
                            sharedParameterData.AddParameter(activeUiDocument, doc);
                }
            }

            //Complete Formula setting requirement as a sperate pass either spawning a second thread or running this compled block at anytime after the first pass.
            for (var i = 0; i < ParameterList_View.DataRowCount; i++)
            {
                var rowhandle = ParameterList_View.GetRowHandle(i);
                var row = ParameterList_View.GetRow(rowhandle) as ParameterDataBase;
                if (row == null || !row.Selected)
                {
                    continue;
                }

                // With skipping on, a removal row whose parameter is still present in this family
                // is passed over in this pass.
                if (SkipParameter.Checked && row.RemoveParameter)
                {
                    var originalParameter =
                        doc.FamilyManager.get_Parameter(row.Parameter);
                    if (originalParameter != null)
                    {
                        continue;
                    }
                }

                // A fresh lookup by name ties the row to the parameter in this document; rows are
                // reused for every file in the run.
                var parameter = doc.FamilyManager.get_Parameter(row.Parameter);

                var familyData = row as FamilyParameterData;
                if (familyData != null)
                {
                    if (parameter != null)
                        familyData.FamilyParameter = parameter;

                    // A formula is set only when one is given, the parameter is known and it
                    // accepts formulas. SetFormula errors, such as an invalid expression, are
                    // swallowed so one row does not abort the file.
                    if (!String.IsNullOrEmpty(familyData.Formula) && familyData.FamilyParameter != null &&
                        familyData.FamilyParameter.CanAssignFormula)
                    {
                        try
                        {
                            if (!familyData.RemoveParameter)
                                doc.FamilyManager.SetFormula(familyData.FamilyParameter,
                                    familyData.Formula);
                        }
                        catch (Exception)
                        {
                            //ignored
                        }
                    }
                }

                var sharedData = row as SharedFamilyParameterData;

                if (sharedData != null)
                {
                    if (parameter != null)
                        sharedData.FamilyParameter = parameter;

                    if (!string.IsNullOrEmpty(sharedData.Formula) && sharedData.FamilyParameter != null &&
                        sharedData.FamilyParameter.CanAssignFormula)
                    {
                        try
                        {
                            if (!sharedData.RemoveParameter)
                                doc.FamilyManager.SetFormula(sharedData.FamilyParameter, sharedData.Formula);
                        }
                        catch (Exception)
                        {
                            //ignore
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each selected row whose parameter exists in the document, copies the description of
        /// the resolved shared definition onto the family parameter. Plain family rows and
        /// parameters missing from the file are skipped. It runs inside the transaction opened by
        /// FixDescriptions.
        /// </summary>
        private void AddSelectedRowsToDocumentFixDescriptions(Document doc, GridView xtraGridView)
        {
            for (var i = 0; i < ParameterList_View.DataRowCount; i++)
            {
                var rowhandle = ParameterList_View.GetRowHandle(i);
                var row = ParameterList_View.GetRow(rowhandle) as ParameterDataBase;
                if (row == null || !row.Selected)
                {
                    continue;
                }

                var parameter = doc.FamilyManager.get_Parameter(row.Parameter);

                if (parameter != null)
                {
                    var sharedParameterData = row as SharedFamilyParameterData;
                    if (sharedParameterData != null && sharedParameterData.FamilyDefinition != null)
                    {
                        // A shared row whose definition was not resolved at load is left alone,
                        // so the other rows in the same file still apply.
                        var description = sharedParameterData.FamilyDefinition.Description;

                        doc.FamilyManager.SetDescription(parameter, description);
                    }
                }
            }
        }

        private void Path_EditValueChanged(object sender, EventArgs e)
        {
            // Both batch buttons are enabled only while the text names an existing folder. For
            // example, a partly typed path disables them until it is complete.
            AddDirectory.BeginUpdate();
            AddDirectory.Enabled = Directory.Exists(Path.EditValue.ToString());
            exportButton.Enabled = Directory.Exists(Path.EditValue.ToString());
            AddDirectory.EndUpdate();
            // The path is saved on every change, including each keystroke, so the next form opens
            // on it.
            PelteDex.Properties.Settings.GetInstance().FamilyPath = Path.Text;
            PelteDex.Properties.Settings.GetInstance().Save();

        }

        /// <summary>
        /// Handler for the hidden Remove Parameters button.
        /// </summary>
        private void xtraSaveFileDialog1_ItemClick_1(object sender, ItemClickEventArgs e)
        {
            ExportCSV();
        }

        /// <summary>
        /// Removes every row's parameter by name from each family under Path, including subfolders.
        /// It ignores each row's Selected and RemoveParameter flags. Files are opened without
        /// activating a view, then saved in place and closed. Read-only files are skipped, and an
        /// exception in one file is shown before the loop moves on. The backup cleanup and timing
        /// message work as in AddFamilyParameters.
        /// </summary>
        private void ExportCSV()
        {
            var folder = new DirectoryInfo(Path.EditValue.ToString());
            var subdirectorySearch = SearchOption.AllDirectories;
            var fileInfoList = Utils.GetFamilyFiles(folder, subdirectorySearch);
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            foreach (var file in fileInfoList)
            {
                try
                {
                    var doc = activeUiDocument.Application.Application.OpenDocumentFile(file.FullName);

                    if (doc.IsReadOnlyFile)
                        continue;
                    using (var transaction = new Transaction(doc, "DLS"))
                    {
                        transaction.Start();

                        // The grid is read again for each file; rows that are not
                        // ParameterDataBase are skipped.
                        for (var i = 0; i < ParameterList_View.DataRowCount; i++)
                        {
                            var rowhandle = ParameterList_View.GetRowHandle(i);
                            var row = ParameterList_View.GetRow(rowhandle) as ParameterDataBase;
                            if (row == null)
                            {
                                continue;
                            }

                            var parameter = row as FamilyParameterData;
                            if (parameter != null)
                            {
                                var originalParameter = doc.FamilyManager.get_Parameter(parameter.Parameter);
                                if (originalParameter != null)
                                {
                                    doc.FamilyManager.RemoveParameter(originalParameter);
                                }
                            }

                            var sharedParameterData = row as SharedFamilyParameterData;

                            if (sharedParameterData != null)
                            {
                                var originalParameter =
                                    doc.FamilyManager.get_Parameter(sharedParameterData.Parameter);
                                if (originalParameter != null)
                                {
                                    doc.FamilyManager.RemoveParameter(originalParameter);
                                }
                            }
                        }
                        Utils.UpdatePreviewView(doc);
                        // Regenerating before Commit lets the document reflect the removals when
                        // it is saved.
                        doc.Regenerate();

                        transaction.Commit();

                    }
                    doc.Save();
                    doc.Close();
                }
                catch (Exception e)
                {

                    XtraMessageBox.Show(e.Message);
                }


            }

            if (CleanupBackupFiles.Checked)
            {
                Utils.CleanupBackupFiles(folder, subdirectorySearch);
            }
            stopWatch.Stop();
            XtraMessageBox.Show($"Parameters Update Complete!\n\nTime Elapsed: {stopWatch.Elapsed}");
        }

        private void RestoreValueCommand_ItemClick(object sender, ItemClickEventArgs e)
        {
            var row = ParameterList_View.GetRow(0) as SharedFamilyParameterData;
            if (row != null)
            {
                DataStoreHelper.Save(row);
                row.Value = "Test";
                DataStoreHelper.Restore<SharedFamilyParameterData>();
            }
        }

        /// <summary>
        /// Stores the choice at once so that it survives closing the form.
        /// </summary>
        private void CleanupBackupFiles_CheckedChanged(object sender, EventArgs e)
        {
            PelteDex.Properties.Settings.GetInstance().CleanupBackupFiles = CleanupBackupFiles.Checked;
            PelteDex.Properties.Settings.GetInstance().Save();
        }

        /// <summary>
        /// Delete is enabled only while the focused row is a parameter row; with no focused row,
        /// GetRow gives null and the button is disabled.
        /// </summary>
        private void ParameterList_View_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (ParameterList_View.GetRow(ParameterList_View.FocusedRowHandle) is ParameterDataBase)
            {
                DeleteRecordCommand.Enabled = true;
            }
            else
                DeleteRecordCommand.Enabled = false;
        }

        /// <summary>
        /// The same check runs on rebinding, for example after loadData, because focus can move to
        /// a different row or to none.
        /// </summary>
        private void ParameterList_View_DataSourceChanged(object sender, EventArgs e)
        {
            if (ParameterList_View.GetRow(ParameterList_View.FocusedRowHandle) is ParameterDataBase)
            {
                DeleteRecordCommand.Enabled = true;
            }
            else
                DeleteRecordCommand.Enabled = false;
        }

        /// <summary>
        /// Asks for confirmation that includes the row's parameter name. Only the grid row is
        /// deleted; family files change only when a batch run is started.
        /// </summary>
        private void DeleteRecordCommand_ItemClick(object sender, ItemClickEventArgs e)
        {
            var view = ParameterList_View.GetRow(ParameterList_View.FocusedRowHandle) as ParameterDataBase;
            if (XtraMessageBox.Show(this,
                    "Remove Element Parameter" +
                    view?.Parameter + "?", "Manage Delete Options", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning) != DialogResult.Yes)
                return;
            ParameterList_View.DeleteRow(ParameterList_View.FocusedRowHandle);
        }

        /// <summary>
        /// Stored at once; AddSelectedRowToDocument reads the checkbox during each run.
        /// </summary>
        private void SkipParameter_CheckedChanged(object sender, EventArgs e)
        {
            PelteDex.Properties.Settings.GetInstance().SkipParameter = SkipParameter.Checked;
            PelteDex.Properties.Settings.GetInstance().Save();
        }

        /// <summary>
        /// Open button's FileOk handler; the chosen XML file replaces the grid's rows.
        /// </summary>
        private void openSharedParameterFile_FileOk(object sender, CancelEventArgs e)
        {
            loadData(openSharedParameterFile.FileName);
        }

        #region Create and Manage External Definitions

        /// <summary>
        /// Reorders the parameters of the given family document and shows the names before and
        /// after in task dialogs. Description, TYPE MARK, TYPE COMMENTS and Cost come first, in
        /// that order, each only if present and matched by exact, case-sensitive name. All
        /// remaining parameters follow in their original order. For example, [Cost, Width,
        /// Description] becomes [Description, Cost, Width].
        /// </summary>
        public void AddSharedParameters(UIDocument uidoc)
        {
            Document _doc = uidoc.Document;
            Category tCat = _doc.Settings.Categories.get_Item(BuiltInCategory.OST_LightingFixtures);
            DefinitionFile SharedParameterFile =
                uidoc.Application.Application.OpenSharedParameterFile();
            var _manager = _doc.FamilyManager;
            foreach (DefinitionGroup sharedParameterGroup in SharedParameterFile.Groups)
            {
                var _externalDefinitions = sharedParameterGroup.Definitions.Cast<ExternalDefinition>().Select(externalDefinition =>
                {
                    return externalDefinition;
                });

                using (Transaction tx = new Transaction(_doc))
                {
                    tx.Start(@"Abc-Pm-Family_Shared_Paramter-00: Add shared Sample paramters");
                    foreach (var definition in _externalDefinitions)
                    {
                    }
                    tx.Commit();
                }
            }

            //will need to address the order at the building scale

            //Get parameters
            var originalFamilyParameters = _manager.GetParameters();

            //VIEW the inital parameters Private
            string originalNames = null;
            // Builds a comma-separated list of names with a trailing comma for the first dialog.
            foreach (var originalFamilyParameter in originalFamilyParameters)
            {
                originalNames = originalNames + originalFamilyParameter.Definition.Name.ToString() + ",";
            }
            Autodesk.Revit.UI.TaskDialog.Show("Show Parameters", originalNames);

            List<FamilyParameter> _familyParameters = new List<FamilyParameter>();

            //Currently this is wrong, I would like to extract the family types specifically     
            foreach (FamilyParameter item in originalFamilyParameters)
            {

                if (item.Definition.Name.ToString() == "Description")
                {
                    _familyParameters.Insert(_familyParameters.Count, item);
                    break;
                }
            }

            foreach (FamilyParameter item in originalFamilyParameters)
            {
                if (item.Definition.Name.ToString() == "TYPE MARK")
                {
                    _familyParameters.Insert(_familyParameters.Count, item);
                    break;
                }
            }

            foreach (FamilyParameter item in originalFamilyParameters)
            {
                if (item.Definition.Name.ToString() == "TYPE COMMENTS")
                {
                    _familyParameters.Insert(_familyParameters.Count, item);
                    break;
                }
            }

            foreach (FamilyParameter item in originalFamilyParameters)
            {
                if (item.Definition.Name.ToString() == "Cost")
                {
                    _familyParameters.Insert(_familyParameters.Count, item);
                    break;
                }
            }

            // Contains keeps the four leading parameters from being added a second time.
            foreach (FamilyParameter item in originalFamilyParameters)
            {
                if (!_familyParameters.Contains(item))
                {
                    _familyParameters.Insert(_familyParameters.Count, item);
                }
            }

            //VIEW the reorderd parameters

            string reorderedNames = null;
            foreach (FamilyParameter reorderedParameter in _familyParameters)
            {
                reorderedNames = reorderedNames + reorderedParameter.Definition.Name.ToString() + ",";
            }
            Autodesk.Revit.UI.TaskDialog.Show("Show Parameters", reorderedNames);
            {
                using (Transaction transSetSharedParameter = new Transaction(_doc, "Test Customer Data Bring in 2"))
                {
                    transSetSharedParameter.Start();
                    // The final list holds each family parameter exactly once, and
                    // ReorderParameters is run in its own committed transaction.
                    _manager.ReorderParameters(_familyParameters);
                    transSetSharedParameter.Commit();
                }
            }

        }

        private SpecTypeEnum StringToEnum(string data)
        {
            return SpecTypeEnum.Text;
        }

        private void FixDescriptions_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Commits the cell being edited before the run reads the rows.
            ParameterList_View.PostEditor();

            FixDescriptions();
        }

        /// <summary>
        /// Runs the same per-file open, transaction, save and reactivate sequence as
        /// AddFamilyParameters, but the transaction only copies shared definition descriptions onto
        /// existing parameters. It returns at once when the grid is empty, and a failure in one
        /// file is shown before the loop continues.
        /// </summary>
        private void FixDescriptions()
        {
            if (ParameterList_View.DataRowCount == 0)
                return;
            var activeUiDocument = this.activeUiDocument.Application.ActiveUIDocument;
            var folder = new DirectoryInfo(Path.EditValue.ToString());
            var subdirectorySearch = SearchOption.AllDirectories;
            var fileInfoList = Utils.GetFamilyFiles(folder, subdirectorySearch);
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            foreach (var file in fileInfoList)
            {
                try
                {
                    var uiDoc = this.activeUiDocument.Application.OpenAndActivateDocument(file.FullName);
                    var doc = uiDoc.Document;
                    var saveAsOptions = new SaveAsOptions();
                    saveAsOptions.Compact = true;
                    saveAsOptions.OverwriteExistingFile = true;

                    //This will allow the family doc to regenerate (Not waiting on user to switch view)
                    var docPrefs = doc.GetDocumentPreviewSettings();
                    docPrefs.ForceViewUpdate(true);

                    //This setting decreases the save times
                    saveAsOptions.MaximumBackups = 1;

                    if (doc.IsReadOnlyFile)
                        continue;
                    using (var transaction = new Transaction(doc, "DLS"))
                    {
                        transaction.Start();

                        // The helper runs inside this transaction, so its SetDescription calls are
                        // committed together with the preview update and regeneration.
                        AddSelectedRowsToDocumentFixDescriptions(doc, ParameterList_View);

                        //adding this to fix issue where new parameters are no tupdatded in document, 
                        //for example going from yes/no to text
                        {
                            Utils.UpdatePreviewView(doc);

                            //This is needed so you could run the CLR tool multiple times
                            doc.Regenerate();
                        }

                        transaction.Commit();

                        doc.SaveAs(uiDoc.Document.PathName, saveAsOptions);
                    }


                    //To nsure that all modeificaitons are done to the open families, an oen UIdocument is required here
                    var activeView = doc.ActiveView;
                    UIView uiView = null;
                    var openViews = uiDoc.GetOpenUIViews();
                    using (var transaction = new Transaction(doc, "DLS_Fix"))
                    {
                        foreach (var openView in openViews)
                        {
                            if (openView.ViewId.Equals(activeView.Id))
                            {
                                uiView = openView;
                                uiView.ZoomToFit();
                                transaction.Start();
                                doc.Regenerate();
                                Utils.UpdatePreviewView(doc);
                                transaction.Commit();

                                doc.SaveAs(uiDoc.Document.PathName, saveAsOptions);
                                break;
                            }
                        }
                    }

                    // The starting document is reactivated so the family is no longer active when
                    // it is closed below.
                    activeUiDocument.Application.OpenAndActivateDocument(activeUiDocument.Document.PathName);
                    uiDoc.SaveAndClose();
                }
                catch (Exception e)
                {


                    XtraMessageBox.Show(e.Message);
                }


            }

            if (CleanupBackupFiles.Checked)
            {
                Utils.CleanupBackupFiles(folder, subdirectorySearch);
            }
            stopWatch.Stop();
            XtraMessageBox.Show($"Parameters Update Complete!\n\nTime Elapsed: {stopWatch.Elapsed}");
        }

        #endregion

        /// <summary>
        /// components owns the dialogs created with it, so disposing it releases them along with
        /// the form.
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
        /// Designer setup. It wires the ribbon buttons to their handlers: Open to the XML load
        /// dialog, Save to the XML save dialog, Add Parameters to AddFamilyParameters, the hidden
        /// Remove Parameters to ExportCSV, and Fix Descriptions to FixDescriptions. Add Parameters,
        /// Remove Parameters and Delete start disabled until a valid folder or a focused row
        /// enables them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new ComponentResourceManager(typeof(frmAddParameters));
            this.ribbonControl = new RibbonControl();
            this.CreateFamilyParameterCommand = new BarButtonItem();
            this.CreateSharedParameterCommand = new BarButtonItem();
            this.OpenCommand = new BarButtonItem();
            this.SaveCommand = new BarButtonItem();
            this.AddDirectory = new BarButtonItem();
            this.exportButton = new BarButtonItem();
            this.RestoreValueCommand = new BarButtonItem();
            this.DeleteRecordCommand = new BarButtonItem();
            this.ribbonPage = new RibbonPage();
            this.ribbonPageGroupFile = new RibbonPageGroup();
            this.ribbonPageGroupRecords = new RibbonPageGroup();
            this.ribbonPageGroupTools = new RibbonPageGroup();
            this.ribbonStatusBar = new RibbonStatusBar();
            this.layoutControl = new LayoutControl();
            this.SkipParameter = new CheckEdit();
            this.openFilesButton = new SimpleButton();
            this.CleanupBackupFiles = new CheckEdit();
            this.ParameterList_Grid = new GridControl();
            this.ParameterList_View = new GridView();
            this.Value_RitemTextbox = new RepositoryItemTextEdit();
            this.repositoryItemCheckEditYesNo = new RepositoryItemCheckEdit();
            this.Value_Checkbox = new RepositoryItemSpinEdit();
            this.repositoryItemComboBox = new RepositoryItemComboBox();
            this.Path = new ButtonEdit();
            this.layoutControlGroupRoot = new LayoutControlGroup();
            this.layoutControlItemPath = new LayoutControlItem();
            this.emptySpaceItem = new EmptySpaceItem();
            this.layoutControlItemGrid = new LayoutControlItem();
            this.layoutControlItemCleanup = new LayoutControlItem();
            this.layoutControlItemOpenFiles = new LayoutControlItem();
            this.layoutControlItemSkip = new LayoutControlItem();
            this.folderBrowserDialog1 = new XtraFolderBrowserDialog(this.components);
            this.xtraOpenFileDialog = new XtraOpenFileDialog(this.components);
            this.saveCSVFileDialog = new SaveFileDialog();
            this.openSharedParameterFile = new OpenFileDialog();
            this.FixDescriptionsCommand = new BarButtonItem();
            ((ISupportInitialize)this.ribbonControl).BeginInit();
            ((ISupportInitialize)this.layoutControl).BeginInit();
            this.layoutControl.SuspendLayout();
            ((ISupportInitialize)this.SkipParameter.Properties).BeginInit();
            ((ISupportInitialize)this.CleanupBackupFiles.Properties).BeginInit();
            ((ISupportInitialize)this.ParameterList_Grid).BeginInit();
            ((ISupportInitialize)this.ParameterList_View).BeginInit();
            ((ISupportInitialize)this.Value_RitemTextbox).BeginInit();
            ((ISupportInitialize)this.repositoryItemCheckEditYesNo).BeginInit();
            ((ISupportInitialize)this.Value_Checkbox).BeginInit();
            ((ISupportInitialize)this.repositoryItemComboBox).BeginInit();
            ((ISupportInitialize)this.Path.Properties).BeginInit();
            ((ISupportInitialize)this.layoutControlGroupRoot).BeginInit();
            ((ISupportInitialize)this.layoutControlItemPath).BeginInit();
            ((ISupportInitialize)this.emptySpaceItem).BeginInit();
            ((ISupportInitialize)this.layoutControlItemGrid).BeginInit();
            ((ISupportInitialize)this.layoutControlItemCleanup).BeginInit();
            ((ISupportInitialize)this.layoutControlItemOpenFiles).BeginInit();
            ((ISupportInitialize)this.layoutControlItemSkip).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl
            // 
            this.ribbonControl.EmptyAreaImageOptions.ImagePadding = new Padding(35, 39, 35, 39);
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new BarItem[] {
                this.ribbonControl.ExpandCollapseItem,
                this.CreateFamilyParameterCommand,
                this.CreateSharedParameterCommand,
                this.OpenCommand,
                this.SaveCommand,
                this.AddDirectory,
                this.exportButton,
                this.RestoreValueCommand,
                this.DeleteRecordCommand,
                this.FixDescriptionsCommand});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.Margin = new Padding(4, 4, 4, 4);
            this.ribbonControl.MaxItemId = 10;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.OptionsMenuMinWidth = 385;
            this.ribbonControl.Pages.AddRange(new RibbonPage[] { this.ribbonPage });
            this.ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.Size = new System.Drawing.Size(1041, 195);
            this.ribbonControl.StatusBar = this.ribbonStatusBar;
            this.ribbonControl.Click += new EventHandler(this.layoutControlItem4_ClickAsync);
            // 
            // CreateFamilyParameterCommand
            // 
            this.CreateFamilyParameterCommand.Caption = "DLS";
            this.CreateFamilyParameterCommand.Id = 1;
            this.CreateFamilyParameterCommand.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("CreateFamilyParameterCommand.ImageOptions.Image");
            this.CreateFamilyParameterCommand.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("CreateFamilyParameterCommand.ImageOptions.LargeImage");
            this.CreateFamilyParameterCommand.Name = "CreateFamilyParameterCommand";
            this.CreateFamilyParameterCommand.RibbonStyle = RibbonItemStyles.Large;
            this.CreateFamilyParameterCommand.ItemClick += new ItemClickEventHandler(this.CreateNewFamilyParameter);
            // 
            // CreateSharedParameterCommand
            // 
            this.CreateSharedParameterCommand.Caption = "Shared Parameter";
            this.CreateSharedParameterCommand.Id = 2;
            this.CreateSharedParameterCommand.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("CreateSharedParameterCommand.ImageOptions.Image");
            this.CreateSharedParameterCommand.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("CreateSharedParameterCommand.ImageOptions.LargeImage");
            this.CreateSharedParameterCommand.Name = "CreateSharedParameterCommand";
            this.CreateSharedParameterCommand.RibbonStyle = RibbonItemStyles.Large;
            this.CreateSharedParameterCommand.ItemClick += new ItemClickEventHandler(this.CreateNewFamilySharedParameter);
            // 
            // OpenCommand
            // 
            this.OpenCommand.Caption = "Open";
            this.OpenCommand.Id = 3;
            this.OpenCommand.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("OpenCommand.ImageOptions.Image");
            this.OpenCommand.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("OpenCommand.ImageOptions.LargeImage");
            this.OpenCommand.Name = "OpenCommand";
            this.OpenCommand.RibbonStyle = RibbonItemStyles.Large;
            this.OpenCommand.ItemClick += new ItemClickEventHandler(this.xsFileDialog_ItemClick);
            // 
            // SaveCommand
            // 
            this.SaveCommand.Caption = "Save";
            this.SaveCommand.Id = 4;
            this.SaveCommand.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("SaveCommand.ImageOptions.Image");
            this.SaveCommand.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("SaveCommand.ImageOptions.LargeImage");
            this.SaveCommand.Name = "SaveCommand";
            this.SaveCommand.RibbonStyle = RibbonItemStyles.Large;
            this.SaveCommand.ItemClick += new ItemClickEventHandler(this.xtraSaveFileDialog1_ItemClick);
            // 
            // AddDirectory
            // 
            this.AddDirectory.Caption = "Add Parameters";
            this.AddDirectory.Enabled = false;
            this.AddDirectory.Id = 5;
            this.AddDirectory.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("AddDirectory.ImageOptions.Image");
            this.AddDirectory.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("AddDirectory.ImageOptions.LargeImage");
            this.AddDirectory.Name = "AddDirectory";
            this.AddDirectory.RibbonStyle = RibbonItemStyles.Large;
            this.AddDirectory.ItemClick += new ItemClickEventHandler(this.ExecuteToolPanel_ItemClick);
            // 
            // exportButton
            // 
            this.exportButton.Caption = "Remove Parameters";
            this.exportButton.Enabled = false;
            this.exportButton.Id = 6;
            this.exportButton.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("exportButton.ImageOptions.Image");
            this.exportButton.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("exportButton.ImageOptions.LargeImage");
            this.exportButton.Name = "exportButton";
            this.exportButton.RibbonStyle = RibbonItemStyles.Large;
            this.exportButton.Visibility = BarItemVisibility.Never;
            this.exportButton.ItemClick += new ItemClickEventHandler(this.xtraSaveFileDialog1_ItemClick_1);
            // 
            // RestoreValueCommand
            // 
            this.RestoreValueCommand.Caption = "RestoreValueCommand";
            this.RestoreValueCommand.Id = 7;
            this.RestoreValueCommand.Name = "RestoreValueCommand";
            this.RestoreValueCommand.Visibility = BarItemVisibility.Never;
            this.RestoreValueCommand.ItemClick += new ItemClickEventHandler(this.RestoreValueCommand_ItemClick);
            // 
            // DeleteRecordCommand
            // 
            this.DeleteRecordCommand.Caption = "Delete";
            this.DeleteRecordCommand.Enabled = false;
            this.DeleteRecordCommand.Id = 8;
            this.DeleteRecordCommand.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("DeleteRecordCommand.ImageOptions.Image");
            this.DeleteRecordCommand.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("DeleteRecordCommand.ImageOptions.LargeImage");
            this.DeleteRecordCommand.Name = "DeleteRecordCommand";
            this.DeleteRecordCommand.RibbonStyle = RibbonItemStyles.Large;
            this.DeleteRecordCommand.ItemClick += new ItemClickEventHandler(this.DeleteRecordCommand_ItemClick);
            // 
            // ribbonPage
            // 
            this.ribbonPage.Groups.AddRange(new RibbonPageGroup[] {
                this.ribbonPageGroupFile,
                this.ribbonPageGroupRecords,
                this.ribbonPageGroupTools});
            this.ribbonPage.Name = "ribbonPage";
            this.ribbonPage.Text = "Parameters";
            // 
            // ribbonPageGroupFile
            // 
            this.ribbonPageGroupFile.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroupFile.ItemLinks.Add(this.OpenCommand);
            this.ribbonPageGroupFile.ItemLinks.Add(this.SaveCommand);
            this.ribbonPageGroupFile.Name = "ribbonPageGroupFile";
            this.ribbonPageGroupFile.Text = "File";
            // 
            // ribbonPageGroupRecords
            // 
            this.ribbonPageGroupRecords.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroupRecords.ItemLinks.Add(this.CreateFamilyParameterCommand);
            this.ribbonPageGroupRecords.ItemLinks.Add(this.CreateSharedParameterCommand);
            this.ribbonPageGroupRecords.ItemLinks.Add(this.DeleteRecordCommand);
            this.ribbonPageGroupRecords.Name = "ribbonPageGroupRecords";
            this.ribbonPageGroupRecords.Text = "Records";
            // 
            // ribbonPageGroupTools
            // 
            this.ribbonPageGroupTools.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroupTools.ItemLinks.Add(this.AddDirectory);
            this.ribbonPageGroupTools.ItemLinks.Add(this.exportButton);
            this.ribbonPageGroupTools.ItemLinks.Add(this.RestoreValueCommand);
            this.ribbonPageGroupTools.ItemLinks.Add(this.FixDescriptionsCommand);
            this.ribbonPageGroupTools.Name = "ribbonPageGroupTools";
            this.ribbonPageGroupTools.Text = "Tools";
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 782);
            this.ribbonStatusBar.Margin = new Padding(4, 4, 4, 4);
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbonControl;
            this.ribbonStatusBar.Size = new System.Drawing.Size(1041, 30);
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.SkipParameter);
            this.layoutControl.Controls.Add(this.openFilesButton);
            this.layoutControl.Controls.Add(this.CleanupBackupFiles);
            this.layoutControl.Controls.Add(this.ParameterList_Grid);
            this.layoutControl.Controls.Add(this.Path);
            this.layoutControl.Dock = DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 195);
            this.layoutControl.Margin = new Padding(4, 4, 4, 4);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.Root = this.layoutControlGroupRoot;
            this.layoutControl.Size = new System.Drawing.Size(1041, 587);
            this.layoutControl.TabIndex = 2;
            this.layoutControl.Text = "layoutControl";
            // 
            // SkipParameter
            // 
            this.SkipParameter.Location = new System.Drawing.Point(522, 544);
            this.SkipParameter.Margin = new Padding(4, 4, 4, 4);
            this.SkipParameter.MenuManager = this.ribbonControl;
            this.SkipParameter.Name = "SkipParameter";
            this.SkipParameter.Properties.Caption = "Skip Existing Parameters";
            this.SkipParameter.Size = new System.Drawing.Size(371, 24);
            this.SkipParameter.StyleController = this.layoutControl;
            this.SkipParameter.TabIndex = 8;
            this.SkipParameter.CheckedChanged += new EventHandler(this.SkipParameter_CheckedChanged);
            // 
            // openFilesButton
            // 
            this.openFilesButton.Location = new System.Drawing.Point(14, 544);
            this.openFilesButton.Margin = new Padding(4, 4, 4, 4);
            this.openFilesButton.Name = "openFilesButton";
            this.openFilesButton.Size = new System.Drawing.Size(250, 27);
            this.openFilesButton.StyleController = this.layoutControl;
            this.openFilesButton.TabIndex = 7;
            this.openFilesButton.Text = "Open Files";
            this.openFilesButton.Click += new EventHandler(this.OpenFilesTimer_Tick);
            this.openFilesButton.ChangeUICues += new UICuesEventHandler(this.Path_ChangeUICues);
            // 
            // CleanupBackupFiles
            // 
            this.CleanupBackupFiles.Location = new System.Drawing.Point(268, 544);
            this.CleanupBackupFiles.Margin = new Padding(4, 4, 4, 4);
            this.CleanupBackupFiles.MenuManager = this.ribbonControl;
            this.CleanupBackupFiles.Name = "CleanupBackupFiles";
            this.CleanupBackupFiles.Properties.Caption = "Cleanup Backup Files";
            this.CleanupBackupFiles.Size = new System.Drawing.Size(250, 24);
            this.CleanupBackupFiles.StyleController = this.layoutControl;
            this.CleanupBackupFiles.TabIndex = 6;
            this.CleanupBackupFiles.CheckedChanged += new EventHandler(this.CleanupBackupFiles_CheckedChanged);
            // 
            // ParameterList_Grid
            // 
            this.ParameterList_Grid.EmbeddedNavigator.Margin = new Padding(5, 5, 5, 5);
            this.ParameterList_Grid.Location = new System.Drawing.Point(14, 67);
            this.ParameterList_Grid.MainView = this.ParameterList_View;
            this.ParameterList_Grid.Margin = new Padding(4, 4, 4, 4);
            this.ParameterList_Grid.MenuManager = this.ribbonControl;
            this.ParameterList_Grid.Name = "ParameterList_Grid";
            this.ParameterList_Grid.RepositoryItems.AddRange(new RepositoryItem[] {
                this.Value_RitemTextbox,
                this.repositoryItemCheckEditYesNo,
                this.Value_Checkbox,
                this.repositoryItemComboBox});
            this.ParameterList_Grid.Size = new System.Drawing.Size(1013, 471);
            this.ParameterList_Grid.TabIndex = 5;
            this.ParameterList_Grid.ViewCollection.AddRange(new BaseView[] { this.ParameterList_View });
            // 
            // ParameterList_View
            // 
            this.ParameterList_View.DetailHeight = 458;
            this.ParameterList_View.GridControl = this.ParameterList_Grid;
            this.ParameterList_View.Name = "ParameterList_View";
            this.ParameterList_View.OptionsBehavior.AlignGroupSummaryInGroupRow = DevExpress.Utils.DefaultBoolean.False;
            this.ParameterList_View.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.ParameterList_View.OptionsEditForm.PopupEditFormWidth = 933;
            this.ParameterList_View.FocusedRowChanged += new FocusedRowChangedEventHandler(this.ParameterList_View_FocusedRowChanged);
            this.ParameterList_View.DataSourceChanged += new EventHandler(this.ParameterList_View_DataSourceChanged);
            // 
            // Value_RitemTextbox
            // 
            this.Value_RitemTextbox.AutoHeight = false;
            this.Value_RitemTextbox.Name = "Value_RitemTextbox";
            // 
            // repositoryItemCheckEditYesNo
            // 
            this.repositoryItemCheckEditYesNo.AutoHeight = false;
            this.repositoryItemCheckEditYesNo.Name = "repositoryItemCheckEditYesNo";
            // 
            // Value_Checkbox
            // 
            this.Value_Checkbox.AutoHeight = false;
            this.Value_Checkbox.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.Value_Checkbox.Name = "Value_Checkbox";
            // 
            // repositoryItemComboBox
            // 
            this.repositoryItemComboBox.AutoHeight = false;
            this.repositoryItemComboBox.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.repositoryItemComboBox.Items.AddRange(new object[] { "Type", "Instance" });
            this.repositoryItemComboBox.Name = "repositoryItemComboBox";
            // 
            // Path
            // 
            this.Path.Location = new System.Drawing.Point(14, 37);
            this.Path.Margin = new Padding(4, 4, 4, 4);
            this.Path.MenuManager = this.ribbonControl;
            this.Path.Name = "Path";
            this.Path.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.Path.Size = new System.Drawing.Size(1013, 24);
            this.Path.StyleController = this.layoutControl;
            this.Path.TabIndex = 4;
            this.Path.ButtonClick += new ButtonPressedEventHandler(this.Path_ButtonClick);
            this.Path.EditValueChanged += new EventHandler(this.Path_EditValueChanged);
            // 
            // layoutControlGroupRoot
            // 
            this.layoutControlGroupRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroupRoot.GroupBordersVisible = false;
            this.layoutControlGroupRoot.Items.AddRange(new BaseLayoutItem[] {
                this.layoutControlItemPath,
                this.emptySpaceItem,
                this.layoutControlItemGrid,
                this.layoutControlItemCleanup,
                this.layoutControlItemOpenFiles,
                this.layoutControlItemSkip});
            this.layoutControlGroupRoot.Name = "layoutControlGroupRoot";
            this.layoutControlGroupRoot.Size = new System.Drawing.Size(1041, 587);
            this.layoutControlGroupRoot.TextVisible = false;
            // 
            // layoutControlItemPath
            // 
            this.layoutControlItemPath.Control = this.Path;
            this.layoutControlItemPath.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemPath.Name = "layoutControlItemPath";
            this.layoutControlItemPath.Size = new System.Drawing.Size(1017, 51);
            this.layoutControlItemPath.Text = "Family Path";
            this.layoutControlItemPath.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemPath.TextSize = new System.Drawing.Size(68, 17);
            // 
            // emptySpaceItem
            // 
            this.emptySpaceItem.AllowHotTrack = false;
            this.emptySpaceItem.Location = new System.Drawing.Point(883, 528);
            this.emptySpaceItem.Name = "emptySpaceItem";
            this.emptySpaceItem.Size = new System.Drawing.Size(134, 33);
            this.emptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemGrid
            // 
            this.layoutControlItemGrid.Control = this.ParameterList_Grid;
            this.layoutControlItemGrid.Location = new System.Drawing.Point(0, 51);
            this.layoutControlItemGrid.Name = "layoutControlItemGrid";
            this.layoutControlItemGrid.Size = new System.Drawing.Size(1017, 477);
            this.layoutControlItemGrid.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemGrid.TextVisible = false;
            // 
            // layoutControlItemCleanup
            // 
            this.layoutControlItemCleanup.Control = this.CleanupBackupFiles;
            this.layoutControlItemCleanup.Location = new System.Drawing.Point(254, 528);
            this.layoutControlItemCleanup.Name = "layoutControlItemCleanup";
            this.layoutControlItemCleanup.Size = new System.Drawing.Size(254, 33);
            this.layoutControlItemCleanup.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemCleanup.TextVisible = false;
            // 
            // layoutControlItemOpenFiles
            // 
            this.layoutControlItemOpenFiles.Control = this.openFilesButton;
            this.layoutControlItemOpenFiles.Location = new System.Drawing.Point(0, 528);
            this.layoutControlItemOpenFiles.Name = "layoutControlItemOpenFiles";
            this.layoutControlItemOpenFiles.Size = new System.Drawing.Size(254, 33);
            this.layoutControlItemOpenFiles.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemOpenFiles.TextVisible = false;
            // 
            // layoutControlItemSkip
            // 
            this.layoutControlItemSkip.Control = this.SkipParameter;
            this.layoutControlItemSkip.Location = new System.Drawing.Point(508, 528);
            this.layoutControlItemSkip.Name = "layoutControlItemSkip";
            this.layoutControlItemSkip.Size = new System.Drawing.Size(375, 33);
            this.layoutControlItemSkip.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemSkip.TextVisible = false;
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.SelectedPath = string.Empty;
            // 
            // xtraOpenFileDialog
            // 
            this.xtraOpenFileDialog.Filter = "XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
            this.xtraOpenFileDialog.FileOk += new CancelEventHandler(this.fileDialogOpen_OnExceed);
            // 
            // saveCSVFileDialog
            // 
            this.saveCSVFileDialog.Filter = "XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
            this.saveCSVFileDialog.FileOk += new CancelEventHandler(this.saveFileDialog_FileOk);
            // 
            // openSharedParameterFile
            // 
            this.openSharedParameterFile.Filter = "XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
            this.openSharedParameterFile.FileOk += new CancelEventHandler(this.openSharedParameterFile_FileOk);
            // 
            // FixDescriptionsCommand
            // 
            this.FixDescriptionsCommand.Caption = "Fix Descriptions";
            this.FixDescriptionsCommand.Id = 9;
            this.FixDescriptionsCommand.Name = "FixDescriptionsCommand";
            this.FixDescriptionsCommand.ItemClick += new ItemClickEventHandler(this.FixDescriptions_ItemClick);
            // 
            // frmAddParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1041, 812);
            this.Controls.Add(this.layoutControl);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbonControl);
            this.Margin = new Padding(4, 4, 4, 4);
            this.Name = "frmAddParameters";
            this.Ribbon = this.ribbonControl;
            this.StatusBar = this.ribbonStatusBar;
            this.Text = "Add Parameters";
            ((ISupportInitialize)this.ribbonControl).EndInit();
            ((ISupportInitialize)this.layoutControl).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((ISupportInitialize)this.SkipParameter.Properties).EndInit();
            ((ISupportInitialize)this.CleanupBackupFiles.Properties).EndInit();
            ((ISupportInitialize)this.ParameterList_Grid).EndInit();
            ((ISupportInitialize)this.ParameterList_View).EndInit();
            ((ISupportInitialize)this.Value_RitemTextbox).EndInit();
            ((ISupportInitialize)this.repositoryItemCheckEditYesNo).EndInit();
            ((ISupportInitialize)this.Value_Checkbox).EndInit();
            ((ISupportInitialize)this.repositoryItemComboBox).EndInit();
            ((ISupportInitialize)this.Path.Properties).EndInit();
            ((ISupportInitialize)this.layoutControlGroupRoot).EndInit();
            ((ISupportInitialize)this.layoutControlItemPath).EndInit();
            ((ISupportInitialize)this.emptySpaceItem).EndInit();
            ((ISupportInitialize)this.layoutControlItemGrid).EndInit();
            ((ISupportInitialize)this.layoutControlItemCleanup).EndInit();
            ((ISupportInitialize)this.layoutControlItemOpenFiles).EndInit();
            ((ISupportInitialize)this.layoutControlItemSkip).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
