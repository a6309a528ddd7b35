/*
 * Scans the Revit model for security-device and electrical-equipment elements and turns them into
 * ProductNew records. It keeps the records that need an update or are past their end-of-life date,
 * and shows them in both the tree list cnq and the grid view cmi. Both views set up their columns
 * by matching field names, so the ProductNew properties decide which columns exist and how they
 * look. The replacement buttons in either view open a product selector while this form is hidden,
 * then store the chosen symbol as the affected products' SelectedSymbol. An existing
 * FamilySymbolSelection found by a filter on the chosen symbol is reused; otherwise a new one is
 * built from the replacement product's file info. In the tree, a choice made on a parent node is
 * also applied to every descendant that CollectChildProducts finds.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.RenraBex;
using PelteDex.ZalbeNo.Commands;
using PelteDex.ZalbeNo.Functions;
using PelteDex.Classes.RevitExtensions;
using PelteDex.CommonForms;
using TelnoBex.Classes;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraDialogs;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting.BarCode.DataMatrix;
using DevExpress.XtraPrinting.BarCode.Native;
using DevExpress.XtraPrintingLinks;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using log4net;
using log4net.Util;
using Microsoft.VisualBasic;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Configuration;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Reflection.PortableExecutable;
using System.Runtime;
using System.Security.Policy;
using System.Text.Json;
using System.Windows.Forms;
using ProgressForm = PelteDex.CommonForms.ProgressForm;

namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : RibbonForm
    {
        /// <summary>
        /// Binds the products to the tree list and sets up its columns. ScanProject calls it before
        /// the grid is configured, passing the same list that the grid later binds to.
        /// </summary>
        private void LoadTreeList(BindingList<ProductNew> products)
        {
            // _items keeps the list as passed, while the tree binds to the list that cpa returns,
            // so the two need not be the same instance.
            _items = products;
            // The key and parent field names let the tree build its hierarchy from the flat list:
            // each row's parent value points at another row's key.
            cnq.KeyFieldName = s.og(-938755029);
            cnq.ParentFieldName = s.og(-938755010);
            BindingList<ProductNew> treeProducts = cpa(products);
            cnq.DataSource = treeProducts;
            // PopulateColumns creates one column for each bindable property of the bound type, so
            // the loop below only sees columns that exist on ProductNew.
            cnq.PopulateColumns();
            cnq.OptionsView.ShowCheckBoxes = true;
            // With indeterminate states turned off, a node is only ever checked or unchecked, even
            // when only some of its children are checked.
            cnq.OptionsBehavior.AllowIndeterminateCheckState = false;
            cnq.OptionsView.ShowColumns = false;
            cnq.OptionsView.ShowCheckBoxes = true;
            cnq.OptionsView.ShowRoot = true;
            cnq.OptionsView.ShowIndicator = false;
            cnq.OptionsView.ShowColumns = true;
            cnq.OptionsView.ShowHorzLines = false;
            cnq.OptionsView.ShowVertLines = false;
            cnq.OptionsBehavior.Editable = true;
            // Recursive checking makes checking a parent node check all of its child nodes as
            // well.
            cnq.OptionsBehavior.AllowRecursiveNodeChecking = true;
            cnq.OptionsBehavior.EditorShowMode = TreeListEditorShowMode.MouseDown;
            cnq.OptionsView.AutoCalcPreviewLineCount = true;
            cnq.OptionsView.AutoWidth = false;
            cnq.HorzScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Always;

            TreeListColumn nameColumn = null;
            TreeListColumn checkColumn = null;
            TreeListColumn infoColumn = null;
            TreeListColumn symbolColumn = null;

            // BeginUpdate suspends repainting while the column settings change; the matching
            // EndUpdate comes after the expand below.
            cnq.BeginUpdate();
            foreach (TreeListColumn column in cnq.Columns)
            {
                // Here only the caption is renamed; the same field is handled again in the if/else
                // chain further down, so it gets both the new caption and its editor.
                if (column.FieldName == s.og(-938754347))
                {
                    column.Caption = s.og(-938754997);
                    column.CustomizationCaption = s.og(-938754997);
                }

                // Columns whose field name starts with this prefix stay visible and skip the rest
                // of the loop, so none of the name-specific branches apply to them.
                if (column.FieldName.StartsWith(s.og(-938748093)))
                {
                    column.Visible = true;
                    column.ColumnEdit = cmq;
                    continue;
                }

                string fieldName = column.FieldName;
                if (fieldName == s.og(-938767240))
                {
                    nameColumn = column;
                    column.VisibleIndex = 2;
                    column.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;
                    column.ColumnEdit = cmq;
                }
                else if (fieldName == s.og(-938754238))
                {
                    column.ColumnEdit = cns;
                    column.VisibleIndex = 3;
                    column.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;
                    column.Caption = s.og(-938757248);
                    column.OptionsFilter.AllowAutoFilter = false;
                    column.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
                    symbolColumn = column;
                }
                else if (fieldName == s.og(-938754347))
                {
                    checkColumn = column;
                    column.ColumnEdit = cmt;
                    symbolColumn = column;
                }
                else if (fieldName == s.og(-938754992))
                {
                    infoColumn = column;
                    column.VisibleIndex = 4;
                    column.ColumnEdit = cmq;
                }
                else if (fieldName == s.og(-938754972))
                {
                    infoColumn = column;
                    column.VisibleIndex = 5;
                    column.ColumnEdit = cmq;
                }
                else if (fieldName == s.og(-938754953))
                {
                    infoColumn = column;
                    column.VisibleIndex = 6;
                    column.ColumnEdit = cmq;
                }
                else
                {
                    // Any field not matched above is hidden but still has the cmq editor assigned.
                    column.Visible = false;
                    column.ColumnEdit = cmq;
                }
            }

            // These assignments run after the loop, so the positions given here replace the
            // VisibleIndex values set inside it; they are applied in this order.
            if (checkColumn != null)
            {
                checkColumn.VisibleIndex = 1;
            }
            if (infoColumn != null)
            {
                infoColumn.VisibleIndex = 2;
            }
            if (nameColumn != null)
            {
                nameColumn.VisibleIndex = 4;
            }
            if (symbolColumn != null)
            {
                symbolColumn.VisibleIndex = 5;
            }

            // The preview field supplies the text shown in the preview line under each node;
            // AutoCalcPreviewLineCount above sizes that line to fit.
            cnq.PreviewFieldName = s.og(-938757211);
            // These handlers are added each time this method runs.
            cnq.ShownEditor += cqz;
            cnq.NodeCellStyle += ho.crf.csx;
            // Shows the root nodes and their direct children expanded while leaving deeper levels
            // collapsed.
            cnq.ExpandToLevel(1);
            cnq.EndUpdate();
            // Best-fit runs after EndUpdate, so column widths are measured on the final layout and
            // data.
            cnq.BestFitColumns();
        }

        /// <summary>
        /// Rebuilds both views from the current model, showing a splash form while it works. The
        /// returned list is always new and empty; any messages collected are shown in a dialog
        /// instead of being returned.
        /// </summary>
        internal List<string> ScanProject(bool clearCache)
        {
            // When clearCache is true, clx and at.sl are emptied before the scan, so nothing left
            // over from an earlier scan is reused.
            if (clearCache)
            {
                clx.Clear();
                at.sl.Clear();
            }

            SplashScreenManager.ShowForm((System.Windows.Forms.Form)null, typeof(ScanningProjectProgressForm), true, true, false);

            // symbolList is cleared on every scan, whatever the value of clearCache.
            symbolList.Clear();
            Dictionary<string, string> errors = new Dictionary<string, string>();
            // The Settings flag chooses between cof and coe. Both add to the same error dictionary
            // by reference.
            if (!Settings.UseClassicApi)
            {
                cof(ref errors);
                if (errors.Count > 0)
                {
                    dr.agb(s.og(-938757172), MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + s.og(-938751229) + MethodBase.GetCurrentMethod()?.Name, errors, null);
                }
            }
            else
            {
                coe(ref errors);
            }
            // This check sees every error collected so far, including errors already reported in
            // the branch above.
            if (errors.Count > 0)
            {
                dr.agb(s.og(-938755812), MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + s.og(-938751229) + MethodBase.GetCurrentMethod()?.Name, errors, null);
            }

            // Only these two built-in categories are passed to GetElements.
            List<BuiltInCategory> categories = new List<BuiltInCategory>();
            categories.Add(BuiltInCategory.OST_SecurityDevices);
            categories.Add(BuiltInCategory.OST_ElectricalEquipment);

            // Only security devices and electrical equipment are considered. FenbeVo.CalveLio
            // receives a null argument for elements that are not FamilyInstance.
            List<Element> elements = clu.GetElements(categories, true)
                .Where(element => FenbeVo.CalveLio(element as FamilyInstance))
                .ToList();

            List<string> messages = new List<string>();
            // cpl builds a ProductNew for each matched element from the _Products catalog. It can
            // add user-facing text to messages, which is shown at the end of the scan.
            BindingList<ProductNew> foundProducts = cpl(elements, _Products, ref messages);
            // updateProducts is the list that both views display; the end-of-life loop below may
            // add more products to it.
            BindingList<ProductNew> updateProducts = ab.oy(foundProducts);

            // A product whose endOfLifeDate is before the current UTC time counts as end of life.
            // For example, a date of yesterday is included, while a date of tomorrow is not.
            List<ProductNew> endOfLifeProducts = foundProducts
                .Where(product => product.Properties.endOfLifeDate < DateTime.UtcNow)
                .ToList();

            // One placeholder instance is shared by every product that gets reset in the loop
            // below.
            FamilySymbolSelection noReplacementSelection = new FamilySymbolSelection(string.Empty, s.og(-938754199), string.Empty, null);
            foreach (ProductNew product in endOfLifeProducts)
            {
                // Contains compares ProductNew references, so a product already in the update list
                // is not added a second time.
                if (!updateProducts.Contains(product))
                {
                    // Products that still list replacements keep their existing symbol choices.
                    // Only products with a missing or empty Replacement list get their symbol list
                    // reset to the single placeholder.
                    if (product.Replacement == null || product.Replacement.Count == 0)
                    {
                        product.SymbolNames.Clear();
                        product.SymbolNames.Add(noReplacementSelection);
                        product.SelectedSymbol = noReplacementSelection;
                    }
                    updateProducts.Add(product);
                }
            }

            // This step runs after the end-of-life step. An end-of-life product whose UpdateType
            // is Unavailable ends up with this placeholder, replacing whatever the earlier step
            // left.
            FamilySymbolSelection unavailableSelection = new FamilySymbolSelection(string.Empty, s.og(-938754413), string.Empty, null);
            ProductNew[] unavailableProducts = updateProducts
                .Where(product => product.UpdateType == UpdateType.Unavailable)
                .ToArray();
            // The matching products are copied into an array first, so the loop does not walk
            // updateProducts while changing items that belong to it.
            foreach (ProductNew product in unavailableProducts)
            {
                if (product.UpdateType == UpdateType.Unavailable)
                {
                    product.SymbolNames.Clear();
                    product.SymbolNames.Add(unavailableSelection);
                    product.SelectedSymbol = unavailableSelection;
                }
            }

            // The tree is filled before the grid, and both are filled from the same updateProducts
            // list.
            LoadTreeList(updateProducts);

            // The grid binds directly to updateProducts, so a selection change made through the
            // grid changes the same ProductNew objects the scan produced.
            cmh.DataSource = updateProducts;
            cmi.BeginUpdate();
            cmi.PopulateColumns();

            GridColumn keepColumn = null;
            GridColumn nameColumn = null;
            GridColumn symbolColumn = null;
            GridColumn checkColumn = null;
            GridColumn infoColumn = null;

            // Columns are handled as in LoadTreeList, but the grid adds a keep column and uses its
            // own editors (cnn and cmp) where the tree uses cns.
            foreach (GridColumn column in cmi.Columns)
            {
                if (column.FieldName == s.og(-938754347))
                {
                    column.Caption = s.og(-938754997);
                    column.CustomizationCaption = s.og(-938754997);
                }

                // As in the tree, columns with this prefix stay visible, get the cmq editor, and
                // skip the name checks below.
                if (column.FieldName.StartsWith(s.og(-938748093)))
                {
                    column.Visible = true;
                    column.ColumnEdit = cmq;
                    continue;
                }

                string fieldName = column.FieldName;
                if (fieldName == s.og(-938752419))
                {
                    keepColumn = column;
                    column.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
                    column.VisibleIndex = 1;
                    column.ColumnEdit = cnn;
                    // The handler is attached to the shared editor each time a scan finds this
                    // column, so repeated scans add it again.
                    cnn.CheckedChanged += OnGridCheckEditChanged;
                }
                else if (fieldName == s.og(-938767240))
                {
                    nameColumn = column;
                    column.VisibleIndex = 2;
                    column.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
                    column.ColumnEdit = cmq;
                }
                else if (fieldName == s.og(-938754238))
                {
                    column.ColumnEdit = cmp;
                    column.VisibleIndex = 3;
                    column.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
                    column.Caption = s.og(-938757248);
                    column.OptionsFilter.AllowAutoFilter = false;
                    symbolColumn = column;
                }
                else if (fieldName == s.og(-938754347))
                {
                    checkColumn = column;
                    column.ColumnEdit = cmt;
                    symbolColumn = column;
                }
                else if (fieldName == s.og(-938754992))
                {
                    infoColumn = column;
                    column.ColumnEdit = cmq;
                }
                else if (fieldName == s.og(-938754972))
                {
                    infoColumn = column;
                    column.ColumnEdit = cmq;
                }
                else if (fieldName == s.og(-938754953))
                {
                    infoColumn = column;
                    column.ColumnEdit = cmq;
                }
                else
                {
                    column.Visible = false;
                    column.ColumnEdit = cmq;
                }
            }

            // Like the tree, the final column order is set here after the loop, replacing the
            // positions given inside it.
            if (checkColumn != null)
            {
                checkColumn.VisibleIndex = 1;
            }
            if (infoColumn != null)
            {
                infoColumn.VisibleIndex = 2;
            }
            if (keepColumn != null)
            {
                keepColumn.VisibleIndex = 3;
            }
            if (nameColumn != null)
            {
                nameColumn.VisibleIndex = 4;
            }
            if (symbolColumn != null)
            {
                symbolColumn.VisibleIndex = 5;
            }

            // Tab headers are turned off for detail views, and ShownEditor and RowCellStyle get
            // handlers for the grid's editors and cell styling.
            cmi.PreviewFieldName = s.og(-938757211);
            cmi.OptionsDetail.ShowDetailTabs = false;
            cmi.ShownEditor += cra;
            cmi.RowCellStyle += ho.crf.ctb;
            // BestFitColumns runs between BeginUpdate and EndUpdate, so the grid repaints once
            // with its final widths.
            cmi.BestFitColumns(true);
            cmi.EndUpdate();
            // cot runs only after both views are bound and set up.
            cot();

            // The collected messages are shown in a modal dialog owned by this form while the
            // splash form is still open; the splash form is closed after the dialog returns.
            if (messages.Count > 0)
            {
                new InfoMessageControl(messages);
                frmListStringMessage messageForm = new frmListStringMessage(s.og(-938757162), messages);
                messageForm.ShowDialog(this);
            }

            SplashScreenManager.CloseForm(false);
            return new List<string>();
        }

        /// <summary>
        /// Looks up the tree node of the grid's focused row and takes the product from that row.
        /// With no matching tree node it does nothing.
        /// </summary>
        private void OnGridReplacementButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // The selector's chosen symbol is stored on symbolFilter, and symbolFilter.cvd is then
            // used as the predicate that searches the product's symbol list.
            ia symbolFilter = new ia();
            TreeList treeList = cnq;
            if (treeList == null)
            {
                return;
            }

            // The focused grid row's NodeId is used to find the matching tree node; if the row is
            // not a ProductNew, a null key is passed.
            TreeListNode node = treeList.FindNodeByKeyID((cmi.GetRow(cmi.FocusedRowHandle) as ProductNew)?.NodeId);
            if (node == null)
            {
                return;
            }

            List<string> messages = new List<string>();
            ProductNew product = cmi.GetRow(cmi.FocusedRowHandle) as ProductNew;
            if (product == null)
            {
                return;
            }

            frmProductSelector selector = ShowProductSelector(product);
            ProductNew replacementProduct = selector.ReplacementProduct;
            // When the selector returns no symbol, nothing changes and no refresh happens.
            symbolFilter.cvc = selector.ReplacementSymbol;
            if (symbolFilter.cvc != null)
            {
                // Only a node without children is updated; for a node with children the grid is
                // still refreshed, but the product's selection is left as it was.
                if (!node.HasChildren)
                {
                    // An existing entry that matches the filter is reused, so choosing the same
                    // symbol again does not add a duplicate to SymbolNames.
                    FamilySymbolSelection selection = product.SymbolNames.Where(symbolFilter.cvd).FirstOrDefault();
                    if (selection == null)
                    {
                        // coc supplies the family file path (RFA) for the replacement product, and
                        // the new selection uses the chosen symbol for both of its first two
                        // arguments.
                        ProductFileInfo fileInfo = coc(replacementProduct, Settings.LocalFolder, ref messages, false, true);
                        selection = new FamilySymbolSelection(symbolFilter.cvc, symbolFilter.cvc, fileInfo.RFA, replacementProduct);
                        product.SymbolNames.Add(selection);
                    }
                    product.SelectedSymbol = selection;
                }

                // The editor and the focused row's symbol cell are refreshed so the new selection
                // shows at once. If no column has the searched name, symbolColumn stays null.
                cmi.RefreshEditor(true);
                GridColumn symbolColumn = cmi.Columns
                    .Where(column => column.Name == s.og(-938754327))
                    .FirstOrDefault();
                cmi.RefreshRowCell(cmi.FocusedRowHandle, symbolColumn);
            }
        }

        /// <summary>
        /// Opens the selector as a modal dialog owned by the host process's main window, with this
        /// form hidden, and returns the selector after it closes so its results can be read.
        /// </summary>
        private frmProductSelector ShowProductSelector(ProductNew product)
        {
            frmProductSelector selector = new frmProductSelector(CommandData, product);
            Process process = Process.GetCurrentProcess();
            IntPtr mainWindowHandle = process.MainWindowHandle;
            JtWindowHandle owner = new JtWindowHandle(mainWindowHandle);
            // Hide comes before ShowDialog and Show comes after it, so this form stays out of view
            // only while the selector is open, then reappears with its former owner.
            Hide();
            selector.ShowDialog(owner);
            Show(Owner);
            return selector;
        }

        /// <summary>
        /// Adds all descendants of parentNode to children in depth-first pre-order. For example,
        /// with A having child B and B having child C, calling it on A yields B, C.
        /// </summary>
        private void CollectChildProducts(TreeListNode parentNode, BindingList<ProductNew> products, List<ProductNew> children)
        {
            hx childFilter = new hx();
            childFilter.cuw = parentNode;
            // childFilter.cux picks, from the whole product list, the products that belong
            // directly under parentNode.
            List<ProductNew> directChildren = products.Where(childFilter.cux).ToList();
            foreach (ProductNew child in directChildren)
            {
                children.Add(child);
                // Recursion goes deeper only when the child's tree node exists and has children;
                // products without a node are still added, but their own children are not
                // searched.
                TreeListNode childNode = cnq.FindNodeByID(child.NodeId);
                if (childNode != null && childNode.HasChildren)
                {
                    CollectChildProducts(childNode, products, children);
                }
            }
        }

        /// <summary>
        /// Handles the replacement button in the tree, acting on the focused node of cnq rather
        /// than on the node under the sender.
        /// </summary>
        private void OnTreeReplacementButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // Only the Glyph button goes on; any other button kind is ignored.
            if (e.Button.Kind != ButtonPredefines.Glyph)
            {
                return;
            }

            TreeList treeList = sender as TreeList;
            if (treeList == null)
            {
                return;
            }

            TreeListNode node = cnq.FocusedNode;
            if (node == null)
            {
                return;
            }

            List<string> messages = new List<string>();
            ProductNew product = cnq.GetRow(node.Id) as ProductNew;
            if (product == null)
            {
                return;
            }

            frmProductSelector selector = ShowProductSelector(product);
            ProductNew replacementProduct = selector.ReplacementProduct;
            string replacementSymbol = selector.ReplacementSymbol;
            // A null symbol means nothing was chosen in the selector, so no product changes.
            if (replacementSymbol == null)
            {
                return;
            }

            // For a parent node, the choice goes to the parent and to every descendant; for a leaf
            // node, only to that product.
            if (node.HasChildren)
            {
                BindingList<ProductNew> products = cnq.DataSource as BindingList<ProductNew>;
                if (products != null)
                {
                    List<ProductNew> children = new List<ProductNew>();
                    CollectChildProducts(node, products, children);
                    // If no descendants are found, even the parent is left unchanged.
                    if (children.Count > 0)
                    {
                        // The messages list is passed through each call and replaced by the list
                        // each call returns, so text from coc is gathered across all the products.
                        messages = ApplyReplacement(messages, product, replacementProduct, replacementSymbol);
                        List<TreeListNode> childNodes = new List<TreeListNode>();
                        foreach (ProductNew child in children)
                        {
                            messages = ApplyReplacement(messages, child, replacementProduct, replacementSymbol);
                            TreeListNode childNode = cnq.FindNodeByID(child.NodeId);
                            if (childNode != null)
                            {
                                childNodes.Add(childNode);
                            }
                        }

                        // The symbol cell is refreshed on the focused node and on every child node
                        // that was found, so the new selection shows across the whole branch.
                        TreeListColumn symbolColumn = cnq.Columns.Where(ho.crf.ctd).FirstOrDefault();
                        cnq.RefreshCell(cnq.FocusedNode, symbolColumn);
                        foreach (TreeListNode childNode in childNodes)
                        {
                            cnq.RefreshCell(childNode, symbolColumn);
                        }
                        // cqo is called with the node that was acted on, in both the parent and
                        // leaf branches, after the cells are refreshed.
                        cqo(node);
                    }
                }
            }
            else
            {
                // A leaf gets the same treatment as a parent, plus an editor refresh before its
                // cell is redrawn.
                messages = ApplyReplacement(messages, product, replacementProduct, replacementSymbol);
                cnq.RefreshEditor(true);
                TreeListColumn symbolColumn = cnq.Columns.Where(ho.crf.cte).FirstOrDefault();
                cnq.RefreshCell(cnq.FocusedNode, symbolColumn);
                cqo(node);
            }
        }

        /// <summary>
        /// Sets product.SelectedSymbol to the selection for replacementSymbol, creating and adding
        /// that selection if the product does not already list one.
        /// </summary>
        private static List<string> ApplyReplacement(List<string> messages, ProductNew product, ProductNew replacementProduct, string replacementSymbol)
        {
            ie symbolFilter = new ie();
            symbolFilter.cvj = replacementSymbol;
            // symbolFilter.cvk is the predicate that searches the existing list for the chosen
            // symbol, so a repeated choice reuses its entry.
            FamilySymbolSelection selection = product?.SymbolNames?.Where(symbolFilter.cvk).FirstOrDefault();
            if (selection == null)
            {
                // Any text that coc adds by reference ends up in the returned list.
                ProductFileInfo fileInfo = coc(replacementProduct, Settings.LocalFolder, ref messages, false, true);
                selection = new FamilySymbolSelection(symbolFilter.cvj, symbolFilter.cvj, fileInfo.RFA, replacementProduct);
                product?.SymbolNames?.Add(selection);
            }
            product.SelectedSymbol = selection;
            return messages;
        }

        /// <summary>
        /// Commits a keep-column check change to the bound row at once, instead of waiting for
        /// focus to leave the cell.
        /// </summary>
        private void OnGridCheckEditChanged(object sender, EventArgs e)
        {
            // PostEditor writes the editor value to the row, CloseEditor ends editing, and
            // UpdateCurrentRow commits the row; the order matters, since closing first could lose
            // the posted value.
            cmi.PostEditor();
            cmi.CloseEditor();
            cmi.UpdateCurrentRow();
        }
    }
}
