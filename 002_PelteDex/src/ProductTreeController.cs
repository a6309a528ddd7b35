/*
 * Builds and drives a DevExpress TreeList of products grouped as root, then category, then family,
 * then product rows, and keeps group rows in step with their children. BuildProductTree flattens
 * the input into a parent-linked list whose NodeId equals each row's list index, and
 * ConfigureTreeColumns binds that list and sets up columns, editors and cell colouring. The
 * collection, counting and conflict methods walk the bound nodes. HandleButtonPressed opens a
 * selector dialog, then pushes the chosen symbol through IProductUpdateTool to the focused row, or
 * to all rows under a group. After a change, the parent group's symbol summary is recomputed and
 * its cells refreshed.
 */
using PelteDex;
using TelnoBex.Classes;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;

/// <summary>
/// Wraps the one TreeList given at construction; every instance member reads or changes that
/// control or the BindingList&lt;ProductNew&gt; bound to it.
/// </summary>
internal sealed class ProductTreeController : IProductTreeHandler
{
    private readonly TreeList _treeList;

    internal ProductTreeController(TreeList treeList)
    {
        _treeList = treeList;
    }

    /// <summary>
    /// Produces a flat list in which each row points to its parent through ParentNodeId, with
    /// NodeId always equal to the row's index in the list. For example, category A with family F
    /// holding two products, plus category B with family G holding one product, yields root 0, A 1,
    /// F 2 (parent 1), products 3 and 4 (parent 2), B 5, G 6 (parent 5) and product 7 (parent 6).
    /// </summary>
    public BindingList<ProductNew> BuildProductTree(BindingList<ProductNew> products)
    {
        var tree = new BindingList<ProductNew>();
        // ParentNodeId -1 matches no NodeId, so this row is the single top-level node and every
        // category hangs off NodeId 0.
        tree.Add(new ProductNew { NodeId = 0, ParentNodeId = -1, FamilyName = StringTable.bwk(-1962556631), IsCategory = true });

        var categoryGroups = products.GroupBy(p => p.Category).ToList();
        foreach (var categoryGroup in categoryGroups)
        {
            // Captured before Add because tree.Count grows with each row, and the children below
            // need this id.
            int categoryNodeId = tree.Count;
            tree.Add(new ProductNew { NodeId = tree.Count, ParentNodeId = 0, FamilyName = categoryGroup.Key, IsCategory = true });

            var familyGroups = categoryGroup.GroupBy(p => p.FamilyName).ToList();
            foreach (var familyGroup in familyGroups)
            {
                int familyNodeId = tree.Count;
                var firstProduct = familyGroup.FirstOrDefault();
                // GroupBy never yields an empty group, so this holds for each family.
                if (firstProduct != null)
                {
                    // A clone of the family's first product becomes the family row; IsCategory
                    // true keeps it out of GetSelectedProducts and lets UpdateParentSymbols treat
                    // it as a group.
                    var familyNode = firstProduct.Clone();
                    familyNode.NodeId = familyNodeId;
                    familyNode.ParentNodeId = categoryNodeId;
                    familyNode.IsCategory = true;
                    tree.Add(familyNode);

                    foreach (var product in familyGroup)
                    {
                        // The caller's product objects are changed in place, so their NodeId and
                        // ParentNodeId are overwritten on each build.
                        product.NodeId = tree.Count;
                        product.ParentNodeId = familyNodeId;
                        tree.Add(product);
                    }
                }
            }
        }

        return tree;
    }

    /// <summary>
    /// Rebuilds the tree from the given products, binds it, and configures view options, column
    /// editors, order and styling. The cell colour and editor-colour handlers are added to the
    /// control's events on each call.
    /// </summary>
    public void ConfigureTreeColumns(BindingList<ProductNew> treeListItemBindingSource, RepositoryItemTextEdit textEdit, RepositoryItemLookUpEdit lookUpEdit, RepositoryItemCheckEdit checkEdit)
    {
        var stopwatch = new Stopwatch();
        stopwatch.Start();

        _treeList.KeyFieldName = StringTable.bwk(-1962556633);
        _treeList.ParentFieldName = StringTable.bwk(-1962556622);

        TreeListColumn colIsSelected = null, colProductNew = null, colSymbolName = null, colHostIdStr = null;
        var bindingList = BuildProductTree(treeListItemBindingSource);
        _treeList.DataSource = bindingList;
        // PopulateColumns creates one column per bound property; the loop below then assigns each
        // column an editor, a position or hidden state.
        _treeList.PopulateColumns();

        _treeList.OptionsView.ShowCheckBoxes = true;
        _treeList.OptionsBehavior.AllowIndeterminateCheckState = false; 
        _treeList.OptionsView.ShowColumns = false;
        _treeList.OptionsView.ShowCheckBoxes = true;
        _treeList.OptionsView.ShowRoot = true;  
        _treeList.OptionsView.ShowIndicator = false;
        _treeList.OptionsView.ShowColumns = true;
        _treeList.OptionsView.ShowHorzLines = false;
        _treeList.OptionsView.ShowVertLines = false;
        _treeList.OptionsBehavior.Editable = true;
        _treeList.OptionsBehavior.AllowRecursiveNodeChecking = true; 
        _treeList.OptionsBehavior.EditorShowMode = TreeListEditorShowMode.MouseDown;
        _treeList.OptionsView.AutoCalcPreviewLineCount = true;
        _treeList.OptionsView.AutoWidth = false;
        _treeList.HorzScrollVisibility = ScrollVisibility.Always;


        // Column changes and the level expansion are made between BeginUpdate and EndUpdate so the
        // control redraws once.
        _treeList.BeginUpdate();
        foreach (TreeListColumn column in _treeList.Columns)
        {
            if (column.FieldName == StringTable.bwk(-1962593595))
            {
                column.Caption = StringTable.bwk(-1962557036);
                column.CustomizationCaption = StringTable.bwk(-1962557036);
            }

            // Columns whose field name starts with this prefix stay visible with the text editor
            // and skip the chain below.
            if (column.FieldName.StartsWith(StringTable.bwk(-1962645927)))
            {
                column.Visible = true;
                column.ColumnEdit = textEdit;
                continue;
            }

            var fieldName = column.FieldName;
            if (fieldName == StringTable.bwk(-1962575941))
            {
                colIsSelected = column;
                column.VisibleIndex = 2;
                column.Fixed = FixedStyle.Left;
                column.ColumnEdit = textEdit;
            }
            else if (fieldName == StringTable.bwk(-1962550616))
            {
                column.ColumnEdit = lookUpEdit;
                column.VisibleIndex = 3;
                column.Fixed = FixedStyle.Left;
                column.Caption = StringTable.bwk(-1962556883);
                column.OptionsFilter.AllowAutoFilter = false;
                column.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
                colProductNew = column;
            }
            else if (fieldName == StringTable.bwk(-1962593595))
            {
                // The same field named at the caption step above; it gets the check editor and is
                // kept in both colSymbolName and colProductNew, so whichever of this and the
                // look-up column comes later in Columns ends up as colProductNew.
                colSymbolName = column;
                column.ColumnEdit = checkEdit;
                colProductNew = column;
            }
            else if (fieldName == StringTable.bwk(-1962556803))
            {
                // All three of these branches store colHostIdStr, so only the one that comes last
                // in column order is moved to index 2 below; the other two keep 4, 5 and 6 as set
                // here.
                colHostIdStr = column;
                column.VisibleIndex = 4;
                column.ColumnEdit = textEdit;
            }
            else if (fieldName == StringTable.bwk(-1962556855))
            {
                colHostIdStr = column;
                column.VisibleIndex = 5;
                column.ColumnEdit = textEdit;
            }
            else if (fieldName == StringTable.bwk(-1962556840))
            {
                colHostIdStr = column;
                column.VisibleIndex = 6;
                column.ColumnEdit = textEdit;
            }
            else
            {
                column.Visible = false;
                column.ColumnEdit = textEdit;
            }
        }

        // These positions are applied after the loop and override the indices set inside it.
        if (colSymbolName != null)
            colSymbolName.VisibleIndex = 1;
        if (colHostIdStr != null)
            colHostIdStr.VisibleIndex = 2;
        if (colIsSelected != null)
            colIsSelected.VisibleIndex = 4;
        if (colProductNew != null)
            colProductNew.VisibleIndex = 5;

        _treeList.PreviewFieldName = StringTable.bwk(-1962556918);
        _treeList.ShownEditor += (_, _) =>
        {
            // Each opened in-place editor is painted with this fixed colour.
            _treeList.ActiveEditor.BackColor = Color.FromArgb(255, 204, 51); // Yellow
        };

        // Hook your dynamic colors
        _treeList.NodeCellStyle += ApplyCellStyle;
        // Expands nodes down to level 1, so the root and category rows open on first display.
        _treeList.ExpandToLevel(1);
        _treeList.EndUpdate();
        _treeList.BestFitColumns();
        stopwatch.Stop();
    }

    /// <summary>
    /// Colours only the two columns checked below, using the row's symbol and selection values.
    /// Placeholder symbols turn grey; otherwise a valid symbol gives green, and an invalid one
    /// gives red when the row is selected or light salmon when it is not.
    /// </summary>
    private static void ApplyCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
    {
        // Nodes with a negative Id are left with their default look.
        if (e.Node.Id < 0)
            return;

        var treeList = sender as TreeList;
        bool hasValidSymbol = true;
        bool isPlaceholder = false;

        var symbolValue = treeList.GetRowCellValue(e.Node, StringTable.bwk(-1962550616));
        if (symbolValue == null)
        {
            hasValidSymbol = false;
        }
        else
        {
            // A non-null value that is not a FamilySymbolSelection leaves hasValidSymbol true.
            var symbol = symbolValue as FamilySymbolSelection;
            if (symbol != null)
            {
                // These names, the placeholder name below and an empty name are the same set that
                // IsValidAssemblySelection matches.
                if (symbol.SymbolName == StringTable.bwk(-1962556911) || symbol.SymbolName == StringTable.bwk(-1962556705))
                    hasValidSymbol = false;

                if (symbol.SymbolName == StringTable.bwk(-1962556795))
                {
                    hasValidSymbol = false;
                    isPlaceholder = true;
                }
            }
        }

        bool isSelected = false;
        if (treeList.GetRowCellValue(e.Node, StringTable.bwk(-1962593595)) != null)
            isSelected = Convert.ToBoolean(treeList.GetRowCellValue(e.Node, StringTable.bwk(-1962593595)));

        if (e.Column.FieldName == StringTable.bwk(-1962593595) || e.Column.FieldName == StringTable.bwk(-1962550616))
        {
            var originalBackColor = e.Appearance.BackColor;
            if (isPlaceholder)
            {
                e.Appearance.BackColor = Color.FromArgb(200, 200, 200);
                e.Appearance.ForeColor = Color.FromArgb(80, 80, 80);
            }
            else if (isSelected)
            {
                e.Appearance.BackColor = hasValidSymbol ? Color.FromArgb(136, 209, 136) : Color.Red;
            }
            else
            {
                e.Appearance.BackColor = hasValidSymbol ? Color.FromArgb(136, 209, 136) : Color.LightSalmon;
            }

            // Rows with no symbol value keep their original background even after the branches
            // above.
            if (symbolValue == null)
                e.Appearance.BackColor = originalBackColor;
        }
    }

    /// <summary>
    /// Adds every row below parentNode, depth first, each parent before its own children. It
    /// matches ParentNodeId against node Ids and looks nodes up by NodeId, which relies on NodeId
    /// equalling the list index as BuildProductTree sets it.
    /// </summary>
    internal void CollectDescendantProducts(TreeListNode parentNode, BindingList<ProductNew> treeListItemBindingSource, List<ProductNew> includedItems)
    {
        var children = treeListItemBindingSource.Where(p => p.ParentNodeId == parentNode.Id).ToList();

        foreach (var child in children)
        {
            includedItems.Add(child);
            var childNode = parentNode.TreeList.FindNodeByID(child.NodeId);
            if (childNode != null && childNode.HasChildren)
            {
                CollectDescendantProducts(childNode, treeListItemBindingSource, includedItems);
            }
        }
    }


    /// <summary>
    /// Counts nodes with no children anywhere under parentNode, not counting parentNode itself. A
    /// category whose families hold 2 and 3 products returns 5, and a product row returns 0.
    /// </summary>
    internal int CountLeafNodes(TreeListNode parentNode)
    {
        int leafCount = 0;

        if (parentNode.Nodes == null) return leafCount;
        foreach (TreeListNode node in parentNode.Nodes)
        {
            if (node.HasChildren)
                leafCount += CountLeafNodes(node);
            else
                leafCount++;
        }

        return leafCount;
    }


    /// <summary>
    /// Looks only at direct children and returns true once two different non-empty symbol texts
    /// have been seen. For children showing X, X and Y, it returns true at Y; for X and empty, it
    /// returns false.
    /// </summary>
    internal bool CheckSymbolConflicts(TreeListNode groupNode)
    {
        var seenSymbols = new HashSet<string>();

        foreach (TreeListNode childNode in groupNode.Nodes)
        {
            // Children whose flag field is true are left out of the comparison.
            if ((bool)childNode.GetValue(StringTable.bwk(-1962550651)))
                continue;

            try
            {
                // The cell value is compared by its ToString text, so two symbol objects with the
                // same text count as one.
                var symbolName = childNode.GetValue(StringTable.bwk(-1962550616))?.ToString() ?? string.Empty;
                if (!string.IsNullOrEmpty(symbolName))
                    seenSymbols.Add(symbolName);

                if (seenSymbols.Count > 1)
                {
                    return true;
                }
            }
            catch (Exception)
            {
                // A child whose value cannot be read is skipped, and the scan goes on to the next
                // one.
                continue;
            }
        }
        return false;
    }

    /// <summary>
    /// Redraws the parent only when the parent's flag field is true; nodes without a parent are
    /// ignored.
    /// </summary>
    internal void RefreshParentNode(TreeListNode changedNode)
    {
        TreeListNode parentNode = changedNode.ParentNode;

        if (parentNode != null && (bool)parentNode.GetValue(StringTable.bwk(-1962550651)))
        {
            _treeList.RefreshNode(parentNode);
        }
    }

    /// <summary>
    /// These public members are the interface surface and each just forwards to the internal method
    /// that does the work.
    /// </summary>
    public void CollectDescendants(TreeListNode parentNode, BindingList<ProductNew> treeListItemBindingSource, List<ProductNew> includedItems)
    {
        CollectDescendantProducts(parentNode, treeListItemBindingSource, includedItems);
    }

    public int GetLeafCount(TreeListNode parentNode)
    {
        return CountLeafNodes(parentNode);
    }

    public bool HasConflictingSymbols(TreeListNode groupNode)
    {
        return CheckSymbolConflicts(groupNode);
    }

    public void NotifyNodeChanged(TreeListNode changedNode)
    {
        RefreshParentNode(changedNode);
    }

    /// <summary>
    /// Returns a new list, so adding or removing items in it does not change the bound data.
    /// </summary>
    public BindingList<ProductNew> GetSelectedProducts()
    {
        var products = _treeList.DataSource as BindingList<ProductNew>;
        if (products == null)
            return new BindingList<ProductNew>();

        // Group rows, unselected rows and rows without a chosen symbol are all left out.
        var selectedProducts = products.Where(p => p.SelectedSymbol != null && p.Selected && !p.IsCategory).ToList();
        return new BindingList<ProductNew>(selectedProducts);
    }

    public ProductNew GetFocusedProduct()
    {
        var focusedNode = _treeList.FocusedNode;
        if (focusedNode == null)
            return null;

        // The node Id is used as the row index into the bound list.
        return _treeList.GetRow(focusedNode.Id) as ProductNew;
    }

    /// <summary>
    /// Marks as Selected every non-group row whose selected symbol has a ProductNew, then ticks all
    /// tree checkboxes.
    /// </summary>
    public void SelectAllProducts()
    {
        // Commits any open cell edit first, so the loop below sees current values and a pending
        // edit cannot overwrite them.
        _treeList.PostEditor();
        var products = _treeList.DataSource as BindingList<ProductNew>;
        if (products == null)
            return;

        foreach (var product in products)
        {
            if (!product.IsCategory && product.SelectedSymbol?.ProductNew != null)
                product.Selected = true;
        }

        // CheckAll ticks every node, including rows the loop above left unselected.
        _treeList.CheckAll();
        _treeList.PostEditor();
    }

    /// <summary>
    /// Clears Selected on all non-group rows whatever their symbol, then unticks every checkbox.
    /// </summary>
    public void DeselectAllProducts()
    {
        _treeList.PostEditor();
        var products = _treeList.DataSource as BindingList<ProductNew>;
        if (products == null)
            return;

        foreach (var product in products)
        {
            if (!product.IsCategory)
                product.Selected = false;
        }

        _treeList.UncheckAll();
        _treeList.PostEditor();
    }

    /// <summary>
    /// Reloads from the data source before best-fitting, so column widths are computed from current
    /// values.
    /// </summary>
    public void RefreshTree()
    {
        _treeList.RefreshDataSource();
        _treeList.BestFitColumns();
        _treeList.Refresh();
    }

    public void OnDataSourceChanged(BindingList<ProductNew> products)
    {
    }

    /// <summary>
    /// Runs only for glyph buttons in the focused row. The dialog built by createdProductSelector
    /// supplies a replacement product and symbol; a null symbol leaves everything unchanged. A row
    /// with children is updated as a group, any other row on its own.
    /// </summary>
    public void HandleButtonPressed(TreeList sender, ButtonPressedEventArgs e, IProductUpdateTool _elementSync, Func<ProductNew, frmProductSelector> createdProductSelector)
    {
        if (e.Button.Kind != ButtonPredefines.Glyph)
            return;

        // Get the currently focused node
        var focusedNode = sender.FocusedNode;
        if (focusedNode == null)
            return;
        var modifiedElements = new List<string>();
        var focusedProduct = sender.GetRow(focusedNode.Id) as ProductNew;
        if (focusedProduct == null)
            return;

        var frmDialog = createdProductSelector(focusedProduct);
        var replacementProduct = frmDialog.ReplacementProduct;
        var replacementSymbol = frmDialog.ReplacementSymbol;


        if (replacementSymbol != null)
        {

            if (focusedNode.HasChildren)
            {
                HandleGroupChildrenSelection(sender, focusedNode, _elementSync, focusedProduct, replacementProduct, replacementSymbol, ref modifiedElements);
            }
            else
            {
                HandleSingleElementUpdate(sender, focusedNode, _elementSync, focusedProduct, replacementProduct, replacementSymbol, ref modifiedElements);
            }

        }
    }

    /// <summary>
    /// Applies the replacement to the group row first and then to every row under it, including
    /// family rows between a category and its products, and finally refreshes the affected cells.
    /// Nothing happens when the group has no rows below it.
    /// </summary>
    private void HandleGroupChildrenSelection(TreeList treeList, TreeListNode parentNode, IProductUpdateTool elementSync, ProductNew focusedProduct, ProductNew replacementProduct, string replacementSymbol, ref List<string> modifiedElements)
    {
        var productsList = treeList.DataSource as BindingList<ProductNew>;
        if (productsList != null)
        {
            var includedItems = new List<ProductNew>();
            CollectDescendantProducts(parentNode, productsList, includedItems);
            var productsCount = includedItems.Count;


            if (productsCount > 0)
            {
                // Each call receives the list returned by the previous one, so modifiedElements
                // accumulates across the group row and all its descendants.
                modifiedElements = elementSync.__n7484e03510bb0871ebbe9e00(modifiedElements, focusedProduct, replacementProduct, replacementSymbol);
                var selectedNodes = new List<TreeListNode>();

                foreach (var productToSync in includedItems)
                {
                    modifiedElements = elementSync.__n7484e03510bb0871ebbe9e00(modifiedElements, productToSync, replacementProduct, replacementSymbol);
                    var node = treeList.FindNodeByID(productToSync.NodeId);
                    if (node != null)
                        selectedNodes.Add(node);
                }

                RefreshColumnAndNode(treeList, parentNode, selectedNodes);
            }
        }
    }

    /// <summary>
    /// Updates one row, recomputes its parent group's symbol, then redraws the editor, the focused
    /// cell and, if flagged, the parent.
    /// </summary>
    private void HandleSingleElementUpdate(TreeList treeList, TreeListNode focusedNode, IProductUpdateTool elementSync, ProductNew focusedProduct, ProductNew replacementProduct, string replacementSymbol, ref List<string> modifiedElements)
    {
        modifiedElements = elementSync.__n7484e03510bb0871ebbe9e00(modifiedElements, focusedProduct, replacementProduct, replacementSymbol);
        UpdateParentSymbols(focusedProduct, treeList);
        treeList.RefreshEditor(true);
        // The column is looked up by its Name, not its FieldName.
        TreeListColumn column = treeList.Columns.Where(c => c.Name == StringTable.bwk(-1962556607)).FirstOrDefault();
        treeList.RefreshCell(treeList.FocusedNode, column);
        RefreshParentNode(focusedNode);

    }

    private void RefreshColumnAndNode(TreeList treeList,TreeListNode parentNode , List<TreeListNode> selectedNodes)
    {
        TreeListColumn column = treeList.Columns.Where(c => c.Name == StringTable.bwk(-1962556607)).FirstOrDefault();
        treeList.RefreshCell(parentNode, column);
        foreach(var nd in selectedNodes)
        {
            treeList.RefreshCell(nd, column);
        }
        RefreshParentNode(parentNode);
    }


    /// <summary>
    /// Recomputes the symbol summary of the group row directly above sourceProduct from its
    /// non-group children. For children with X, X, Y and the placeholder, SymbolNames becomes X, Y,
    /// placeholder, and only X and Y go on to SetUpdate.
    /// </summary>
    private void UpdateParentSymbols(ProductNew sourceProduct, TreeList treeList)
    {
        var productsList = treeList.DataSource as BindingList<ProductNew>;

        if (productsList == null)
            return;

        // Only a parent marked IsCategory is updated; family rows qualify because BuildProductTree
        // marks them so.
        var currentProduct = productsList.FirstOrDefault(p => p.NodeId == sourceProduct.ParentNodeId && p.IsCategory);

        if (currentProduct == null)
            return;


        var childrenProducts = productsList.Where(p => p.ParentNodeId == currentProduct.NodeId && !p.IsCategory).ToList();

        if (childrenProducts.Count == 0)
            return;

        var currentSymbols = new List<FamilySymbolSelection>();
        var existingNames = new HashSet<string>();

        // HashSet.Add returns false on a repeated name, so the first child with each name supplies
        // that entry and list order is kept.
        foreach (var child in childrenProducts)
        {
            if (child.SelectedSymbol != null && existingNames.Add(child.SelectedSymbol.SymbolName))
            {
                currentSymbols.Add(child.SelectedSymbol);
            }
        }
        currentProduct.SymbolNames.Clear();
        foreach (var comboSymbol in currentSymbols)
        {
            currentProduct.SymbolNames.Add(comboSymbol);

        }

        // Keeps only names that IsValidAssemblySelection does not match, that is, real symbols.
        var SymbolNames = currentSymbols.Where((x) => !IsValidAssemblySelection(x.SymbolName)).ToList();

        SetUpdate(currentProduct, childrenProducts, SymbolNames);
        var changedProduct = treeList.FindNodeByID(currentProduct.NodeId);
        if (changedProduct != null)
        {
            treeList.RefreshNode(changedProduct);
            var column = treeList.Columns.FirstOrDefault(c => c.Name == StringTable.bwk(-1962556607));
            if (column != null)
            {
                treeList.RefreshCell(changedProduct, column);
            }
        }
    }
    /// <summary>
    /// Sets the group's SelectedSymbol: null when no child holds a real symbol, otherwise one of
    /// the children's real symbols.
    /// </summary>
    private void SetUpdate(ProductNew currentProduct, List<ProductNew> childrenProducts, List<FamilySymbolSelection> currentSymbols)
    {
        if (currentSymbols.Count == 0)
        {
            currentProduct.SelectedSymbol = null;
        }
        else
        {

            var existingNames = new Dictionary<string, FamilySymbolSelection>();
            foreach (var child in childrenProducts)
            {
                // For a repeated name, the later child's selection replaces the earlier one in the
                // dictionary.
                if (child.SelectedSymbol != null && !IsValidAssemblySelection(child.SelectedSymbol.SymbolName))
                    existingNames[child.SelectedSymbol.SymbolName]= child.SelectedSymbol  ;
            }

            if (existingNames.Count == 0)
            {
                currentProduct.SelectedSymbol = null;
            }
            else if (existingNames.Count == 1)
            {
                currentProduct.SelectedSymbol =existingNames.Values.First();
            }
            else
            {
                currentProduct.SelectedSymbol = existingNames.Values.First();    
            }
        }
    }
    /// <summary>
    /// Returns true for an empty name or any of the three special names; callers negate it to keep
    /// real symbols.
    /// </summary>
    private bool IsValidAssemblySelection(string furnitureColor)
    {
        return string.IsNullOrEmpty(furnitureColor) ||
               furnitureColor == StringTable.bwk(-1962556911) ||
               furnitureColor == StringTable.bwk(-1962556705) ||
               furnitureColor == StringTable.bwk(-1962556795);
    }
}
