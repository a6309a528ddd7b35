/*
 * Ribbon and editor event handlers for the product selector form. Most handlers do one of three
 * things: flip the Selected flag on grid rows, set the shared `method` field and assign
 * `ProductsToProcess` from `GetSelectedProducts`, or forward to `RefreshView`. Offline mode
 * decides whether `productGrid` is bound to `localProducts` or `Products`, and the sync and clear
 * handlers use `PluginSettings.Settings.LocalFolder` as the local store. The site designer import
 * fills `siteDesignerIds` from a chosen file and ticks `siteDesignerCheck` when it finds any ids.
 */
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using TelnoBex;
using TelnoBex.Classes;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace PelteDex;

public partial class frmProductSelector : RibbonForm
{
    /// <summary>
    /// Asks for confirmation, then passes every product row of the view to the local sync. After
    /// that it reloads the local folder and reapplies the current offline state.
    /// </summary>
    private void SyncSelectedProducts(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        frmProductSelector owner = this;
        DialogResult result = DevExpress.XtraEditors.XtraMessageBox.Show(owner, $"{StringTable.bwk(-1962522180)}{Environment.NewLine}{Environment.NewLine}{StringTable.bwk(-1962522214)}{PluginSettings.Settings.LocalFolder}{StringTable.bwk(-1962522217)}", StringTable.bwk(-1962522004), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, DevExpress.Utils.DefaultBoolean.True);
        // Only an explicit No cancels the sync; any other dialog result goes ahead.
        bool confirmed = result != DialogResult.No;
        if (confirmed)
        {
            // Row handles are walked from 0 upward and the loop stops at the first invalid handle.
            // Rows that are not a ProductNew are skipped rather than ending the loop.
            int rowHandle = 0;
            BindingList<ProductNew> rows = new BindingList<ProductNew>();
            while (productView.IsValidRowHandle(rowHandle))
            {
                ProductNew product = productView.GetRow(rowHandle) as ProductNew;
                bool hasProduct = product != null;
                if (hasProduct)
                {
                    rows.Add(product);
                }

                rowHandle++;
            }

            List<string> messages = new List<string>();
            // The sync appends problems to `messages` through the ref parameter, and they are
            // shown together once the reload is done.
            SyncLocalProducts(PluginSettings.Settings.LocalFolder, rows, ref messages);
            LoadProducts(PluginSettings.Settings.LocalFolder);
            // Called with null arguments so that it rebinds the grid from the current
            // `offlineModeItem.Checked` state; it reads neither argument.
            ToggleOfflineMode(null, null);
            bool hasMessages = messages.Count > 0;
            if (hasMessages)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(string.Join(Environment.NewLine, messages));
            }
        }
    }

    private void OpenFolder(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        // UseShellExecute lets the operating system choose the program that opens
        // `PrimaryPageUrl`.
        Process.Start(new ProcessStartInfo(PrimaryPageUrl) { UseShellExecute = true });
    }

    private void OpenWebsite(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        Process.Start(new ProcessStartInfo(StringTable.bwk(-1962521999)) { UseShellExecute = true });
    }

    private void FilterAvailableProducts(object sender, EventArgs e)
    {
        productView.BeginUpdate();
        // Enumerable.All runs DeselectProduct on each selected product until one returns false,
        // and stops there. BeginUpdate/EndUpdate batch the repaints into one.
        GetSelectedProducts().All(DeselectProduct);
        productView.EndUpdate();
    }

    /// <summary>
    /// Runs the folder collection and reports its messages first. It then clears Selected on every
    /// item in the bound list, whichever list is bound.
    /// </summary>
    private void ClearAllSelections(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        List<string> messages = new List<string>();
        CollectSelectedProducts(PluginSettings.Settings.LocalFolder, ref messages);
        bool hasMessages = messages.Count > 0;
        if (hasMessages)
        {
            DevExpress.XtraEditors.XtraMessageBox.Show(string.Join(Environment.NewLine, messages));
        }

        productView.BeginUpdate();
        // The grid may be bound to either `localProducts` or `Products`. If the source is not a
        // BindingList<ProductNew>, the cast gives null and no flag is cleared.
        BindingList<ProductNew> products = productGrid.DataSource as BindingList<ProductNew>;
        bool hasProducts = products != null;
        if (hasProducts)
        {
            foreach (ProductNew product in products)
            {
                product.Selected = false;
            }
        }

        productView.EndUpdate();
        RefreshProductList();
    }

    /// <summary>
    /// This handler and the three Place handlers below share one pattern: choose a Method, clear
    /// pendingMessages, and hand the currently selected products to ProductsToProcess.
    /// </summary>
    private void LoadProducts(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        productView.BeginUpdate();
        method = Method.Load;
        pendingMessages.Clear();
        ProductsToProcess = GetSelectedProducts();
        productView.EndUpdate();
    }

    private void ShowFolderMessages(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        List<string> messages = new List<string>();
        CollectSelectedProducts(PluginSettings.Settings.LocalFolder, ref messages);
        bool hasMessages = messages.Count > 0;
        if (hasMessages)
        {
            DevExpress.XtraEditors.XtraMessageBox.Show(string.Join(Environment.NewLine, messages));
        }
    }

    private void PlaceProducts(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        productView.BeginUpdate();
        method = Method.Place;
        pendingMessages.Clear();
        ProductsToProcess = GetSelectedProducts();
        productView.EndUpdate();
    }

    private void PlaceSelectedProducts(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        productView.BeginUpdate();
        method = Method.PlaceSelected;
        pendingMessages.Clear();
        ProductsToProcess = GetSelectedProducts();
        productView.EndUpdate();
    }

    private void PlaceAllSelectedTypes(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        productView.BeginUpdate();
        method = Method.PlaceSelectedAllTypes;
        // Unlike the three handlers above, this one leaves pendingMessages as it is.
        ProductsToProcess = GetSelectedProducts();
        productView.EndUpdate();
    }

    private void ApplySelectionChange(object sender, EventArgs e)
    {
        ResetFilterSelections();
    }

    /// <summary>
    /// Copies the grid's row highlight into each product's Selected flag. RefreshData redraws the
    /// view so the flags show.
    /// </summary>
    private void MarkSelectedRows(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        int[] selectedRows = productView.GetSelectedRows();
        for (int index = 0; index < selectedRows.Length; index++)
        {
            ProductNew product = productView.GetRow(selectedRows[index]) as ProductNew;
            bool hasProduct = product != null;
            if (hasProduct)
            {
                product.Selected = true;
            }
        }

        productView.RefreshData();
    }

    /// <summary>
    /// The flag is inverted first, and its new value picks the action. For example, a product that
    /// is not a favourite becomes one, so AddFavorite runs. With no current product, nothing
    /// happens.
    /// </summary>
    private void ToggleFavorite(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        ProductNew product = SelectedProduct;
        bool hasProduct = product != null;
        if (hasProduct)
        {
            product.IsFavorite = !product.IsFavorite;
            bool isFavorite = product.IsFavorite;
            if (isFavorite)
            {
                AddFavorite(product);
            }
            else
            {
                RemoveFavorite(product);
            }

            productView.RefreshData();
        }
    }

    private void UnmarkSelectedRows(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        int[] selectedRows = productView.GetSelectedRows();
        for (int index = 0; index < selectedRows.Length; index++)
        {
            ProductNew product = productView.GetRow(selectedRows[index]) as ProductNew;
            bool hasProduct = product != null;
            if (hasProduct)
            {
                product.Selected = false;
            }
        }

        productView.RefreshData();
    }

    /// <summary>
    /// Flags both products when each is non-null and `last.IsNewerThan(nextVersion)` holds. In
    /// every other case neither flag is touched, so a flag that is already set stays set.
    /// </summary>
    static void MarkUpdatesAvailable(ProductNew last, string filepath, ProductNew nextVersion)
    {
        bool bothPresent = nextVersion != null && last != null;
        if (bothPresent)
        {
            bool isNewer = last.IsNewerThan(nextVersion);
            if (isNewer)
            {
                last.UpdateAvailable = true;
                nextVersion.UpdateAvailable = true;
            }
        }
    }

    /// <summary>
    /// Forwards to RefreshView, as every RefreshViewOnChange handler in this form does.
    /// </summary>
    private void RefreshViewOnChangeA(object sender, EventArgs e)
    {
        RefreshView();
    }

    private void RefreshViewOnChangeB(object sender, EventArgs e)
    {
        RefreshView();
    }

    private void RefreshViewOnChangeC(object sender, EventArgs e)
    {
        RefreshView();
    }

    /// <summary>
    /// Copies the menu check state into the settings, then rebinds the grid. Offline binds
    /// `localProducts`. Online with a connection binds `Products`, fetching from the server only
    /// when that list is null or empty. Online without a connection binds a new empty list.
    /// </summary>
    private void ToggleOfflineMode(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        PluginSettings.Settings.OfflineMode = offlineModeItem.Checked;
        bool offline = PluginSettings.Settings.OfflineMode;
        if (offline)
        {
            productGrid.DataSource = localProducts;
            productGrid.ForceInitialize();
            // In this branch OfflineMode is true, so both online buttons end up disabled. In the
            // other branch the same expressions enable them.
            onlineButton.Enabled = !PluginSettings.Settings.OfflineMode;
            onlineButton2.Enabled = !PluginSettings.Settings.OfflineMode;
            this.Text = StringTable.bwk(-1962522076);
            Telemetry.bly(StringTable.bwk(-1962597786), StringTable.bwk(-1962597811), null, null);
        }
        else
        {
            bool connected = TelnoBex.API.IsInternetConnected();
            if (connected)
            {
                // A loaded product list is reused, so going back online does not fetch again
                // unless the list is empty.
                bool noProducts = Products == null || Products.Count == 0;
                if (noProducts)
                {
                    LoadServerProducts();
                }

                Telemetry.bly(StringTable.bwk(-1962597786), StringTable.bwk(-1962546118), null, null);
            }
            else
            {
                Products = new BindingList<ProductNew>();
            }

            productGrid.DataSource = Products;
            productGrid.ForceInitialize();
            onlineButton.Enabled = !PluginSettings.Settings.OfflineMode;
            onlineButton2.Enabled = !PluginSettings.Settings.OfflineMode;
            this.Text = StringTable.bwk(-1962546082);
        }

        // Any exception from loading the local folder is discarded. The product count and list
        // refresh below still run.
        try
        {
            LoadProducts(PluginSettings.Settings.LocalFolder);
        }
        catch
        {
        }

        UpdateProductCount();
        RefreshProductList();
    }

    private void RefreshViewOnChangeD(object sender, EventArgs e)
    {
        RefreshView();
    }

    private void RefreshViewOnChangeE(object sender, EventArgs e)
    {
        RefreshView();
    }

    /// <summary>
    /// Acts only when the column exists. A checked box sets an empty ColumnFilterInfo, which
    /// removes that column's filter. An unchecked box applies a fixed filter expression.
    /// </summary>
    private void ApplyNameFilter(object sender, EventArgs e)
    {
        _ = UnitSystemLookUp.EditValue;
        bool hasColumn = productView.Columns[StringTable.bwk(-1962593595)] != null;
        if (hasColumn)
        {
            bool showAll = FilterCheckEdit.Checked;
            if (showAll)
            {
                productView.Columns[StringTable.bwk(-1962593595)].FilterInfo = new ColumnFilterInfo();
            }
            else
            {
                productView.Columns[StringTable.bwk(-1962593595)].FilterInfo = new ColumnFilterInfo(StringTable.bwk(-1962593657));
            }
        }
    }

    private void RefreshViewOnChangeF(object sender, EventArgs e)
    {
        RefreshView();
    }

    /// <summary>
    /// If `siteDesignerCheck` is already ticked, the handler only resets `siteDesignerIds` to an
    /// empty list. Otherwise it asks for a file. The file's extension, compared in lower case,
    /// picks between the settings format and the data format.
    /// </summary>
    private void ImportSiteDesignerFile(object sender, EventArgs e)
    {
        siteDesignerIds = new List<long?>();
        bool notChecked = !siteDesignerCheck.Checked;
        if (notChecked)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = StringTable.bwk(-1962660893);
            dialog.Title = StringTable.bwk(-1962660946);
            DialogResult result = dialog.ShowDialog();
            bool accepted = result == DialogResult.OK;
            if (accepted)
            {
                bool missing = !File.Exists(dialog.FileName);
                if (missing)
                {
                    // A vanished file ends the handler with `siteDesignerIds` empty and the
                    // checkbox left unticked.
                    return;
                }

                bool isSettingsFile = dialog.FileName.ToLower().EndsWith(StringTable.bwk(-1962660981));
                if (isSettingsFile)
                {
                    SiteDesignerSettings settings = SiteDesignerSettings.Load(dialog.FileName);
                    // Ids are read only when the settings contain a non-null item collection with
                    // at least one entry.
                    bool hasItems = settings?.Settings?.items?.All != null && (settings?.Settings?.items?.All.Count ?? 0) > 0;
                    if (hasItems)
                    {
                        // The id list is built from every item, then from the accessories of items
                        // that have them, then from the card readers on side A and side B of the
                        // controllers' doors.
                        siteDesignerIds = settings?.Settings?.items?.All.Select(ReadPiaId).ToList();
                        siteDesignerIds.AddRange(settings?.Settings?.items?.All?.Where(ItemHasAccessories).SelectMany(SelectAccessoryIds).ToList());
                        List<SettingsItem> readers = new List<SettingsItem>();
                        // The `?? new List` fallback hands AddRange an empty list when there are
                        // no controllers, so nothing is added.
                        readers.AddRange(settings?.Settings?.items?.physicalAccessControllers?.Where(ControllerHasAnyDoors).SelectMany(SelectDoorSideAReaders).ToList() ?? new List<SettingsItem>());
                        readers.AddRange(settings?.Settings?.items?.physicalAccessControllers?.Where(ControllerDoorsPresent).SelectMany(controller => controller.doors.Where(DoorSideBHasReaders).SelectMany(GetDoorSideBReaders)).ToList() ?? new List<SettingsItem>());
                        siteDesignerIds.AddRange(readers.Select(ReadItemPiaId));
                    }
                }
                else
                {
                    SiteDesignerData data = SiteDesignerData.Load(dialog.FileName);
                    bool hasChildren = data?.Children != null && data?.Children.Count > 0;
                    if (hasChildren)
                    {
                        // In the data format, each child gives exactly one id, in child order.
                        siteDesignerIds = data?.Children.Select(GetChildProductId).ToList();
                    }
                }
            }

            // A cancelled dialog or a file with no ids leaves the list empty and the checkbox
            // unticked.
            bool hasIds = siteDesignerIds?.Count > 0;
            if (hasIds)
            {
                // Removes duplicate ids; for example 5, 7, 5 becomes 5, 7. Because the list holds
                // long? values, any nulls also collapse to one entry.
                siteDesignerIds = siteDesignerIds.Distinct().ToList();
                siteDesignerCheck.Checked = true;
            }
        }
    }

    private void RefreshViewOnChangeG(object sender, EventArgs e)
    {
        RefreshView();
    }

    private void TogglePrimaryOption(object sender, EventArgs e)
    {
        // The layout item and the maximum spin editor follow the checkbox together, and the view
        // refreshes so the setting takes effect.
        primaryLayoutItem.Enabled = primaryOptionCheck.Checked;
        MaximumSpin.Enabled = primaryOptionCheck.Checked;
        RefreshView();
    }

    private void ToggleSecondaryOption(object sender, EventArgs e)
    {
        // Same pattern as the primary option, here for the minimum spin editor.
        secondaryLayoutItem.Enabled = secondaryOptionCheck.Checked;
        MinimumSpin.Enabled = secondaryOptionCheck.Checked;
        RefreshView();
    }

    private void RefreshViewOnChangeI(object sender, EventArgs e)
    {
        RefreshView();
    }

    /// <summary>
    /// Forces every tooltip this controller shows to lay out left to right.
    /// </summary>
    private void DisableToolTipRightToLeft(object sender, ToolTipControllerShowEventArgs e)
    {
        ToolTipControllerShowEventArgs args = e;
        args.RightToLeft = false;
    }

    private void ApplyFilterMode(object sender, EventArgs e)
    {
        bool filterActive = filterModeCheck.Checked;
        if (filterActive)
        {
            // DisplayText mode makes the column filter match the text shown in each cell rather
            // than the underlying value.
            productView.Columns[StringTable.bwk(-1962591153)].FilterMode = ColumnFilterMode.DisplayText;
            productView.Columns[StringTable.bwk(-1962591153)].FilterInfo = new ColumnFilterInfo(StringTable.bwk(-1962591151));
        }
        else
        {
            // Unchecking clears the filter, but the column's FilterMode stays at DisplayText.
            productView.Columns[StringTable.bwk(-1962591153)].FilterInfo = new ColumnFilterInfo();
        }
    }

    private void RefreshViewOnChangeH(object sender, EventArgs e)
    {
        RefreshView();
    }

    private void RefreshViewOnChangeJ(object sender, EventArgs e)
    {
        RefreshView();
    }

    private void RefreshViewOnChangeK(object sender, EventArgs e)
    {
        RefreshView();
    }

    private void RefreshViewOnChangeL(object sender, EventArgs e)
    {
        RefreshView();
    }

    private void RefreshViewOnChangeM(object sender, EventArgs e)
    {
        RefreshView();
    }

    private void RefreshViewOnChangeN(object sender, EventArgs e)
    {
        RefreshView();
    }
}
