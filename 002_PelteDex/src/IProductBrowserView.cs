/*
 * Declares the view side of a product browser built on DevExpress controls: loading products
 * through a ZalbeNo instance, binding them to a grid, setting up repository editors and a
 * TreeList, and handling form shown, custom cell edit and new row events.
 */
using System;
using System.ComponentModel;
using TelnoBex.Classes;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;

internal interface IProductBrowserView
{
    BindingList<ProductNew> LoadProducts(PelteDex.ZalbeNo.ZalbeNo updateTool);

    void ConfigureRepositoryItems(RepositoryItemCheckEdit checkEdit, RepositoryItemTextEdit textEdit,
        RepositoryItemLookUpEdit lookUpEdit, RepositoryItemCheckEdit secondCheckEdit);

    void BindProductGrid(BindingList<ProductNew> products);

    void InitializeView();

    void OnFormShown(object sender, EventArgs e);

    void OnCustomRowCellEdit(GridView view, CustomRowCellEditEventArgs e);

    void OnInitNewRow(GridView view, InitNewRowEventArgs e);

    void BindCheckEditAction(RepositoryItemCheckEdit checkEdit, Action action);

    void ConfigureTreeList(TreeList treeList);

    void RefreshTreeList(TreeList treeList);
}
