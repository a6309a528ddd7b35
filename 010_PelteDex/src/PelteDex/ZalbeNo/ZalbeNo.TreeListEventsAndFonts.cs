/*
 * Handles drawing, editing and ribbon events for the form's grid views and its product tree list.
 * The twelve Apply...Font draw handlers all swap the incoming appearance font for one from a cache
 * keyed by size and style and built on FONT_NAME; Dispose releases that cache. The tree list
 * handlers copy node check state into ProductNew records and spread a category's chosen symbol to
 * every record of its group. They also rewrite cell display text from the IsFinalGrp, ProductGroup
 * and Value fields, then refresh the edited node and its parent so that rewritten text is
 * recomputed.
 */
using TelnoBex.Classes;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ColumnHeaderCustomDrawEventArgs = DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs;
using CustomDrawEventArgs = DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs;
using CustomDrawObjectEventArgs = DevExpress.XtraGrid.Views.Base.CustomDrawObjectEventArgs;
using FooterCellCustomDrawEventArgs = DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventArgs;
using ItemClickEventArgs = DevExpress.XtraBars.ItemClickEventArgs;
using LookUpEdit = DevExpress.XtraEditors.LookUpEdit;
using RowGroupRowCellEventArgs = DevExpress.XtraGrid.Views.Base.RowGroupRowCellEventArgs;
using RowIndicatorCustomDrawEventArgs = DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs;
using RowObjectCustomDrawEventArgs = DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs;
using Font = System.Drawing.Font;
namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : RibbonForm
    {
        /// <summary>
        /// Each Apply...Font handler keeps the size and style of the font the view was about to use
        /// but switches the family to FONT_NAME. GetCachedFont hands back the same Font object for
        /// every draw event with that size and style, so custom drawing allocates no new fonts.
        /// </summary>
        private void ApplyColumnHeaderFont(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }
        private void ApplyCustomDrawObjectFont(object sender, CustomDrawObjectEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }
        private void ApplyRowObjectFont(object sender, RowObjectCustomDrawEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }
        private void ApplyFooterCellFont(object sender, FooterCellCustomDrawEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }
        private void ApplyCustomDrawFont(object sender, CustomDrawEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }
        private void ApplyRowObjectBodyFont(object sender, RowObjectCustomDrawEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }
        private void ApplyRowGroupCellFont(object sender, RowGroupRowCellEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }
        private void ApplyRowObjectTextFont(object sender, RowObjectCustomDrawEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }
        private void ApplyFooterCellTextFont(object sender, FooterCellCustomDrawEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }
        private void ApplyRowIndicatorFont(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }
        private void ApplyRowObjectValueFont(object sender, RowObjectCustomDrawEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }
        private void ApplyRowObjectLabelFont(object sender, RowObjectCustomDrawEventArgs e)
        {
            e.Appearance.Font = GetCachedFont(e.Appearance.Font);
        }
        /// <summary>
        /// Ribbon item handlers: the first item starts editing and the second saves.
        /// </summary>
        private void OnFirstItemClick(object sender, ItemClickEventArgs e)
        {
            Edit();
        }
        private void OnSecondItemClick(object sender, ItemClickEventArgs e)
        {
            Save();
        }
        /// <summary>
        /// Nodes whose record is not a ProductNew are ignored, so only product records follow the
        /// node's check box.
        /// </summary>
        private void SyncProductSelection(object sender, NodeChangedEventArgs e)
        {
            var productNew = treeList.GetDataRecordByNode(e.Node) as ProductNew;
            if (productNew != null)
            {
                productNew.Selected = e.Node.Checked;
            }
        }
        /// <summary>
        /// Only glyph buttons are handled. The event is forwarded only when the editor's Parent is
        /// a TreeList, which is the case for an in-place editor; a standalone LookUpEdit does
        /// nothing here.
        /// </summary>
        private void OnLookUpButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind != DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
                return;
            var lookUpEdit = sender as LookUpEdit;
            if (lookUpEdit == null)
                return;

            if (lookUpEdit.Parent is TreeList parentTreeList)
            {
                OnSymbolTreeCellButtonClick(parentTreeList, e);
            }
        }
        /// <summary>
        /// Propagation runs only when the focused record is a category and the tree is bound to a
        /// BindingList&lt;ProductNew&gt;. For example, group "A" holding one category and two
        /// products gives count 2, so all three records get the symbol. A category with no products
        /// under its Grp changes nothing, but the node is still refreshed.
        /// </summary>
        private void ApplyLookUpSelectionToNodes(object sender, EventArgs e)
        {
            // Cast sender to LookUpEdit
            LookUpEdit lookUpEdit = sender as LookUpEdit;

            // Get the selected FocusedNode from the TreeList
            TreeListNode selectedNode = treeList.FocusedNode;

            // Check if the node is not null and it's a product category
            var item = treeList.GetRow(selectedNode.Id) as ProductNew;
            if (item != null)
            {
                if (item.IsCategory)
                {
                    // Get data source as BindingList<ProductNew>
                    var dataSource = treeList.DataSource as BindingList<ProductNew>;
                    if (dataSource != null)
                    {
                        // Grp is matched with Equals, so the category record itself is in
                        // groupedProducts and is updated along with its products.
                        var groupedProducts = dataSource
                            .Where(x => x.Grp.Equals(item.Grp))
                            .ToList();

                        // Count the products that are not categories
                        int count = groupedProducts
                            .Where(x => !x.IsCategory)
                            .Count();

                        if (count > 0)
                        {
                            
                            // Assign the selected symbol to matching products
                            foreach (var filteredProduct in groupedProducts)
                            {
                                // If EditValue is not a FamilySymbolSelection, SelectedSymbol is
                                // left as it was, but SymbolNames is still copied from the
                                // category.
                                var symbol = lookUpEdit.EditValue as FamilySymbolSelection;
                                if (symbol != null)
                                {
                                    filteredProduct.SelectedSymbol = symbol;
                                }
                                filteredProduct.SymbolNames = item.SymbolNames;
                            }
                        }
                    }
                }

                // Adjust UI based on node selection
                RefreshParentNode(selectedNode);
                treeList.RefreshNode(selectedNode);
            }
            // PostEditor commits the editor's value to the data, and BestFitColumns then resizes
            // the columns to the possibly changed text.
            treeList.PostEditor();
            treeList.BestFitColumns();
        }
        private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            BestFiWidthColumns();
        }
        /// <summary>
        /// Only the displayed text changes here; the underlying values stay as they are.
        /// </summary>
        private void CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            try
            {
                // Value cells get their leaf count appended. A node with one child that holds
                // three leaves, plus one leaf of its own, gives 3 + 1 = 4, so "Food" shows as
                // "Food (4)". A leaf counts 0 and keeps its plain text.
                if (e.Column.FieldName == "Value")
                {
                    var node = e.Node;
                    int count = 0;

                    count = CountLeafNodes(node);

                    if (count > 0)
                    {
                        e.CellText = $"{e.CellValue} ({count})";
                    }
                }
                else if (e.Column.FieldName == "ProductGroup")
                {
                    // On IsFinalGrp nodes the group cell shows a placeholder when the children
                    // carry two or more different ProductGroup names; otherwise the normal text
                    // stays.
                    if (e.Node.GetValue("IsFinalGrp") is bool value)
                    {
                        if (value)
                        {
                            if (HasMultipleSymbolNames(e.Node))
                            {
                                e.CellText = "*Not specified*";
                            }
                        }
                    }
                }
                else   
                {
                    // Every other column is blanked on IsFinalGrp nodes, so these rows show only
                    // Value and ProductGroup.
                    if (e.Node.GetValue("IsFinalGrp") is bool value)
                    {
                        if (value)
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
        /// <summary>
        /// Only a parent whose IsFinalGrp is true gets redrawn, since that is the only kind of row
        /// whose text CustomDrawNodeCell builds from its children.
        /// </summary>
        private void RefreshParentNode(TreeListNode child)
        {
            TreeListNode parent = child.ParentNode;

            if (parent != null && (bool)parent.GetValue("IsFinalGrp"))
            {
                treeList.RefreshNode(parent);
            }
        }
        /// <summary>
        /// Only direct children are examined. Children whose IsFinalGrp is true, and empty names,
        /// are skipped. For example, the names "X", "", "X", "Y" fill the set to {X}, then {X, Y},
        /// and the method returns true at "Y" without reading further.
        /// </summary>
        private bool HasMultipleSymbolNames(TreeListNode node)
        {
            HashSet<string> uniqueLeafValues = new HashSet<string>();

            foreach (TreeListNode child in node.Nodes)
            {
                // Nếu node con là node lá và đúng là giá trị cần so sánh, kiểm tra giá trị
                if ((bool)child.GetValue("IsFinalGrp"))
                    continue;
                try
                {
                    string leafValue = (child.GetValue("ProductGroup"))?.ToString() ?? string.Empty; // Giả sử giá trị của node lá là string

                    if (string.IsNullOrEmpty(leafValue)) 
                        continue;
                    uniqueLeafValues.Add(leafValue);
                    if (uniqueLeafValues.Count > 1)
                        return true; // Nếu có hơn 1 giá trị khác nhau thì return ngay
                }
                catch (Exception)
                {

                }
            }

            return false;
        }
        /// <summary>
        /// Recurses through every level. A node with children adds its leaves' count, not itself,
        /// so only childless nodes are counted. A node without children returns 0.
        /// </summary>
        private int CountLeafNodes(TreeListNode node)
        {
            int count = 0;
            if (node.Nodes == null) return count;
            foreach (TreeListNode childNode in node.Nodes)
            {
                if (childNode.HasChildren)
                {
                    // Đếm các nút lá trong các nút con của nút này
                    count += CountLeafNodes(childNode);
                }
                else
                {
                    // Nếu là nút lá, tăng số lượng nút lá
                    count++;
                }
            }

            return count;
        }
        private void OnCustomDrawButton(object sender, DevExpress.XtraEditors.Controls.CustomDrawButtonEventArgs e)
        {
        }
        /// <summary>
        /// Uses the form's treeList rather than the editor's parent. Only non-IsFinalGrp nodes are
        /// refreshed, together with their parent, so the parent's summary text follows the popup
        /// selection as it changes.
        /// </summary>
        private void OnPopupSelectionChanged(object sender, DevExpress.XtraEditors.Controls.PopupSelectionChangedEventArgs e)
        {
            // Cast sender to LookUpEdit
            LookUpEdit lookUpEdit = sender as LookUpEdit;
            if (lookUpEdit == null) return;
            TreeList parentTreeList = this.treeList;

            TreeListNode selectedNode = parentTreeList.FocusedNode;
            if (selectedNode != null && !(bool)selectedNode.GetValue("IsFinalGrp"))
            {
                RefreshParentNode(selectedNode);
                parentTreeList.RefreshNode(selectedNode);
            }
        }
        private void OnCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
        }
        /// <summary>
        /// The font family is always FONT_NAME, so size and style alone identify a font. Entries
        /// are never removed while the form is alive, and the form owns them until Dispose.
        /// </summary>
        private readonly Dictionary<Tuple<float, System.Drawing.FontStyle>, Font> _fontCache = new Dictionary<Tuple<float, System.Drawing.FontStyle>, Font>();
        private Font GetCachedFont(Font source)
        {
            // Tuple compares by value, so a 9pt Bold font from any view maps to the same cached
            // Font.
            var key = Tuple.Create(source.Size, source.Style);
            if (!_fontCache.TryGetValue(key, out Font font))
            {
                font = new Font(FONT_NAME, source.Size, source.Style);
                _fontCache[key] = font;
            }
            return font;
        }
        /// <summary>
        /// Cached fonts are disposed and the cache is cleared only on an explicit dispose, before
        /// the designer's components and the base form are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var cachedFont in _fontCache.Values)
                    cachedFont.Dispose();
                _fontCache.Clear();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
