/*
 * Partial code for a Revit ribbon form that loads products, lets the user pick a symbol for each
 * product in a grid and tree, and queues the chosen products for processing. Products reach
 * _Products either online, with a fallback to PIAAPI data, or from a cached load. The user marks
 * rows and picks symbols, and FilterResults returns the marked rows that have a symbol. The
 * pending list is then worked off in Revit's Idling event, which is guarded by IdleEventRunning.
 * UpdateButtons turns the modify and update buttons on or off from that shared state. BuildTree
 * turns a flat product list into parent and child rows for the tree list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using PelteDex.RenraBex;
using TelnoBex;
using TelnoBex.Classes;
using DialogResult = System.Windows.Forms.DialogResult;

namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Gives one of three results: null when the classic API returns one or no paths, or no
        /// .txt among several; a local cache path otherwise; and an empty string if anything
        /// throws.
        /// </summary>
        internal static string GetPathFromProduct(Locker lockobject, ProductNew product, string path, ref List<string> log)
        {
            string returnPath;
            try
            {
                if (Settings.UseClassicApi == true)
                {
                    var txts = ProductService.GetPaths(product);
                    var familiesCount = 0;
                    if (txts != null) familiesCount = txts.Count;
                    if (familiesCount > 1)
                    {
                        // The extension is lowercased before matching, so ".TXT" matches too.
                        var fi = txts.Where(id => id.Extension.ToLower().Contains(@".txt")).FirstOrDefault();
                        returnPath = fi?.FullName;
                    }
                    else
                        returnPath = null;
                }
                    
                else
                {
                    // Without the trailing backslash, "C:\cache" and "Door" would join as
                    // "C:\cacheDoor".
                    if (!path.EndsWith(@"\"))
                        path = path + @"\";

                    // For example, path "C:\cache\", Filename "Door" and ProductSystem "rfa" give
                    // "C:\cache\Door.rfa".
                    var localcache = $@"{path}{product.Files.Filename}.{product.ProductSystem}";
                    // An existing cached file is reused as it is. The path is returned even if the
                    // download wrote nothing.
                    if (!File.Exists(localcache)) DownloadBlob(lockobject, product, path, ref log);
                    returnPath = localcache;
                }
                return returnPath;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads SKU and Version from the registry and passes them with an API token to
        /// ProductLoader, which also updates OnlineConfig by ref.
        /// </summary>
        private void LoadOnlineProducts(ref Dictionary<string, string> config)
        {
            var list = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "SKU");
            var version = RegisterBase.ReadFromLocalMachineRegistry(Global.registryPath, "Version");

            // Despite the name, this holds the declaring type's full name, not a trace.
            var stackTrace = MethodBase.GetCurrentMethod()?.DeclaringType?.FullName;
            this._Products =
                ProductLoader.GetProducts(TelnoBex.API.GetToken("YOUR_CLIENT_ID", "YOUR_CLIENT_SECRET", PelteDex.Properties.Settings.Default.apiTokenURL), list, version, preferOnline, ref OnlineConfig, stackTrace);

            // Falls back to PIAAPI items when no products came back, or when every product has
            // ProductSystem "Error".
            if (this._Products.Count == 0 || this._Products.Where(b => b.ProductSystem != "Error").FirstOrDefault() == null)
            {
                var productsCompact = PIAAPI.PIAAPI.GetItems(ref config);

                TelnoBex.PIAAPI.API.HelperFunctions.AddPIADataToProductsList(productsCompact, ref _Products);
            }
        }

        /// <summary>
        /// Replaces _Products wholesale with the cached list.
        /// </summary>
        private void LoadCachedProducts(ref Dictionary<string, string> config)
        {
            _Products = ProductService.LoadProducts(preferOnline, ref config);
        }

        internal static BindingList<ProductNew> FilterResults(ZalbeNo cd)
        {

            // Commits any open cell edit so a just-changed Selected or symbol is counted.
            cd.gridView.PostEditor();

            // If DataSource is not a BindingList<ProductNew>, source is null and the Where call
            // throws ArgumentNullException.
            var source = cd.gridControl.DataSource as BindingList<ProductNew>;

            var filteredProducts =
                source
                    .Where(bm => bm.SelectedSymbol != null && bm.Selected)
                    .ToList();

            // Returns a new list, so adding or removing items in it leaves the grid's source list
            // alone.
            return new BindingList<ProductNew>(filteredProducts);


        }

        private void MarkAll()
        {
            this.gridView.PostEditor();

            var source = this.gridControl.DataSource as BindingList<ProductNew>;

            this.gridView.SelectAll();

            ProductNew cur = null;

            // Only rows whose selected symbol links to a ProductNew are marked. Other rows keep
            // their current Selected value.
            foreach (var item in source)
            {
                cur = item;

                var mod = cur?.SelectedSymbol?.ProductNew;

                if (mod != null)
                    cur.Selected = true;
            }

            this.treeList.PostEditor();

            this.treeList.CheckAll();
        }

        private void MarkNone()
        {
            this.gridView.PostEditor();

            var source = this.gridControl.DataSource as BindingList<ProductNew>;

            this.gridView.SelectAll();

            ProductNew cur = null;

            // Clears every row, with no symbol check, unlike MarkAll.
            foreach (var item in source)
            {
                cur = item;
                cur.Selected = false;
            }

            this.treeList.PostEditor();

            this.treeList.UncheckAll();
        }

        /// <summary>
        /// Builds a fresh lookup editor for each FamilyName cell, bound to that row's own
        /// SymbolNames, so each row offers only its product's symbols.
        /// </summary>
        private void gridControl1_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // Check for a valid row handle
            if (e.RowHandle < 0)
                return;

            if (e.Column.FieldName == "FamilyName")
            {
                var cd = sender as GridView;
                var prod = cd.GetRow(e.RowHandle) as ProductNew;

                var ri = new RepositoryItemLookUpEdit();
                ri.Buttons.Add(new EditorButton(ButtonPredefines.Redo));
                treeList.ShowButtonMode = ShowButtonModeEnum.ShowAlways;

                ri.DataSource = prod.SymbolNames;

                RepositoryLookupEditExtension.AsComboBox(ri, "SymbolName", "SymbolName", false, false);

                ri.DisplayMember = "SymbolName";

                e.RepositoryItem = ri;

                ri.EditValueChanged += Ri_EditValueChanged;
            }
        }


        private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
        }

        /// <summary>
        /// Posting the editor right away pushes the picked symbol into the row before the columns
        /// are refitted to the new text.
        /// </summary>
        private void Ri_EditValueChanged(object sender, System.EventArgs e)
        {
            this.gridView.PostEditor();

            this.gridView.BestFitColumns(true);
        }

        private void repositoryItemComboBox1_GotFocus(object sender, System.EventArgs e)
        {
            this.gridView.PostEditor();
        }

        private void repositoryItemComboBox1_DrawItem(object sender, System.EventArgs e)
        {

        }

        private void repositoryItemComboBox1_MeasureItem(object sender, System.EventArgs e)
        {

        }

        private BindingList<ProductNew> GetPendingProducts()
        {
            // pendingProducts is the queue that Application_Idling hands to RevitIdleHandler.
            return this.pendingProducts;
        }

        private void SetPendingProducts(BindingList<ProductNew> a)
        {
            this.pendingProducts = a;
        }

        /// <summary>
        /// Opens the file with FileShare.None, so any other open handle makes the open fail with
        /// IOException and the file counts as locked. A missing file counts as not locked. Other
        /// exception types are not caught.
        /// </summary>
        protected static bool IsFileLocked(FileInfo file)
        {
            if (!file.Exists)
                return false;
            FileStream stream = null;

            try
            {
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (System.IO.IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                // Closing in finally keeps the probe itself from holding the file open.
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }

        public void Application_Idling(object sender,
                                Autodesk.Revit.UI.Events.IdlingEventArgs e)
        {
            // Keeps a second Idling call from starting while processing is still under way.
            if (IdleEventRunning)
                return;
            IdleEventRunning = true;

            try
            {
                if (this.GetPendingProducts().Count > 0)
                {
                    RevitIdleHandler.ProcessPendingProducts(this, revitDocument, uiDocument, this.GetPendingProducts(), this._Products, this.Log, this.splashScreenManager, this.locker, this.CommandData, method);
                }
            }
            finally
            {
                // Resetting in finally keeps an exception from leaving the flag set and blocking
                // every later idle pass.
                IdleEventRunning = false;
            }

            // Runs after the flag is cleared, so here the buttons reflect the items rather than
            // the running state.
            UpdateButtons();
        }


        /// <summary>
        /// flag drives the modify button and flue drives the update button. Both are off while
        /// pending work is running or when there are no items. Modify also needs at least one
        /// selected item: for example, three items with none selected give modify off and update
        /// on.
        /// </summary>
        internal void UpdateButtons()
        {
            var flag = true;
            var flue = true;

            if (GetPendingProducts().Count > 0 && IdleEventRunning)
            {
                flag = false;
                flue = false;
            }
            else
            {
                if (this._items.Count == 0) {
                    flag = false;
                    flue = false;
                }
                    

                var r = this._items.Where(b=>b.Selected == true).FirstOrDefault();
                if (r == null)
                    flag = false;

                int selectAll = this._items.Where(b => b.Selected == true).Count();
                if (selectAll == 0)
                    flag = false;
            }

            this.modifyButton.BeginUpdate();
            this.modifyButton.Enabled = flag;
            this.modifyButton.EndUpdate();
            this.updateButton.BeginUpdate();
            this.updateButton.Enabled = flue;
            this.updateButton.EndUpdate();
        }

        /// <summary>
        /// This is the command data stored by SetCommandData, which the idle handler receives.
        /// </summary>
        public ExternalCommandData CommandData
        {
            get
            {
                return this.externalCommandData;
            }
        }

        internal void SetCommandData(ExternalCommandData a)
        {
            this.externalCommandData = a;
        }
       
        private void barButtonItem5_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Offers the dialog one representative per family name, the first item in each group.
            var result = this._items
                .GroupBy(i => i.FamilyName)
                .Select(i => i.First());
            var pp = new ModifyMultiple(new BindingList<ProductNew>(result.ToList()));

            var dr = pp.ShowDialog(this);

            if (dr == DialogResult.OK)
            {
                var rp = pp.FamilyName.EditValue as ProductNew;
                var symbol = pp.SelectedSymbol.EditValue as FamilySymbolSelection;
                if (rp != null && symbol != null)
                {
                    
                    // Applies the chosen symbol to every item of that family, not just the
                    // representative.
                    var rproducts = this._items.Where(rr => rr.FamilyName == rp.FamilyName).ToList();

                    // Wrapping the loop in BeginUpdate and EndUpdate batches the grid's redraw.
                    this.gridView.BeginUpdate();
                    foreach (var product in rproducts)
                    {
                        product.SelectedSymbol = symbol;
                    }
                    this.gridView.BestFitColumns(true);
                    this.UpdateButtons();
                    this.gridView.EndUpdate();
                }
            }
        }

        private void barButtonItem3_ItemClick(object sender, ItemClickEventArgs e)
        {
            var dt = LoadExportPathHistory(false);
        }

        private void FormRegionForm_Shown(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Node ids equal list indexes because each id is taken from tree.Count just before the
        /// add. For one category "Doors" with family "D1" holding products A and B, the ids are:
        /// root 0 (parent -1), Doors 1 (parent 0), D1 clone 2 (parent 1), A 3 and B 4 (parent 2).
        /// </summary>
        private BindingList<ProductNew> BuildTree(BindingList<ProductNew> products)
        {
            var tree = new BindingList<ProductNew>();
            tree.Add(new ProductNew() { NodeId = 0, ParentNodeId = -1, FamilyName = StringLookup.GetString(-242994047), IsCategory = true });

            var categories = products.GroupBy(p => p.Category).ToList();
            foreach (var category in categories)
            {
                var categoryNodeId = tree.Count;
                tree.Add(new ProductNew() { NodeId = tree.Count, ParentNodeId = 0, FamilyName = category.Key, IsCategory = true });

                var families = category.GroupBy(p => p.FamilyName).ToList();
                foreach (var family in families)
                {
                    var familyNodeId = tree.Count;
                    var first = family.FirstOrDefault();
                    if (first != null)
                    {
                        // The family node is a clone of its first product, marked as a category so
                        // it acts as a grouping row.
                        var familyNode = first.Clone();
                        familyNode.NodeId = familyNodeId;
                        familyNode.ParentNodeId = categoryNodeId;
                        familyNode.IsCategory = true;
                        tree.Add(familyNode);

                        foreach (var product in family)
                        {
                            // The input products are changed in place: their NodeId and
                            // ParentNodeId are overwritten.
                            product.NodeId = tree.Count;
                            product.ParentNodeId = familyNodeId;
                            tree.Add(product);
                        }
                    }
                }
            }

            return tree;
        }

    }
}
