/*
 * Backs a DevExpress ribbon form that lists products in a grid and a tree, lets the user check
 * rows and choose a family symbol for each one, and hands the checked products to
 * FamilyUpdateHelper when Revit raises its Idling event. Products come either from registry
 * credentials through ProductLoader, with a fallback to PIA items, or from ProductCatalog.
 * ResolveProductFilePath finds each product's file on disk or starts its download. Selection
 * changes flow through PostEditor or UpdateCurrentRow into the bound ProductNew objects, and
 * UpdateButtonStates then reads _items to enable or disable the Refresh and Replace buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using PelteDex.RenraBex;
using TelnoBex.Classes;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace PelteDex
{
    namespace ZalbeNo
    {
        public partial class ZalbeNo : DevExpress.XtraBars.Ribbon.RibbonForm
        {
            #region Properties
            /// <summary>
            /// Read-only view of CommandData2, which only SetCommandData assigns, so it returns
            /// whatever was last passed there.
            /// </summary>
            public ExternalCommandData CommandData
            {
                get
                {
                    return CommandData2;
                }
            }

            internal void SetCommandData(ExternalCommandData commandData)
            {
                CommandData2 = commandData;
            }
            #endregion

            /// <summary>
            /// Chooses a path source from the UseClassicApi setting: a file already listed by
            /// ProductCatalog, or a destination path under localFolder that is downloaded if
            /// absent; missingFiles is forwarded by ref to DownloadProductFiles.
            /// </summary>
            internal static string ResolveProductFilePath(Locker myLock, ProductNew product, string localFolder, ref List<string> missingFiles)
            {
                string result;

                // Any exception in either branch, for example from a null product.Files, makes the
                // method return an empty string instead of throwing.
                try {
                    // The local catalog branch runs only when the classic API setting is off.
                    bool useLocal = !AxisProductBrowser.Settings.UseClassicApi;

                    if(useLocal)
                    {
                        List<FileInfo> fileColl = ProductCatalog.GetProductFiles(product);
                        // A null list compares as false here, so a missing list gives a null result
                        // and a single file is returned as it is. Only with two or more files is the
                        // first name containing "Master" picked, and that can still be null.
                        bool fileColl_Has_More_Than_One_Result = fileColl?.Count > 1;
                        string recentFile = 
                            fileColl_Has_More_Than_One_Result ? 
                            fileColl.Where(x => x.Name.Contains("Master")).FirstOrDefault()?.FullName : 
                            fileColl?.FirstOrDefault()?.FullName;
                        result = recentFile;
                    }
                    else
                    {
                        string src;
                        src = string.Format("{0}{1}", OnlineConfig.Urls.File, product.Files.File);
                        src = src.Replace("?save=1", "?save=0");

                        // With localFolder "C:\Fam" and Filename "Pipe.rfa" the destination
                        // becomes "C:\Fam\Pipe.rfa".
                        var dest = Path.Combine(localFolder, product.Files.Filename);

                        // The destination is assigned before the existence check, so it is
                        // returned whether or not the download that follows puts a file there.
                        result = dest;
                        bool destFile_NotExists = !File.Exists(dest);
                        if(destFile_NotExists)
                        {
                            DownloadProductFiles(myLock, product, localFolder, ref missingFiles);
                        }
                    }
                }
                catch { result = string.Empty; }

                return result;
            }
            /// <summary>
            /// Loads _Products with a token and the ApiToken and ApiKey registry values. If the
            /// result has no ApiProduct entry, it adds PIA items fetched with Entity.
            /// </summary>
            private void LoadProductsFromRegistry(ref Dictionary<string, string> Entity)
            {
                object apiToken = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "ApiToken");
                object apiKey = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "ApiKey");
                // For this nested namespace and class the full name is "PelteDex.ZalbeNo.ZalbeNo";
                // the null-conditionals give null if no method or declaring type is available.
                string strAssemblyName = MethodBase.GetCurrentMethod()?.DeclaringType?.FullName;

                // OnlineConfig is passed by ref, so LoadProducts can replace the object whose
                // Urls.File ResolveProductFilePath later reads.
                _Products = ProductLoader.LoadProducts(TelnoBex.API.GetToken("MEP", "Revit", Properties.Settings.GetDefaultInstance().apiTokenURL), apiToken, apiKey, RedisCacheEnabled, ref OnlineConfig, strAssemblyName);
                // True for an empty list or for a list where no product has ApiProduct set; three
                // products all flagged false still trigger the PIA fallback.
                bool apiProducts_Not_Found = _Products.Count == 0 || _Products.Where(x => x.ApiProduct == true).FirstOrDefault() == null;
                if(apiProducts_Not_Found)
                {

                    List<TelnoBex.PIAAPI.Classes.DataSource.ItemCompact> coll3 = TelnoBex.PIAAPI.PIAAPI.GetItems(ref Entity);
                    TelnoBex.PIAAPI.API.HelperFunctions.AddPIADataToProductsList(coll3, ref _Products);
                }
            }
            /// <summary>
            /// Replaces _Products with the catalog result; authorization goes by ref so the catalog
            /// call can update it.
            /// </summary>
            private void LoadProductsFromConfig(ref Dictionary<string, string> authorization)
            {
                _Products = ProductCatalog.LoadProducts(RedisCacheEnabled, ref authorization);
            }

            /// <summary>
            /// PostEditor runs first so a checkbox still being edited is written to its ProductNew
            /// before Selected is read. The grid DataSource must be a
            /// BindingList&lt;ProductNew&gt;, or the null cast makes ToList throw. The returned
            /// list is a new BindingList holding the same product objects.
            /// </summary>
            internal static BindingList<ProductNew> GetCheckedProducts(ZalbeNo form)
            {
                form.ProductGridView.PostEditor();

                BindingList<ProductNew> bindingSource = form.ProductGrid.DataSource as BindingList<ProductNew>;
                var gridSource = bindingSource.ToList();
                return (new BindingList<ProductNew>(gridSource.Where(x => x.Selected == true)?.ToList()));
            }

            /// <summary>
            /// Sets Selected only on products whose SelectedSymbol has a non-null ProductNew, so
            /// rows without a resolved symbol keep their previous state; the tree is then checked
            /// completely.
            /// </summary>
            private void SelectAllProducts()
            {
                ProductGridView.PostEditor();
                BindingList<ProductNew> bindingSource = this.ProductGrid.DataSource as BindingList<ProductNew>;
                ProductGridView.SelectAll();
                foreach(var prod in bindingSource)
                {

                    var gridSource = prod.SelectedSymbol?.ProductNew != null;
                    if(gridSource == true)
                    {
                        prod.Selected = true;
                    }
                }
                treeList.PostEditor();
                treeList.CheckAll();
            }
            /// <summary>
            /// Unlike SelectAllProducts, clears Selected on every bound product without a condition
            /// before unchecking the whole tree.
            /// </summary>
            private void ClearProductSelection()
            {
                ProductGridView.PostEditor();
                BindingList<ProductNew> bindingSource = this.ProductGrid.DataSource as BindingList<ProductNew>;
                ProductGridView.SelectAll();
                foreach(var prod in bindingSource)
                {
                    prod.Selected = false;
                }
                treeList.PostEditor();
                treeList.UncheckAll();
            }

            /// <summary>
            /// Negative row handles are skipped. Every data row's SelectedSymbol cell gets a
            /// freshly built lookup editor bound to that row's own SymbolNames, so each product
            /// offers only its own symbols.
            /// </summary>
            private void GridCustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
            {
                if(e.RowHandle >= 0)
                {

                    if(e.Column.FieldName == "SelectedSymbol")
                    {
                        GridView view = sender as GridView;
                        ProductNew product = view.GetRow(e.RowHandle) as ProductNew;
                        RepositoryItemLookUpEdit repositoryItemLookUpEdit = new RepositoryItemLookUpEdit();
                        repositoryItemLookUpEdit.Buttons.Add(new EditorButton(ButtonPredefines.Combo));
                        treeList.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
                        repositoryItemLookUpEdit.DataSource = product.SymbolNames;
                        repositoryItemLookUpEdit.AsComboBox("SymbolName", "SymbolName");
                        repositoryItemLookUpEdit.DisplayMember = "SymbolName";


                        e.RepositoryItem = repositoryItemLookUpEdit;
                        // The handler is attached to each newly created editor, so picking a value
                        // commits it and refits the columns straight away.
                        repositoryItemLookUpEdit.EditValueChanged += LookupEditValueChanged;
                    }
                }
            }

            private void GridFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
            {
            }

            /// <summary>
            /// A new row defaults its SelectedSymbol cell to the first entry of SymbolNames; an
            /// empty list leaves the cell unchanged.
            /// </summary>
            private void GridInitNewRow(object sender, InitNewRowEventArgs e)
            {
                GridView view = sender as GridView;
                ProductNew product = view.GetRow(e.RowHandle) as ProductNew;
                var s = product.SymbolNames.FirstOrDefault();
                if(s != null)
                {

                    view.SetRowCellValue(e.RowHandle, view.Columns["SelectedSymbol"], s);
                }
            }

            /// <summary>
            /// Posting the editor pushes the chosen symbol into the row object before
            /// BestFitColumns resizes the columns to the new text.
            /// </summary>
            private void LookupEditValueChanged(object sender, EventArgs e)
            {
                ProductGridView.PostEditor();
                this.ProductGridView.BestFitColumns(true);
            }

            private void CommitGridEdits(object sender, EventArgs e)
            {
                ProductGridView.PostEditor();
            }

            private void OnGridLayoutChanged(object sender, EventArgs e)
            {
            }

            /// <summary>
            /// Application_Idling and UpdateButtonStates read BoundProducts through this getter,
            /// and SetSelectedProductList replaces it.
            /// </summary>
            private BindingList<ProductNew> GetSelectedProductList()
            {
                return BoundProducts;
            }

            private void SetSelectedProductList(BindingList<ProductNew> Collection)
            {
                BoundProducts = Collection;
            }

            #region Source
            /// <summary>
            /// Probes for a lock by opening the file for read with FileShare.None. A missing file
            /// counts as unlocked, an IOException counts as locked, and other exceptions propagate.
            /// The finally block closes any stream that did open.
            /// </summary>
            protected static bool IsFileLocked(FileInfo file)
            {
                if(!file.Exists)
                {
                    return false;
                }

                FileStream stream = null;
                try
                {
                    stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
                }
                catch(IOException)
                {
                    //the file is unavailable because it is:
                    //still being written to
                    //or being processed by another thread
                    //or does not exist (has already been processed)
                    return true;
                } finally
                {
                    if(stream != null)
                        stream.Close();
                }
                //file is not locked
                return false;
            }

            /// <summary>
            /// IdleEventRunning prevents a second pass from starting while one is in progress. The
            /// finally block clears it even if UpdateFamilies throws, but an exception then skips
            /// UpdateButtonStates. On the normal path the flag is already false when
            /// UpdateButtonStates runs.
            /// </summary>
            public void Application_Idling(object sender, IdlingEventArgs e)
            {
                if(IdleEventRunning) { return; } // Already Checking

                IdleEventRunning = true;

                try
                {
                    if(GetSelectedProductList().Count > 0)
                    {
                        FamilyUpdateHelper.UpdateFamilies(this, RevitDocument, ActiveUiDocument, GetSelectedProductList(), _Products, Log, SplashManager, ProgressLocker, CommandData, method);
                    }
                }
                finally
                {
                    IdleEventRunning = false;
                }
                UpdateButtonStates();
            }

            /// <summary>
            /// updateEnable drives RefreshButton and selectAllEnable drives ReplaceButton. During
            /// an idle pass with a non-empty list both are off. An empty _items disables both, and
            /// no selected item disables only Refresh. For example, four items with none selected
            /// leave Replace enabled and Refresh disabled.
            /// </summary>
            internal void UpdateButtonStates()
            {

                bool updateEnable = true;
                bool selectAllEnable = true;
                bool idleCheckRunning = GetSelectedProductList().Count > 0 && IdleEventRunning;
                if(idleCheckRunning)
                {

                    updateEnable = false;
                    selectAllEnable = false;
                } else
                {
                    if(_items.Count == 0)
                    {
                        updateEnable = false;
                        selectAllEnable = false;
                    }
                    var selectedItem = _items.Where(x => x.Selected == true).FirstOrDefault();
                    if(selectedItem == null)
                    {
                        updateEnable = false;
                    }
                    var selectedCount = _items.Where(x => x.Selected == true).Count();
                    if(selectedCount == 0)
                    {
                        updateEnable = false;
                    }
                }

                // BeginUpdate and EndUpdate bracket both Enabled changes and are closed in reverse
                // order.
                ReplaceButton.BeginUpdate();
                RefreshButton.BeginUpdate();
                RefreshButton.Enabled = updateEnable;
                ReplaceButton.Enabled = selectAllEnable;
                RefreshButton.EndUpdate();
                ReplaceButton.EndUpdate();
            }
            #endregion
            /// <summary>
            /// Groups _items by FamilyName and keeps the first item of each group for the dialog.
            /// If it returns OK, the chosen symbol is assigned to every item of the chosen family.
            /// With three "Valve" rows and two "Pipe" rows the dialog lists two entries, and
            /// picking Valve updates all three Valve rows.
            /// </summary>
            private void OnModifyMultipleClick(object sender, ItemClickEventArgs e)
            {
                BindingList<ProductNew> bindingList = this._items;

                // Get Uniqe Families
                var onlyFam = bindingList.GroupBy(x => { ProductNew i = x; return i.FamilyName; }).Select(x => x.First());
                ModifyMultiple modifirer = new ModifyMultiple(new BindingList<ProductNew>(onlyFam.ToList()));
                DialogResult dialogResult = modifirer.ShowDialog(this);
                // The variable named cancelled is true when the dialog returns OK.
                var cancelled = dialogResult == DialogResult.OK;
                if(cancelled == true)
                {


                    var product = modifirer.FamilyName.EditValue as ProductNew;
                    var symbol = modifirer.SelectedSymbol.EditValue as FamilySymbolSelection;
                    if(product != null && symbol != null)
                    {

                        var items_to_modify = _items.Where(x => x.FamilyName == product.FamilyName)?.ToList();
                        // Grid painting is suspended while symbols are assigned in bulk; button
                        // states are recomputed before EndUpdate repaints.
                        ProductGridView.BeginUpdate();
                        foreach(var selProd in items_to_modify)
                        {
                            selProd.SelectedSymbol = symbol;
                        }
                        ProductGridView.BestFitColumns(true);
                        UpdateButtonStates();
                        ProductGridView.EndUpdate();
                    }
                }
            }

            /// <summary>
            /// UpdateCurrentRow commits the edited row so UpdateButtonStates sees the new Selected
            /// value.
            /// </summary>
            private void OnCellValueChanged2(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
            {
                ProductGridView.UpdateCurrentRow();
                UpdateButtonStates();

            }

            private void OnShowReportClick(object sender, ItemClickEventArgs e)
            {
                RefreshProductList(false);
            }

            private void OnLoadCompleted(object sender, EventArgs e)
            {
            }

            /// <summary>
            /// Builds a flat parent-child list whose NodeId always equals its index, because each
            /// id is taken from Count just before the Add. Node 0 is "All" with ParentNodeId -1.
            /// Each family gets a category node under 0 and a cloned category node of its first
            /// product, with the real products as leaves beneath the clone. Products A1 and A2 of
            /// family A plus B1 of family B give: 0 All, 1 A, 2 clone A1, 3 A1, 4 A2, 5 B, 6 clone
            /// B1, 7 B1. An empty input returns only "All".
            /// </summary>
            private BindingList<ProductNew> BuildProductTree(BindingList<ProductNew> _productsList)
            {

                var newProductList = new BindingList<ProductNew>();
                newProductList.Add(new ProductNew { NodeId = 0, ParentNodeId = -1, FamilyName = "All", IsCategory = true });
                var list1 = _productsList.GroupBy(x => x.FamilyName).ToList();
                foreach(var product in list1)
                {
                    // Captured before the Add, so it equals the new family node's NodeId.
                    var parentId1 = newProductList.Count;
                    newProductList.Add(new ProductNew { NodeId = newProductList.Count, ParentNodeId = 0, FamilyName = product.Key, IsCategory = true });


                    // Grouping a single family group again by FamilyName yields exactly one group,
                    // holding the whole family.
                    var list2 = product.GroupBy(x => x.FamilyName).ToList();
                    foreach(var product2 in list2)
                    {
                        var parentId2 = newProductList.Count;

                        var firstItem = product2.FirstOrDefault();
                        if(firstItem != null)
                        {
                            var newparentNode = firstItem.Clone();
                            newparentNode.NodeId = parentId2;
                            newparentNode.ParentNodeId = parentId1;
                            newparentNode.IsCategory = true;
                            newProductList.Add(newparentNode);

                            foreach(var productF in product2)
                            {
                                // The original product objects are changed in place, so their
                                // NodeId and ParentNodeId stay set after the call.
                                productF.NodeId = newProductList.Count;
                                productF.ParentNodeId = parentId2;

                                newProductList.Add(productF);
                            }
                        }
                    }
                }
                return newProductList;
            }
        }
    }
}
