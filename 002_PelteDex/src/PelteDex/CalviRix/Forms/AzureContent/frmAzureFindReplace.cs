/*
 * Provides a find-and-replace dialog over whichever grid view the owning content form currently
 * returns. Each action rereads that view, collects the columns checked in the column picker (none
 * checked means every column), and walks row handles comparing each cell's display text with a
 * case-sensitive substring test. Find and single replace start after the focused row and stop at
 * the first hit, so repeated clicks step forward through matches; replace-all starts at row 0 and
 * visits every row. Tab 0 offers search only and tab 1 search and replace; the selected tab
 * decides which buttons are visible and which box find reads.
 */
#pragma warning disable

namespace PelteDex.CalviRix.Forms.AzureContent
{
    using global::CalviRix.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraLayout.Utils;
    using DevExpress.XtraTab;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Chiudi only hides the form, so one instance can be shown again with its inputs and column
    /// list kept, and SetDefaultTab switches its page.
    /// </summary>
    public class frmAzureFindReplace : XtraForm
    {
        
        
        /// <summary>
        /// GetCurrentGridView is called anew in every handler, so actions follow the view current
        /// at click time, while the column list is taken only once in Load.
        /// </summary>
        private frmAzureContent _mainform;
        /// <summary>
        /// Tab page index: 0 is the find-only page, 1 the replace page; the constructor's default
        /// of 1 replaces this initializer.
        /// </summary>
        private int _defaulttab = 0;
        private global::DevExpress.XtraLayout.LayoutControl layoutControl1;
        private global::DevExpress.XtraLayout.LayoutControlGroup Root;
        private global::DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private global::DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private global::DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private global::DevExpress.XtraLayout.LayoutControlItem Main_Control;
        private global::DevExpress.XtraEditors.SimpleButton sbtnFind;
        private global::DevExpress.XtraEditors.SimpleButton sbtnClose;
        private global::DevExpress.XtraEditors.SimpleButton sbtnReplaceAll;
        /// <summary>
        /// Items are column FieldName strings bound in Load; an empty selection means all columns.
        /// </summary>
        private global::DevExpress.XtraEditors.CheckedComboBoxEdit ccbColumns;
        private global::DevExpress.XtraLayout.LayoutControlItem ccbColumns_Control;
        /// <summary>
        /// Hosts sbtnClose, the "Sostituisci" button, and is hidden on tab 0.
        /// </summary>
        private global::DevExpress.XtraLayout.LayoutControlItem sbtnFind_Control;
        /// <summary>
        /// Hosts sbtnReplaceAll, the "Chiudi" button.
        /// </summary>
        private global::DevExpress.XtraLayout.LayoutControlItem sbtnClose_Control;
        /// <summary>
        /// Hosts sbtnFind, the "Trova Successivo" button.
        /// </summary>
        private global::DevExpress.XtraLayout.LayoutControlItem sbtnReplaceAll_Control;
        private global::DevExpress.XtraEditors.SimpleButton sbtnNext;
        private global::DevExpress.XtraLayout.LayoutControlItem sbtnNext_Control;
        private global::DevExpress.XtraLayout.LayoutControl layoutControl2;
        /// <summary>
        /// Search box on tab 1, read by both replace handlers and by find when tab 1 is selected.
        /// </summary>
        private global::DevExpress.XtraEditors.TextEdit TextToFind;
        private global::DevExpress.XtraLayout.LayoutControlGroup Root1;
        private global::DevExpress.XtraLayout.LayoutControlItem TextToFind_Control;
        private global::DevExpress.XtraLayout.EmptySpaceItem layoutControlItem2;
        private global::DevExpress.XtraLayout.LayoutControl layoutControl3;
        /// <summary>
        /// Search box on tab 0, read only by find.
        /// </summary>
        private global::DevExpress.XtraEditors.TextEdit TextToFind2;
        private global::DevExpress.XtraEditors.TextEdit TextToReplace;
        private global::DevExpress.XtraLayout.LayoutControlGroup Root2;
        /// <summary>
        /// Hosts TextToFind, while layoutControlItem3 hosts TextToReplace.
        /// </summary>
        private global::DevExpress.XtraLayout.LayoutControlItem TextToReplace_Control;
        private global::DevExpress.XtraLayout.EmptySpaceItem layoutControlItem1;
        private global::DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private global::DevExpress.XtraLayout.EmptySpaceItem layoutControlItem4;
        private System.ComponentModel.IContainer components = null;

        public frmAzureFindReplace(frmAzureContent  mainform, int defaulttab = 1 )
        {
            _mainform = mainform;
            _defaulttab = defaulttab;
            InitializeComponent();
            LoadIcon();
        }

        /// <summary>
        /// Load runs only before the first show, so a reused instance needs this call to change
        /// page and refresh the buttons.
        /// </summary>
        public void SetDefaultTab(int defaulttab)
        {
            _defaulttab = defaulttab;
            xtraTabControl1.SelectedTabPageIndex = _defaulttab;
            ShowButtonsForTab();
        }


        void LoadIcon()
        {
            // If no image is returned the form keeps its default icon.
            var svgIcon = PelteDex.CommonFunctions.SvgImageHelper.LoadSvgFromFile(IconPath.findreplace);
            if (svgIcon != null)
            {
                IconOptions.SvgImage = svgIcon;
            }

        }

        private void simpleButton2_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void frmAzureFindReplace_Load(object sender, EventArgs e)
        {
            // Filled once from every column of the view current at load; columns of a view
            // selected later are not offered.
            ccbColumns.Properties.DataSource = _mainform.GetCurrentGridView().Columns.Select(x => x.FieldName);
            xtraTabControl1.SelectedTabPageIndex = _defaulttab;
            ShowButtonsForTab();
        }



        /// <summary>
        /// Runs from the button labelled "Trova Successivo" (sbtnFind). It only moves focus to the
        /// next matching row and writes no cell.
        /// </summary>
        private void sbtnFind_Click(object sender, EventArgs e)
        {
            List<string> checkedColumns = ccbColumns.Properties.Items.Where(x => CheckState.Checked == x.CheckState).Select(y => y.Value.ToString()).ToList();

            var grdv = _mainform.GetCurrentGridView();

            // There is no empty check here: an empty string is contained in every string, so the
            // first nonempty cell after focus matches.
            string _texttofind = TextToFind.Text;
            if (xtraTabControl1.SelectedTabPageIndex == 0)
            {
                _texttofind = TextToFind2.Text;
            }
            string _texttoreplace = TextToReplace.Text;



            // Starts one past focus so repeated clicks advance: focus on row 3 scans from 4. The
            // scan never wraps to the top, and with no match focus stays where it was.
            var rowHandle = grdv.FocusedRowHandle + 1;


            while (rowHandle <= grdv.DataRowCount)
            {
                foreach (GridColumn col in _mainform.GetCurrentGridView().Columns)
                {
                    if (checkedColumns.Count == 0 || checkedColumns.Contains(col.FieldName))
                    {
                        // Formatted display text is compared, not the stored value, and
                        // string.Contains is ordinal and case-sensitive.
                        object _celltext = grdv.GetRowCellDisplayText(rowHandle, col);
                        // Empty cells can never match a nonempty search, so they are skipped.
                        if (_celltext.ToString() == string.Empty) continue;

                        if (_celltext.ToString().Contains(_texttofind))
                        {
                            grdv.FocusedRowHandle = rowHandle;
                            return;
                        }
                    }
                }
                rowHandle++;
            }

        }
        private void ShowButtonsForTab()
        {
            // On tab 0 this hides the "Sostituisci" and "Sostituisci Tutto" buttons, leaving "Trova
            // Successivo" and "Chiudi".
            if (xtraTabControl1.SelectedTabPageIndex == 0)
            {
                sbtnFind_Control.Visibility = LayoutVisibility.Never;
                sbtnNext_Control.Visibility = LayoutVisibility.Never;
            }
            else
            {
                sbtnFind_Control.Visibility = LayoutVisibility.Always;
                sbtnNext_Control.Visibility = LayoutVisibility.Always;
            }
        }

        private void xtraTabControl1_Selected(object sender, TabPageEventArgs e)
        {
            ShowButtonsForTab();
        }


        /// <summary>
        /// Runs from the button labelled "Sostituisci" (sbtnClose). It changes only the first matching
        /// cell after the focused row, focuses that row and stops, so each click advances one
        /// match.
        /// </summary>
        private void sbtnReplaceAll_Click(object sender, EventArgs e)
        {
            List<string> checkedColumns = ccbColumns.Properties.Items.Where(x => CheckState.Checked == x.CheckState).Select(y => y.Value.ToString()).ToList();

            var grdv = _mainform.GetCurrentGridView();

            string _texttofind = TextToFind.Text;
            string _texttoreplace = TextToReplace.Text;
            // An empty search text leaves the grid unchanged.
            if (string.IsNullOrEmpty(_texttofind)) return;


            // Like find, this begins after the focused row, so each click moves to the next match
            // below.
            var rowHandle = grdv.FocusedRowHandle + 1;

            while (rowHandle <= grdv.DataRowCount)
            {
                foreach (GridColumn col in _mainform.GetCurrentGridView().Columns)
                {
                    if (checkedColumns.Count == 0 || checkedColumns.Contains(col.FieldName))
                    {
                        object _celltext = grdv.GetRowCellDisplayText(rowHandle, col);
                        if (_celltext.ToString() == string.Empty) continue;


                        if (_celltext.ToString().Contains(_texttofind))
                        {
                            // Replace swaps every occurrence within this cell: find "ab", replace
                            // "x", cell "abcab" becomes "xcx". The written value is built from the
                            // display text.
                            var replacedText = _celltext.ToString().Replace(_texttofind, _texttoreplace);
                            grdv.SetRowCellValue(rowHandle, col, replacedText);
                            grdv.FocusedRowHandle = rowHandle;
                            // The next click starts at the following row, so later matching
                            // columns in this same row are not reached by it.
                            return;

                        }
                    }
                }
                rowHandle++;
            }
        }

        /// <summary>
        /// Runs from "Sostituisci Tutto". It scans from row 0 and rewrites every matching cell in
        /// the grid, leaving focus on the last row it changed.
        /// </summary>
        private void sbtnNext_Click(object sender, EventArgs e)
        {
            List<string> checkedColumns = ccbColumns.Properties.Items.Where(x => CheckState.Checked == x.CheckState).Select(y => y.Value.ToString()).ToList();

            var grdv = _mainform.GetCurrentGridView();

            string _texttofind = TextToFind.Text;
            string _texttoreplace = TextToReplace.Text;
            if (string.IsNullOrEmpty(_texttofind)) return;


            // Focus is set to row 0 and read back, so the scan starts from the handle the grid
            // actually accepted.
            var rowHandle = 0;

            grdv.FocusedRowHandle = rowHandle;
            rowHandle = grdv.FocusedRowHandle;

            while (rowHandle <= grdv.DataRowCount)
            {
                foreach (GridColumn col in _mainform.GetCurrentGridView().Columns)
                {
                    if (checkedColumns.Count == 0 || checkedColumns.Contains(col.FieldName))
                    {
                        object _celltext = grdv.GetRowCellDisplayText(rowHandle, col);
                        // Each cell is read once per pass, so replacement text that contains the
                        // search text is not reprocessed: find "a", replace "aa", cell "a" becomes
                        // "aa".
                        if (_celltext.ToString() == string.Empty) continue;

                        if (_celltext.ToString().Contains(_texttofind))
                        {
                            var replacedText = _celltext.ToString().Replace(_texttofind, _texttoreplace);
                            grdv.SetRowCellValue(rowHandle, col, replacedText);
                            // No return here, so the scan goes on; focus ends on the last changed
                            // row, or stays on row 0 if nothing matched.
                            grdv.FocusedRowHandle = rowHandle;

                        }
                    }
                }
                rowHandle++;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Button names do not match their roles: sbtnClose is "Sostituisci" running
        /// sbtnReplaceAll_Click, sbtnNext is "Sostituisci Tutto" running sbtnNext_Click,
        /// sbtnReplaceAll is "Chiudi" running simpleButton2_Click, and sbtnFind is "Trova
        /// Successivo".
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            sbtnNext = new SimpleButton();
            sbtnReplaceAll = new SimpleButton();
            sbtnFind = new SimpleButton();
            sbtnClose = new SimpleButton();
            ccbColumns = new CheckedComboBoxEdit();
            xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            TextToFind2 = new TextEdit();
            Root1 = new DevExpress.XtraLayout.LayoutControlGroup();
            TextToFind_Control = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            layoutControl3 = new DevExpress.XtraLayout.LayoutControl();
            TextToReplace = new TextEdit();
            TextToFind = new TextEdit();
            Root2 = new DevExpress.XtraLayout.LayoutControlGroup();
            TextToReplace_Control = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            Main_Control = new DevExpress.XtraLayout.LayoutControlItem();
            ccbColumns_Control = new DevExpress.XtraLayout.LayoutControlItem();
            sbtnFind_Control = new DevExpress.XtraLayout.LayoutControlItem();
            sbtnReplaceAll_Control = new DevExpress.XtraLayout.LayoutControlItem();
            sbtnClose_Control = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            sbtnNext_Control = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ccbColumns.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).BeginInit();
            xtraTabControl1.SuspendLayout();
            xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControl2).BeginInit();
            layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)TextToFind2.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Root1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)TextToFind_Control).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControl3).BeginInit();
            layoutControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)TextToReplace.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)TextToFind.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Root2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)TextToReplace_Control).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Main_Control).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ccbColumns_Control).BeginInit();
            ((System.ComponentModel.ISupportInitialize)sbtnFind_Control).BeginInit();
            ((System.ComponentModel.ISupportInitialize)sbtnReplaceAll_Control).BeginInit();
            ((System.ComponentModel.ISupportInitialize)sbtnClose_Control).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)sbtnNext_Control).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(sbtnNext);
            layoutControl1.Controls.Add(sbtnReplaceAll);
            layoutControl1.Controls.Add(sbtnFind);
            layoutControl1.Controls.Add(sbtnClose);
            layoutControl1.Controls.Add(ccbColumns);
            layoutControl1.Controls.Add(xtraTabControl1);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(3668, 0, 812, 500);
            layoutControl1.Root = Root;
            layoutControl1.Size = new System.Drawing.Size(613, 210);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // sbtnNext
            // 
            sbtnNext.Location = new System.Drawing.Point(12, 171);
            sbtnNext.Margin = new System.Windows.Forms.Padding(4);
            sbtnNext.Name = "sbtnNext";
            sbtnNext.Size = new System.Drawing.Size(149, 27);
            sbtnNext.StyleController = layoutControl1;
            sbtnNext.TabIndex = 8;
            sbtnNext.Text = "Sostituisci Tutto";
            sbtnNext.Click += sbtnNext_Click;
            // 
            // sbtnReplaceAll
            // 
            sbtnReplaceAll.Location = new System.Drawing.Point(514, 171);
            sbtnReplaceAll.Margin = new System.Windows.Forms.Padding(4);
            sbtnReplaceAll.Name = "sbtnReplaceAll";
            sbtnReplaceAll.Size = new System.Drawing.Size(87, 27);
            sbtnReplaceAll.StyleController = layoutControl1;
            sbtnReplaceAll.TabIndex = 7;
            sbtnReplaceAll.Text = "Chiudi";
            sbtnReplaceAll.Click += simpleButton2_Click;
            // 
            // sbtnFind
            // 
            sbtnFind.Location = new System.Drawing.Point(319, 171);
            sbtnFind.Margin = new System.Windows.Forms.Padding(4);
            sbtnFind.Name = "sbtnFind";
            sbtnFind.Size = new System.Drawing.Size(148, 27);
            sbtnFind.StyleController = layoutControl1;
            sbtnFind.TabIndex = 6;
            sbtnFind.Text = "Trova Successivo";
            sbtnFind.Click += sbtnFind_Click;
            // 
            // sbtnClose
            // 
            sbtnClose.Location = new System.Drawing.Point(165, 171);
            sbtnClose.Margin = new System.Windows.Forms.Padding(4);
            sbtnClose.Name = "sbtnClose";
            sbtnClose.Size = new System.Drawing.Size(150, 27);
            sbtnClose.StyleController = layoutControl1;
            sbtnClose.TabIndex = 5;
            sbtnClose.Text = "Sostituisci";
            sbtnClose.Click += sbtnReplaceAll_Click;
            // 
            // ccbColumns
            // 
            ccbColumns.Location = new System.Drawing.Point(73, 12);
            ccbColumns.Margin = new System.Windows.Forms.Padding(4);
            ccbColumns.Name = "ccbColumns";
            ccbColumns.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            ccbColumns.Size = new System.Drawing.Size(528, 22);
            ccbColumns.StyleController = layoutControl1;
            ccbColumns.TabIndex = 2;
            // 
            // xtraTabControl1
            // 
            xtraTabControl1.Location = new System.Drawing.Point(12, 38);
            xtraTabControl1.Margin = new System.Windows.Forms.Padding(4);
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.SelectedTabPage = xtraTabPage1;
            xtraTabControl1.Size = new System.Drawing.Size(589, 129);
            xtraTabControl1.TabIndex = 4;
            xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { xtraTabPage1, xtraTabPage2 });
            xtraTabControl1.Selected += xtraTabControl1_Selected;
            // 
            // xtraTabPage1
            // 
            xtraTabPage1.Controls.Add(layoutControl2);
            xtraTabPage1.Name = "Azioni Padre";
            xtraTabPage1.Size = new System.Drawing.Size(587, 99);
            xtraTabPage1.Text = "Referenze";
            // 
            // layoutControl2
            // 
            layoutControl2.Controls.Add(TextToFind2);
            layoutControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl2.Location = new System.Drawing.Point(0, 0);
            layoutControl2.Name = "layoutControl2";
            layoutControl2.Root = Root1;
            layoutControl2.Size = new System.Drawing.Size(587, 99);
            layoutControl2.TabIndex = 0;
            layoutControl2.Text = "layoutControl2";
            // 
            // TextToFind2
            // 
            TextToFind2.Location = new System.Drawing.Point(85, 12);
            TextToFind2.Margin = new System.Windows.Forms.Padding(4);
            TextToFind2.Name = "TextToFind2";
            TextToFind2.Size = new System.Drawing.Size(490, 22);
            TextToFind2.StyleController = layoutControl2;
            TextToFind2.TabIndex = 4;
            // 
            // Root1
            // 
            Root1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root1.GroupBordersVisible = false;
            Root1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { TextToFind_Control, layoutControlItem2 });
            Root1.Name = "Root1";
            Root1.Size = new System.Drawing.Size(587, 99);
            Root1.TextVisible = false;
            // 
            // TextToFind_Control
            // 
            TextToFind_Control.Control = TextToFind2;
            TextToFind_Control.Location = new System.Drawing.Point(0, 0);
            TextToFind_Control.Name = "TextToFind_Control";
            TextToFind_Control.Size = new System.Drawing.Size(567, 26);
            TextToFind_Control.Text = "Cosa Cerco: ";
            TextToFind_Control.TextSize = new System.Drawing.Size(61, 16);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.AllowHotTrack = false;
            layoutControlItem2.Location = new System.Drawing.Point(0, 26);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(567, 53);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // xtraTabPage2
            // 
            xtraTabPage2.Controls.Add(layoutControl3);
            xtraTabPage2.Name = "Azioni Figli";
            xtraTabPage2.Size = new System.Drawing.Size(587, 99);
            xtraTabPage2.Text = "Azioni - Sostituisci";
            // 
            // layoutControl3
            // 
            layoutControl3.Controls.Add(TextToReplace);
            layoutControl3.Controls.Add(TextToFind);
            layoutControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl3.Location = new System.Drawing.Point(0, 0);
            layoutControl3.Name = "layoutControl3";
            layoutControl3.Root = Root2;
            layoutControl3.Size = new System.Drawing.Size(587, 99);
            layoutControl3.TabIndex = 0;
            layoutControl3.Text = "layoutControl3";
            // 
            // TextToReplace
            // 
            TextToReplace.Location = new System.Drawing.Point(102, 38);
            TextToReplace.Margin = new System.Windows.Forms.Padding(4);
            TextToReplace.Name = "TextToReplace";
            TextToReplace.Size = new System.Drawing.Size(473, 22);
            TextToReplace.StyleController = layoutControl3;
            TextToReplace.TabIndex = 5;
            // 
            // TextToFind
            // 
            TextToFind.Location = new System.Drawing.Point(102, 12);
            TextToFind.Margin = new System.Windows.Forms.Padding(4);
            TextToFind.Name = "TextToFind";
            TextToFind.Size = new System.Drawing.Size(473, 22);
            TextToFind.StyleController = layoutControl3;
            TextToFind.TabIndex = 4;
            // 
            // Root2
            // 
            Root2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root2.GroupBordersVisible = false;
            Root2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { TextToReplace_Control, layoutControlItem1, layoutControlItem3 });
            Root2.Name = "Root2";
            Root2.Size = new System.Drawing.Size(587, 99);
            Root2.TextVisible = false;
            // 
            // TextToReplace_Control
            // 
            TextToReplace_Control.Control = TextToFind;
            TextToReplace_Control.Location = new System.Drawing.Point(0, 0);
            TextToReplace_Control.Name = "TextToReplace_Control";
            TextToReplace_Control.Size = new System.Drawing.Size(567, 26);
            TextToReplace_Control.Text = "Cosa Cerco: ";
            TextToReplace_Control.TextSize = new System.Drawing.Size(78, 16);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.AllowHotTrack = false;
            layoutControlItem1.Location = new System.Drawing.Point(0, 52);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(567, 27);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = TextToReplace;
            layoutControlItem3.Location = new System.Drawing.Point(0, 26);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(567, 26);
            layoutControlItem3.Text = "Sostituisci con: ";
            layoutControlItem3.TextSize = new System.Drawing.Size(78, 16);
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { Main_Control, ccbColumns_Control, sbtnFind_Control, sbtnReplaceAll_Control, sbtnClose_Control, layoutControlItem4, sbtnNext_Control });
            Root.Name = "Root";
            Root.Size = new System.Drawing.Size(613, 210);
            Root.TextVisible = false;
            // 
            // Main_Control
            // 
            Main_Control.Control = xtraTabControl1;
            Main_Control.Location = new System.Drawing.Point(0, 26);
            Main_Control.Name = "Main_Control";
            Main_Control.Size = new System.Drawing.Size(593, 133);
            Main_Control.TextSize = new System.Drawing.Size(0, 0);
            Main_Control.TextVisible = false;
            // 
            // ccbColumns_Control
            // 
            ccbColumns_Control.Control = ccbColumns;
            ccbColumns_Control.Location = new System.Drawing.Point(0, 0);
            ccbColumns_Control.Name = "ccbColumns_Control";
            ccbColumns_Control.Size = new System.Drawing.Size(593, 26);
            ccbColumns_Control.Text = "In quali colonne:";
            ccbColumns_Control.TextSize = new System.Drawing.Size(49, 16);
            // 
            // sbtnFind_Control
            // 
            sbtnFind_Control.Control = sbtnClose;
            sbtnFind_Control.Location = new System.Drawing.Point(153, 159);
            sbtnFind_Control.Name = "sbtnFind_Control";
            sbtnFind_Control.Size = new System.Drawing.Size(154, 31);
            sbtnFind_Control.TextSize = new System.Drawing.Size(0, 0);
            sbtnFind_Control.TextVisible = false;
            // 
            // sbtnReplaceAll_Control
            // 
            sbtnReplaceAll_Control.Control = sbtnFind;
            sbtnReplaceAll_Control.Location = new System.Drawing.Point(307, 159);
            sbtnReplaceAll_Control.Name = "sbtnReplaceAll_Control";
            sbtnReplaceAll_Control.Size = new System.Drawing.Size(152, 31);
            sbtnReplaceAll_Control.TextSize = new System.Drawing.Size(0, 0);
            sbtnReplaceAll_Control.TextVisible = false;
            // 
            // sbtnClose_Control
            // 
            sbtnClose_Control.Control = sbtnReplaceAll;
            sbtnClose_Control.Location = new System.Drawing.Point(502, 159);
            sbtnClose_Control.Name = "sbtnClose_Control";
            sbtnClose_Control.Size = new System.Drawing.Size(91, 31);
            sbtnClose_Control.TextSize = new System.Drawing.Size(0, 0);
            sbtnClose_Control.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.AllowHotTrack = false;
            layoutControlItem4.Location = new System.Drawing.Point(459, 159);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(43, 31);
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // sbtnNext_Control
            // 
            sbtnNext_Control.Control = sbtnNext;
            sbtnNext_Control.Location = new System.Drawing.Point(0, 159);
            sbtnNext_Control.Name = "sbtnNext_Control";
            sbtnNext_Control.Size = new System.Drawing.Size(153, 31);
            sbtnNext_Control.TextSize = new System.Drawing.Size(0, 0);
            sbtnNext_Control.TextVisible = false;
            // 
            // frmAzureFindReplace
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(613, 210);
            Controls.Add(layoutControl1);
            Name = "frmAzureFindReplace";
            Text = "Trova e sotituisci";
            Load += frmAzureFindReplace_Load;
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ccbColumns.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).EndInit();
            xtraTabControl1.ResumeLayout(false);
            xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControl2).EndInit();
            layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)TextToFind2.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)Root1).EndInit();
            ((System.ComponentModel.ISupportInitialize)TextToFind_Control).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControl3).EndInit();
            layoutControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)TextToReplace.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)TextToFind.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)Root2).EndInit();
            ((System.ComponentModel.ISupportInitialize)TextToReplace_Control).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)Root).EndInit();
            ((System.ComponentModel.ISupportInitialize)Main_Control).EndInit();
            ((System.ComponentModel.ISupportInitialize)ccbColumns_Control).EndInit();
            ((System.ComponentModel.ISupportInitialize)sbtnFind_Control).EndInit();
            ((System.ComponentModel.ISupportInitialize)sbtnReplaceAll_Control).EndInit();
            ((System.ComponentModel.ISupportInitialize)sbtnClose_Control).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)sbtnNext_Control).EndInit();
            ResumeLayout(false);
        }
    }
}
