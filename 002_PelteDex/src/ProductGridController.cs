/*
 * Binds a BindingList of ProductNew rows to a DevExpress GridView and shapes it: the columns are
 * generated from the bound data, given editors and an order, and coloured from each row's
 * installed flag and chosen symbol. The symbol cell gets a per-row lookup editor. BindProductGrid
 * must run before ConfigureRepositoryItems, because PopulateColumns builds the columns from the
 * current data source. InitializeView hooks the grid's editor and cell-style events. The check and
 * uncheck paths write the Selected flag straight onto the bound products, then check or uncheck
 * every node of a separate tree list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PelteDex.ZalbeNo;
using TelnoBex.Classes;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;

/// <summary>
/// Wraps one GridView for its whole life; every member works on _grid or on the BindingList set as
/// its data source.
/// </summary>
internal sealed class ProductGridController : IProductBrowserView {
    
    private readonly GridView _grid;
    
    internal ProductGridController(GridView grid) {
        _grid = grid;
    }
    
    /// <summary>
    /// Adds no logic of its own; it passes the tool to ZalbeNo.SelectedItems and returns that list
    /// unchanged.
    /// </summary>
    public System.ComponentModel.BindingList<TelnoBex.Classes.ProductNew> LoadProducts(PelteDex.ZalbeNo.ZalbeNo updateTool) {
        return PelteDex.ZalbeNo.ZalbeNo.SelectedItems(updateTool);
    }
    
    public void ConfigureRepositoryItems(RepositoryItemCheckEdit checkEditSelected, RepositoryItemTextEdit repositoryItemTextEdit, RepositoryItemLookUpEdit repositoryItemLookup, RepositoryItemCheckEdit repositoryItemProductInstalled) {
        bool isInstalledColumn;
        // BeginUpdate and EndUpdate bracket the whole pass, so the grid redraws once and not after
        // each column change.
        _grid.BeginUpdate();
        // This rebuilds the column set from the bound fields, which discards any earlier editor or
        // caption settings before the loop applies them again.
        _grid.PopulateColumns();
        string fieldName;
        GridColumn colSelected = null;
        GridColumn colName = null;
        GridColumn colSymbolName = null;
        GridColumn colInstalled = null;
        GridColumn colCategory = null;
        // The branches run in order, so any other field starting with "Select" takes the first
        // branch, stays visible and gets the text editor.
        foreach (GridColumn column in this._grid.Columns) {
            // The caption is set here and separately from the chain below, because the
            // Product.Installed column still reaches its own branch later to get its editor.
            isInstalledColumn = (column.FieldName == "Product.Installed");
            if (isInstalledColumn) {
                column.Caption = "Is Installed";
                column.CustomizationCaption = "Is Installed";
            }
            if ((column.FieldName.StartsWith("Select") && column.FieldName != "Selected" && column.FieldName != "SelectedSymbol.Name")) {
                column.Visible = true;
                column.ColumnEdit = repositoryItemTextEdit;
            }
            else {
                fieldName = column.FieldName;
                if ((fieldName == "Selected")) {
                    colSelected = column;
                    column.Fixed = FixedStyle.Left;
                    column.VisibleIndex = 1;
                    column.ColumnEdit = checkEditSelected;
                }
                else {
                    if ((fieldName == "Name")) {
                        colName = column;
                        column.VisibleIndex = 2;
                        column.Fixed = FixedStyle.Left;
                        column.ColumnEdit = repositoryItemTextEdit;
                    }
                    else {
                        if ((fieldName == "SelectedSymbol.Name")) {
                            column.ColumnEdit = repositoryItemLookup;
                            column.VisibleIndex = 3;
                            column.Fixed = FixedStyle.Left;
                            column.Caption = "Category";
                            column.OptionsFilter.AllowAutoFilter = false;
                            colSymbolName = column;
                        }
                        else {
                            if ((fieldName == "Product.Installed")) {
                                colInstalled = column;
                                column.ColumnEdit = repositoryItemProductInstalled;
                            }
                            else {
                                if ((fieldName == "Product.AutodeskCategory")) {
                                    colCategory = column;
                                    column.ColumnEdit = repositoryItemTextEdit;
                                }
                                else {
                                    if ((fieldName == "Product.RevitCategoryName")) {
                                        column.ColumnEdit = repositoryItemTextEdit;
                                    }
                                    else {
                                        if ((fieldName == "Product.ProductId")) {
                                            column.ColumnEdit = repositoryItemTextEdit;
                                        }
                                        else {
                                            // Any field not matched above is hidden but still gets
                                            // the text editor, so a column the user makes visible
                                            // again stays editable as text.
                                            column.Visible = false;
                                            column.ColumnEdit = repositoryItemTextEdit;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // These assignments override the indexes set inside the loop. For example, Selected gets 1
        // in the loop and ends at 3, giving Installed, category, Selected, Name, symbol as
        // positions 1 to 5. A null check skips a field the data source lacks.
        if (colInstalled != null) {
            colInstalled.VisibleIndex = 1;
        }
        if (colCategory != null) {
            colCategory.VisibleIndex = 2;
        }
        if (colSelected != null) {
            colSelected.VisibleIndex = 3;
        }
        if (colName != null) {
            colName.VisibleIndex = 4;
        }
        if (colSymbolName != null) {
            colSymbolName.VisibleIndex = 5;
        }
        this._grid.EndUpdate();
    }
    
    /// <summary>
    /// Paints whichever editor just opened in a fixed highlight colour; it assumes ActiveEditor is
    /// a Control.
    /// </summary>
    private void _grid_ShownEditor(object sender, EventArgs e) {
        ((System.Windows.Forms.Control)(this._grid.ActiveEditor)).BackColor = Color.FromArgb(255, 204, 51);
    }
    
    public void InitializeView() {
        // The installed flag is used as the preview field, and the detail tabs are hidden.
        _grid.PreviewFieldName = ("Product.Installed");
        _grid.OptionsDetail.ShowDetailTabs = false;
        _grid.ShownEditor += new System.EventHandler(_grid_ShownEditor);
        // Despite its name, OnFormShown is the cell-style handler and runs for every cell drawn.
        _grid.RowCellStyle += OnFormShown;
    }
    
    /// <summary>
    /// Colours only two columns: the installed column and the symbol column. Any other column keeps
    /// its default appearance.
    /// </summary>
    public void OnFormShown(object sender, EventArgs eventArgs) {
        RowCellStyleEventArgs e = (eventArgs as RowCellStyleEventArgs);
        // A negative handle is not a data row, so it has no product values to read.
        if (((e == null) 
                    || (e.RowHandle < 0))) {
            return;
        }
        GridView view = (sender as GridView);
        bool foundSymbol = true;
        if ((view.GetRowCellValue(e.RowHandle, "SelectedSymbol.Name") == null)) {
            foundSymbol = false;
        }
        bool isInstalled = false;
        // A null installed value stays false rather than failing in Convert.ToBoolean.
        if ((view.GetRowCellValue(e.RowHandle, "Product.Installed") != null)) {
            isInstalled = Convert.ToBoolean(view.GetRowCellValue(e.RowHandle, "Product.Installed"));
        }
        // A row with a symbol is always green here. Without a symbol it is red if installed, or
        // light salmon if not installed.
        if ((e.Column.FieldName == "Product.Installed")) {
            if (isInstalled) {
                e.Appearance.BackColor = foundSymbol ? Color.FromArgb(136, 209, 136) : Color.Red;
            }
            else {
                e.Appearance.BackColor = foundSymbol ? Color.FromArgb(136, 209, 136) : Color.LightSalmon;
            }
        }
        if ((e.Column.FieldName == "SelectedSymbol.Name")) {
            e.Appearance.BackColor = foundSymbol ? Color.FromArgb(136, 209, 136) : Color.White;
        }
    }
    
    /// <summary>
    /// Builds a new lookup editor each time a symbol cell is edited, so each row lists only its own
    /// SymbolNames.
    /// </summary>
    public void OnCustomRowCellEdit(GridView gridView1, CustomRowCellEditEventArgs customRowCellEditEventArgs) {
        if ((customRowCellEditEventArgs.RowHandle < 0)) {
            return;
        }
        if ((customRowCellEditEventArgs.Column.FieldName == "SelectedSymbol.Name")) {
            ProductNew product = (gridView1.GetRow(customRowCellEditEventArgs.RowHandle) as ProductNew);
            RepositoryItemLookUpEdit lookUpEdit = new RepositoryItemLookUpEdit();
            lookUpEdit.Buttons.Add(new EditorButton(ButtonPredefines.Plus));
            lookUpEdit.DataSource = product.SymbolNames;
            lookUpEdit.AsComboBox("Name", "Name", false, false);
            // Both the displayed text and the value come from each entry's Name.
            lookUpEdit.DisplayMember = "Name";
            customRowCellEditEventArgs.RepositoryItem = lookUpEdit;
        }
    }
    
    /// <summary>
    /// Defaults a new row's symbol cell to the first entry of its SymbolNames. If the row or its
    /// list is null or empty, the cell is left untouched.
    /// </summary>
    public void OnInitNewRow(GridView gridView1, InitNewRowEventArgs initNewRowEventArgs) {
        ProductNew row = (gridView1.GetRow(initNewRowEventArgs.RowHandle) as ProductNew);
        FamilySymbolSelection familySymbolSelection = row?.SymbolNames?.FirstOrDefault();
        if ((familySymbolSelection != null)) {
            // The whole FamilySymbolSelection object is written to the cell, not its Name string.
            gridView1.SetRowCellValue(initNewRowEventArgs.RowHandle, gridView1.Columns["SelectedSymbol.Name"], familySymbolSelection);
        }
    }
    
    public void BindProductGrid(BindingList<ProductNew> products) {
        this._grid.GridControl.DataSource = products;
    }
    
    /// <summary>
    /// Each call adds another handler, so binding the same item twice runs selectAll twice per
    /// change.
    /// </summary>
    public void BindCheckEditAction(RepositoryItemCheckEdit repositoryCheckEdit, System.Action selectAll) {
        repositoryCheckEdit.CheckedChanged += (object sender, EventArgs e) => {
            selectAll();
        };
    }
    
    internal void CheckSelectedProducts(TreeList excludeTreeList) {
        // PostEditor commits any open cell edit first, so the loop reads current values.
        this._grid.PostEditor();
        BindingList<ProductNew> products = this._grid.GridControl.DataSource as BindingList<ProductNew>;
        this._grid.SelectAll();
        // Only products whose SelectedSymbol links back to a ProductNew are marked; the others
        // keep their current Selected value.
        foreach (ProductNew product in products) {
            ProductNew selectedProduct = product?.SelectedSymbol?.ProductNew;
            if (selectedProduct != null) {
                product.Selected = true;
            }
        }
        excludeTreeList.PostEditor();
        // Every tree node is checked, whatever was marked in the grid.
        excludeTreeList.CheckAll();
    }
    
    internal void UncheckAllProducts(TreeList excludeTreeList) {
        this._grid.PostEditor();
        BindingList<ProductNew> products = this._grid.GridControl.DataSource as BindingList<ProductNew>;
        this._grid.SelectAll();
        // Clears Selected on every bound product, then unchecks all tree nodes.
        foreach (ProductNew product in products) {
            product.Selected = false;
        }
        excludeTreeList.PostEditor();
        excludeTreeList.UncheckAll();
    }
    
    /// <summary>
    /// Forwards to CheckSelectedProducts; RefreshTreeList likewise forwards to UncheckAllProducts.
    /// </summary>
    public void ConfigureTreeList(TreeList excludeTreeList) {
        this.CheckSelectedProducts(excludeTreeList);
    }
    
    public void RefreshTreeList(TreeList excludeTreeList) {
        this.UncheckAllProducts(excludeTreeList);
    }
}
