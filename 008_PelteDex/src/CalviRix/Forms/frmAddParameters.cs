/*
 * A Revit family parameter tool: a DevExpress ribbon form that collects parameter rows in a grid
 * and applies them to every family file under a chosen folder. Rows are built through
 * EditParameterForm, or loaded from a file by LoadSettings, into the shared _parameterList that
 * backs gridControl1. Save opens each family, runs AddParameterValues inside a transaction and
 * saves it in place; RemoveFromFamily deletes the listed parameters the same way. The folder path
 * and both check boxes are written back to the application settings whenever they change, and the
 * constructor reads them back.
 */
using CalviRix.Class;
using CalviRix.Class.Extensions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace CalviRix.Forms
{
    /// <summary>
    /// The ribbon buttons, the Preview button and the file dialogs are wired to the handlers below
    /// inside InitializeComponent. Most handlers read and write _parameterList and gridView1
    /// directly.
    /// </summary>
    public class frmAddParameters : RibbonForm
    {
        /// <summary>
        /// Backs the grid and holds every row the batch run works on. LoadSettings swaps in a new
        /// instance, so the handlers always read the field rather than keeping their own reference
        /// to the list.
        /// </summary>
        BindingList<ParameterDataBase> _parameterList = new BindingList<ParameterDataBase>();

        /// <summary>
        /// LoadSettings uses this to reattach live ExternalDefinition objects to shared rows after
        /// they are deserialized.
        /// </summary>
        Autodesk.Revit.DB.DefinitionFile _sharedParameterFile;
        /// <summary>
        /// The UIDocument the form was opened from. Its Application is used to open and reactivate
        /// documents, and it is passed on to SharedFamilyParameterData.AddParameter.
        /// </summary>
        UIDocument _familyDocument;
        /// <summary>
        /// The Document behind _familyDocument, given to each EditParameterForm.
        /// </summary>
        Document _document;

        /// <summary>
        /// InitializeComponent must run first, because the lines after it set values on controls
        /// that it creates.
        /// </summary>
        public frmAddParameters(UIDocument doc, DefinitionFile sharedParameterFile)
        {
            InitializeComponent();

            FontApplier.ApplyFont(this, ResourceStrings.GetString(271246743));

            _sharedParameterFile = sharedParameterFile;
            _document = doc.Document;
            _familyDocument = doc;

            // Restores the folder and the two options from the last session. The CheckedChanged
            // handlers write them back when they change.
            Path.Text = PelteDex.Properties.Settings.Default.FamilyPath;
            CleanupBackupFiles.Checked = PelteDex.Properties.Settings.Default.CleanupBackupFiles;
            CheckEdit1.Checked = PelteDex.Properties.Settings.Default.SkipParameter;

            // PopulateColumns builds the grid columns from the bound list's item properties, so it
            // must run after DataSource is set.
            gridControl1.DataSource = _parameterList;
            gridView1.PopulateColumns();

            // Chooses the in-cell editor for the "ValueTypeList" column row by row. Plain rows use
            // a spin editor for Integer and Length, a check box for YesNo and a text box
            // otherwise. Shared rows use a spin editor only for Integer, so a shared Length row,
            // or one with no FamilyDefinition (the null-conditional gives null and falls to
            // default), gets the text box.
            gridView1.CustomRowCellEdit += delegate (object sender, CustomRowCellEditEventArgs e)
            {
                var view = sender as GridView;
                if (e.Column.FieldName == "ValueTypeList")
                {
                    var rowObj =
                        view.GetRow(e.RowHandle) as FamilyParameterData;

                    if (rowObj != null)
                        switch (rowObj.ParameterType)
                        {
                            case ParameterType.Integer:
                            case ParameterType.Length:
                                e.RepositoryItem = repositoryItemSpinEdit1;
                                break;
                            case ParameterType.YesNo:
                                e.RepositoryItem = repositoryItemCheckEdit1;
                                break;
                            default:
                                e.RepositoryItem = repositoryItemTextEdit1;
                                break;
                        }

                    var sharedRowObj =
                        view.GetRow(e.RowHandle) as SharedFamilyParameterData;

                    if (sharedRowObj != null)
                        switch (sharedRowObj.FamilyDefinition?.ParameterType)
                        {
                            case ParameterType.Integer:
                                e.RepositoryItem = repositoryItemSpinEdit1;
                                break;
                            case ParameterType.YesNo:
                                e.RepositoryItem = repositoryItemCheckEdit1;
                                break;
                            default:
                                e.RepositoryItem = repositoryItemTextEdit1;
                                break;
                        }

                }
            };
        }

        /// <summary>
        /// Handles the Path editor's button. Only the Ellipsis kind opens the folder browser.
        /// </summary>
        void buttonEdit1_ButtonPressed_1(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var editor = (ButtonEdit)sender;
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    // Setting EditValue raises Path_EditValueChanged, which enables the run
                    // buttons and stores the path.
                    Path.EditValue = folderBrowserDialog1.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Handler for "Set Parameters Values". It starts a blank, non-instance Text parameter in
        /// PG_ADSK_MODEL_PROPERTIES and opens it in EditParameterForm.
        /// </summary>
        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
            var parameterData = new FamilyParameterData
            {
                Parameter = string.Empty,
                ParameterGroup = BuiltInParameterGroup.PG_ADSK_MODEL_PROPERTIES,
                ParameterType = ParameterType.Text,
                InstanceParameter = false,
                Value = string.Empty,
                Formula = string.Empty
            };

            EditParameterForm f = new EditParameterForm(_document, parameterData);
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                // The object handed to the dialog is the one added, and only when the dialog
                // returns OK.
                _parameterList.Add(parameterData);
            }
        }

        /// <summary>
        /// Handler for the Preview button. It reopens the focused row in EditParameterForm and puts
        /// the form's ParameterDataBase back into the list.
        /// </summary>
        private void editRecord_Click(object sender, EventArgs e)
        {

            // Returns when no row is focused or the focused row is not a ParameterDataBase, for
            // example when the grid is empty.
            if (!(gridView1.GetFocusedRow() is ParameterDataBase focusedRow))
            {
                return;
            }

            EditParameterForm f = new EditParameterForm(_document, focusedRow);
            // The list entry is replaced only when the dialog returns DialogResult.Cancel.
            if (DialogResult.Cancel == f.ShowDialog())
            {
                focusedRow = f.ParameterDataBase as ParameterDataBase;

                // Uses the data-source index rather than the visible row index, because the two
                // differ once the grid is sorted or filtered.
                int rowIndex = gridView1.GetFocusedDataSourceRowIndex();

                var oldObject = _parameterList[rowIndex];

                // Replaces the row through the BindingList indexer, so the grid's data source
                // holds the returned object.
                _parameterList[rowIndex] = focusedRow;

                var newObject = _parameterList[rowIndex];

                gridView1.RefreshData();
            }
        }

        /// <summary>
        /// Handler for "Apply Changes". It only shows openFileDialog2; the file is loaded in
        /// openFileDialog2_FileOk when the user confirms, so the dialog result is not needed here.
        /// </summary>
        private void barButtonItem3_ItemClick(object sender, ItemClickEventArgs e)
        {
            openFileDialog2.Title = "Open File";
            DialogResult result = openFileDialog2.ShowDialog();
        }

        /// <summary>
        /// Writes the whole list as XML in UTF-8, whatever extension the name has. Called from
        /// saveFileDialog1_FileOk, which catches and shows any exception.
        /// </summary>
        private void SaveSettings(BindingList<ParameterDataBase> serializableObject, string fileName)
        {
            XmlSerializer xs = new XmlSerializer(typeof(BindingList<ParameterDataBase>));

            // Deletes any existing file first, so a shorter list never leaves bytes from an older,
            // longer file behind.
            if (File.Exists(fileName)) File.Delete(fileName);

            using (FileStream stream =
                    new FileStream(fileName, FileMode.Create))
            using (
                    TextWriter writer =
                        new StreamWriter(stream, new UTF8Encoding()))
            {
                xs.Serialize(writer, serializableObject);
                writer.Close();
                writer.Dispose();
            }
        }
        /// <summary>
        /// Reads a list written by SaveSettings and makes it the grid's data source. Any failure,
        /// including a missing file, is caught here and shown in a message box.
        /// </summary>
        private void LoadSettings(string fileName)
        {
            try
            {
                // Throws on purpose so a missing file goes through the same catch and message as a
                // bad one.
                if (!File.Exists(fileName))
                    throw new FileNotFoundException("FileNotFoundException", fileName);

                var value = new BindingList<ParameterDataBase>();
                var serializer = new XmlSerializer(typeof(BindingList<ParameterDataBase>));
                using (var reader = new StreamReader(fileName))
                    value = (BindingList<ParameterDataBase>)serializer.Deserialize(reader);

                // Replaces the field itself, so rows added afterwards go into the loaded list.
                _parameterList = value;

                // Shared rows come back with only their group and definition names. Each one is
                // matched by name to a group in _sharedParameterFile and then to a definition
                // inside that group. If either name is not found, the row keeps its deserialized
                // values.
                foreach (ParameterDataBase pm in _parameterList)
                {

                    SharedFamilyParameterData s_item = pm as SharedFamilyParameterData;
                    if (s_item != null)
                    {

                        DefinitionGroup item = _sharedParameterFile.Groups.Where(a => a.Name == s_item.DefinitionGroup).FirstOrDefault();
                        if (item != null)
                        {
                            ExternalDefinition exD = item.Definitions.Where(a => a.Name == s_item.DefinitionName).FirstOrDefault() as ExternalDefinition;
                            if (exD != null)
                            {
                                // Sets both the live definition and its GUID, so the grid editor
                                // choice and the later add step use the current shared file.
                                s_item.FamilyDefinition = exD;

                                s_item.Guid = exD.GUID;
                            }
                        }
                    }
                }

                // Rebinds the grid, because it still points at the list that was just replaced.
                gridControl1.DataSource = _parameterList;
                gridView1.RefreshData();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Adds every definition from the application's current shared parameter file to the given
        /// family, then reorders the family parameters. Four names go first, in a fixed order,
        /// followed by the rest in their existing order. It does not use _sharedParameterFile.
        /// </summary>
        public void AddSharedParameters(UIDocument uidoc)
        {
            Document familyDoc = uidoc.Document;

            Category category = familyDoc.Settings.Categories.get_Item(
                                    BuiltInCategory.OST_LightingFixtures
                                );

            // open the shared parameters file

            DefinitionFile definitionFile = uidoc.Application.Application.OpenSharedParameterFile();

            FamilyManager familyManager = familyDoc.FamilyManager;

            // add every definition of each group to the family document

            foreach (DefinitionGroup definitionGroup in definitionFile.Groups)
            {
                // Assumes every definition in a group can be cast to ExternalDefinition.
                IEnumerable<ExternalDefinition> definitions = definitionGroup.Definitions.Cast<ExternalDefinition>().Select(a => a);

                // Uses one transaction per group. An exception inside a group abandons that
                // group's transaction, but groups already committed stay added.
                using (Transaction t = new Transaction(familyDoc))
                {
                    t.Start("Add Shared Parameters");

                    foreach (ExternalDefinition definition in definitions)
                    {
                        // false adds each definition as a type parameter, not an instance
                        // parameter, under PG_MATERIALS.
                        var parameter = familyManager.AddParameter(
                                            definition,
                                            BuiltInParameterGroup.PG_MATERIALS,
                                            false
                                        );
                    }

                    t.Commit();
                }
                
            }

            // once added, reorder the family parameters

            IList<FamilyParameter> familyParameters = familyManager.GetParameters();

            // Starts as null. In C#, null + "A\r\n" gives "A\r\n", so the first concatenation
            // needs no special case.
            string parameterList = null;

            foreach (var fp in familyParameters)
            {
                parameterList += fp.Definition.Name.ToString() + "\r\n";
            }

            TaskDialog.Show("List of parameters", parameterList);

            // Builds the new order. For [Height, ROLLER_TYPE_2, ADMWMFPanel] the result is
            // [ADMWMFPanel, ROLLER_TYPE_2, Height]. A name that is absent is skipped, and each
            // loop stops at its first match.
            List<FamilyParameter> familyParametersUpdated = new List<FamilyParameter>();

            foreach (var fp in familyParameters)
            {
                if (fp.Definition.Name.ToString() == "ADMWMFPanel")
                {
                    // Inserting at Count appends to the end of the list.
                    familyParametersUpdated.Insert(familyParametersUpdated.Count, fp);
                    break;
                }
            }
            foreach (var fp in familyParameters)
            {
                if (fp.Definition.Name.ToString() == "ADMWMFFrameWidth")
                {
                    familyParametersUpdated.Insert(familyParametersUpdated.Count, fp);
                    break;
                }
            }
            foreach (var fp in familyParameters)
            {
                if (fp.Definition.Name.ToString() == "ADMWMFFrameThickness")
                {
                    familyParametersUpdated.Insert(familyParametersUpdated.Count, fp);
                    break;
                }
            }
            foreach (var fp in familyParameters)
            {
                if (fp.Definition.Name.ToString() == "ROLLER_TYPE_2")
                {
                    familyParametersUpdated.Insert(familyParametersUpdated.Count, fp);
                    break;
                }
            }
            foreach (var fp in familyParameters)
            {
                // Appends every parameter not already placed, so the list holds each family
                // parameter exactly once.
                if (familyParametersUpdated.Contains(fp) == false)
                {
                    familyParametersUpdated.Insert(familyParametersUpdated.Count, fp);
                }
            }

            string parameterListUpdated = null;

            foreach (var fp in familyParametersUpdated)
            {
                parameterListUpdated += fp.Definition.Name.ToString() + "\r\n";
            }

            TaskDialog.Show("List of parameters updated", parameterListUpdated);

            using (Transaction t = new Transaction(familyDoc))
            {
                t.Start("Update Shared Parameters Order");

                // The new order is committed in its own transaction, after the adds have been
                // committed.
                familyManager.ReorderParameters(familyParametersUpdated);

                t.Commit();
            }
        }
        /// <summary>
        /// Returns Text for any name.
        /// </summary>
        private CalviRix.Class.Enums.SpecTypeEnum GetSpecType(string name)
        {
            return CalviRix.Class.Enums.SpecTypeEnum.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region UI

        private System.ComponentModel.IContainer components;
        private RibbonControl ribbonControl1;
        private RibbonPage ribbonPage1;
        private RibbonPageGroup ribbonPageGroupExport;
        private RibbonStatusBar ribbonStatusBar1;
        private BarButtonItem barButtonItemNew;
        private BarButtonItem barButtonItemSharedParameters;
        private LayoutControl layoutControl1;
        private GridControl gridControl1;
        private GridView gridView1;
        private LayoutControlGroup Root;
        private LayoutControlItem layoutControlItem1;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlItem layoutControlItem2;
        /// <summary>
        /// Public, like CleanupBackupFiles, so code outside the form can read the folder path.
        /// </summary>
        public ButtonEdit Path;
        private XtraFolderBrowserDialog folderBrowserDialog1;
        private SimpleButton RefreshButton;
        private LayoutControlItem layoutControlItem6;
        private LayoutControlItem layoutControlItem7;
        public CheckEdit CleanupBackupFiles;
        private SaveFileDialog saveFileDialog1;
        private BarButtonItem barButtonItemApplySave;
        private BarButtonItem barButtonItemSave;
        private RibbonPageGroup ribbonPage1ImportGroup;
        private XtraOpenFileDialog openFileDialog1;
        private BarButtonItem barButtonItemRun;
        private RibbonPageGroup ribbonPage1RunGroup;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private RepositoryItemComboBox repositoryItemComboBox1;
        private BarButtonItem barButtonItemRemove;
        private BarButtonItem barButtonItemAddValue;
        private BarButtonItem barButtonItemDuplicate;
        private CheckEdit CheckEdit1;
        private LayoutControlItem layoutControlItem9;
        private OpenFileDialog openFileDialog2;
        /// <summary>
        /// Builds the ribbon and layout. "Set Parameters Values" and "Add Shared Parameter" create
        /// rows, and Duplicate deletes the focused row. "Apply Changes" loads a list and "Export"
        /// saves one. "Apply To Family" runs Save, and the hidden "Remove From Family" runs
        /// RemoveFromFamily. The shared-parameter handler only opens its dialog when the shared
        /// file has at least one group, and it preselects the first group and that group's first
        /// definition.
        /// </summary>
        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddParameters));
            ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            barButtonItemNew = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemSharedParameters = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemApplySave = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemSave = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemRun = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemRemove = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemDuplicate = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemAddValue = new DevExpress.XtraBars.BarButtonItem();
            ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            ribbonPage1ImportGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ribbonPageGroupExport = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ribbonPage1RunGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ribbonStatusBar1 = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            CheckEdit1 = new DevExpress.XtraEditors.CheckEdit();
            RefreshButton = new DevExpress.XtraEditors.SimpleButton();
            CleanupBackupFiles = new DevExpress.XtraEditors.CheckEdit();
            gridControl1 = new DevExpress.XtraGrid.GridControl();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            Path = new DevExpress.XtraEditors.ButtonEdit();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            folderBrowserDialog1 = new DevExpress.XtraEditors.XtraFolderBrowserDialog(components);
            openFileDialog1 = new DevExpress.XtraEditors.XtraOpenFileDialog(components);
            saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)ribbonControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)CheckEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)CleanupBackupFiles.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemSpinEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Path.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem9).BeginInit();
            SuspendLayout();
            // 
            // ribbonControl1
            // 
            ribbonControl1.ExpandCollapseItem.Id = 0;
            ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { ribbonControl1.ExpandCollapseItem, barButtonItemNew, barButtonItemSharedParameters, barButtonItemApplySave, barButtonItemAddValue, barButtonItemSave, barButtonItemRun, barButtonItemRemove, barButtonItemDuplicate });
            ribbonControl1.Location = new System.Drawing.Point(0, 0);
            ribbonControl1.MaxItemId = 9;
            ribbonControl1.Name = "ribbonControl1";
            ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] { ribbonPage1 });
            ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            ribbonControl1.Size = new System.Drawing.Size(892, 143);
            ribbonControl1.StatusBar = ribbonStatusBar1;
            ribbonControl1.Click += delegate(object sender, EventArgs e) { };
            // 
            // barButtonItemNew
            // 
            barButtonItemNew.Caption = "Set Parameters Values";
            barButtonItemNew.Id = 1;
            barButtonItemNew.ImageOptions.Image = resources.GetObject("barButtonItemNew.ImageOptions.Image") as Image;
            barButtonItemNew.ImageOptions.LargeImage = resources.GetObject("barButtonItemNew.ImageOptions.LargeImage") as Image;
            barButtonItemNew.Name = "barButtonItemNew";
            barButtonItemNew.RibbonStyle = RibbonItemStyles.Large;
            barButtonItemNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem1_ItemClick);
            // 
            // barButtonItemSharedParameters
            // 
            barButtonItemSharedParameters.Caption = "Add Shared Parameter";
            barButtonItemSharedParameters.Id = 2;
            barButtonItemSharedParameters.ImageOptions.Image = resources.GetObject("barButtonItemSharedParameters.ImageOptions.Image") as Image;
            barButtonItemSharedParameters.ImageOptions.LargeImage = resources.GetObject("barButtonItemSharedParameters.ImageOptions.LargeImage") as Image;
            barButtonItemSharedParameters.Name = "barButtonItemSharedParameters";
            barButtonItemSharedParameters.RibbonStyle = RibbonItemStyles.Large;
            barButtonItemSharedParameters.ItemClick += delegate (object sender, ItemClickEventArgs e)
            {
                ExternalDefinition _tempExD = null;

                SharedFamilyParameterData spd = new SharedFamilyParameterData
                {
                    Parameter = string.Empty,
                    InstanceParameter = false,
                    Value = string.Empty,
                    Formula = string.Empty
                };
                var defFile = _familyDocument.Application.Application.AccessOrCreateSharedParameterFile(true);
                var df = defFile.Groups.FirstOrDefault();
                if (df != null)
                {
                    spd.DefinitionGroup = df.Name;

                    ExternalDefinition exD = df.Definitions.FirstOrDefault() as ExternalDefinition;


                    if (exD != null) _tempExD = exD;


                    if (_tempExD != null) spd.DefinitionName = _tempExD.Name;

                    EditParameterForm spf = new EditParameterForm(_document, spd);
                    if (spf.ShowDialog(this) == DialogResult.OK)
                    {
                        _parameterList.Add(spd);
                    }

                }
            };
            // 
            // barButtonItemApplySave
            // 
            barButtonItemApplySave.Caption = "Apply Changes";
            barButtonItemApplySave.Id = 3;
            barButtonItemApplySave.ImageOptions.Image = resources.GetObject("barButtonItemApplySave.ImageOptions.Image") as Image;
            barButtonItemApplySave.ImageOptions.LargeImage = resources.GetObject("barButtonItemApplySave.ImageOptions.LargeImage") as Image;
            barButtonItemApplySave.Name = "barButtonItemApplySave";
            barButtonItemApplySave.RibbonStyle = RibbonItemStyles.Large;
            barButtonItemApplySave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem3_ItemClick);
            // 
            // barButtonItemAddValue
            // 
            barButtonItemAddValue.Caption = "Export";
            barButtonItemAddValue.Id = 4;
            barButtonItemAddValue.ImageOptions.Image = resources.GetObject("barButtonItemAddValue.ImageOptions.Image") as Image;
            barButtonItemAddValue.ImageOptions.LargeImage = resources.GetObject("barButtonItemAddValue.ImageOptions.LargeImage") as Image;
            barButtonItemAddValue.Name = "barButtonItemAddValue";
            barButtonItemAddValue.RibbonStyle = RibbonItemStyles.Large;
            barButtonItemAddValue.ItemClick += delegate (object sender, ItemClickEventArgs e)
            {
                bool isValid = gridView1.PostEditor();

                saveFileDialog1.Title = "Export File";
                saveFileDialog1.ShowDialog();
            };
            // 
            // barButtonItemSave
            // 
            barButtonItemSave.Caption = "Apply To Family";
            barButtonItemSave.Enabled = false;
            barButtonItemSave.Id = 5;
            barButtonItemSave.ImageOptions.Image = resources.GetObject("barButtonItemSave.ImageOptions.Image") as Image;
            barButtonItemSave.ImageOptions.LargeImage = resources.GetObject("barButtonItemSave.ImageOptions.LargeImage") as Image;
            barButtonItemSave.Name = "barButtonItemSave";
            barButtonItemSave.RibbonStyle = RibbonItemStyles.Large;
            barButtonItemSave.ItemClick += delegate (object sender, ItemClickEventArgs e)
            {
                gridView1.PostEditor();

                Save();
            };
            // 
            // barButtonItemRun
            // 
            barButtonItemRun.Caption = "Remove From Family";
            barButtonItemRun.Enabled = false;
            barButtonItemRun.Id = 6;
            barButtonItemRun.ImageOptions.Image = resources.GetObject("barButtonItemRun.ImageOptions.Image") as Image;
            barButtonItemRun.ImageOptions.LargeImage = resources.GetObject("barButtonItemRun.ImageOptions.LargeImage") as Image;
            barButtonItemRun.Name = "barButtonItemRun";
            barButtonItemRun.RibbonStyle = RibbonItemStyles.Large;
            barButtonItemRun.Visibility = BarItemVisibility.Never;
            barButtonItemRun.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(removeRecord_Click);
            // 
            // barButtonItemRemove
            // 
            barButtonItemRemove.Caption = "barButtonItemRemove";
            barButtonItemRemove.Id = 7;
            barButtonItemRemove.Name = "barButtonItemRemove";
            barButtonItemRemove.Visibility = BarItemVisibility.Never;
            barButtonItemRemove.ItemClick += delegate (object sender, ItemClickEventArgs e)
            {
                SharedFamilyParameterData spd = gridView1.GetRow(0) as SharedFamilyParameterData;
                if (spd != null)
                {
                    DataStoreHelper.Save(spd);

                    spd.Value = "TestValueGoodBye";

                    DataStoreHelper.Restore<SharedFamilyParameterData>();

                }
            };
            // 
            // barButtonItemDuplicate
            // 
            barButtonItemDuplicate.Caption = "Duplicate";
            barButtonItemDuplicate.Enabled = false;
            barButtonItemDuplicate.Id = 8;
            barButtonItemDuplicate.ImageOptions.Image = resources.GetObject("barButtonItemDuplicate.ImageOptions.Image") as Image;
            barButtonItemDuplicate.ImageOptions.LargeImage = resources.GetObject("barButtonItemDuplicate.ImageOptions.LargeImage") as Image;
            barButtonItemDuplicate.Name = "barButtonItemDuplicate";
            barButtonItemDuplicate.RibbonStyle = RibbonItemStyles.Large;
            barButtonItemDuplicate.ItemClick += new ItemClickEventHandler(barButtonItemDuplicate_ItemClick);
            // 
            // ribbonPage1
            // 
            ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { ribbonPage1ImportGroup, ribbonPageGroupExport, ribbonPage1RunGroup });
            ribbonPage1.Name = "ribbonPage1";
            ribbonPage1.Text = "Add Parameter";
            // 
            // ribbonPage1ImportGroup
            // 
            ribbonPage1ImportGroup.ItemLinks.Add(barButtonItemApplySave);
            ribbonPage1ImportGroup.ItemLinks.Add(barButtonItemAddValue);
            ribbonPage1ImportGroup.Name = "ribbonPage1ImportGroup";
            ribbonPage1ImportGroup.ShowCaptionButton = false;
            ribbonPage1ImportGroup.Text = "Import/Export";
            // 
            // ribbonPageGroupExport
            // 
            ribbonPageGroupExport.ItemLinks.Add(barButtonItemNew);
            ribbonPageGroupExport.ItemLinks.Add(barButtonItemSharedParameters);
            ribbonPageGroupExport.ItemLinks.Add(barButtonItemDuplicate);
            ribbonPageGroupExport.Name = "ribbonPageGroupExport";
            ribbonPageGroupExport.ShowCaptionButton = false;
            ribbonPageGroupExport.Text = "Create New";
            // 
            // ribbonPage1RunGroup
            // 
            ribbonPage1RunGroup.ItemLinks.Add(barButtonItemSave);
            ribbonPage1RunGroup.ItemLinks.Add(barButtonItemRun);
            ribbonPage1RunGroup.ItemLinks.Add(barButtonItemRemove);
            ribbonPage1RunGroup.Name = "ribbonPage1RunGroup";
            ribbonPage1RunGroup.ShowCaptionButton = false;
            ribbonPage1RunGroup.Text = "Apply Settings";
            // 
            // ribbonStatusBar1
            // 
            ribbonStatusBar1.Location = new System.Drawing.Point(0, 590);
            ribbonStatusBar1.Name = "ribbonStatusBar1";
            ribbonStatusBar1.Ribbon = ribbonControl1;
            ribbonStatusBar1.Size = new System.Drawing.Size(892, 31);
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(CheckEdit1);
            layoutControl1.Controls.Add(RefreshButton);
            layoutControl1.Controls.Add(CleanupBackupFiles);
            layoutControl1.Controls.Add(gridControl1);
            layoutControl1.Controls.Add(Path);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 143);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = Root;
            layoutControl1.Size = new System.Drawing.Size(892, 447);
            layoutControl1.TabIndex = 2;
            layoutControl1.Text = "layoutControl1";
            // 
            // CheckEdit1
            // 
            CheckEdit1.Location = new System.Drawing.Point(448, 413);
            CheckEdit1.MenuManager = ribbonControl1;
            CheckEdit1.Name = "CheckEdit1";
            CheckEdit1.Properties.Caption = "Skip Parameter if Exist?";
            CheckEdit1.Size = new System.Drawing.Size(304, 19);
            CheckEdit1.StyleController = layoutControl1;
            CheckEdit1.TabIndex = 8;
            CheckEdit1.CheckedChanged += CheckEdit1_CheckedChanged;
            // 
            // RefreshButton
            // 
            RefreshButton.Location = new System.Drawing.Point(12, 413);
            RefreshButton.Name = "RefreshButton";
            RefreshButton.Size = new System.Drawing.Size(214, 22);
            RefreshButton.StyleController = layoutControl1;
            RefreshButton.TabIndex = 7;
            RefreshButton.Text = "Preview";
            RefreshButton.Click += new EventHandler(editRecord_Click);
            RefreshButton.ChangeUICues += new UICuesEventHandler(RefreshButton_ChangeUICues);
            // 
            // CleanupBackupFiles
            // 
            CleanupBackupFiles.Location = new System.Drawing.Point(230, 413);
            CleanupBackupFiles.MenuManager = ribbonControl1;
            CleanupBackupFiles.Name = "CleanupBackupFiles";
            CleanupBackupFiles.Properties.Caption = "Cleanup Backup Files";
            CleanupBackupFiles.Size = new System.Drawing.Size(214, 19);
            CleanupBackupFiles.StyleController = layoutControl1;
            CleanupBackupFiles.TabIndex = 6;
            CleanupBackupFiles.CheckedChanged += CheckEdit_CheckedChanged;
            // 
            // gridControl1
            // 
            gridControl1.Location = new System.Drawing.Point(12, 52);
            gridControl1.MainView = gridView1;
            gridControl1.MenuManager = ribbonControl1;
            gridControl1.Name = "gridControl1";
            gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemTextEdit1, repositoryItemCheckEdit1, repositoryItemSpinEdit1, repositoryItemComboBox1 });
            gridControl1.Size = new System.Drawing.Size(868, 357);
            gridControl1.TabIndex = 5;
            gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
            // 
            // gridView1
            // 
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.AlignGroupSummaryInGroupRow = DevExpress.Utils.DefaultBoolean.False;
            gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gridView1_FocusedRowChanged);
            gridView1.DataSourceChanged += gridView1_DataSourceChanged;
            // 
            // repositoryItemTextEdit1
            // 
            repositoryItemTextEdit1.AutoHeight = false;
            repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // repositoryItemCheckEdit1
            // 
            repositoryItemCheckEdit1.AutoHeight = false;
            repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // repositoryItemSpinEdit1
            // 
            repositoryItemSpinEdit1.AutoHeight = false;
            repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // repositoryItemComboBox1
            // 
            repositoryItemComboBox1.AutoHeight = false;
            repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            repositoryItemComboBox1.Items.AddRange(new object[] { "Yes", "No" });
            repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // Path
            // 
            Path.Location = new System.Drawing.Point(12, 28);
            Path.MenuManager = ribbonControl1;
            Path.Name = "Path";
            Path.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            Path.Size = new System.Drawing.Size(868, 20);
            Path.StyleController = layoutControl1;
            Path.TabIndex = 4;
            Path.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(buttonEdit1_ButtonPressed_1);
            Path.EditValueChanged += Path_EditValueChanged;
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new BaseLayoutItem[]{layoutControlItem1, emptySpaceItem1, layoutControlItem2, layoutControlItem6, layoutControlItem7,layoutControlItem9});
            Root.Name = "Root";
            Root.Size = new System.Drawing.Size(892, 447);
            Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = Path;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem5";
            layoutControlItem1.Size = new System.Drawing.Size(872, 40);
            layoutControlItem1.Text = "Path:";
            layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem1.TextSize = new System.Drawing.Size(59, 13);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(744, 401);
            emptySpaceItem1.Name = "emptySpaceItem2";
            emptySpaceItem1.Size = new System.Drawing.Size(128, 26);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = gridControl1;
            layoutControlItem2.Location = new System.Drawing.Point(0, 40);
            layoutControlItem2.Name = "layoutControlItem1";
            layoutControlItem2.Size = new System.Drawing.Size(872, 361);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = CleanupBackupFiles;
            layoutControlItem6.Location = new System.Drawing.Point(218, 401);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new System.Drawing.Size(218, 26);
            layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = RefreshButton;
            layoutControlItem7.Location = new System.Drawing.Point(0, 401);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Size = new System.Drawing.Size(218, 26);
            layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem7.TextVisible = false;
            //
            // layoutControlItem9
            // 
            layoutControlItem9.Control = CheckEdit1;
            layoutControlItem9.Location = new System.Drawing.Point(436, 401);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Size = new System.Drawing.Size(308, 26);
            layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem9.TextVisible = false;
            // 
            // folderBrowserDialog1
            // 
            folderBrowserDialog1.SelectedPath = "C:\\";
            // 
            // openFileDialog1
            // 
            openFileDialog1.Filter = "CSV|*.csv";
            openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler((object sender, CancelEventArgs e) =>{ LoadSettings(openFileDialog1.FileName);});
            // 
            // saveFileDialog1
            // 
            saveFileDialog1.Filter = "CSV|*.csv";
            saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(saveFileDialog1_FileOk);
            // 
            // openFileDialog2
            // 
            openFileDialog2.Filter = "CSV|*.csv";
            openFileDialog2.FileOk += new System.ComponentModel.CancelEventHandler(openFileDialog2_FileOk);
            // 
            // AddParameterForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(892, 621);
            Controls.Add(layoutControl1);
            Controls.Add(ribbonStatusBar1);
            Controls.Add(ribbonControl1);
            Name = "AddParameterForm";
            Ribbon = ribbonControl1;
            StatusBar = ribbonStatusBar1;
            Text = "Add Multiple Parameters";
            ((System.ComponentModel.ISupportInitialize)ribbonControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)CheckEdit1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)CleanupBackupFiles.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemSpinEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)Path.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)Root).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem9).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        /// <summary>
        /// Applies the grid rows to every family file under Path, including subfolders. Each file
        /// gets one transaction, then an in-place save, a zoom-to-fit, a second save and a close.
        /// </summary>
        private void Save()
        {
            // Does nothing when the grid has no rows.
            if (gridView1.DataRowCount == 0)
            {
                return;
            }

            // Captured before the loop so this document can be reactivated after each family is
            // processed.
            UIDocument familyDocument = _familyDocument.Application.ActiveUIDocument;

            var directory = new DirectoryInfo($"{Path.EditValue}");

            SearchOption so = SearchOption.AllDirectories;

            // Collects the files Utils.GetFamilyFiles returns for the folder and all of its
            // subfolders.
            List<FileInfo> families = Utils.GetFamilyFiles(directory, so);

            Stopwatch stopWatch = new Stopwatch();

            stopWatch.Start();

            foreach (FileInfo ffile in families)
            {
                try
                {
                    // Each file is handled in its own try, so one failing family shows a message
                    // and the loop goes on to the next file.
                    var uidoc = _familyDocument.Application.OpenAndActivateDocument(ffile.FullName);
                    var doc = uidoc.Document;

                    var saveAsOptions = new SaveAsOptions();

                    // Compacts on save and overwrites the file at its own path, keeping at most
                    // one backup copy.
                    saveAsOptions.Compact = true;
                    saveAsOptions.OverwriteExistingFile = true;

                    doc.GetDocumentPreviewSettings().ForceViewUpdate(true);
                    saveAsOptions.MaximumBackups = 1;


                    // Read-only files are left without changes.
                    if (doc.IsReadOnlyFile) continue;

                    using (var transaction = new Transaction(doc, "Set Parameters Values"))
                    {
                        transaction.Start();

                        // Parameter changes, the preview update and the regenerate all run in one
                        // transaction, so a failure rolls back the whole file.
                        AddParameterValues(doc, gridView1);


                        Utils.UpdatePreviewView(doc);

                        doc.Regenerate();

                        transaction.Commit();

                        // Saves over the opened file, because the target path is the document's
                        // own PathName.
                        doc.SaveAs(uidoc.Document.PathName, saveAsOptions);

                    }

                    // Finds the open UI view showing the active view, zooms it to fit, regenerates
                    // and saves again, so the file is stored after the zoom.
                    var tempView = doc.ActiveView;

                    var uidocs = uidoc.GetOpenUIViews();

                    using (var transaction = new Transaction(doc, "Zoom to fit"))
                    {

                        foreach (UIView uiView in uidocs)
                        {
                            if (uiView.ViewId.Equals(tempView.Id))
                            {
                                uiView.ZoomToFit();
                                transaction.Start();
                                doc.Regenerate();
                                transaction.Commit();

                                Utils.UpdatePreviewView(doc);

                                doc.SaveAs(uidoc.Document.PathName, saveAsOptions);
                                break;
                            }
                        }
                    }
                    // Reactivates the original document first, so the processed one is no longer
                    // active when SaveAndClose closes it.
                    familyDocument.Application.OpenAndActivateDocument(familyDocument.Document.PathName);
                    uidoc.SaveAndClose();
                }
                catch (Exception exception)
                {
                    XtraMessageBox.Show(exception.Message);
                }
            }

            // Backup cleanup runs once, after all files, and only when the option is checked.
            if (CleanupBackupFiles.Checked == true)
            {
                Utils.CleanupBackupFiles(directory, so);
            }

            stopWatch.Stop();

            // Get the elapsed time as a TimeSpan value.
            TimeSpan ts = stopWatch.Elapsed;
            
            // Shows the elapsed TimeSpan in its default format, for example "Run Time:
            // 00:01:05.1234567".
            XtraMessageBox.Show($"Run Time: {ts}");
        }
        /// <summary>
        /// Runs in two passes over the grid rows. The first pass adds or removes parameters, and
        /// the second sets formulas. All parameters therefore exist before any formula is written,
        /// so a formula can refer to a parameter from a later row.
        /// </summary>
        private void AddParameterValues(Document famDoc, GridView view) {

            // Records the row indexes the first pass leaves alone, so the second pass skips them
            // as well.
            var skippedRows = new HashSet<int>();

            for (int i = 0; i < view.DataRowCount; i++)
            {
                // Converts the visible index to a row handle, so the rows are read in the order
                // the grid shows them.
                int rowHandle = view.GetRowHandle(i);

                var rowItem = view.GetRow(rowHandle) as ParameterDataBase;

                if (rowItem == null) { continue; }

                // A row is skipped when its parameter already exists, "Skip Parameter if Exist?"
                // is checked, and the row is not a removal. For example, with the box checked, an
                // existing "Width" row is left as it is, while a new "Depth" row is added.
                if ((famDoc.FamilyManager.get_Parameter(rowItem.Parameter) != null) && (CheckEdit1.Checked == true) && rowItem.RemoveParameter == false)
                {
                    skippedRows.Add(i);
                }
                else
                {
                    // Only selected rows change the family.
                    if (rowItem.Selected)
                    {
                        FamilyParameterData fpd = rowItem as FamilyParameterData;
                        if (fpd != null)
                        {
                            var fp = famDoc.FamilyManager.get_Parameter(fpd.Parameter);

                            // Any existing parameter of that name is removed first, so the add
                            // that follows creates it fresh.
                            if (fp != null) famDoc.FamilyManager.RemoveParameter(fp);

                            // A row marked RemoveParameter ends after the removal. Otherwise the
                            // new FamilyParameter is kept on the row for the formula pass.
                            if (rowItem.RemoveParameter == false) fpd.FamilyParameter = fpd.AddParameter(famDoc);
                        }

                        SharedFamilyParameterData sfpd = rowItem as SharedFamilyParameterData;
                        // Rows that are neither plain nor shared parameter data go no further.
                        if (sfpd == null) continue;

                        var fp2 = famDoc.FamilyManager.get_Parameter(sfpd.Parameter);

                        if (fp2 != null) famDoc.FamilyManager.RemoveParameter(fp2);

                        // Shared rows add through the UIDocument as well as the family document.
                        if (rowItem.RemoveParameter == false) sfpd.FamilyParameter = sfpd.AddParameter(_familyDocument, famDoc);

                    }
                    
                }
            }



            // Second pass: sets the formula on selected rows that were not skipped.
            for (int i = 0; i < view.DataRowCount; i++)
            {
                int rowHandle = view.GetRowHandle(i);

                var rowItem = view.GetRow(rowHandle) as ParameterDataBase;

                if (rowItem == null) { continue; }

                if (rowItem.Selected == true)
                {
                    // skip parameters that exist when skipping is requested
                    {
                        // Rows the first pass left alone are passed over here too. It keeps a
                        // formula from being written onto a parameter that was left as it was.
                        if (skippedRows.Contains(i)) continue;
                    }

                    // Looks the parameter up again by name, because the first pass may have
                    // replaced it.
                    var fp3 = famDoc.FamilyManager.get_Parameter(rowItem.Parameter);

                    var property1 = rowItem as FamilyParameterData;
                    if (property1 != null)
                    {
                        if (fp3 != null)
                        {
                            // Updates the row's FamilyParameter only when the parameter is found.
                            // Otherwise the row keeps whatever reference it already had.
                            property1.FamilyParameter = fp3;

                        }
                        // A formula is set only when the text is not empty, a parameter is
                        // attached, CanAssignFormula is true and the row is not a removal.
                        if (!String.IsNullOrEmpty(property1.Formula) && property1.FamilyParameter != null)
                        {
                            if (property1.FamilyParameter.CanAssignFormula == true)
                            {
                                try
                                {
                                    // Errors from SetFormula, such as an invalid expression or a
                                    // type mismatch, are ignored, and the run continues with the
                                    // next row.
                                    if (property1.RemoveParameter == false)
                                        famDoc.FamilyManager.SetFormula(property1.FamilyParameter, property1.Formula);
                                }
                                catch (Exception e)
                                {
                                    // Handle wrong parameter types or invalid expressions as this is simple text
                                    // reporting a parameter
                                }
                            }
                        }
                    }

                    // Same formula step for shared rows.
                    var property2 = rowItem as SharedFamilyParameterData;
                    if (property2 != null)
                    {
                        if (fp3 != null)
                        {

                            property2.FamilyParameter = fp3;
                        }
                        if (!String.IsNullOrEmpty(property2.Formula) && property2.FamilyParameter != null)
                        {
                            if (property2.FamilyParameter.CanAssignFormula == true)
                            {
                                try
                                {
                                    if (property2.RemoveParameter == false)
                                        famDoc.FamilyManager.SetFormula(property2.FamilyParameter, property2.Formula);
                                }
                                catch (Exception e)
                                {
                                    // Handle wrong parameter types or invalid expressions as this is simple text
                                    // reporting a parameter
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enables Duplicate only when the focused row holds a ParameterDataBase, so an empty grid
        /// leaves it disabled.
        /// </summary>
        private void gridView1_DataSourceChanged(object sender, EventArgs e)
        {
            if (gridView1.GetRow(gridView1.FocusedRowHandle) is ParameterDataBase)
            {
                barButtonItemDuplicate.Enabled = true;
            }
            else
            {
                barButtonItemDuplicate.Enabled = false;
            }
        }

        private void removeRecord_Click(object sender, EventArgs e)
        {
            RemoveFromFamily();
        }
        /// <summary>
        /// Deletes every listed parameter, whether or not the row is selected, from each family
        /// file under Path. The files are opened without activating them in the UI.
        /// </summary>
        void RemoveFromFamily()
        {
            var directory = new DirectoryInfo($"{Path.EditValue}");
            List<FileInfo> families = Utils.GetFamilyFiles(directory, SearchOption.AllDirectories);

            Stopwatch stopWatch = new Stopwatch();

            stopWatch.Start();

            foreach (FileInfo ffile in families)
            {
                try
                {
                    // Each file has its own try, so a failure is shown and the loop moves on to
                    // the next file.
                    var doc = _familyDocument.Application.Application.OpenDocumentFile(ffile.FullName);

                    if (doc.IsReadOnlyFile) continue;

                    using (var transaction = new Transaction(doc, "Remove Parameters"))
                    {
                        transaction.Start();

                        // All removals for one file share a single transaction, committed after
                        // the preview update and regenerate.
                        for (int i = 0; i < gridView1.DataRowCount; i++)
                        {
                            int rowHandle = gridView1.GetRowHandle(i);

                            var rowItem = gridView1.GetRow(rowHandle) as ParameterDataBase;

                            if (rowItem == null) { continue; }

                            FamilyParameterData fpd = rowItem as FamilyParameterData;
                            if (fpd != null)
                            {
                                var fp = doc.FamilyManager.get_Parameter(fpd.Parameter);

                                if (fp != null) doc.FamilyManager.RemoveParameter(fp);
                                
                            }

                            SharedFamilyParameterData sfpd = rowItem as SharedFamilyParameterData;
                            if (sfpd != null)
                            {
                                var fp = doc.FamilyManager.get_Parameter(sfpd.Parameter);

                                if (fp != null) doc.FamilyManager.RemoveParameter(fp);
                            }
                        }

                        Utils.UpdatePreviewView(doc);

                        doc.Regenerate();

                        transaction.Commit();
                    }
                    // Saves in place, then closes the document.
                    doc.Save();
                    doc.Close();
                }
                catch (Exception exception)
                {
                    XtraMessageBox.Show(exception.Message);
                }
            }

            // Backup cleanup runs once, after all files, only when the option is checked.
            if (CleanupBackupFiles.Checked == true)
            {
                Utils.CleanupBackupFiles(directory, SearchOption.AllDirectories);
            }

            stopWatch.Stop();

            // Get the elapsed time as a TimeSpan value.
            TimeSpan ts = stopWatch.Elapsed;

            XtraMessageBox.Show($"Run Time: {ts}");
        }

        /// <summary>
        /// Persists the "Cleanup Backup Files" option immediately.
        /// </summary>
        private void CheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            PelteDex.Properties.Settings.Default.CleanupBackupFiles = CleanupBackupFiles.Checked;
            PelteDex.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Same enable rule for Duplicate as gridView1_DataSourceChanged, applied when focus moves.
        /// </summary>
        private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (gridView1.GetRow(gridView1.FocusedRowHandle) is ParameterDataBase)
            {
                barButtonItemDuplicate.Enabled = true;
            }
            else
            {
                barButtonItemDuplicate.Enabled = false;
            }
        }
        /// <summary>
        /// Asks for confirmation and then deletes the focused row from the grid. Because
        /// AllowDeleteRows is on, the row is also removed from the bound list.
        /// </summary>
        private void barButtonItemDuplicate_ItemClick(object sender, ItemClickEventArgs e)
        {
            var row = gridView1.GetRow(gridView1.FocusedRowHandle) as ParameterDataBase;
            if (XtraMessageBox.Show(this, "Are you sure you wish to delete row:" + row.Parameter + " ?", "Remove row", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes) {
                gridView1.DeleteRow(gridView1.FocusedRowHandle);
            }
        }

        /// <summary>
        /// Persists the skip option that AddParameterValues reads through CheckEdit1.Checked.
        /// </summary>
        private void CheckEdit1_CheckedChanged(object sender, EventArgs e)
        {
            PelteDex.Properties.Settings.Default.SkipParameter = CheckEdit1.Checked;
            PelteDex.Properties.Settings.Default.Save();
        }
        /// <summary>
        /// Enables "Apply To Family" and "Remove From Family" only while Path names an existing
        /// directory, then stores the path.
        /// </summary>
        private void Path_EditValueChanged(object sender, EventArgs e)
        {
            barButtonItemSave.BeginUpdate();

            // The interpolation turns a null EditValue into an empty string. Directory.Exists
            // returns false for that, so both buttons are disabled.
            barButtonItemSave.Enabled = Directory.Exists($"{Path.EditValue}");
            barButtonItemRun.Enabled = Directory.Exists($"{Path.EditValue}");

            barButtonItemSave.EndUpdate();

            PelteDex.Properties.Settings.Default.FamilyPath = Path.Text;
            PelteDex.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Runs when the export dialog is confirmed. Any error from SaveSettings is shown in a
        /// message box instead of being thrown.
        /// </summary>
        void saveFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            try
            {
                SaveSettings(_parameterList, saveFileDialog1.FileName);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Runs when the import dialog is confirmed. LoadSettings handles its own errors.
        /// </summary>
        void openFileDialog2_FileOk(object sender, CancelEventArgs e)
        {
            LoadSettings(openFileDialog2.FileName);
        }

        private void RefreshButton_ChangeUICues(object sender, UICuesEventArgs e)
        {

        }
    }
}
