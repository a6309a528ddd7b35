/*
 * Builds the equipment product grid for the open Revit document. It loads a product filter,
 * collects security-device and electrical-equipment elements, and matches each element to a
 * catalog product by PIA ID or by name. It then adds the results that IsEndOfLife accepts, binds
 * the list to the grid and orders its columns. Matching writes family, instance and update-type
 * details onto the catalog product objects that the grid shows. Button handlers on the grid and on
 * the tree list open a product selector and set the chosen replacement symbol on the focused row.
 * In the tree list, a parent node's choice is copied down to every descendant.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions;
using PelteDex.ZalbeNo.Functions;
using PelteDex.Classes;
using PelteDex.Classes.RevitExtensions;
using PelteDex.CommonForms;
using TelnoBex.Classes;

namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : RibbonForm
    {
        /// <summary>
        /// Rebuilds the grid in fixed steps: filter load, element collection, matching, merging,
        /// binding, column layout, then a dialog for unmatched equipment. The returned list is
        /// built empty at the end, so callers get nothing back from it.
        /// </summary>
        internal List<string> RefreshProductGrid(bool refresh)
        {
            // Passing true drops the cached replacements before rebuilding. The refresh button
            // passes false, so it keeps them.
            if (refresh)
            {
                replacementCache.Clear();
            }

            // The wait form is shown before the slow Revit queries and matching, and CloseForm
            // near the end removes it.
            SplashScreenManager.ShowForm((System.Windows.Forms.Form)null, typeof(ZalbeNoWaitForm1), true, true, false);

            var stopwatch = new Stopwatch();
            var stepStopwatch = new Stopwatch();
            stopwatch.Start();
            stepStopwatch.Start();
            symbolList.Clear();

            Dictionary<string, string> productFilter = new Dictionary<string, string>();
            // The filter dictionary is filled by reference from one of two sources, depending on
            // the API setting.
            if (PelteDex.RenraBex.Settings.UseClassicApi == false)
            {
                LoadProductsFromCache(ref productFilter);
                // A non-empty filter here is sent as a trace event, with the dictionary attached.
                if (productFilter.Count > 0)
                {
                    TelemetryReporter.TrackEvent(
                        "Application Trace: Product filter file not found or exists but unreadable product names.",
                        System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name, productFilter, null);
                }
            }
            else
            {
                LoadProducts(ref productFilter);
            }

            // This check runs on both branches. On the cache path, a non-empty filter therefore
            // produces a second trace event.
            if (productFilter.Count > 0)
            {
                TelemetryReporter.TrackEvent(
                    "Application Trace: read of document for Axis product names and cant find the entries in the product list.",
                    System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod()?.Name, productFilter, null);
            }
            // Only these two categories are collected, and the elements are then narrowed by
            // IsZenneRiaElement.
            var categoryList = new List<BuiltInCategory>();
            categoryList.Add(BuiltInCategory.OST_SecurityDevices);
            categoryList.Add(BuiltInCategory.OST_ElectricalEquipment);

            var elementList = new List<Element>();

            //build model collections
            elementList = revitDocument.GetElements(categoryList, true).Where(IsZenneRiaElement).ToList();
            var testNames = new List<string>();
            // The returned list holds the matched catalog products. testNames is filled by
            // reference with one line for each element that found no product, and a non-empty list
            // triggers the dialog further down.
            var results = MatchElementsToProducts(elementList, _Products, ref testNames);
            stepStopwatch.Restart();
            var products = FamilyUpdater.MatchProducts(results);
            stepStopwatch.Restart();
            // Results that IsEndOfLife accepts but that MatchProducts left out are appended, so
            // end-of-life equipment still appears in the grid.
            var selectedProducts = results.Where(IsEndOfLife).ToList();
            var emptySelection = new FamilySymbolSelection(string.Empty, "(Select Symbol)", string.Empty, null);
            foreach (var selectedProduct in selectedProducts)
            {
                if (!products.Contains(selectedProduct))
                {
                    // A row with no replacements gets its symbol list reduced to one "(Select
                    // Symbol)" placeholder, which is also selected. Every such row shares the same
                    // placeholder instance.
                    if (selectedProduct.Replacement == null || selectedProduct.Replacement.Count == 0)
                    {
                        selectedProduct.SymbolNames.Clear();
                        selectedProduct.SymbolNames.Add(emptySelection);
                        selectedProduct.SelectedSymbol = emptySelection;
                    }
                    products.Add(selectedProduct);
                }
            }
            UpdateLog(products);
            stepStopwatch.Restart();
            // PopulateColumns regenerates the columns from the bound data on each refresh, so the
            // layout below is applied again every time.
            dataGrid.DataSource = products;
            gridView.BeginUpdate();
            gridView.PopulateColumns();

            GridColumn columnEmb = null;
            GridColumn columnUpdate = null;
            GridColumn columnUpdateAll = null;
            GridColumn columnUpgrd = null;
            GridColumn columnSymbol = null;
            foreach (GridColumn column in gridView.Columns)
            {
                // The caption is set before the switch because the switch's Replacement case ends
                // with continue and never reaches shared code.
                if (column.FieldName == "Replacement")
                {
                    column.Caption = "Product";
                    column.CustomizationCaption = "Product";
                }

                // Columns whose field names start with "PUP" stay visible with a text editor and
                // skip the switch. This includes the preview field set below.
                if (column.FieldName.StartsWith("PUP"))
                {

                    column.Visible = true;
                    column.ColumnEdit = repositoryTextEdit;
                    continue;
                }
                switch (column.FieldName)
                {
                    case "UpdateAll":
                        columnUpdateAll = column;
                        column.Fixed = FixedStyle.Left;
                        column.VisibleIndex = 1;
                        column.ColumnEdit = repositoryCheckEditThird;
                        // Edits in the UpdateAll checkbox are committed at once through
                        // OnSelectCheckChanged, rather than when the row loses focus.
                        repositoryCheckEditThird.CheckedChanged += OnSelectCheckChanged;
                        continue;
                    case "UpdateIndicator":
                        columnUpdate = column;
                        column.VisibleIndex = 2;
                        column.Fixed = FixedStyle.Left;
                        column.ColumnEdit = repositoryTextEdit;
                        continue;
                    case "SelectedSymbol":
                        column.ColumnEdit = repositoryPatternLookUp;
                        column.VisibleIndex = 3;
                        column.Fixed = FixedStyle.Left;
                        column.Caption = "New Revit";
                        column.OptionsFilter.AllowAutoFilter = false;
                        columnSymbol = column;
                        continue;
                    case "Replacement":
                        // columnSymbol is also assigned here. It therefore ends up as whichever of
                        // SelectedSymbol or Replacement comes later in the column order.
                        columnUpgrd = column;
                        column.ColumnEdit = flagCheckEditor;
                        columnSymbol = column;
                        continue;
                    case "AssemblyCode":
                        // AssemblyCode, RevitFamilyName and RevitFamilySymbolName all store into
                        // columnEmb, so only the last of them met in the loop is repositioned
                        // below.
                        columnEmb = column;
                        column.ColumnEdit = repositoryTextEdit;
                        continue;
                    case "RevitFamilyName":
                        columnEmb = column;
                        column.ColumnEdit = repositoryTextEdit;
                        continue;
                    case "RevitFamilySymbolName":
                        columnEmb = column;
                        column.ColumnEdit = repositoryTextEdit;
                        continue;
                    default:
                        // Any field not named in the cases is hidden but still gets the text
                        // editor.
                        column.Visible = false;
                        column.ColumnEdit = repositoryTextEdit;
                        continue;
                }

            }
            // These indices are applied after the loop and override the ones set inside the
            // switch. For example, UpdateAll is set to 1 in the switch and ends at 3. The null
            // checks cover columns absent from the data.
            if (columnUpgrd != null) columnUpgrd.VisibleIndex = 1;
            if (columnEmb != null) columnEmb.VisibleIndex = 2;
            if (columnUpdateAll != null) columnUpdateAll.VisibleIndex = 3;
            if (columnUpdate != null) columnUpdate.VisibleIndex = 4;
            if (columnSymbol != null) columnSymbol.VisibleIndex = 5;
            // The preview line under each row shows the "PUP NAME" field.
            gridView.PreviewFieldName = "PUP NAME";
            gridView.OptionsDetail.ShowDetailTabs = false;
            gridView.ShownEditor += HighlightGridEditor;
            gridView.RowCellStyle += ColorRowCells;
            // Best-fit runs inside BeginUpdate/EndUpdate, so the grid redraws once with the final
            // widths.
            gridView.BestFitColumns(true);
            gridView.EndUpdate();

            BindSymbolDataToControl();

            // When elements had no matching product, their descriptions are listed in a modal
            // dialog owned by this form.
            if (testNames.Count > 0)
            {
                new InfoMessageControl(testNames);
                frmListStringMessage frmList =
                    new frmListStringMessage("Axis Product Not Found In Your Model Equipment:", testNames);
                frmList.ShowDialog(this);

            }
            SplashScreenManager.CloseForm(false);
            stopwatch.Stop();

            return new List<string>();
        }

        /// <summary>
        /// Runs from the grid's symbol lookup button. It opens the product selector for the focused
        /// row and stores the symbol the user picks.
        /// </summary>
        private void SelectReplacementSymbol(object sender, ButtonPressedEventArgs e)
        {
            // The sender is the grid's lookup editor, so the row that gets edited is the grid's
            // focused row.
            var names = new List<string>();
            var focusedRow =
                gridView.GetRow(
                    gridView.FocusedRowHandle) as ProductNew;

            // Returns without action when the focused row is not a ProductNew.
            if (focusedRow == null) return;
            frmProductSelector frm = ShowProductSelector(focusedRow);
            ProductNew product = frm.ReplacementProduct;
            var symb = frm.ReplacementSymbol;
            // Nothing changes when the selector gives back no symbol.
            if (symb != null)
            {
                // The name match here ignores case, so "ABC" and "abc" reuse the same entry.
                // EnsureSymbolSelection compares names exactly.
                var symbol = focusedRow.SymbolNames.Where(x => string.Equals(x.Name, symb, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                if (symbol == null)
                {
                    // A symbol not yet offered for this row is created from the chosen product's
                    // file info. Its RFA value is kept on the new selection, and the messages
                    // collected in names are not used further.
                    var asset = PrepareProductFileInfo(product, PelteDex.RenraBex.Settings.LocalFolder, ref names, false, true);
                    symbol = new FamilySymbolSelection(symb, symb, asset.RFA, product);
                    focusedRow.SymbolNames.Add(symbol);
                }
                focusedRow.SelectedSymbol = symbol;
                // The editor and the cell of the first column that IsNamedColumn accepts are
                // refreshed so the new symbol is shown without reloading the grid.
                gridView.RefreshEditor(true);
                var columnFunction = gridView.Columns.Where(IsNamedColumn).FirstOrDefault();
                gridView.RefreshRowCell(gridView.FocusedRowHandle, columnFunction);

            }
        }

        /// <summary>
        /// Shows the selector modally, owned by Revit's main window, and hides this form meanwhile.
        /// The form is shown again with its Owner afterwards. The closed dialog is returned so
        /// callers can read ReplacementProduct and ReplacementSymbol.
        /// </summary>
        private frmProductSelector ShowProductSelector(ProductNew product)
        {
            frmProductSelector frm = new frmProductSelector(commandData, product);
            var revitWindow = new PelteDex.RenraBex.Functions.JtWindowHandle(Process.GetCurrentProcess().MainWindowHandle);
            Hide();
            frm.ShowDialog(revitWindow);
            Show(Owner);
            return frm;
        }

        /// <summary>
        /// Collects descendant products depth-first, each parent before its own children. Products
        /// are matched by ParentNodeId against the node's Id. For example, if node 1 has children 2
        /// and 3, and 2 has child 4, the order is 2, 4, 3.
        /// </summary>
        private void CollectChildProducts(TreeListNode node, BindingList<ProductNew> products, List<ProductNew> nodelist)
        {
            // ToList takes a snapshot, so the query is not re-evaluated while nodelist grows.
            foreach (var item in products.Where(x => x.ParentNodeId == node.Id).ToList())
            {
                nodelist.Add(item);
                var child = treeList.FindNodeByID(item.NodeId);
                // Recursion happens only for tree nodes that exist and have children, which ends
                // the walk at leaves.
                if (child != null && child.HasChildren)
                {
                    CollectChildProducts(child, products, nodelist);
                }
            }
        }

        /// <summary>
        /// Handles the tree list's ellipsis button. A parent node's choice is applied to the parent
        /// and all its descendants, and a leaf's choice to that node alone.
        /// </summary>
        private void ApplyReplacementToNode(object sender, ButtonPressedEventArgs e)
        {
            // Other button kinds and senders that are not the TreeList are ignored.
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {
                if (sender is TreeList)
                {
                    var node = treeList.FocusedNode;
                    if (node == null) return;
                    List<string> names = new List<string>();
                    var prd = treeList.GetRow(node.Id) as ProductNew;
                    if (prd == null) return;
                    frmProductSelector frm = ShowProductSelector(prd);
                    ProductNew replacement = frm.ReplacementProduct;
                    var symb = frm.ReplacementSymbol;
                    if (symb != null)
                    {
                        if (node.HasChildren)
                        {
                            // Without a BindingList<ProductNew> data source, no descendants can be
                            // found and nothing is applied.
                            if (!(treeList.DataSource is BindingList<ProductNew> products)) return;

                            //get children
                            var nodelist = new List<ProductNew>();

                            CollectChildProducts(node, products, nodelist);
                            // The parent itself is updated only when at least one descendant
                            // product was found. A node with children but no matching products is
                            // left unchanged.
                            if (nodelist.Count > 0)
                            {
                                // names is threaded through every call, so the file-info messages
                                // from each call accumulate in one list.
                                names = EnsureSymbolSelection(names, prd, replacement, symb);

                                var leafs = new List<TreeListNode>();
                                foreach (var item in nodelist)
                                {
                                    names = EnsureSymbolSelection(names, item, replacement, symb);
                                    var leafNode = treeList.FindNodeByID(item.NodeId);
                                    if (leafNode != null) leafs.Add(leafNode);

                                }
                                // The column is looked up by its Name, not by FieldName. If none
                                // is named "Replacement", a null column is passed to RefreshCell.
                                var column =
                                        treeList.Columns.Where(columns => columns.Name == "Replacement").FirstOrDefault();
                                treeList.RefreshCell(treeList.FocusedNode,
                                    column);

                                foreach (var item in leafs)
                                {
                                    treeList.RefreshCell(item, column);
                                }


                            }
                            // Returns early after the parent branch, so RefreshEditor below runs
                            // only for leaf nodes.
                            return;

                        }
                        else
                        {
                            names = EnsureSymbolSelection(names, prd, replacement, symb);

                        }

                        treeList.RefreshEditor(true);
                        var columnFunction =
                            treeList.Columns.Where(columns => columns.Name == "Replacement").FirstOrDefault();
                        treeList.RefreshCell(treeList.FocusedNode,
                            columnFunction);
                    }

                }
            }
        }

        /// <summary>
        /// Reuses the product's symbol whose name matches exactly, or creates one from the
        /// replacement product's file info and adds it. It then selects that symbol. It returns
        /// names because PrepareProductFileInfo takes the list by reference.
        /// </summary>
        private static List<string> EnsureSymbolSelection(List<string> names, ProductNew prd, ProductNew replacement,
            string symb)
        {
            var item = prd?.SymbolNames?.Where(x => x.Name == symb).FirstOrDefault();
            if (item == null)
            {
                var asset = PrepareProductFileInfo(replacement, PelteDex.RenraBex.Settings.LocalFolder, ref names, false, true);
                item = new FamilySymbolSelection(symb, symb, asset.RFA, replacement);
                prd?.SymbolNames?.Add(item);
            }

            prd.SelectedSymbol = item;
            return names;
        }

        /// <summary>
        /// Pushes the checkbox value through the editor into the bound row immediately: PostEditor
        /// writes it, CloseEditor ends editing and UpdateCurrentRow saves the row.
        /// </summary>
        private void OnSelectCheckChanged(object sender, EventArgs e)
        {
            gridView.PostEditor();

            gridView.CloseEditor();
            gridView.UpdateCurrentRow();
        }

        /// <summary>
        /// Refreshes without clearing the replacement cache.
        /// </summary>
        private void OnRefreshClicked(object sender, ItemClickEventArgs e)
        {
            RefreshProductGrid(false);

        }

        /// <summary>
        /// Produces one "Found" or "Not Found" line per element. Elements with a PIA ID of zero are
        /// checked by name, and the others by PIA ID; for example "Found CamType, PIA ID: 123".
        /// </summary>
        private List<string> BuildElementReport(List<Element> elementList, BindingList<ProductNew> Products)
        {
            var names = new List<string>();

            var CountedItemsPIAID = 0;
            var CountedItemsNotPIAID = 0;
            var NumberEquipmentItemsApi = 0;

            foreach (var item in elementList)
            {
                var product = new AxisCamera(item);
                if (product.PIAID == 0)
                {
                    //check name if no pia id
                    if (product.CheckProductByName(Products))
                    {
                        names.Add("Found " + product.FamilySymbol.Name);
                        CountedItemsNotPIAID++;
                    }
                    else
                    {
                        names.Add("Not Found " + product.FamilySymbol.Name);
                        NumberEquipmentItemsApi++;
                    }
                }
                else
                {
                    //get pia id for symbols, most have this
                    CountedItemsPIAID++;
                    if (product.CheckProductByPIAID(Products))
                    {
                        names.Add(string.Format("Found {0}, PIA ID: {1}", product.FamilySymbol.Name, product.PIAID));
                        CountedItemsNotPIAID++;
                    }
                    else
                    {
                        names.Add(string.Format("Not Found {0}, PIA ID: {1}", product.FamilySymbol.Name, product.PIAID));
                        NumberEquipmentItemsApi++;
                    }
                }
            }

            return names;
        }

        /// <summary>
        /// Matches each element to a catalog product and returns the matched products in element
        /// order. Unmatched elements are described in names.
        /// </summary>
        private BindingList<ProductNew> MatchElementsToProducts(List<Element> elementList, BindingList<ProductNew> Products, ref List<string> names)
        {
            var testNames = new List<string>();
            var symbolNames = new List<string>();

            var matchedProducts = new BindingList<ProductNew>();

            var CountedItemsNotPIAID = 0;
            var NumberEquipmentItemsApi = 0;
            int numberCameraItems = 0;
            bool? isSaltoFamily = false;
            var productGroupedLookups = elementList.OfType<FamilyInstance>().ToList().GroupBy(GetFamilyNameOfInstance).ToDictionary(x => x.Key, ToInstanceList);
            foreach (var item in elementList)
            {
                var product = new AxisCamera(item);
                // A PIA ID of zero means the element has no ID to look up, so it is matched by
                // name instead.
                if (product.PIAID == 0)
                {
                    // The null-conditional chain yields null when any part is missing. Only a true
                    // result skips the element, so families containing "salto" in any case are
                    // neither matched nor reported.
                    isSaltoFamily = product?.FamilySymbol?.FamilyName?.ToLower()?.Contains("salto");
                    if (isSaltoFamily == true)
                        continue;
                    //check name if no pia id
                    var prod = product.GetProductByName(Products);

                    if (prod != null)
                    {
                        // On the name path, the update type starts at NoUpdate. The PIA path does
                        // not reset it, so a value set earlier on that product remains unless
                        // replaced below.
                        prod.UpdateType = UpdateType.NoUpdate;
                        prod.RevitFamilySymbolName = product.FamilySymbol.Name;
                        prod.FamilyName = product.FamilySymbol.FamilyName;
                        prod.FamilyInstanceId = product.FamilyInstance.Id.IntegerValue;
                        LoadProductSymbols(prod, product, ref symbolNames);
                        // Having replacements takes priority and gives UpdateAndReplace. Otherwise
                        // HasNoFamilyParameter decides between Update and leaving the earlier
                        // value.
                        if (prod.Replacement != null && prod.Replacement.Count() > 0)
                        {
                            prod.UpdateType = UpdateType.UpdateAndReplace;
                        }
                        else
                        {
                            if (HasNoFamilyParameter(product, prod))
                            {
                                prod.UpdateType = UpdateType.Update;
                            }


                        }
                        testNames.Add("Found " + product.FamilySymbol.Name);
                        matchedProducts.Add(prod);
                        CountedItemsNotPIAID++;
                    }
                    else
                    {
                        testNames.Add("Not Found " + product.FamilySymbol.Name);
                        // Unmatched equipment goes to the caller's list, for example "Equipment
                        // (FamA) TypeB PIAID = 0 ". It is kept apart from the local Found/Not
                        // Found lines.
                        names.Add(string.Format("Equipment ({0}) {1} PIAID = {2} ",
                                product.FamilySymbol.FamilyName, product.FamilySymbol.Name, product.PIAID));
                        NumberEquipmentItemsApi++;
                    }
                }
                else
                {
                    //get pia id for symbols, most have this
                    numberCameraItems++;
                    // Elements carrying a PIA ID are looked up by it in the catalog.
                    var prod = product.GetProductByPIAID(Products);
                    if (prod != null)
                    {
                        prod.RevitFamilySymbolName = product.FamilySymbol.Name;
                        prod.FamilyName = product.FamilySymbol.FamilyName;
                        prod.FamilyInstanceId = product.FamilyInstance.Id.IntegerValue;
                        testNames.Add(string.Format("Found {0}, PIA ID: {1}", product.FamilySymbol.Name, product.PIAID));
                        LoadProductSymbols(prod, product, ref symbolNames);
                        // Sets the update type by the same rule as the name path.
                        if (prod.Replacement != null && prod.Replacement.Count() > 0)
                        {
                            prod.UpdateType = UpdateType.UpdateAndReplace;
                        }
                        else
                        {
                            if (HasNoFamilyParameter(product, prod))

                            {
                                prod.UpdateType = UpdateType.Update;
                            }


                        }

                        matchedProducts.Add(prod);
                    }
                    else
                    {
                        // The unmatched line records the element's PIA ID, and the same entry goes
                        // into the caller's list as on the name path.
                        testNames.Add(string.Format("Not Found {0}, PIA ID: {1}", product.FamilySymbol.Name, product.PIAID));
                        names.Add(string.Format("Equipment ({0}) {1} PIAID = {2} ",
                                        product.FamilySymbol.FamilyName, product.FamilySymbol.Name, product.PIAID));
                        NumberEquipmentItemsApi++;
                    }

                }

            }

            return matchedProducts;
        }
    }
}
