/*
 * Handles events for a ribbon form that shows a grid view (cme) and a tree list (cnm) of
 * ProductNew records. Every grid custom-draw handler swaps the appearance font family to
 * Montserrat, and confirming the save dialog exports the grid to an xlsx file. On the tree list,
 * checking a node sets the record's Selected flag. The Symbol Name lookup editor built per node
 * reads those flags and copies the chosen symbol to every selected record. Custom drawing appends
 * leaf counts to element names and shows "Cleared" on mismatch nodes whose children disagree on
 * symbol name.
 */
using System.Linq;

namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region Class methods:

        #region Main ribbons events:

        /// <summary>
        /// Reads the target path from cni when the save dialog is confirmed. Any exception, such as
        /// a locked file, is logged and shown in a message box. It is not rethrown and b.Cancel is
        /// never set, so the dialog still closes.
        /// </summary>
        private void SaveFileDialog_FileOk(object a, System.ComponentModel.CancelEventArgs b)
        {
            try
            {
                DevExpress.XtraPrinting.XlsxExportOptionsEx p = new DevExpress.XtraPrinting.XlsxExportOptionsEx();
                p.AllowGrouping = DevExpress.Utils.DefaultBoolean.False;
                var d = p;
                // Any existing file at the chosen path is removed first. If Delete throws, the
                // export below is skipped and the catch reports the error.
                bool e = System.IO.File.Exists(this.cni.FileName);
                if (e)
                {
                    System.IO.File.Delete(this.cni.FileName);
                }
                this.cme.ExportToXlsx(this.cni.FileName);
            }
            catch (System.Exception ex)
            {
                // The logger is keyed by the declaring type, ZalbeNo, so these entries group with
                // the rest of the form's logging.
                log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                log.Error("Error on axis show tot table " + ex.Message);
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// These SplashScreenManager flags are static, so turning them off affects every form in
        /// the process, not only this one. The grid is then refreshed once the form is visible.
        /// </summary>
        private void ZalbeNo_Shown(object a, System.EventArgs b)
        {
            DevExpress.XtraSplashScreen.SplashScreenManager.ActivateParentOnWaitFormClosing = false;
            DevExpress.XtraSplashScreen.SplashScreenManager.ActivateParentOnSplashFormClosing = false;
            this.cme.GridControl.Refresh();
        }

        #endregion

        #region Class event handlers  grid:

        /// <summary>
        /// Each grid custom-draw handler in this region does the same thing: it rebuilds the
        /// appearance font with family Montserrat.
        /// </summary>
        private void GridView_CustomDrawCell(object a, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs b)
        {
            DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs d = b;
            // Size and Style come from the current appearance font, so a 9pt bold header stays 9pt
            // bold and only the family changes.
            b.Appearance.Font = new System.Drawing.Font("Montserrat", b.Appearance.Font.Size, b.Appearance.Font.Style);
        }

        private void GridView_CustomDrawColumnHeader(object a, DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs b)
        {
            DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs d = b;
            b.Appearance.Font = new System.Drawing.Font("Montserrat", b.Appearance.Font.Size, b.Appearance.Font.Style);
        }

        private void GridView_CustomDrawGroupPanel(object a, DevExpress.XtraGrid.Views.Base.CustomDrawObjectEventArgs b)
        {
            DevExpress.XtraGrid.Views.Base.CustomDrawObjectEventArgs d = b;
            b.Appearance.Font = new System.Drawing.Font("Montserrat", b.Appearance.Font.Size, b.Appearance.Font.Style);
        }

        private void GridView_CustomDrawGroupRow(object a, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs b)
        {
            DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs d = b;
            b.Appearance.Font = new System.Drawing.Font("Montserrat", b.Appearance.Font.Size, b.Appearance.Font.Style);
        }

        private void GridView_CustomDrawFooterCell(object a, DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventArgs b)
        {
            DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventArgs d = b;
            b.Appearance.Font = new System.Drawing.Font("Montserrat", b.Appearance.Font.Size, b.Appearance.Font.Style);
        }

        private void GridView_CustomDrawFooter(object a, DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs b)
        {
            DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs d = b;
            b.Appearance.Font = new System.Drawing.Font("Montserrat", b.Appearance.Font.Size, b.Appearance.Font.Style);
        }

        private void GridView_CustomDrawRowFooter(object a, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs b)
        {
            DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs d = b;
            b.Appearance.Font = new System.Drawing.Font("Montserrat", b.Appearance.Font.Size, b.Appearance.Font.Style);
        }

        private void GridView_CustomDrawGroupRowCell(object a, DevExpress.XtraGrid.Views.Base.RowGroupRowCellEventArgs b)
        {
            DevExpress.XtraGrid.Views.Base.RowGroupRowCellEventArgs d = b;
            b.Appearance.Font = new System.Drawing.Font("Montserrat", b.Appearance.Font.Size, b.Appearance.Font.Style);
        }

        private void GridView_CustomDrawRowPreview(object a, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs b)
        {
            DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs d = b;
            b.Appearance.Font = new System.Drawing.Font("Montserrat", b.Appearance.Font.Size, b.Appearance.Font.Style);
        }

        private void GridView_CustomDrawRowFooterCell(object a, DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventArgs b)
        {
            DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventArgs d = b;
            b.Appearance.Font = new System.Drawing.Font("Montserrat", b.Appearance.Font.Size, b.Appearance.Font.Style);
        }

        private void GridView_CustomDrawRowIndicator(object a, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs b)
        {
            DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs d = b;
            b.Appearance.Font = new System.Drawing.Font("Montserrat", b.Appearance.Font.Size, b.Appearance.Font.Style);
        }

        private void GridView_CustomDrawEmptyRow(object a, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs b)
        {
            DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs d = b;
            b.Appearance.Font = new System.Drawing.Font("Montserrat", b.Appearance.Font.Size, b.Appearance.Font.Style);
        }

        private void GridView_CustomDrawRowBackground(object a, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs b)
        {
            DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs d = b;
            b.Appearance.Font = new System.Drawing.Font("Montserrat", b.Appearance.Font.Size, b.Appearance.Font.Style);
        }

        #endregion

        #region Class event handlers  treelist - unit tree:

        private void DefaultTypeButton_ItemClick(object a, DevExpress.XtraBars.ItemClickEventArgs b)
        {
            // Delegates entirely to DefaultTypeSelections.
            DefaultTypeSelections();
        }

        /// <summary>
        /// Copies the node's check state onto the Selected flag of the ProductNew record behind it.
        /// Nodes whose record is not a ProductNew are ignored. The editor delegate in
        /// TreeList_CustomNodeCellEdit later reads these flags to decide which records receive a
        /// chosen symbol.
        /// </summary>
        private void TreeList_AfterCheckNode(object a, DevExpress.XtraTreeList.NodeChangedEventArgs b)
        {

            TelnoBex.Classes.ProductNew d = null;
            var e = this.cnm.GetDataRecordByNode(b.Node) as TelnoBex.Classes.ProductNew;
            if(e != null)
            {
                d = e;
            }
            bool f = d != null;
            if(f)
            {
                d.Selected = b.Node.Checked;
            }
        }

        private void TreeList_CustomNodeCellEdit(object a, DevExpress.XtraTreeList.GetCustomNodeCellEditEventArgs b)
        {
            // Nodes with a negative Id keep their default editors; every branch below runs only
            // for Id zero or higher.
            bool f = b.Node.Id < 0;
            DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit d;
            if(f)
            {
                
            }
            else
            {
                // cno is assigned here but replaced further down, because the Symbol Name test at
                // 193 repeats and installs a new per-node lookup.
                bool r = b.Column.FieldName == "Symbol Name";
                if(r)
                {
                    b.RepositoryItem = this.cno;
                }
                // The Type Selection editor depends on depth, judged from the first child only.
                // For category > group > product, the category's first child has children, so it
                // gets no repository item. The group's first child is a leaf, so it gets cnp, and
                // the product leaf also gets cnp.
                bool j = b.Node.HasChildren;
                if(j)
                {
                    bool k = b.Node.Nodes.FirstNode.HasChildren;
                    if(k)
                    {
                        bool h1 = b.Column.FieldName == "Definitions::Type Selection";
                        if(h1)
                        {
                            b.RepositoryItem = null;
                        }
                    }
                    else
                    {
                        bool i2 = b.Column.FieldName == "Definitions::Type Selection";
                        if(i2)
                        {
                            b.RepositoryItem = this.cnp;
                        }
                    }

                }
                else
                {
                    bool j2 = b.Column.FieldName == "Definitions::Type Selection";
                    if(j2)
                    {
                        b.RepositoryItem = this.cnp;
                    }
                }
                bool k1 = b.Column.FieldName == "Symbol Name";
                if(k1)
                {
                    DevExpress.XtraTreeList.TreeList l = a as DevExpress.XtraTreeList.TreeList;
                    // The node's own record supplies SymbolNames. A new editor is therefore built
                    // on each request, bound to that node's choices.
                    var m = l.GetRow(b.Node.Id) as TelnoBex.Classes.ProductNew;
                    d = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
                    // A second button is added at index 1, after the default drop-down at index 0,
                    // and gets a glyph image from the form's resources. Its clicks reach
                    // TypeSelectionEdit_ButtonClick through the handler attached at 253.
                    d.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph));
                    d.Buttons[1].Image = (System.Drawing.Image)new System.ComponentModel.ComponentResourceManager(typeof(ZalbeNo)).GetObject("In_out_clear_16x16");
                    // This is set on the whole tree list, not only on this editor, every time a
                    // Symbol Name editor is requested.
                    this.cnm.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
                    d.DataSource = m.SymbolNames;
                    d.AsComboBox("SymbolName", "SymbolName", false, false);
                    
                    d.DisplayMember = "SymbolName";
                    b.RepositoryItem = d;
                    // The record is looked up through the tree's focused node, not the node passed
                    // to this handler.
                    d.EditValueChanged += delegate (object by, System.EventArgs cc)
                    {
                        DevExpress.XtraEditors.LookUpEdit id = null;
                        DevExpress.XtraEditors.LookUpEdit to = by as DevExpress.XtraEditors.LookUpEdit;
                        bool ib = to != null;
                        if(ib)
                        {
                            id = to;
                        }
                        DevExpress.XtraTreeList.Nodes.TreeListNode di = this.cnm.FocusedNode;
                        object i1 = this.cnm.GetRow(di.Id);
                        var hd = i1 as TelnoBex.Classes.ProductNew;
                        bool ie = hd != null;
                        if(ie)
                        {
                            // Propagation runs only when the focused record is a category and at
                            // least one checked record is also a category. Example: checked A
                            // (category), B (category) and p1 (product), focused on A. All three
                            // get SelectedSymbol and A's SymbolNames list. If only products are
                            // checked, nothing is copied.
                            bool df = hd.IsCategory;
                            if(df)
                            {
                                var dg = this.cnm.DataSource as System.ComponentModel.BindingList<TelnoBex.Classes.ProductNew>;
                                bool dh = dg != null;
                                if(dh)
                                {
                                    // The selected records are snapshotted with ToList before the
                                    // loop, so the loop never enumerates the live BindingList
                                    // while it assigns to records.
                                    var ea = dg.Where(p => p.Selected).ToList();
                                    int count = ea.Where(p => p.IsCategory).Count();
                                    bool fe = count > 0;
                                    if(fe)
                                    {
                                        foreach(TelnoBex.Classes.ProductNew el in ea)
                                        {
                                            // The value is read straight from the editor rather
                                            // than from the node. That is why this copying can
                                            // happen before PostEditor commits the value below.
                                            TelnoBex.Classes.FamilySymbolSelection fi = id.EditValue as TelnoBex.Classes.FamilySymbolSelection;
                                            bool ol = fi != null;
                                            if(ol)
                                            {
                                                el.SelectedSymbol = fi;
                                            }
                                            el.SymbolNames = hd.SymbolNames;
                                        }
                                    }
                                }
                            }
                            // The parent is refreshed so its "Cleared" text is recomputed from the
                            // new child symbols. The edited node is then redrawn.
                            this.RefreshParentNode(di);
                            this.cnm.RefreshNode(di);
                        }
                        this.cnm.PostEditor();
                        this.cnm.BestFitColumns();
                    };
                    d.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.TypeSelectionEdit_ButtonClick);
                }
            }
        }

        /// <summary>
        /// Only Glyph-kind buttons, such as the one added in TreeList_CustomNodeCellEdit, trigger
        /// RemoveTypeSelection. The drop-down button and any editor not hosted directly in a
        /// TreeList are ignored.
        /// </summary>
        private void TypeSelectionEdit_ButtonClick(object a, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs b)
        {
            bool e = b.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
            DevExpress.XtraEditors.LookUpEdit d;
            if(e)
            {
                DevExpress.XtraEditors.LookUpEdit g = a as DevExpress.XtraEditors.LookUpEdit;
                d = g;
                bool i = d != null;
                if(i)
                {
                    var l = d.Parent as DevExpress.XtraTreeList.TreeList;
                    bool k = l != null;
                    if(k)
                    {
                        RemoveTypeSelection(l, b);
                    }
                }
            }
        }

        private void TreeList_CellValueChanged(object a, DevExpress.XtraTreeList.CellValueChangedEventArgs b)
        {
            // Any cell edit in the tree list triggers HighlightTypeNames, whichever column
            // changed.
            this.HighlightTypeNames();
        }

        /// <summary>
        /// Changes only the displayed text, never the stored values. Any exception while drawing is
        /// swallowed, so the cell keeps whatever text had been set before the failure.
        /// </summary>
        private void TreeList_CustomDrawNodeCell(object a, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs b)
        {
            try
            {
                bool d = b.Column.FieldName == "Element::Name";
                if(d)
                {
                    var e = b.Node;
                    // Leaf counts are recomputed recursively on each paint of the cell. A node
                    // with children x and y shows "Walls (2)", while a leaf has count 0 and keeps
                    // its plain name.
                    int h = GetTotalLeafNodesCount(e);

                    bool i = h > 0;
                    if(i)
                    {
                        string j = string.Format("{0} ({1})", b.CellValue, h);
                        b.CellText = j;
                    }
                }
                else
                {
                    bool v = b.Column.FieldName == "Symbol Name";
                    if(v)
                    {
                        // The "is bool" checks let nodes with a null or non-bool IsMismatch value
                        // draw normally.
                        bool k = b.Node.GetValue("IsMismatch") is bool;
                        if(k)
                        {
                            bool l = (bool)b.Node.GetValue("IsMismatch");
                            if(l)
                            {
                                bool m = CheckMisMatchClear(b.Node);
                                if(m)
                                {
                                    b.CellText = "Cleared";
                                }
                            }
                        }
                    }
                    else
                    {
                        bool n = b.Node.GetValue("IsMismatch") is bool;
                        if(n)
                        {
                            bool o = (bool)b.Node.GetValue("IsMismatch");
                            if(o)
                            {
                                // On mismatch nodes, every column except Element::Name and Symbol
                                // Name is drawn blank.
                                b.CellText = string.Empty;
                            }
                        }
                    }
                    
                }
#pragma warning disable CA1031, HAA0601 // Do not catch general exception types
            }
            catch(System.Exception)
            {
                // Ignored.
            }
            #pragma warning restore CA1031
        }

        /// <summary>
        /// Redraws the parent only when its IsMismatch is true. The cast requires that value to be
        /// a bool, so a null value throws here.
        /// </summary>
        private void RefreshParentNode(DevExpress.XtraTreeList.Nodes.TreeListNode a)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode b = a.ParentNode;
            bool d = b != null && (bool)b.GetValue("IsMismatch");
            if(d)
            {
                this.cnm.RefreshNode(b);
            }
        }

        /// <summary>
        /// Returns true as soon as two distinct non-empty Symbol Name values appear among the
        /// direct children not flagged as mismatch. Children symbols "A", "A", "B" return true at
        /// the third child. "A", "A", or all empty, return false.
        /// </summary>
        private bool CheckMisMatchClear(DevExpress.XtraTreeList.Nodes.TreeListNode a)
        {
            var d = new System.Collections.Generic.HashSet<string>();

            foreach(DevExpress.XtraTreeList.Nodes.TreeListNode node in a.Nodes)
            {
                // This cast sits outside the try, so a non-bool IsMismatch throws to the caller.
                // TreeList_CustomDrawNodeCell catches it.
                if(((bool)node.GetValue("IsMismatch")))
                {
                    continue; // Skip this node if IsMismatch is true
                }
                #pragma warning disable CA1031 // Do not catch general exception types
                try
                {
                    // A null value becomes empty and is skipped, so blank symbols never count as a
                    // distinct name.
                    string value = node.GetValue("Symbol Name")?.ToString() ?? string.Empty;
                    bool z = string.IsNullOrEmpty(value);
                    if(z)
                    {
                        continue;
                    }
                    d.Add(value);
                    bool aa = d.Count > 1;
                    if(aa)
                    {
                        return true;
                    }
                    
                }
                catch(System.Exception)
                {
                    continue;
                }
                #pragma warning restore CA1031// Do not catch general exception types
            }
            return false;
        }

        /// <summary>
        /// Counts descendants that have no children, at any depth. A node with children B (holding
        /// x and y) and C (no children) returns 2 + 1 = 3. A leaf or a node with null Nodes returns
        /// 0, so a node never counts itself.
        /// </summary>
        private int GetTotalLeafNodesCount(DevExpress.XtraTreeList.Nodes.TreeListNode a)
        {
            int b = 0;
            bool c = a.Nodes == null;
            if(c)
            {
                return b;
            }
            foreach(DevExpress.XtraTreeList.Nodes.TreeListNode node in a.Nodes)
            {
                bool f = node.HasChildren;
                if(f)
                {
                    b += GetTotalLeafNodesCount(node);
                }
                else
                {
                    b++;
                }
            }
            return b;
        }

        /// <summary>
        /// The handler has no body and leaves Handled unset, so the button keeps its default
        /// drawing.
        /// </summary>
        private void ButtonEdit_CustomDrawButton(object a, DevExpress.XtraEditors.Controls.CustomDrawButtonEventArgs b)
        {
        }

        #endregion

        #endregion
    }
}
