/*
 * Handlers for a ribbon form whose main tree shows ProductNew rows. The custom-draw handlers give
 * grid parts a font family taken from a resource string, and the ribbon handlers pass clicks on to
 * the selection actions. The tree handlers keep each row's Selected flag in step with its
 * checkbox. They also pick a cell editor per node and build a lookup editor for the Trade column,
 * whose glyph button opens FamilySymbolSelectionEditor. When the focused row is a category, a
 * value chosen in that editor is copied to the product rows. Cell drawing adds leaf counts and
 * hides or replaces text on duplicate-name nodes.
 */
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace PelteDex.ZalbeNo
{

    public partial class ZalbeNo : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region CustomDrawCell
        /// <summary>
        /// Each handler in this region swaps only the font family for the one named by the resource
        /// string. It keeps the size and style already on the appearance, and a new Font is built
        /// on every draw call.
        /// </summary>
        private void Bsi_GetButtonCaption(object a, RowCellCustomDrawEventArgs b)
        {
            b.Appearance.Font = new System.Drawing.Font(Sm.GetResourceString(-938747220), b.Appearance.Font.Size, b.Appearance.Font.Style);
        }
        /// <summary>
        /// This overload serves column headers; the ones below cover group rows, footer cells and
        /// the row indicator with the same font swap.
        /// </summary>
        private void Bsi_GetButtonCaption(object a, ColumnHeaderCustomDrawEventArgs b)
        {
            b.Appearance.Font = new System.Drawing.Font(Sm.GetResourceString(-938747220), b.Appearance.Font.Size, b.Appearance.Font.Style);
        }
        private void Lv_GetFooter(object a, DevExpress.XtraGrid.Views.Base.CustomDrawObjectEventArgs b)
        {
            b.Appearance.Font = new System.Drawing.Font(Sm.GetResourceString(-938747220), b.Appearance.Font.Size, b.Appearance.Font.Style);
        }
        private void Lv_Hover(object a, RowObjectCustomDrawEventArgs b)
        {
            b.Appearance.Font = new System.Drawing.Font(Sm.GetResourceString(-938747220), b.Appearance.Font.Size, b.Appearance.Font.Style);
        }
        private void Lv_RightToLeftChanged(object a, FooterCellCustomDrawEventArgs b)
        {
            b.Appearance.Font = new System.Drawing.Font(Sm.GetResourceString(-938747220), b.Appearance.Font.Size, b.Appearance.Font.Style);
        }
        private void Lv_VisibleChanged(object a, RowObjectCustomDrawEventArgs b)
        {
            b.Appearance.Font = new System.Drawing.Font(Sm.GetResourceString(-938747220), b.Appearance.Font.Size, b.Appearance.Font.Style);
        }
        private void Mr_GroupSummaryChanged(object a, RowGroupRowCellEventArgs b)
        {
            b.Appearance.Font = new System.Drawing.Font(Sm.GetResourceString(-938747220), b.Appearance.Font.Size, b.Appearance.Font.Style);
        }
        private void Dp_Click(object a, RowObjectCustomDrawEventArgs b)
        {
            b.Appearance.Font = new System.Drawing.Font(Sm.GetResourceString(-938747220), b.Appearance.Font.Size, b.Appearance.Font.Style);
        }
        private void Lv_VisibleBoundsChanged(object a, FooterCellCustomDrawEventArgs b)
        {
            b.Appearance.Font = new System.Drawing.Font(Sm.GetResourceString(-938747220), b.Appearance.Font.Size, b.Appearance.Font.Style);
        }
        private void Qf_CustomDrawIndent(object a, RowIndicatorCustomDrawEventArgs b)
        {
            b.Appearance.Font = new System.Drawing.Font(Sm.GetResourceString(-938747220), b.Appearance.Font.Size, b.Appearance.Font.Style);
        }
        private void Lv_CustomDrawColumn(object a, RowObjectCustomDrawEventArgs b)
        {
            b.Appearance.Font = new System.Drawing.Font(Sm.GetResourceString(-938747220), b.Appearance.Font.Size, b.Appearance.Font.Style);
        }
        private void Mr_CustomDrawColumn(object a, RowObjectCustomDrawEventArgs b)
        {
            b.Appearance.Font = new System.Drawing.Font(Sm.GetResourceString(-938747220), b.Appearance.Font.Size, b.Appearance.Font.Style);
        }
        #endregion
        #region MenuButtonClick
        /// <summary>
        /// Both ribbon handlers ignore the click arguments and act on whatever elements are
        /// selected at that moment.
        /// </summary>
        private void Clust_Click(object a, ItemClickEventArgs b)
        {
            AssignTypeToSelectedElements();
        }
        private void Btn_DeleteElements_ItemClick(object a, ItemClickEventArgs b)
        {
            DeleteSelectedElements();
        }

        #endregion
        #region TreeList Events
        /// <summary>
        /// Selected on the bound ProductNew follows the checkbox, and Ri_EditValueChanged later
        /// reads it. Nodes whose record is not a ProductNew are left alone.
        /// </summary>
        private void TreeList_AfterNodeCheck(object a, NodeChangedEventArgs b)
        {
            var imp = cnq.GetDataRecordByNode(b.Node) as ProductNew;
            if (imp != null)
            {
                imp.Selected = b.Node.Checked;
            }
        }
        /// <summary>
        /// Устанавливает редакторы ячеек узлов дерева.
        /// </summary>
        private void OnTreeListGetCustomNodeCellEdit(object a, GetCustomNodeCellEditEventArgs b)
        {
            // A node with a negative id gets no custom editor, so every column keeps its default.
            if (b.Node.Id < 0)
            {
                return;
            }

            if (b.Column.FieldName == "Trade")
            {
                b.RepositoryItem = cns;
            }
            // For AssignFromRevit, only the first child is checked to judge depth. For example, in
            // root → group → product, the root gets null (no custom editor), while the group and
            // the product leaf both get cnt.
            if (b.Node.HasChildren)
            {
                if (b.Node.Nodes.FirstNode.HasChildren)
                {
                    if (b.Column.FieldName == "AssignFromRevit")
                    {
                        b.RepositoryItem = null;
                    }
                }
                else
                {
                    if (b.Column.FieldName == "AssignFromRevit")
                    {
                        b.RepositoryItem = cnt;
                    }
                }
            }
            else
            {
                if (b.Column.FieldName == "AssignFromRevit")
                {
                    b.RepositoryItem = cnt;
                }
            }

            //Если столбец = Типоразмер, то добавляем кнопку и инициализируем источник данных для RepositoryItemLookUpEdit.
            if (b.Column.FieldName == "Trade")
            {
                var bt = a as TreeList;
                var pn = bt.GetRow(b.Node.Id) as ProductNew;
                RepositoryItemLookUpEdit ri = new RepositoryItemLookUpEdit();
                ri.Buttons.Add(new EditorButton(ButtonPredefines.Glyph));
                ri.Buttons[1].Image = (System.Drawing.Image)new System.ComponentModel.ComponentResourceManager(typeof(ZalbeNo)).GetObject("folderAdd_16");
                cnq.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
                ri.DataSource = pn.SymbolNames;
                RepositoryLookupEditExtension.AsComboBox(ri, "Name", "Name", false, false);
                ri.DisplayMember = "Name";
                b.RepositoryItem = ri;
                ri.EditValueChanged += Ri_EditValueChanged;

                ri.ButtonClick += OnButtonClick;
            }
        }
        /// <summary>
        /// Only the added glyph button is handled, so the dropdown button keeps its normal
        /// behaviour. The sender must be a LookUpEdit whose Parent is a TreeList, or the click is
        /// ignored.
        /// </summary>
        private void OnButtonClick(object a, ButtonPressedEventArgs b)
        {
            if (b.Button.Kind == ButtonPredefines.Glyph)
            {
                LookUpEdit editor = null;
                LookUpEdit editor1 = a as LookUpEdit;
                editor = editor1 ?? null;
                if (editor == null)
                {
                    return;
                }
                TreeList tree = (editor.Parent as TreeList) ?? null;
                if (tree == null)
                {
                    return;
                }
                FamilySymbolSelectionEditor(tree, b);
            }
        }
        /// <summary>
        /// The changed row is taken from the focused node, not from the editor. When that row is a
        /// category and at least one non-category row in the BindingList is checked, its
        /// SymbolNames and chosen FamilySymbolSelection go to every non-category row, checked or
        /// not. Example: 1 category and 3 products with 1 checked gives all 3 products the new
        /// symbol. If EditValue is not a FamilySymbolSelection, only SymbolNames are copied.
        /// </summary>
        private void Ri_EditValueChanged(object a, EventArgs b)
        {
            LookUpEdit editor = null;
            var editor1 = a as LookUpEdit;
            editor = editor1 ?? null;
            TreeListNode node = cnq.FocusedNode;
            var ob = cnq.GetRow(node.Id);

            ProductNew pn = ob as ProductNew;
            if (pn != null)
            {
                if (pn.IsCategory)
                {
                    var bindingList = cnq.DataSource as BindingList<ProductNew>;
                    if (bindingList != null)
                    {
                        var categories = bindingList.Where<ProductNew>(x => x.IsCategory == false).ToList();
                        var productCr = categories.Where(x => x.Selected).Count();
                        if (productCr > 0 && categories != null)
                        {
                            var symb = editor.EditValue as FamilySymbolSelection;

                            foreach (var category in categories)
                            {
                                if (symb != null)
                                {
                                    category.SelectedSymbol = symb;
                                }
                                category.SymbolNames = pn.SymbolNames;
                            }
                        }
                    }
                }

                // The parent is refreshed first when it is a duplicate-name node, so its Trade
                // cell runs HasDifferentCategoryNames again. Then the edited node is refreshed.
                RefreshChildNodes(node);

                cnq.RefreshNode(node);
            }
            // PostEditor writes the pending value to the data source, then column widths are
            // fitted to the new text.
            cnq.PostEditor();

            cnq.BestFitColumns();
        }
        /// <summary>
        /// Any exception thrown while working out the text leaves the cell with its default text.
        /// </summary>
        private void TreeList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            try
            {
                if (e.Column.FieldName == "AssignFromRevit")
                {
                    var node = e.Node;

                    // Leaves count 0 and keep their plain text. A group with 4 leaves below it
                    // shows "value - 4".
                    int productCount = GetProductCount(node);

                    if (productCount > 0)
                    {
                        e.CellText = $"{e.CellValue} - {productCount}";
                    }
                }
                else if (e.Column.FieldName == "Trade")
                {
                    // The is-bool test skips nodes where IsDuplicateName is missing or not a bool;
                    // they keep the default text.
                    if (e.Node.GetValue("IsDuplicateName") is bool)
                    {
                        if ((bool)e.Node.GetValue("IsDuplicateName"))
                        {
                            // A duplicate-name node shows the fixed text only when its children
                            // disagree on Trade. Otherwise its own Trade value is drawn.
                            if (HasDifferentCategoryNames(e.Node))
                            {
                                e.CellText = "Неопределено";
                            }
                        }
                    }
                }
                else
                {
                    // In every column other than AssignFromRevit and Trade, duplicate-name nodes
                    // are drawn blank.
                    if (e.Node.GetValue("IsDuplicateName") is bool)
                    {
                        if ((bool)e.Node.GetValue("IsDuplicateName"))
                        {
                            e.CellText = string.Empty;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        private void RefreshChildNodes(TreeListNode node)
        {
            TreeListNode pn = node.ParentNode;
            // Only the parent is refreshed, and only when it is a duplicate-name node, because its
            // Trade text depends on its children.
            if ((pn != null) && ((bool)pn.GetValue("IsDuplicateName")))
                cnq.RefreshNode(pn);
        }
        /// <summary>
        /// Only direct children are scanned. Children that are duplicate-name nodes, and children
        /// with empty Trade text, are skipped. It returns true as soon as a second distinct name
        /// appears: "A","A","B" gives true at "B", while "A","","A" gives false. Names are compared
        /// case-sensitively by the HashSet's default comparer.
        /// </summary>
        private bool HasDifferentCategoryNames(TreeListNode node)
        {
            TreeListNode child = null;
            HashSet<string> uniqueSymbolNames = new HashSet<string>();
            string str;
            foreach (TreeListNode n in node.Nodes)
            {
                child = n;
                // This cast sits outside the try, so a non-bool value throws to the caller, where
                // TreeList_CustomDrawNodeCell's catch keeps the default text.
                if (!((bool)child.GetValue("IsDuplicateName")))
                {
                    try
                    {
                        str = child.GetValue("Trade")?.ToString() ?? string.Empty;
                        if (string.IsNullOrEmpty(str)) continue;

                        uniqueSymbolNames.Add(str);
                        if (uniqueSymbolNames.Count > 1)
                        {
                            return true;
                        }
                    }
                    catch (Exception) { }
                }
            }

            return false;
        }
        /// <summary>
        /// Leaves are counted recursively, and a node with no children returns 0 rather than 1.
        /// Example: a root over two groups holding 3 and 2 products gives 5, and the groups give 3
        /// and 2.
        /// </summary>
        private int GetProductCount(TreeListNode node)
        {
            int productCount = 0;

            if (node.Nodes == null)
            {
                return productCount;
            }
            foreach (TreeListNode childNode in node.Nodes)
            {
                if (childNode.HasChildren)
                {
                    productCount += GetProductCount(childNode);
                }
                else
                {
                    productCount += 1;
                }
            }
            return productCount;
        }

        private void Btn_NodeCell_CustomDrawButton(object a, CustomDrawButtonEventArgs b)
        {
        }

        private void TreeList_CustomColumnDisplayText(object sender, DevExpress.XtraTreeList.CustomColumnDisplayTextEventArgs e)
        {


        }

        private void BtnClear_Click(object sender, EventArgs e)
        {
            var symbolNames = GetUniqueSymbolNamesList(false);
        }

        /// <summary>
        /// The open editor is committed before the fit, so widths are measured on the stored value.
        /// </summary>
        private void OnAxisUpdateLoaded(object a, EventArgs b)
        {
            this.cnq.PostEditor();
            this.cnq.BestFitColumns();
            return;
        }
        #endregion

        /// <summary>
        /// cma is disposed only on the disposing path, before the base form releases its own
        /// components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (cma != null))
            {
                cma.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
