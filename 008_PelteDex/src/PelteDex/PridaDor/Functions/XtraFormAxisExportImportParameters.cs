/*
 * Shows Revit elements as checkable rows in a DevExpress grid and returns the ones left checked.
 * The constructor turns each family instance into a row in the static _axisProducts list. The Load
 * handler binds the grid to that list. The select-all box and the grid's check boxes set each
 * row's Selected flag, which SelectedCameras reads back as elements.
 */
using PelteDex.Classes.RevitExtensions;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Autodesk.Revit.DB;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace PelteDex.PridaDor.Functions
{
    public class XtraFormAxisExportImportParameters : DevExpress.XtraEditors.XtraForm
    {
        #region Private Fields

        private System.ComponentModel.IContainer components;

        #endregion Private Fields

        #region Public Fields

        /// <summary>
        /// Static, so every instance of this form shares one list; each constructor clears and
        /// refills it, replacing the rows an earlier form was showing.
        /// </summary>
        public static BindingList<AxisBasicCameraExtended> _axisProducts = new BindingList<AxisBasicCameraExtended>();

        #endregion Public Fields

        #region Disposable

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Disposable

        #region Constructors

        public XtraFormAxisExportImportParameters(List<Element> AllPridaDor, List<Element> SelectedPridaDor)
        {
            InitializeComponent();

            _axisProducts.Clear();

            foreach (var TempAxisCamera in AllPridaDor)
            {
                // Elements that are not family instances get no row, since the level, symbol and
                // camera parameters are read from the instance.
                if (!(TempAxisCamera is FamilyInstance familyInstance))
                {
                    continue;
                }

                // A level id that resolves to nothing, or to a non-Level element, leaves the level
                // column as an empty string.
                var tempLevel = TempAxisCamera.Document.GetElement(familyInstance.LevelId) as Level;

                var tempLevelName = string.Empty;
                if (tempLevel != null)
                {
                    tempLevelName = tempLevel.Name;
                }

                var tempCameraName = string.Empty;
                // A missing camera name or number parameter leaves its column as an empty string.
                var tempCameraParameter = familyInstance.GetCameraNameParameter();
                if (tempCameraParameter != null)
                {
                    tempCameraName = tempCameraParameter.AsString();
                }

                var tempCameraID = string.Empty;
                var tempCameraIDParameter = familyInstance.GetCameraNumberParameter();
                if (tempCameraIDParameter != null)
                {
                    tempCameraID = tempCameraIDParameter.AsString();
                }

                // An empty SelectedPridaDor checks every row; otherwise a row is checked only when
                // a selected element has the same integer id. Example: all = ids 5, 7, 9 and
                // selected = 5, 9 checks rows 5 and 9.
                var tempSelected = false;
                if (SelectedPridaDor.Count == 0)
                {
                    tempSelected = true;
                }
                else if ((SelectedPridaDor.Where(y => y.Id.IntegerValue == TempAxisCamera.Id.IntegerValue).FirstOrDefault() != null))
                {
                    tempSelected = true;
                }
                // Element keeps the instance itself, so SelectedCameras can return the Revit
                // element rather than its displayed values.
                var tempAxisCamera = new AxisBasicCameraExtended()
                {
                    Selected = tempSelected,
                    Name = familyInstance.Name,
                    ElementId = familyInstance.Id.IntegerValue,
                    Element = familyInstance,
                    Family = familyInstance.Symbol.FamilyName,
                    Type = familyInstance.Symbol.Name,
                    Level = tempLevelName,
                    CameraName = tempCameraName,
                    Id = tempCameraID
                };

                _axisProducts.Add(tempAxisCamera);
            }
        }

        /// <summary>
        /// Keeps list order and returns an empty list when nothing is checked.
        /// </summary>
        public List<Element> SelectedCameras()
        {
            var tempPridaDor = _axisProducts.Where(x => x.Selected).ToList();

            return tempPridaDor.Select(a => a.Element).ToList();
        }

        /// <summary>
        /// Sets every row to the box's state, so unchecking also clears rows checked one by one;
        /// BeginUpdate and EndUpdate hold back grid redraws until all rows are changed.
        /// </summary>
        private void ChkSelectAll_CheckedChanged(object sender, System.EventArgs e)
        {
            gridViewAxisProducts.BeginUpdate();
            if (chkSelectAll.Checked)
            {
                foreach (var tempAxisCamera in _axisProducts)
                {
                    tempAxisCamera.Selected = true;
                }
            }
            else
            {
                foreach (var tempAxisCamera in _axisProducts)
                {
                    tempAxisCamera.Selected = false;
                }
            }

            gridViewAxisProducts.EndUpdate();
        }

        #endregion Constructors

        #region Components

        /// <summary>
        /// The Load handler attached here binds the grid and generates its columns, then moves the
        /// column whose field name contains Selected to the front with a check box editor. By then
        /// the constructor has filled the list.
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            chkSelectAll = new DevExpress.XtraEditors.CheckEdit();
            gridAxisProducts = new DevExpress.XtraGrid.GridControl();
            this.gridViewAxisProducts = new DevExpress.XtraGrid.Views.Grid.GridView();
            btnOkay = new DevExpress.XtraEditors.SimpleButton();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chkSelectAll.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridAxisProducts).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.gridViewAxisProducts).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(chkSelectAll);
            layoutControl1.Controls.Add(gridAxisProducts);
            layoutControl1.Controls.Add(btnOkay);
            layoutControl1.Controls.Add(btnCancel);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(679, 0, 812, 500);
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(898, 568);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // chkSelectAll
            // 
            chkSelectAll.Location = new System.Drawing.Point(12, 526);
            chkSelectAll.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            chkSelectAll.Name = "chkSelectAll";
            chkSelectAll.Properties.Caption = "SELECT ALL";
            chkSelectAll.Size = new System.Drawing.Size(745, 20);
            chkSelectAll.StyleController = layoutControl1;
            chkSelectAll.TabIndex = 8;
            chkSelectAll.CheckedChanged += ChkSelectAll_CheckedChanged;
            // 
            // gridAxisProducts
            // 
            gridAxisProducts.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            gridAxisProducts.Location = new System.Drawing.Point(12, 12);
            gridAxisProducts.MainView = this.gridViewAxisProducts;
            gridAxisProducts.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            gridAxisProducts.Name = "gridAxisProducts";
            gridAxisProducts.Size = new System.Drawing.Size(874, 510);
            gridAxisProducts.TabIndex = 7;
            gridAxisProducts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridViewAxisProducts });
            // 
            // gridViewAxisProducts
            // 
            this.gridViewAxisProducts.DetailHeight = 268;
            this.gridViewAxisProducts.GridControl = gridAxisProducts;
            this.gridViewAxisProducts.Name = "gridViewAxisProducts";
            // 
            // btnOkay
            // 
            btnOkay.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnOkay.Location = new System.Drawing.Point(761, 526);
            btnOkay.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            btnOkay.Name = "btnOkay";
            btnOkay.Size = new System.Drawing.Size(56, 17);
            btnOkay.StyleController = layoutControl1;
            btnOkay.TabIndex = 5;
            btnOkay.Text = "OK";
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(830, 526);
            btnCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(56, 17);
            btnCancel.StyleController = layoutControl1;
            btnCancel.TabIndex = 6;
            btnCancel.Text = "Cancel";
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem2, layoutControlItem3, emptySpaceItem1, emptySpaceItem2, layoutControlItem4, layoutControlItem5 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new System.Drawing.Size(898, 568);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F);
            layoutControlItem2.AppearanceItemCaption.Options.UseFont = true;
            layoutControlItem2.Control = btnOkay;
            layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlItem2.CustomizationFormText = "layoutControlItem1";
            layoutControlItem2.Location = new System.Drawing.Point(749, 514);
            layoutControlItem2.MaxSize = new System.Drawing.Size(60, 21);
            layoutControlItem2.MinSize = new System.Drawing.Size(60, 21);
            layoutControlItem2.Name = "layoutControlItem1";
            layoutControlItem2.Size = new System.Drawing.Size(60, 34);
            layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F);
            layoutControlItem3.AppearanceItemCaption.Options.UseFont = true;
            layoutControlItem3.Control = btnCancel;
            layoutControlItem3.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlItem3.CustomizationFormText = "layoutControlItem2";
            layoutControlItem3.Location = new System.Drawing.Point(818, 514);
            layoutControlItem3.MaxSize = new System.Drawing.Size(60, 21);
            layoutControlItem3.MinSize = new System.Drawing.Size(60, 21);
            layoutControlItem3.Name = "layoutControlItem2";
            layoutControlItem3.Size = new System.Drawing.Size(60, 34);
            layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F);
            emptySpaceItem1.AppearanceItemCaption.Options.UseFont = true;
            emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            emptySpaceItem1.Location = new System.Drawing.Point(809, 514);
            emptySpaceItem1.MaxSize = new System.Drawing.Size(9, 21);
            emptySpaceItem1.MinSize = new System.Drawing.Size(9, 21);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(9, 34);
            emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8.25F);
            emptySpaceItem2.AppearanceItemCaption.Options.UseFont = true;
            emptySpaceItem2.CustomizationFormText = "emptySpaceItem2";
            emptySpaceItem2.Location = new System.Drawing.Point(0, 538);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(749, 10);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = gridAxisProducts;
            layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            layoutControlItem4.Name = "layoutControlItemDwf";
            layoutControlItem4.Size = new System.Drawing.Size(878, 514);
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = chkSelectAll;
            layoutControlItem5.Location = new System.Drawing.Point(0, 514);
            layoutControlItem5.Name = "layoutControlItem3";
            layoutControlItem5.Size = new System.Drawing.Size(749, 24);
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // XtraFormAxisExportImportParameters
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(898, 568);
            Controls.Add(layoutControl1);
            IconOptions.Image = Properties.Resources.Update_Tool;
            Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            MinimumSize = new System.Drawing.Size(900, 600);
            Name = "XtraFormAxisExportImportParameters";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "PridaDor";
            Load += (s, ev) =>
            {
                gridAxisProducts.DataSource = _axisProducts;
                gridViewAxisProducts.PopulateColumns();
                var tempColumn = gridViewAxisProducts.Columns.Where(x => x.FieldName.Contains("Selected")).FirstOrDefault();
                tempColumn.VisibleIndex = 0;
                var tempCheckEditor = new RepositoryItemCheckEdit();
                tempColumn.ColumnEdit = tempCheckEditor;
                tempCheckEditor.EditValueChanged += (sender, item) =>
                {
                    return;
                };
                tempColumn.VisibleIndex = 0;
            };
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)chkSelectAll.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridAxisProducts).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gridViewAxisProducts).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
            ResumeLayout(false);
        }

        #region Private Fields

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private GridControl gridAxisProducts;
        private GridView gridViewAxisProducts;
        private SimpleButton btnOkay;
        private SimpleButton btnCancel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private CheckEdit chkSelectAll;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;

        #endregion Private Fields

        #endregion Components
    }
}
