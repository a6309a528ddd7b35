/*
 * Sets up and drives a DevExpress grid of ProductNew rows. ConfigureColumns builds and orders the
 * columns, InitializeView hooks the editor colour and cell-style handlers, and the remaining
 * handlers supply per-row symbol editors and default symbols. BindData sets the grid's data source
 * to a BindingList, which CheckAllProducts and UncheckAllProducts later read back to change each
 * product's Selected flag before checking or unchecking the tree list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using PelteDex.ZalbeNo;
using TelnoBex.Classes;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;

internal sealed class ProductGridBinder : BinderBase {
    /// <summary>
    /// Field names whose FNV-1a hash equals either constant fall into the default case but stay
    /// visible instead of being hidden.
    /// </summary>
    private const uint FirstPlainColumnHash = 3360523181u;
    private const uint SecondPlainColumnHash = 315202395u;

    private readonly GridView grdView;

    internal ProductGridBinder(GridView view) {
        grdView = view;
    }

    public BindingList<ProductNew> GetProducts(PelteDex.ZalbeNo.ZalbeNo tool) {
        return PelteDex.ZalbeNo.ZalbeNo.GetProductList(tool);
    }

    public void ConfigureColumns(RepositoryItemCheckEdit checkEdit,
                                 RepositoryItemTextEdit textBox, RepositoryItemLookUpEdit dropDown,
                                 RepositoryItemCheckEdit archCheckEdit) {
        // PopulateColumns rebuilds the columns from the bound data, and BeginUpdate/EndUpdate
        // batch the changes into one redraw.
        grdView.BeginUpdate();
        grdView.PopulateColumns();

        GridColumn gcProduct = null, gcAddedFamily = null, gcSymbols = null, gcReplaced = null, gcAddedType = null;
        foreach (GridColumn f in grdView.Columns) {
            if (f.FieldName == "Replaced") {
                f.Caption = " ";
                f.CustomizationCaption = " ";
            }

            // Columns whose name starts with "Arch" are forced visible and skip the switch, so
            // they are never hidden by the default case.
            if(f.FieldName.StartsWith("Arch")) {
                f.Visible = true;
                f.ColumnEdit = textBox;
                continue;
            }

            switch (f.FieldName) {
                case "Product_Type":
                    gcProduct = f;
                    f.Fixed = FixedStyle.Left;
                    f.VisibleIndex = 1;
                    f.ColumnEdit = checkEdit;
                    break;
                case "Added_Family":
                    gcAddedFamily = f;
                    f.VisibleIndex = 2;
                    f.Fixed = FixedStyle.Left;
                    f.ColumnEdit = textBox;
                    break;
                case "Symbol":
                    f.ColumnEdit = dropDown;
                    f.VisibleIndex = 3;
                    f.Fixed = FixedStyle.Left;
                    f.Caption = "Symbol Name";
                    f.OptionsFilter.AllowAutoFilter = false;
                    gcSymbols = f;
                    break;
                case "Replaced":
                    gcReplaced = f;
                    f.ColumnEdit = archCheckEdit;
                    break;
                case "Added_Symbol":
                    gcAddedType = f;
                    f.ColumnEdit = textBox;
                    break;
                // Any other column gets the text editor and is hidden, unless its name hashes to
                // one of the two constants.
                default:
                    uint hash = StringHasher.ComputeFnv1aHash(f.FieldName);
                    if (hash == FirstPlainColumnHash || hash == SecondPlainColumnHash) {
                        f.ColumnEdit = textBox;
                        break;
                    }
                    f.Visible = false;
                    f.ColumnEdit = textBox;
                    break;
            }
        }
        // The VisibleIndex values set inside the loop depend on enumeration order; these
        // assignments run in a fixed sequence so the final order is Replaced, Added_Symbol,
        // Product_Type, Added_Family, Symbol. A column missing from the data is skipped.
        if (gcReplaced != null)
            gcReplaced.VisibleIndex = 1;
        if (gcAddedType != null)
            gcAddedType.VisibleIndex = 2;
        if (gcProduct != null)
            gcProduct.VisibleIndex = 3;
        if (gcAddedFamily != null)
            gcAddedFamily.VisibleIndex = 4;
        if (gcSymbols != null)
            gcSymbols.VisibleIndex = 5;
        grdView.EndUpdate();
    }

    public void InitializeView() {
        grdView.PreviewFieldName = "PopulationComparison";
        grdView.OptionsDetail.ShowDetailTabs = false;

        // Each time a cell editor opens, its background is painted amber (255, 204, 51).
        grdView.ShownEditor += (x, y) => grdView.ActiveEditor.BackColor = Color.FromArgb(255, 204, 51);
        grdView.RowCellStyle += ApplyRowCellStyle;
    }

    public void ApplyRowCellStyle(object sender, EventArgs args) {
        var e = args as RowCellStyleEventArgs;
        // Negative row handles are skipped, so only data rows are styled.
        if (e != null && e.RowHandle >= 0) {
            GridView gr = sender as GridView;
            bool available = true;
            if (gr.GetRowCellValue(e.RowHandle, "Symbol") == null) {
                available = false;
            }
            bool replaced = false;
            if (gr.GetRowCellValue(e.RowHandle, "Replaced") != null) {
                replaced = Convert.ToBoolean(gr.GetRowCellValue(e.RowHandle, "Replaced"));
            }

            // The Replaced cell is green whenever a Symbol is set. Without a Symbol it is red if
            // Replaced is true and light salmon otherwise, so a row with a null Symbol and
            // Replaced = true shows red.
            if (e.Column.FieldName == "Replaced") {
                if (replaced) {
                    e.Appearance.BackColor = available ? Color.FromArgb(136, 209, 136) : Color.Red;
                } else {
                    e.Appearance.BackColor = available ? Color.FromArgb(136, 209, 136) : Color.LightSalmon;
                }
            }
            if (e.Column.FieldName == "Symbol") {
                e.Appearance.BackColor = available ? Color.FromArgb(136, 209, 136) : Color.White;
            }
        }
    }

    /// <summary>
    /// Builds a new lookup editor for each Symbol cell, listing only that row's own SymbolNames and
    /// showing them by their Name member.
    /// </summary>
    public void CreateSymbolEditor(GridView view, CustomRowCellEditEventArgs y) {
        if (y.RowHandle < 0)
            return;
        if (y.Column.FieldName == "Symbol") {
            ProductNew product = view.GetRow(y.RowHandle) as ProductNew;
            RepositoryItemLookUpEdit editor = new RepositoryItemLookUpEdit();
            editor.Buttons.Add(new EditorButton(ButtonPredefines.Combo));
            editor.DataSource = product.SymbolNames;
            editor.AsComboBox("Name", "Name", false, false);
            editor.DisplayMember = "Name";
            y.RepositoryItem = editor;
        }
    }

    /// <summary>
    /// Puts the product's first symbol name into the Symbol cell. If the row is not a ProductNew or
    /// its list is null or empty, the cell is left unchanged.
    /// </summary>
    public void SetDefaultSymbol(GridView gr, InitNewRowEventArgs y) {
        var product = gr.GetRow(y.RowHandle) as ProductNew;
        var symbolN = product?.SymbolNames?.FirstOrDefault();
        if (symbolN != null) {
            gr.SetRowCellValue(y.RowHandle, gr.Columns["Symbol"], symbolN);
        }
    }

    public void BindData(BindingList<ProductNew> products) {
        // CheckAllProducts and UncheckAllProducts cast this source back to
        // BindingList<ProductNew>.
        grdView.GridControl.DataSource = products;
    }

    public void BindCheckChanged(RepositoryItemCheckEdit checkEdit,
                                 Action action) {
        // The action runs on every CheckedChanged event raised by this editor.
        checkEdit.CheckedChanged += (x, y) => { action(); };
    }

    internal void CheckAllProducts(TreeList trlProducts) {
        // PostEditor commits any pending cell edit before Selected flags are changed in bulk.
        grdView.PostEditor();
        var products = grdView.GridControl.DataSource as BindingList<ProductNew>;
        grdView.SelectAll();
        // Only products whose SelectedSymbol has a non-null ProductNew are marked Selected. Others
        // keep their current flag.
        foreach(var product in products) {
            if(product?.SelectedSymbol?.ProductNew != null) {
                product.Selected = true;
            }
        }
        // The tree list's pending edit is committed first, then all of its nodes are checked.
        trlProducts.PostEditor();
        trlProducts.CheckAll();
    }

    internal void UncheckAllProducts(TreeList trlProducts) {
        grdView.PostEditor();
        var products = grdView.GridControl.DataSource as BindingList<ProductNew>;
        grdView.SelectAll();
        // Unlike checking, every product is cleared without any condition.
        foreach(var product in products) {
            product.Selected = false;
        }
        trlProducts.PostEditor();
        trlProducts.UncheckAll();
    }

    public void OnCheckAllClicked(TreeList trlProducts) {
        CheckAllProducts(trlProducts);
    }

    public void OnUncheckAllClicked(TreeList trlProducts) {
        UncheckAllProducts(trlProducts);
    }
}
