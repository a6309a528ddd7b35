/*
 * Shows a dialog in which the user picks a folder. It opens every family file found under that
 * folder in Revit and collects the family parameters into groups keyed by parameter group, with
 * each name listed once per group. The groups live in a BindingList that feeds the grid, so
 * clearing and adding to it refreshes the display. The up and down buttons reorder a parameter
 * inside its group. Callers read OrderedParameters and SelectedPath after OK; SelectedPath changes
 * only through the browse dialog, while parsing reads the editor's text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalviRix.Class;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout;
using System.Windows.Forms;

namespace CalviRix.Forms
{
    /// <summary>
    /// Dialog holding the Revit application handle and the collected parameter groups between
    /// parsing and reordering.
    /// </summary>
    public class frmReorderParameters : XtraForm
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="commandData"></param>
        public frmReorderParameters(ExternalCommandData commandData)
        {
            // Must run first, because the font call and the grid binding below use controls
            // created here.
            this.InitializeComponent();
            FontApplier.ApplyFont((System.Windows.Forms.Control)this, CalviRix.Properties.Resources.ORDER_FAMILY_PARAMETERS);
            this.ExternalCommandData = commandData;
            // Kept so ParseFamilies can open family documents without going back through the
            // command data.
            app = this.ExternalCommandData.Application.Application;
            // The grid is bound to the live list, and PopulateColumns then builds columns from it.
            OrderedParametersGridControl.DataSource = OrderedParameters;
            batchOrderParametersBaseView.PopulateColumns();
        }

        /// <summary>
        /// External command data 
        /// </summary>
        public ExternalCommandData ExternalCommandData { get ; set; }
        /// <summary>
        /// Ordered Parameters
        /// </summary>
        public BindingList<FamParameterGroup> OrderedParameters { get => orderedParameters; }

        /// <summary>
        /// Browse for the folder holding the families
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Path_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            ButtonEdit partToEdit = (ButtonEdit)sender;
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Both are set here, so typing a path by hand updates Path but leaves
                    // selectedPath unchanged.
                    Path.EditValue = folderBrowserDialog.SelectedPath;
                    selectedPath = folderBrowserDialog.SelectedPath;
                }
            }
        }

        private void Path_EditValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Path to Revit files
        /// </summary>
        public string SelectedPath { get => selectedPath; }

        /// <summary>
        /// Parse families on path
        /// </summary>
        /// <param name="path"></param>
        private void ParseFamilies(string path)
        {
            // Each parse rebuilds the list from nothing, so parsing again does not pile up earlier
            // results.
            this.OrderedParameters.Clear();
            DirectoryInfo directoryInfo = new DirectoryInfo(path);
            SearchOption searchOption;
            searchOption = SearchOption.AllDirectories;
            // AllDirectories makes the search include every subfolder under the chosen path.
            List<FileInfo> revitFiles = Utils.GetFamilyFiles(directoryInfo, searchOption);
            foreach (FileInfo file in revitFiles)
            {
                // Every file is opened in turn; the finally block closes it even when reading its
                // parameters throws.
                Autodesk.Revit.DB.Document document = app.OpenDocumentFile(file.FullName);
                try
                {
                    foreach (FamilyParameter parameter in document.FamilyManager.GetParameters())
                    {
                        // Groups appear in the order first met across files. For example, file A
                        // has Width under Dimensions and file B has Width and Depth there, which
                        // gives one Dimensions group holding Width then Depth.
                        FamParameterGroup group = this.OrderedParameters.Where(x => x.builtInParameterGroup == parameter.Definition.ParameterGroup).FirstOrDefault();
                        if (group == null)
                        {
                            group = new FamParameterGroup
                            {
                                builtInParameterGroup = parameter.Definition.ParameterGroup
                            };
                            this.OrderedParameters.Add(group);
                        }
                        // Names are matched only inside one group, so the same name under two
                        // groups is listed twice.
                        FamParameter prm = group.parameters.Where(x => x.Name == parameter.Definition.Name).FirstOrDefault();
                        if (prm == null)
                        {
                            prm = new FamParameter()
                            {
                                Name = parameter.Definition.Name
                            };
                            group.parameters.Add(prm);
                        }
                    }
                }
                finally
                {
                    // False closes the family without saving it.
                    document.Close(false);
                }
            }
        }

        /// <summary>
        /// Parse families
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ParseFamilies_Click(object sender, EventArgs e)
        {
            // The null-conditional turns a null EditValue into null, so an empty editor or a
            // missing folder does nothing.
            if (!string.IsNullOrEmpty(Path.EditValue?.ToString()))
            {
                if (Directory.Exists(Path.EditValue.ToString()))
                    ParseFamilies(Path.EditValue.ToString());
            }
        }

        /// <summary>
        /// MoveUpButton_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveUpButton_Click(object sender, EventArgs e)
        {
            // Reads the detail view of the focused master row at relation 0; it is null when there
            // is no such detail view.
            var view = (ColumnView)batchOrderParametersBaseView.GetDetailView(batchOrderParametersBaseView.FocusedRowHandle, 0);
            if (view == null)
                return;
            int rowIndex = view.FocusedRowHandle;
            // Handle 0 is the top row, and negative handles are not data rows, so neither can move
            // up.
            if (rowIndex <= 0)
                return;
            int delta = -1;
            if (!(view.GetRow(rowIndex) is FamParameter parameter))
                return;
            if (parameter == null)
                return;
            // The owning group is found by searching every group for this parameter object.
            FamParameterGroup group = this.OrderedParameters.Where(x => x.parameters.Contains(parameter)).FirstOrDefault();
            int index = group.parameters.IndexOf(parameter);
            if (index <= 0)
                return;
            // Removing first and inserting one place earlier swaps it with its neighbour: with
            // [A,B,C] and B at 1, removal gives [A,C] and inserting at 0 gives [B,A,C].
            group.parameters.RemoveAt(index);
            group.parameters.Insert(index + delta, parameter);
            view.FocusedRowHandle = rowIndex + delta;
        }

        /// <summary>
        /// MoveDownButton_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveDownButton_Click(object sender, EventArgs e)
        {
            var view = (ColumnView)batchOrderParametersBaseView.GetDetailView(batchOrderParametersBaseView.FocusedRowHandle, 0);
            if (view == null)
                return;
            int rowIndex = view.FocusedRowHandle;
            // The last data row has handle DataRowCount - 1, so it cannot move down.
            if (rowIndex >= view.DataRowCount - 1)
                return;
            int delta = 1;
            if (!(view.GetRow(rowIndex) is FamParameter parameter))
                return;
            if (parameter == null)
                return;
            FamParameterGroup group = this.OrderedParameters.Where(x => x.parameters.Contains(parameter)).FirstOrDefault();
            int index = group.parameters.IndexOf(parameter);
            if (index >= group.parameters.Count - 1)
                return;
            // The copy is inserted first while the original still takes up its slot, which is why
            // the offset is index + 2. With [A,B,C] and A at 0, inserting at 2 gives [A,B,A,C],
            // and removing at 0 gives [B,A,C].
            group.parameters.Insert(index + delta + 1, parameter);
            group.parameters.RemoveAt(index);
            view.FocusedRowHandle = rowIndex + delta;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called through Dispose, not from the
            // finalizer.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializse
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(frmReorderParameters));
            this.layout = new LayoutControl();
            this.MoveDownButton = new SimpleButton();
            this.MoveUpButton = new SimpleButton();
            this.ParseFaimiiesButton = new SimpleButton();
            this.OrderedParametersGridControl = new GridControl();
            this.batchOrderParametersBaseView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.OKButton = new SimpleButton();
            this.CancelButton = new SimpleButton();
            this.Path = new ButtonEdit();
            this.LayoutControlItem = new LayoutControlGroup();
            this.bTN_store = new LayoutControlItem();
            this.bTN_close = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            this.layoutControlItem4 = new LayoutControlItem();
            this.parseFaimiiesLayout = new LayoutControlItem();
            this.moveDownLayout = new LayoutControlItem();
            this.moveUpLayout = new LayoutControlItem();
            this.emptySpaceItem3 = new EmptySpaceItem();
            this.pathLayout = new LayoutControlItem();
            this.folderBrowserDialog = new FolderBrowserDialog();
            ((ISupportInitialize)this.layout).BeginInit();
            this.layout.SuspendLayout();
            ((ISupportInitialize)this.OrderedParametersGridControl).BeginInit();
            ((ISupportInitialize)this.batchOrderParametersBaseView).BeginInit();
            ((ISupportInitialize)this.Path.Properties).BeginInit();
            ((ISupportInitialize)this.LayoutControlItem).BeginInit();
            ((ISupportInitialize)this.bTN_store).BeginInit();
            ((ISupportInitialize)this.bTN_close).BeginInit();
            ((ISupportInitialize)this.emptySpaceItem1).BeginInit();
            ((ISupportInitialize)this.emptySpaceItem2).BeginInit();
            ((ISupportInitialize)this.layoutControlItem4).BeginInit();
            ((ISupportInitialize)this.parseFaimiiesLayout).BeginInit();
            ((ISupportInitialize)this.moveDownLayout).BeginInit();
            ((ISupportInitialize)this.moveUpLayout).BeginInit();
            ((ISupportInitialize)this.emptySpaceItem3).BeginInit();
            ((ISupportInitialize)this.pathLayout).BeginInit();
            this.SuspendLayout();
            // 
            // layout
            // 
            this.layout.AllowCustomization = false;
            this.layout.Controls.Add(this.MoveDownButton);
            this.layout.Controls.Add(this.MoveUpButton);
            this.layout.Controls.Add(this.ParseFaimiiesButton);
            this.layout.Controls.Add(this.OrderedParametersGridControl);
            this.layout.Controls.Add(this.OKButton);
            this.layout.Controls.Add(this.CancelButton);
            this.layout.Controls.Add(this.Path);
            this.layout.Dock = DockStyle.Fill;
            this.layout.Location = new System.Drawing.Point(0, 0);
            this.layout.Name = "layout";
            this.layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(959, 66, 450, 400);
            this.layout.Root = this.LayoutControlItem;
            this.layout.Size = new System.Drawing.Size(707, 430);
            this.layout.TabIndex = 0;
            this.layout.Text = "layout";
            // 
            // MoveDownButton
            // 
            this.MoveDownButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.MoveDownButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("MoveDownButton.ImageOptions.Image")));
            this.MoveDownButton.Location = new System.Drawing.Point(655, 96);
            this.MoveDownButton.Name = "MoveDownButton";
            this.MoveDownButton.Size = new System.Drawing.Size(40, 38);
            this.MoveDownButton.StyleController = this.layout;
            this.MoveDownButton.TabIndex = 10;
            this.MoveDownButton.Click += new System.EventHandler(this.MoveDownButton_Click);
            // 
            // MoveUpButton
            // 
            this.MoveUpButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.MoveUpButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("MoveUpButton.ImageOptions.Image")));
            this.MoveUpButton.Location = new System.Drawing.Point(655, 54);
            this.MoveUpButton.Name = "MoveUpButton";
            this.MoveUpButton.Size = new System.Drawing.Size(40, 38);
            this.MoveUpButton.StyleController = this.layout;
            this.MoveUpButton.TabIndex = 9;
            this.MoveUpButton.Click += new System.EventHandler(this.MoveUpButton_Click);
            // 
            // ParseFaimiiesButton
            // 
            this.ParseFaimiiesButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ParseFaimiiesButton.Location = new System.Drawing.Point(496, 28);
            this.ParseFaimiiesButton.Name = "ParseFaimiiesButton";
            this.ParseFaimiiesButton.Size = new System.Drawing.Size(199, 22);
            this.ParseFaimiiesButton.StyleController = this.layout;
            this.ParseFaimiiesButton.TabIndex = 8;
            this.ParseFaimiiesButton.Text = "Parse Families";
            this.ParseFaimiiesButton.Click += new System.EventHandler(this.ParseFamilies_Click);
            // 
            // OrderedParametersGridControl
            // 
            this.OrderedParametersGridControl.Location = new System.Drawing.Point(12, 54);
            this.OrderedParametersGridControl.MainView = this.batchOrderParametersBaseView;
            this.OrderedParametersGridControl.Name = "OrderedParametersGridControl";
            this.OrderedParametersGridControl.Size = new System.Drawing.Size(639, 337);
            this.OrderedParametersGridControl.TabIndex = 7;
            this.OrderedParametersGridControl.ViewCollection.AddRange(new BaseView[] {
            this.batchOrderParametersBaseView});
            // 
            // batchOrderParametersBaseView
            // 
            this.batchOrderParametersBaseView.GridControl = this.OrderedParametersGridControl;
            this.batchOrderParametersBaseView.Name = "batchOrderParametersBaseView";
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(549, 395);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(66, 23);
            this.OKButton.StyleController = this.layout;
            this.OKButton.TabIndex = 5;
            this.OKButton.Text = "OK";
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(629, 395);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(66, 23);
            this.CancelButton.StyleController = this.layout;
            this.CancelButton.TabIndex = 6;
            this.CancelButton.Text = "Cancel";
            // 
            // Path
            // 
            this.Path.Location = new System.Drawing.Point(12, 28);
            this.Path.Name = "Path";
            this.Path.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.Path.Size = new System.Drawing.Size(480, 20);
            this.Path.StyleController = this.layout;
            this.Path.TabIndex = 0;
            this.Path.ButtonClick += new ButtonPressedEventHandler(this.Path_ButtonClick);
            this.Path.EditValueChanged += new System.EventHandler(this.Path_EditValueChanged);
            // 
            // LayoutControlItem
            // 
            this.LayoutControlItem.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.LayoutControlItem.GroupBordersVisible = false;
            this.LayoutControlItem.Items.AddRange(new BaseLayoutItem[] {
            this.bTN_store,
            this.bTN_close,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.pathLayout,
            this.layoutControlItem4,
            this.parseFaimiiesLayout,
            this.moveUpLayout,
            this.emptySpaceItem3,
            this.moveDownLayout});
            this.LayoutControlItem.Name = "Root";
            this.LayoutControlItem.Size = new System.Drawing.Size(707, 430);
            this.LayoutControlItem.TextVisible = false;
            // 
            // bTN_store
            // 
            this.bTN_store.Control = this.OKButton;
            this.bTN_store.CustomizationFormText = "bTN_store";
            this.bTN_store.Location = new System.Drawing.Point(537, 383);
            this.bTN_store.MaxSize = new System.Drawing.Size(70, 27);
            this.bTN_store.MinSize = new System.Drawing.Size(70, 27);
            this.bTN_store.Name = "bTN_store";
            this.bTN_store.Size = new System.Drawing.Size(70, 27);
            this.bTN_store.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.bTN_store.TextLocation = DevExpress.Utils.Locations.Left;
            this.bTN_store.TextSize = new System.Drawing.Size(0, 0);
            this.bTN_store.TextVisible = false;
            // 
            // bTN_close
            // 
            this.bTN_close.Control = this.CancelButton;
            this.bTN_close.CustomizationFormText = "bTN_close";
            this.bTN_close.Location = new System.Drawing.Point(617, 383);
            this.bTN_close.MaxSize = new System.Drawing.Size(70, 27);
            this.bTN_close.MinSize = new System.Drawing.Size(70, 27);
            this.bTN_close.Name = "bTN_close";
            this.bTN_close.Size = new System.Drawing.Size(70, 27);
            this.bTN_close.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.bTN_close.TextLocation = DevExpress.Utils.Locations.Left;
            this.bTN_close.TextSize = new System.Drawing.Size(0, 0);
            this.bTN_close.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(607, 383);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(10, 27);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(10, 27);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(10, 27);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.CustomizationFormText = "emptySpaceItem2";
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 383);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(537, 27);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.OrderedParametersGridControl;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 42);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(643, 341);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // parseFaimiiesLayout
            // 
            this.parseFaimiiesLayout.Control = this.ParseFaimiiesButton;
            this.parseFaimiiesLayout.Location = new System.Drawing.Point(484, 0);
            this.parseFaimiiesLayout.Name = "parseFaimiiesLayout";
            this.parseFaimiiesLayout.Size = new System.Drawing.Size(203, 42);
            this.parseFaimiiesLayout.Text = "Refresh List";
            this.parseFaimiiesLayout.TextLocation = DevExpress.Utils.Locations.Top;
            this.parseFaimiiesLayout.TextSize = new System.Drawing.Size(59, 13);
            // 
            // moveDownLayout
            // 
            this.moveDownLayout.Control = this.MoveDownButton;
            this.moveDownLayout.Location = new System.Drawing.Point(643, 84);
            this.moveDownLayout.Name = "moveDownLayout";
            this.moveDownLayout.Size = new System.Drawing.Size(44, 42);
            this.moveDownLayout.TextSize = new System.Drawing.Size(0, 0);
            this.moveDownLayout.TextVisible = false;
            // 
            // moveUpLayout
            // 
            this.moveUpLayout.Control = this.MoveUpButton;
            this.moveUpLayout.Location = new System.Drawing.Point(643, 42);
            this.moveUpLayout.Name = "moveUpLayout";
            this.moveUpLayout.Size = new System.Drawing.Size(44, 42);
            this.moveUpLayout.TextSize = new System.Drawing.Size(0, 0);
            this.moveUpLayout.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.CustomizationFormText = "emptySpaceItem3";
            this.emptySpaceItem3.Location = new System.Drawing.Point(643, 126);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(44, 257);
            this.emptySpaceItem3.Text = "emptySpaceItem3";
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // pathLayout
            // 
            this.pathLayout.Control = this.Path;
            this.pathLayout.CustomizationFormText = "Parameter Library";
            this.pathLayout.Location = new System.Drawing.Point(0, 0);
            this.pathLayout.Name = "pathLayout";
            this.pathLayout.Size = new System.Drawing.Size(484, 42);
            this.pathLayout.Text = "Parameter Library";
            this.pathLayout.TextLocation = DevExpress.Utils.Locations.Top;
            this.pathLayout.TextSize = new System.Drawing.Size(59, 13);
            // 
            // frmReorderParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(707, 430);
            this.Controls.Add(this.layout);
            this.Name = "AxisRevit";
            this.Text = "Order Parameters";
            ((ISupportInitialize)this.layout).EndInit();
            this.layout.ResumeLayout(false);
            ((ISupportInitialize)this.OrderedParametersGridControl).EndInit();
            ((ISupportInitialize)this.batchOrderParametersBaseView).EndInit();
            ((ISupportInitialize)this.Path.Properties).EndInit();
            ((ISupportInitialize)this.LayoutControlItem).EndInit();
            ((ISupportInitialize)this.bTN_store).EndInit();
            ((ISupportInitialize)this.bTN_close).EndInit();
            ((ISupportInitialize)this.emptySpaceItem1).EndInit();
            ((ISupportInitialize)this.emptySpaceItem2).EndInit();
            ((ISupportInitialize)this.layoutControlItem4).EndInit();
            ((ISupportInitialize)this.parseFaimiiesLayout).EndInit();
            ((ISupportInitialize)this.moveDownLayout).EndInit();
            ((ISupportInitialize)this.moveUpLayout).EndInit();
            ((ISupportInitialize)this.emptySpaceItem3).EndInit();
            ((ISupportInitialize)this.pathLayout).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Revit application used to open and close family documents.
        /// </summary>
        public Autodesk.Revit.ApplicationServices.Application app;
        private string selectedPath;
        private System.ComponentModel.IContainer components;
        private LayoutControl layout;
        /// <summary>
        /// Root group of the layout, despite its name.
        /// </summary>
        private LayoutControlGroup LayoutControlItem;
        private SimpleButton OKButton;
        private SimpleButton CancelButton;
        private LayoutControlItem bTN_store;
        private LayoutControlItem bTN_close;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
        private LayoutControlItem pathLayout;
        /// <summary>
        /// Folder holding the families
        /// </summary>
        public ButtonEdit Path;
        private FolderBrowserDialog folderBrowserDialog;
        private GridControl OrderedParametersGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView batchOrderParametersBaseView;
        private LayoutControlItem layoutControlItem4;
        private SimpleButton ParseFaimiiesButton;
        private LayoutControlItem parseFaimiiesLayout;
        private SimpleButton MoveUpButton;
        private LayoutControlItem moveUpLayout;
        private SimpleButton MoveDownButton;
        private EmptySpaceItem emptySpaceItem3;
        private LayoutControlItem moveDownLayout;
        /// <summary>
        /// Assigned only here, so the grid's data source stays the same object for the life of the
        /// form.
        /// </summary>
        private BindingList<FamParameterGroup> orderedParameters = new BindingList<FamParameterGroup>();

    }
}
